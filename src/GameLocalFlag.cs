/*
 * Keeps per-role string flags in memory, keyed as key.subKey, and mirrors them to a key=value text
 * file named after PlayerData.Roleid. LoadAll must run after the role id is known. Every SetValue
 * rewrites the whole file.
 */
using System.Collections.Generic;

public class GameLocalFlag
{
    static Dictionary<string, string> s_Flags = new Dictionary<string, string>();

    static string FilePath
    {
        get { return MemTools.s_MemPath + "/" + PlayerData.Roleid + "localflag.txt"; }
    }

    public static void LoadAll()
    {
        s_Flags.Clear();
        List<string> lines = MemTools.ReadLinesFromFile(FilePath);
        if (lines == null)
        {
            return;
        }
        for (int i = 0; i < lines.Count; i++)
        {
            // Splits at the first '=', so values may contain '=': 'a.b=x=y' stores 'x=y'. Lines
            // with no '=' or starting with '=' are ignored, and a later duplicate key wins.
            int pos = lines[i].IndexOf('=');
            if (pos > 0)
            {
                s_Flags[lines[i].Substring(0, pos)] = lines[i].Substring(pos + 1);
            }
        }
    }

    public static string GetValue(string key, string subKey)
    {
        string value;
        if (s_Flags.TryGetValue(key + "." + subKey, out value))
        {
            return value;
        }
        return string.Empty;
    }

    public static void SetValue(string key, string subKey, string value)
    {
        s_Flags[key + "." + subKey] = value;
        List<string> lines = new List<string>();
        foreach (KeyValuePair<string, string> kv in s_Flags)
        {
            lines.Add(kv.Key + "=" + kv.Value);
        }
        MemTools.WriteLinesToFile(FilePath, lines);
    }
}
