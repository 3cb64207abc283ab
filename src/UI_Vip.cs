/*
 * VIP screen where the player pages through VIP levels with left and right arrows. m_ShowLv is the
 * level being viewed and starts at the player's own level. Init fills the header from the player's
 * real VIP level and experience, and fills the body (description, price and two gift panels) from
 * m_ShowLv. It is called again after each page change and after each reward claim.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UI_Vip : MonoBehaviour
{
    int m_ShowLv;

    public static void OpenUIVip(Action callback = null)
    {
        List<string> list = new List<string>();
        list.Add(UIFactory.GetResPath<UI_Vip>());
        CoroutineHost.GetCoroutineHost().StartCoroutine(ResourceMgr.LoadResBundle(list, delegate()
        {
            UI_Vip ui = UIFactory.CreateGetUI<UI_Vip>();
            ui.m_ShowLv = PlayerData.VipInfo.lv;
            ui.Init();
            if (callback != null)
            {
                callback();
            }
        }, true));
    }

    void Awake()
    {
        UIEventListener.Get(transform.Find("fanhui").gameObject).onClick = delegate(GameObject _obj)
        {
            UITool.ReturnLastUI();
        };
        UIEventListener.Get(transform.Find("xinxi/zuo").gameObject).onClick = delegate(GameObject _obj)
        {
            // The lower bound is level 0.
            if (m_ShowLv > 0)
            {
                m_ShowLv--;
                Init();
            }
        };
        UIEventListener.Get(transform.Find("xinxi/you").gameObject).onClick = delegate(GameObject _obj)
        {
            // Upper bound: m_ShowLv can reach GetVipCount() itself, because the check runs before
            // the increment.
            if (m_ShowLv < GameLocalData.GetVipCount())
            {
                m_ShowLv++;
                Init();
            }
        };
        UIEventListener.Get(transform.Find("libao/mianfei/anniu").gameObject).onClick = delegate(GameObject _obj)
        {
            GetReward(1);
        };
        UIEventListener.Get(transform.Find("libao/fufei/anniu").gameObject).onClick = delegate(GameObject _obj)
        {
            GetReward(2);
        };
    }

    public void Init()
    {
        VipInfo vip = PlayerData.VipInfo;
        // At the highest level there is no next row, so only the raw experience is shown, without
        // a target.
        VipDB next = GameLocalData.GetVipDBByLv(vip.lv + 1);
        transform.Find("top/dengji").GetComponent<UILabel>().text = "VIP" + vip.lv;
        // Example: exp 350 with next.Exp 500 shows "350/500".
        transform.Find("top/jingyan").GetComponent<UILabel>().text = next == null ? vip.exp.ToString() : vip.exp + "/" + next.Exp;
        VipDB db = GameLocalData.GetVipDBByLv(m_ShowLv);
        transform.Find("xinxi/biaoti").GetComponent<UILabel>().text = "VIP" + m_ShowLv;
        transform.Find("xinxi/miaoshu").GetComponent<UILabel>().text = GameLocalData.GetLocalText(db.Desc);
        transform.Find("libao/fufei/jiage").GetComponent<UILabel>().text = db.Pri;
        SetGift(transform.Find("libao/mianfei"), vip.freegiftlist);
        SetGift(transform.Find("libao/fufei"), vip.paygiftlist);
    }

    void SetGift(Transform gift, List<int> gotList)
    {
        // Gift state for the viewed level. The claim button shows only when the gift is unclaimed
        // and the level has been reached. Example: a VIP 3 player viewing level 5 sees neither the
        // button nor the claimed mark.
        bool isGot = gotList.Contains(m_ShowLv);
        gift.Find("anniu").gameObject.SetActive(!isGot && m_ShowLv <= PlayerData.VipInfo.lv);
        gift.Find("yilingqu").gameObject.SetActive(isGot);
    }

    void GetReward(int type)
    {
        // Type 1 is bound to the "mianfei" panel's button and type 2 to the "fufei" panel's
        // button; the request is for the level being viewed.
        StartCoroutine(NetCmd.GetVipReward(type, m_ShowLv, delegate()
        {
            // Init re-reads PlayerData.VipInfo after the response, so the gift panels refresh.
            Init();
            CoroutineHost.GetCoroutineHost().StartCoroutine(UI_Reward.CreateReward());
        }));
    }
}
