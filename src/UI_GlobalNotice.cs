/*
 * Runs a single on-screen banner fed by a static queue of notice strings. UpdateGlobalNotice
 * queues the system notices that are due, and PlayHornNotice queues one given message. Show
 * creates the banner only when the queue has entries and no banner exists. The banner's Update
 * then shows one queued message every 8 seconds and destroys itself once the queue is empty.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class UI_GlobalNotice : MonoBehaviour
{
    static List<string> s_NoticeList = new List<string>();
    float m_Time = 0f;

    public static void UpdateGlobalNotice()
    {
        long now = ServerData.SystemTime;
        List<NoticeBean> list = PlayerData.SysNotice.SyNotice;
        for (int i = 0; i < list.Count; i++)
        {
            NoticeBean bean = list[i];
            // A notice is due inside its begin/end window once space seconds have passed since its
            // last play. Times are compared in milliseconds, hence space * 1000. Example: space 60
            // and lastplayTime 1,000,000 means it is due again at now >= 1,060,000.
            if (now >= bean.beginTime && now <= bean.endTime && now - bean.lastplayTime >= bean.space * 1000L)
            {
                // Stamping the play time makes the next check wait a full interval again.
                bean.lastplayTime = now;
                string des = GameLocalData.GetErrDes(bean.code);
                s_NoticeList.Add(bean.param != null && bean.param.Count > 0 ? string.Format(des, bean.param.ToArray()) : des);
            }
        }
        Show();
    }

    public static void PlayHornNotice(string content)
    {
        s_NoticeList.Add(content);
        Show();
    }

    public static IEnumerator sendlaba(string content, Action callback)
    {
        // Empty content sends nothing, and callback is not invoked.
        if (string.IsNullOrEmpty(content))
        {
            yield break;
        }
        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.SendLaba(content, callback));
    }

    static void Show()
    {
        // When a banner already exists it will drain the newly queued entries itself, so no second
        // one is created.
        if (s_NoticeList.Count == 0 || UIFactory.FindUI<UI_GlobalNotice>() != null)
        {
            return;
        }
        List<string> list = new List<string>();
        list.Add(UIFactory.GetResPath<UI_GlobalNotice>());
        CoroutineHost.GetCoroutineHost().StartCoroutine(ResourceMgr.LoadResBundle(list, delegate()
        {
            UIFactory.CreateGetUI<UI_GlobalNotice>();
        }));
    }

    void Update()
    {
        // m_Time starts at 0, so the first message shows on the first frame.
        m_Time -= Time.deltaTime;
        if (m_Time > 0f)
        {
            return;
        }
        if (s_NoticeList.Count == 0)
        {
            UIFactory.DestroyUI<UI_GlobalNotice>();
            return;
        }
        transform.Find("gonggao/wenzi").GetComponent<UILabel>().text = s_NoticeList[0];
        s_NoticeList.RemoveAt(0);
        m_Time = 8f;
    }
}
