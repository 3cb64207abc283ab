using UnityEngine;

public class AssetBundleManage
{
    static string s_StreamingUrl = string.Empty;

    public static void Init()
    {
        s_StreamingUrl = "file://" + Application.streamingAssetsPath + "/";
    }

    public static string GetAssetBundlePathUrl(string name)
    {
        return s_StreamingUrl + name;
    }
}
