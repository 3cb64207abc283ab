/*
 * Holds a list of alliance summaries, which starts empty rather than null.
 */
using UnityEngine;
using System.Collections.Generic;

public class AllianceRankData {
    public List<AllianceSimpleData> allianceSimpleList = new List<AllianceSimpleData> ();
}
