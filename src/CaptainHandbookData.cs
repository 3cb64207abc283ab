/*
 * Holds CaptainData lists keyed by an integer, plus one separate flat list.
 */
using System.Collections.Generic;

using UnityEngine;

public class CaptainHandbookData
{
    public Dictionary<int, List<CaptainData>> handbookList = new Dictionary<int, List<CaptainData>>();
    public List<CaptainData> decomposeList = new List<CaptainData>();
}
