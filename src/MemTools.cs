/*
 * Thin wrappers over System.IO.File for line-based text files, with s_MemPath as the shared base
 * folder.
 */
using System.Collections.Generic;
using System.IO;

public class MemTools
{
    public static string s_MemPath = string.Empty;

    public static List<string> ReadLinesFromFile(string path)
    {
        // A missing file yields null, not an empty list, so callers must check for it, as
        // GameLocalFlag.LoadAll does.
        if (!File.Exists(path))
        {
            return null;
        }
        return new List<string>(File.ReadAllLines(path));
    }

    public static void WriteLinesToFile(string path, List<string> lines)
    {
        File.WriteAllLines(path, lines.ToArray());
    }

    public static void DelFile(string path)
    {
        if (File.Exists(path))
        {
            File.Delete(path);
        }
    }
}
