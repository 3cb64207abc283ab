/*
 * Incremental resource updater, used in this order: GetUpdateList, then GetResFromNet, then
 * UpdateEnd. The remote root file lists one resource per line as space-separated fields, path
 * first and size third. Any line that is not also in the locally saved copy marks that file for
 * download and adds its size to UpdateResCapacity. Downloaded files go under MemTools.s_MemPath,
 * and the root list is saved locally only after every download succeeds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class VersionUpdate
{
    public static string RootFile = string.Empty;
    public static string UpdateUrl = string.Empty;
    public static bool s_IsSilence = false;

    List<string> m_RootLines = new List<string>();
    List<string> m_UpdateList = new List<string>();
    public long UpdateResCapacity = 0;

    public int UpdateDicCount
    {
        get { return m_UpdateList.Count; }
    }

    static string LocalRootFile
    {
        get { return MemTools.s_MemPath + "/" + Path.GetFileName(RootFile); }
    }

    public IEnumerator GetUpdateList()
    {
        WWW www = new WWW(RootFile);
        yield return www;
        if (www.error != null)
        {
            Debug.LogError("GetUpdateList err: " + www.error);
            yield break;
        }
        List<string> localLines = MemTools.ReadLinesFromFile(LocalRootFile);
        m_RootLines = new List<string>(www.text.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries));
        for (int i = 0; i < m_RootLines.Count; i++)
        {
            // Compares whole lines, so a change in any field marks the file for download. With no
            // local copy, every file is listed.
            if (localLines == null || !localLines.Contains(m_RootLines[i]))
            {
                string[] arr = m_RootLines[i].Split(' ');
                m_UpdateList.Add(arr[0]);
                UpdateResCapacity += long.Parse(arr[2]);
            }
        }
    }

    public IEnumerator GetResFromNet()
    {
        // Runs backwards so that RemoveAt does not shift entries not yet visited. Failed downloads
        // stay in the list.
        for (int i = m_UpdateList.Count - 1; i >= 0; i--)
        {
            WWW www = new WWW(UpdateUrl + "/" + m_UpdateList[i]);
            yield return www;
            if (www.error == null)
            {
                string path = MemTools.s_MemPath + "/" + m_UpdateList[i];
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllBytes(path, www.bytes);
                m_UpdateList.RemoveAt(i);
            }
        }
    }

    public void UpdateEnd()
    {
        // Saving the root list only after a complete run means files that failed to download are
        // listed again next time.
        if (m_UpdateList.Count == 0)
        {
            MemTools.WriteLinesToFile(LocalRootFile, m_RootLines);
        }
    }
}
