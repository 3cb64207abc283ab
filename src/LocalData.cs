/*
 * Holds ChatData entries in a public list that starts empty.
 */
using System.Collections.Generic;

public class ContentLocalData
{
    /// <summary>
    /// Initialized here, so the list exists before any caller adds entries.
    /// </summary>
    public List<ChatData> chatlist = new List<ChatData>();
    public ContentLocalData()
    {

    }

}
