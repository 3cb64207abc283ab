/*
 * Long-running NetCmd coroutines keep a session alive: a login timeout, a connection watchdog,
 * server-time sync, periodic resource refresh, a daily reset and a one-off alliance prompt. The
 * four loops run until isDinghao is set and check PlayerData.IsLogin on each pass. The loops that
 * send requests run them on the network coroutine host. A login timeout or a dropped connection
 * ends in ShowNetBreak, whose popup restarts the game.
 */
using System.Collections;
using UnityEngine;

public partial class NetCmd
{
    public static bool isDinghao = false;

    public static IEnumerator UnLoginTime(string tips)
    {
        // realtimeSinceStartup ignores timeScale, so the 60-second limit holds even when game time
        // is paused.
        float beginTime = Time.realtimeSinceStartup;
        while (!PlayerData.IsLogin)
        {
            if (Time.realtimeSinceStartup - beginTime > 60f)
            {
                ShowNetBreak(tips);
                yield break;
            }
            yield return null;
        }
    }

    public static IEnumerator CheckTcpConnect()
    {
        while (!isDinghao)
        {
            if (PlayerData.IsLogin && !TcpConnector.CheckConnect())
            {
                // IsLogin is cleared before the popup so the other loops stop sending until a
                // fresh login.
                PlayerData.IsLogin = false;
                ShowNetBreak(string.Empty);
                yield break;
            }
            yield return null;
        }
    }

    static void ShowNetBreak(string tips)
    {
        UI_Waiting.DestroyWaiting(true);
        UI_CommonPopup.CreateCurtainCommonPopup(CommonPopup.CreateData(2, string.IsNullOrEmpty(tips) ? GameLocalData.GetLocalText("NetBreak") : tips, string.Empty, () =>
        {
            UI_GameStart.startGame();
        }));
    }

    public static IEnumerator CmdSynchronization()
    {
        while (!isDinghao)
        {
            if (PlayerData.IsLogin && Time.realtimeSinceStartup - TcpConnector.LastSyncSec > 3f)
            {
                // Each request is awaited, so this loop never has more than one sync in flight; a
                // new one starts once more than 3 seconds have passed since LastSyncSec.
                yield return CoroutineHost.GetNetCoroutineHost().StartCoroutine(GetServerTime((time) => { }));
            }
            yield return null;
        }
    }

    public static IEnumerator CmdResSynchronization()
    {
        while (!isDinghao)
        {
            // The wait comes first, so the first refresh starts 10 seconds in; islands are then
            // refreshed one at a time, stopping early if login is lost.
            yield return new WaitForSeconds(10f);
            for (int i = 0; PlayerData.IsLogin && i < PlayerData.IslandList.Count; i++)
            {
                yield return CoroutineHost.GetNetCoroutineHost().StartCoroutine(RefreshResource(PlayerData.IslandList[i].id));
            }
        }
    }

    public static IEnumerator Cmd12ClockRefresh()
    {
        long nextDay = TimeTools.GetNextDayTime();
        while (!isDinghao)
        {
            yield return new WaitForSeconds(1f);
            if (PlayerData.IsLogin && ServerData.SystemTime >= nextDay)
            {
                // Advances exactly one day in milliseconds (86,400,000), so the next check aims at
                // the following day even if this pass ran late.
                nextDay += 24L * 3600L * 1000L;
                PlayerData.BuyList.Clear();
                yield return CoroutineHost.GetNetCoroutineHost().StartCoroutine(GetBuyCount(() => { }));
                yield return CoroutineHost.GetNetCoroutineHost().StartCoroutine(GetTaskList(() => { }));
                yield return CoroutineHost.GetNetCoroutineHost().StartCoroutine(GetHuoyueInfo(() => { }));
                PlayerData.DataHasChanged();
            }
        }
    }

    public static IEnumerator CmdAllianceRecommend()
    {
        yield return new WaitForSeconds(300f);
        if (PlayerData.IsLogin && (PlayerData.MyAlliance == null || PlayerData.MyAlliance.info == null) && PlayerData.RoleInfo.firstJoinGuild == 0)
        {
            UI_AllianceTips.Create();
        }
    }
}
