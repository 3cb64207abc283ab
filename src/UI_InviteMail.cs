/*
 * Shows an alliance invitation mail and lets the player accept or refuse it. Create first asks the
 * server for the guild named by the mail's first parameter. It then loads the window's bundle and
 * fills an InviteMailData from that guild and the local mail record before calling Init. Accepting
 * or refusing sends the choice to the server; on success, the choice is recorded in both the data
 * and the mail info, the mail is written locally and the buttons are refreshed.
 */
using UnityEngine;
using System.Collections.Generic;

public class InviteMailData{
    public long id;
    public string title;
    public long time;
    public int icon;//联盟徽章
    public string allianceName;//联盟名称
    public string commandName;//指挥官名称
    public int memCnt;//联盟人数
    public int memMax;//联盟上限
	public int langType;//语种
    public long fightP;//战斗力
    public List<string> lbls;//标签列表
    public string mailContent;//内容
    public int processType;//1被接受 2被拒绝
}
public class UI_InviteMail : MonoBehaviour {
    private InviteMailData m_Data;
    private MailDetailInfo m_Info;
    public static void Create(MailDetailInfo info)
    {
        CoroutineHost host = CoroutineHost.GetCoroutineHost();

        host.StartCoroutine(NetCmd.GetGuildByName(info.param[0], (GuildInfo obj) => 
        {
            CoroutineHost host1 = CoroutineHost.GetCoroutineHost();
            List<string> tempList = new List<string>();
            tempList.Add(UIFactory.GetResPath<UI_InviteMail>());
            host1.StartCoroutine(ResourceMgr.LoadResBundle(tempList, delegate()
            {
                var m_UITitleAttackBoss = UIFactory.CreateGetUI<UI_InviteMail>();
                var data = new InviteMailData();
                data.id = info.mailId;
                // The mail table record is looked up by the mail's type; it supplies the title key
                // and the text format, which is filled with the mail's parameters.
                var mailDB = GameLocalData.GetMailDBByID(info.type);
                data.title = GameLocalData.GetLocalText(mailDB.MainTitle);
                data.time = info.sendTime;
                data.mailContent = string.Format(GameLocalData.GetLocalText(mailDB.Text), info.param.ToArray());
                data.allianceName = obj.name;
                data.commandName = obj.leaderName;
                data.memCnt = obj.count;
                data.memMax = obj.limit;
                data.fightP = obj.fightP;
                data.icon = obj.icon;
				data.langType = obj.langtype;
                data.lbls = GameLocalData.GetAllianceLbl(obj.label);
                data.processType = info.processType;
                m_UITitleAttackBoss.Init(data, info);
            }, true));
        }));
    }
    void Awake()
    {
        UICommon.ScreenAutoFit(gameObject, true);
        UIFactory.GrayShade(-1, gameObject, 0.7f);
        // These handlers read m_Data and m_Info at click time, and Init sets both only after Awake
        // has already run.
        UIEventListener.Get(transform.Find("youjian/anniu/an").gameObject).onClick = delegate(GameObject _obj)
        {
            // This button sends 2, which becomes processType 2 and is shown as refused; the other
            // button sends 1, shown as accepted. The updated mail info is written back through
            // UI_MailMain.writeMailToLocal.
            StartCoroutine(NetCmd.ProcessYaoqing(m_Data.allianceName, 2, delegate()
            {
                
                m_Data.processType = 2;
                m_Info.processType = 2;
                UI_MailMain.writeMailToLocal(m_Info.mailId, m_Info);
                refresh(m_Data);
            }));
        };
        UIEventListener.Get(transform.Find("youjian/anniu/an1").gameObject).onClick = delegate(GameObject _obj)
        {
            StartCoroutine(NetCmd.ProcessYaoqing(m_Data.allianceName, 1, delegate()
            {
                m_Data.processType = 1;
                m_Info.processType = 1;
                UI_MailMain.writeMailToLocal(m_Info.mailId, m_Info);
                refresh(m_Data);
            }));
        };
        UIEventListener.Get(transform.Find("youjian/guanbi").gameObject).onClick = delegate(GameObject _obj)
        {
            UIFactory.DestroyUI<UI_InviteMail>();
        };
        transform.Find("youjian/content1").GetComponent<UILabel>().pivot = UIWidget.Pivot.TopLeft;
        transform.Find("youjian/content1").GetComponent<UILabel>().overflowMethod = UILabel.Overflow.ResizeHeight;
        UITool.UIPopUp(this.gameObject);
    }
    void Start()
    {
        // The back key slot is a single shared callback, set here and cleared in OnDestroy, so
        // only the window that assigned it last reacts.
        UIFactory.BackKeyCallback = delegate()
        {
            UIFactory.DestroyUI<UI_InviteMail>();
        };
    }
    void OnDestroy()
    {
        UIFactory.BackKeyCallback = null;
    }
    // Update is called once per frame
    void Update()
    {
    }
    private void Init(InviteMailData data, MailDetailInfo info)
    {
        m_Data = data;
        m_Info = info;
        // refresh runs first, so an invitation already handled opens without the accept and refuse
        // buttons.
        refresh(data);

        transform.Find("youjian/youjianbiaot").GetComponent<UILabel>().text = data.title;//邮件标题
        int passTime = TimeTools.GetSpanTime(data.time);
        // The span from GetSpanTime is negated and divided by ten before being formatted as the
        // age text.
        transform.Find("youjian/fubiao").GetComponent<UILabel>().text = UITool.ChangeSecToTime(-passTime/10);
        transform.Find("youjian/lmxx/lmmc").GetComponent<UILabel>().text = data.allianceName;
        UITool.ChangeSprIcon(transform.Find("youjian/lmxx/battle_mark").GetComponent<UISprite>(), data.icon);
        transform.Find("youjian/lmxx/renshu").GetComponent<UILabel>().text = data.memCnt + "/" + data.memMax;
        transform.Find("youjian/lmxx/zhg").GetComponent<UILabel>().text = GameLocalData.GetLocalText("Commander")+": " + data.commandName;
        transform.Find("youjian/lmxx/zhandouli").GetComponent<UILabel>().text = data.fightP.ToString();
		transform.Find("youjian/lmxx/zwen").GetComponent<UILabel>().text = GameLocalData.LangName(data.langType);
        // Only two label slots exist: alliance labels beyond two are not shown, and unused slots
        // are hidden, so one label shows lbl1 and hides lbl2.
        for (int i = 0; i < 2; i++)
        {
            if (i < data.lbls.Count)
            {
                transform.Find("youjian/lmxx/lbl"+(i+1)).gameObject.SetActive(true);
                transform.Find("youjian/lmxx/lbl" + (i + 1) + "/chb").GetComponent<UILabel>().text = data.lbls[i];
            }
            else
            {
                transform.Find("youjian/lmxx/lbl" + (i + 1)).gameObject.SetActive(false);
            }
        }
        transform.Find("youjian/content1").GetComponent<UILabel>().text = data.mailContent;
    }
    private void refresh(InviteMailData data)
    {
        // A processType of 0 leaves both buttons as they are; any other value hides them and shows
        // the status label, with 1 shown as accepted and every other nonzero value as refused.
        if (data.processType != 0)
        {
            transform.Find("youjian/anniu/an").gameObject.SetActive(false);
            transform.Find("youjian/anniu/an1").gameObject.SetActive(false);

            transform.Find("youjian/anniu/jiaru").gameObject.SetActive(false);
            transform.Find("youjian/anniu/jujue").gameObject.SetActive(true);

            if (data.processType == 1)
            {
                transform.Find("youjian/anniu/jujue").GetComponent<UILabel>().text = GameLocalData.GetLocalText("HasAccept");
            }
            else
            {
                transform.Find("youjian/anniu/jujue").GetComponent<UILabel>().text = GameLocalData.GetLocalText("HasRefuse");
            }
        }
    }
}
