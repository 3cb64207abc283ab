// Stands in for the phone's platform SDK (sign-in, billing, device facts) that MoblieInterFace calls into
using System;
using System.Globalization;
using System.Linq;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;

public static class PlatformSdk
{
    public static bool TestPayResult;

    public static string Account
    {
        get { var a = Environment.GetEnvironmentVariable("GAME_ACCOUNT"); return string.IsNullOrEmpty(a) ? Environment.UserName : a; }
    }

    public static string Sign(string account) => Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(account)));

    public static bool Pay(string channel, string order)
    {
        Console.WriteLine("PlatformSdk: " + channel + " pay " + order + (TestPayResult ? ": paid" : ": not paid"));
        return TestPayResult;
    }

    public static void OpenUrl(string url) => Console.WriteLine("PlatformSdk: open " + url);

    public static bool IsWifi => NetworkInterface.GetAllNetworkInterfaces().Any(n => n.OperationalStatus == OperationalStatus.Up && (n.NetworkInterfaceType == NetworkInterfaceType.Wireless80211 || n.NetworkInterfaceType == NetworkInterfaceType.Ethernet));

    public static int TimeZoneHours => (int)TimeZoneInfo.Local.GetUtcOffset(DateTime.Now).TotalHours;

    public static CultureInfo Language => CultureInfo.CurrentUICulture;

    public static int KeyboardHeight => 0;
}
