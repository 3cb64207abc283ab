//手机平台SDK接口 (语言ID 11起, 顺序同LangureDB的列)
using System;
using System.Globalization;
using UnityEngine;

public class MoblieInterFace
{
    /// <summary>
    /// The returned language id is the index plus 11, so zh-Hans is 11, en 13 and ar 25.
    /// </summary>
    static readonly string[] s_Langs = { "zh-Hans", "zh-Hant", "en", "fr", "de", "es", "it", "nl", "no", "pt", "tr", "ja", "ko", "ru", "ar" };

    /// <summary>
    /// Copies the SDK account into openid and userid and stores its signature in sign.
    /// </summary>
    public static void PluginLogin()
    {
        string account = PlatformSdk.Account;
        UI_GameStart.openid = account;
        UI_GameStart.sign = PlatformSdk.Sign(account);
        UI_GameStart.userid = account;
    }

    public static void PluginAliPay(string orderinfo)
    {
        Debug.Log("AliPay paid: " + PlatformSdk.Pay("alipay", orderinfo));
    }

    public static void PluginWechatPay(string orderinfo)
    {
        Debug.Log("WechatPay paid: " + PlatformSdk.Pay("wechat", orderinfo));
    }

    public static void PluginOpenUrl(string url)
    {
        PlatformSdk.OpenUrl(url);
    }

    public static bool PluginIsWifi()
    {
        return PlatformSdk.IsWifi;
    }

    public static int PluginTimeZone()
    {
        return PlatformSdk.TimeZoneHours;
    }

    /// <summary>
    /// Chinese becomes zh-Hant when the culture name contains Hant or ends in TW, HK or MO, and
    /// zh-Hans otherwise; nb and nn map to no. A language not in the table falls back to index 2,
    /// so Polish returns 13, the same as English.
    /// </summary>
    public static int PluginLangType()
    {
        CultureInfo c = PlatformSdk.Language;
        string name = c.TwoLetterISOLanguageName;
        if (name == "zh")
        {
            name = (c.Name.Contains("Hant") || c.Name.EndsWith("TW") || c.Name.EndsWith("HK") || c.Name.EndsWith("MO")) ? "zh-Hant" : "zh-Hans";
        }
        else if (name == "nb" || name == "nn")
        {
            name = "no";
        }
        int i = Array.IndexOf(s_Langs, name);
        return 11 + (i < 0 ? 2 : i);
    }

    public static int PluginGetKeyBoardSize()
    {
        return PlatformSdk.KeyboardHeight;
    }
}
