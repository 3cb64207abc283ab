using System;
using System.Security.Cryptography;

using UnityEngine;

/// <summary>
/// Holds only static clock values shared across the client.
/// </summary>
public struct ServerData
{

    /// <summary>
    /// 服务器启动的时间
    /// </summary>
    public static long ServerOpenTime;

    /// <summary>
    /// 服务器当前时间,为UTC时间,csharp时间为ticks,所以需要除以10000以转换为毫秒
    /// 即new Date().getTime()等于后端的ServerTime
    /// </summary>
    public static long ServerTime;

    /// <summary>
    /// 登录时客户端的时间
    /// </summary>
    public static long LoginTime;

    /// <summary>
    /// 当前时间
    /// </summary>
    public static long SystemTime
    {
        get {
            // LoginTime is in DateTime ticks of 100 ns and ServerTime is in milliseconds. Dividing
            // the tick delta by 10000 converts it, e.g. 5 s elapsed is 50,000,000 ticks, which
            // adds 5000 ms. Changes to the local clock after login shift the result.
            return ServerTime + (DateTime.Now.Ticks - LoginTime) / 10000;
        }
    }
}
