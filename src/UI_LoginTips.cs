/*
 * Shows a VIP popup with a text line, the current VIP level, and a level-up mark that can be on or
 * off. OpenUILoginTips shows the login-experience message at most once per grant timestamp, and
 * OpenVipLvUp always shows the level-up version. Both go through Open, which loads the bundle and
 * fills the labels.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_LoginTips : MonoBehaviour
{
    public static void OpenUILoginTips()
    {
        VipInfo vip = PlayerData.VipInfo;
        // Skips the popup when there is no login experience, or when the stored flag already holds
        // this grant's addexpTime, meaning it was already shown.
        if (vip.loginexp <= 0 || GameLocalFlag.GetValue("LoginTips", "time") == vip.addexpTime.ToString())
        {
            return;
        }
        // The timestamp is stored before the popup opens, so the same grant is not shown twice.
        GameLocalFlag.SetValue("LoginTips", "time", vip.addexpTime.ToString());
        Open(string.Format(GameLocalData.GetLocalText("VipLoginExp"), vip.loginexp), vip.IsLvUp);
    }

    public static void OpenVipLvUp()
    {
        Open(string.Format(GameLocalData.GetLocalText("VipLvUp"), PlayerData.VipInfo.lv), true);
    }

    static void Open(string text, bool isLvUp)
    {
        List<string> list = new List<string>();
        list.Add(UIFactory.GetResPath<UI_LoginTips>());
        CoroutineHost.GetCoroutineHost().StartCoroutine(ResourceMgr.LoadResBundle(list, delegate()
        {
            UI_LoginTips ui = UIFactory.CreateGetUI<UI_LoginTips>();
            ui.transform.Find("tan/wenzi").GetComponent<UILabel>().text = text;
            ui.transform.Find("tan/vip").GetComponent<UILabel>().text = "VIP" + PlayerData.VipInfo.lv;
            ui.transform.Find("tan/shengji").gameObject.SetActive(isLvUp);
        }, true));
    }

    void Awake()
    {
        UICommon.ScreenAutoFit(gameObject);
        UIFactory.GrayShade(-1, gameObject);
    }
}
