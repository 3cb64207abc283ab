/*
 * Static holders for the release date, version and version-display strings. The two version
 * setters keep only the text before the first carriage return, while Date is stored exactly as
 * given.
 */
using System;

public class VerCtrl
{
    //发布日期
    private static string m_Date = string.Empty;
    public static string Date
    {
        get { return m_Date; }
        set { m_Date = value; }
    }

    //版本
    private static string m_Version = string.Empty;
    public static string Version
    {
        get { return m_Version; }
        set
        {
            m_Version = value;
            // For example, "1.2.3\r\n" is stored as "1.2.3". Text without "\r" is stored whole.
            int index = m_Version.IndexOf("\r");
            if (index != -1)
            {
                m_Version = m_Version.Substring(0, index);
            }
        }
    }

    //是否显现
    private static string m_VersionShow = string.Empty;
    public static string VersionShow
    {
        get { return m_VersionShow; }
        set
        {
            m_VersionShow = value;
            // Trimmed at the first "\r" in the same way as Version.
            int index = m_VersionShow.IndexOf("\r");
            if (index != -1)
            {
                m_VersionShow = m_VersionShow.Substring(0, index);
            }
        }
    }
}
