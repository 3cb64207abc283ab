/*
 * Fetches another player's details from the server, loads this popup's resource bundle, then
 * builds the popup from the fetched fields and stores the caller's callback. Create chains the two
 * coroutines, so the UI is only created once both have completed. Awake wires the mail, friend and
 * alliance buttons, and every handler reads m_Data, so they rely on Init having run first. The
 * mail and alliance handlers call the stored callback before passing parameters to UI_Bottom.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerOtherInfoData
{
    public int icon;
    public string name;
    public string gname;
    public long gid;
    public long id;
    public int vip;
    public int fightP;
    public int isLandNo;
    public int heroid;
    public int heroquality;
    public long gongxun;
    public int herolv;
}

public class UI_PlayerOtherInfo : MonoBehaviour 
{
    /// <summary>
    /// Assigned only in Init; every button handler reads its id, name or gid.
    /// </summary>
    private PlayerOtherInfoData m_Data;
    /// <summary>
    /// Assigned in Create after Init and may be null, so each handler checks it before invoking.
    /// </summary>
    private System.Action m_Callback;

    public static void Create(long roleid, System.Action callback)
    {
        CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.GetOtherRoleInfo(roleid,
                        delegate(OtherPlayerInfo obj)
                        {
                            CoroutineHost cor = CoroutineHost.GetCoroutineHost();
                            List<string> list = new List<string>();
                            // The bundle list holds a single entry, this popup's own resource
                            // path.
                            list.Add(UIFactory.GetResPath<UI_PlayerOtherInfo>());
                            cor.StartCoroutine(ResourceMgr.LoadResBundle(list, delegate()
		                           {
		                               PlayerOtherInfoData data = new PlayerOtherInfoData();
                                       data.icon = obj.icon;
                                       data.name = obj.name;
                                       data.id = obj.roleId;
                                       data.vip = obj.vipLevel;
                                       data.fightP = obj.zhandouli;
                                       data.isLandNo = obj.countryId;
                                       data.gname = obj.guildName;
                                       data.gid = obj.gid;
                                       data.gongxun = obj.gongxun;
                                       data.heroid = obj.protecterID;
                                       data.heroquality = obj.protecterQuality;
                                       // Init runs before the callback is stored, so Init itself
                                       // must not depend on m_Callback.
                                       UI_PlayerOtherInfo ret = UIFactory.CreateGetUI<UI_PlayerOtherInfo>();
                                       ret.Init(data);
                                       ret.m_Callback = callback;
		                           }, true));
                        }));
    }

    void Awake()
    {
        UICommon.ScreenAutoFit(gameObject);
        UIFactory.GrayShade(-1, gameObject, 0.7f);

        UIEventListener.Get(transform.Find("popup/anniu/youjian/mail").gameObject).onClick = delegate(GameObject obj) {
            // Asks the server for a group id for the viewed player; the callback fires before
            // UI_Bottom is configured.
            StartCoroutine(NetCmd.GetGroupId(m_Data.id, delegate(long _obj) 
            {
                if (m_Callback != null)
                {
                    m_Callback();
                }
                // A positive id is added before the name, so UI_Bottom receives two parameters;
                // zero or negative gives only the name.
                if (_obj > 0)
                {
                    UI_Bottom bottom = UIFactory.FindUI<UI_Bottom>();
                    bottom.AddInitParam(_obj.ToString());
                    bottom.AddInitParam(m_Data.name);
                    bottom.Init(30);
                }
                else
                {
                    UI_Bottom bottom = UIFactory.FindUI<UI_Bottom>();
                    bottom.AddInitParam(m_Data.name);
                    bottom.Init(30);
                }
            }));
        };
        UIEventListener.Get(transform.Find("popup/anniu/haoyou/haoyou_tubiao").gameObject).onClick = delegate(GameObject obj) {
            // The popup is destroyed only after the AddFriend request reports back, not on click.
            StartCoroutine(NetCmd.AddFriend(m_Data.id, delegate
            {
                UIFactory.DestroyUI<UI_PlayerOtherInfo>();
            }));
        };
        UIEventListener.Get(transform.Find("popup/anniu/lianmeng/alliance").gameObject).onClick = delegate(GameObject obj) {
            if (m_Callback != null)
            {
                m_Callback();
            }
            UI_Bottom bottom = UIFactory.FindUI<UI_Bottom>();
            // Four parameters go in this order: the viewed player's gid, int.MaxValue as text,
            // then "0" twice.
            bottom.AddInitParam(m_Data.gid.ToString());
            bottom.AddInitParam(int.MaxValue.ToString());
            bottom.AddInitParam("0");
            bottom.AddInitParam("0");
            bottom.Init(29);
        };

        // Moves the zhandouli label to the qundao label's x while keeping its own y and z, so both
        // labels line up in one column.
        transform.Find("popup/duandi/shang/zhandouli").localPosition = new Vector3(transform.Find("popup/duandi/shang/qundao").localPosition.x, 
                                                                        transform.Find("popup/duandi/shang/zhandouli").localPosition.y, 
                                                                        transform.Find("popup/duandi/shang/zhandouli").localPosition.z);
        UITool.UIPopUp(gameObject);
    }

    void Start()
    {

    }

    void Update()
    {

    }

    void Init(PlayerOtherInfoData data)
    {
        m_Data = data;
        UITool.ChangeSprIcon(transform.Find("popup/touxiang/touxiang").GetComponent<UISprite>(),
                             data.icon);
        transform.Find("popup/duandi/shang/qundao").GetComponent<UILabel>().text = GameLocalData.GetLocalText("Islands") + ":" + data.isLandNo;
        transform.Find("popup/duandi/shang/zhandouli").GetComponent<UILabel>().text = GameLocalData.GetLocalText("fightP") + ":" + data.fightP;
		// The VIP label is hidden, yet its text is still filled in below.
		transform.Find("popup/duandi/shang/dengji_lbl").gameObject.SetActive(false);
        transform.Find("popup/duandi/shang/dengji_lbl").GetComponent<UILabel>().text = "VIP " + data.vip;
        // With gname "Abc" and name "Bob" the label reads "(Abc)Bob"; an empty guild name shows
        // just "Bob".
        if (data.gname == string.Empty)
        {
            transform.Find("popup/duandi/shang/wjmc").GetComponent<UILabel>().text = data.name;
        }
        else
        {
            transform.Find("popup/duandi/shang/wjmc").GetComponent<UILabel>().text = "(" + data.gname + ")" + data.name;
        }
        // A gid of 0 hides the alliance button.
        if (m_Data.gid == 0)
        {
            transform.Find("popup/anniu/lianmeng").gameObject.SetActive(false);
        }
        // Also hidden when the viewed player shares the local player's alliance; the null checks
        // guard a missing alliance or alliance info.
        if (PlayerData.MyAlliance != null && PlayerData.MyAlliance.info != null && PlayerData.MyAlliance.info.id == data.gid)
        {
            transform.Find("popup/anniu/lianmeng").gameObject.SetActive(false);
        }
    }
}
