/*
 * Shows a modal payment-method popup for a chosen recharge entry. OpenUIRecharge loads the popup's
 * bundle, creates it and passes the RechargeData to Init. Awake grays the background and wires
 * three buttons: two each record a payment type, request order info from the server for the
 * entry's id and pass it to a MoblieInterFace plugin call, and all three close the popup.
 */
using System.Collections.Generic;
using UnityEngine;


public class UI_RechargePopup : MonoBehaviour
{
    RechargeData m_Data;
    /// <summary>
    /// Shared across all popup instances because it is static; it is not reset when a popup closes.
    /// </summary>
    public static Dictionary<string, int> UnfinishDict=new Dictionary<string, int>();
    public static void OpenUIRecharge(RechargeData data)
    {
        CoroutineHost host = CoroutineHost.GetCoroutineHost();

        List<string> path = new List<string>
        {
            UIFactory.GetResPath<UI_RechargePopup>()
        };
        // Init runs only after creation inside the load callback, so m_Data is null until the
        // bundle has loaded.
        host.StartCoroutine(ResourceMgr.LoadResBundle(path, delegate()
                                                                {
                                                                    UI_RechargePopup ui =
                                                                        UIFactory.CreateGetUI<UI_RechargePopup>(null, false);
                                                                    ui.Init(data);
                                                                }, true));
    }

    void Init(RechargeData data)
    {
        m_Data = data;
    }


    void Awake()
    {
        // Puts a gray shade at 0.7 behind this popup through UIFactory.GrayShade.
        UIFactory.GrayShade(-1, gameObject, 0.7f);
        // Awake runs before Init, but the handlers read m_Data only when clicked, by which point
        // Init has already stored it.
        UIEventListener.Get(transform.Find("tankuang/weixin/lmzdlan").gameObject).onClick = delegate(GameObject btn)
                                                                                        {
                                                                                            m_Data.RType = RechargeType.WeiXin;
                                                                                            int id = m_Data.ID;
                                                                                            // The server returns order info for the entry id,
                                                                                            // and the callback passes that string on to
                                                                                            // PluginWechatPay.
                                                                                            StartCoroutine(NetCmd.GetWeixinPayInfo(id, (orderinfo) =>
                                                                                             {                                                                                            
                                                                                                 Debug.Log("orderinfo: " + orderinfo);
                                                                                                 MoblieInterFace.PluginWechatPay(orderinfo);
                                                                                             }));
                                                                                            UIFactory.DestroyUI<UI_RechargePopup>();
                                                                                        };
        UIEventListener.Get(transform.Find("tankuang/zhifubao/grzdlan").gameObject).onClick = delegate(GameObject btn)
                                                                                         {
                                                                                             m_Data.RType = RechargeType.ZhiFuBao;
                                                                                             int id = m_Data.ID;
                                                                                             // Same flow as the first button, using GetAliPayInfo
                                                                                             // and PluginAliPay instead.
                                                                                             StartCoroutine(NetCmd.GetAliPayInfo(id, (orderinfo) =>
                                                                                                 {
                                                                                                     Debug.Log("orderinfo: " + orderinfo);
                                                                                                     MoblieInterFace.PluginAliPay(orderinfo);
                                                                                                 }));
                                                                                             UIFactory.DestroyUI<UI_RechargePopup>();
                                                                                         };

        UIEventListener.Get(transform.Find("tankuang/guanbi").gameObject).onClick = delegate(GameObject btn)
        {
            UIFactory.DestroyUI<UI_RechargePopup>();
        };
    }
    void Start()
    {
        
    }
    void Update()
    {
        
    }

    /// <summary>
    /// Logs the order info and hands it to PluginWechatPay, the same steps as the first button's
    /// callback.
    /// </summary>
    private static void Recharge_WeiXin_OK(string orderinfo)
    {
        Debug.Log("orderinfo: " + orderinfo);
        MoblieInterFace.PluginWechatPay(orderinfo);
    }

    /// <summary>
    /// Logs the order info and hands it to PluginAliPay, the same steps as the second button's
    /// callback.
    /// </summary>
    private static void Recharge_ZhiFuBao_OK(string orderinfo)
    {
        Debug.Log("orderinfo: " + orderinfo);
        MoblieInterFace.PluginAliPay(orderinfo);
    }
}
