using System;
using System.Collections.Generic;
using UnityEngine;
public class UI_Protecter1 : MonoBehaviour
{
    /// <summary>
    /// Static, so every instance shares it and a later Init overwrites it; Update reads it to
    /// decide whether the name label may be reset to the local player's name.
    /// </summary>
    public static int m_Type;
	/// <summary>
	/// Loads the panel's resource bundle and then shows the local player's own data through
	/// Init(int); the optional callback runs after loading and before the panel is created.
	/// </summary>
	public static void OpenUIProtecter1(int type, Action callback = null)
	{
		CoroutineHost coroutineHost = CoroutineHost.GetCoroutineHost();
		// Holds a single entry, the resource path UIFactory reports for this panel type, which
		// LoadResBundle must finish loading before the UI can be created.
		List<string> toLoadList = new List<string>
		{
			UIFactory.GetResPath<UI_Protecter1>()
		};
		coroutineHost.StartCoroutine(ResourceMgr.LoadResBundle(toLoadList, delegate
		{
			if (callback != null)
			{
                callback();
			}
            // The null and false arguments are passed straight to UIFactory; Init must follow
            // creation because it reads child transforms of the created panel.
            UI_Protecter1 aiTownHall = UIFactory.CreateGetUI<UI_Protecter1>(null, false);
            aiTownHall.Init(type);
		}, true));
    }

    /// <summary>
    /// Two chained coroutines: first NetCmd.GetOtherRoleInfo fetches the role with id rid, then,
    /// inside its callback, the panel bundle is loaded, so nothing is shown until both complete.
    /// </summary>
    public static void OpenUIProtecter1(long rid,int type, Action callback = null)
    {
        CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.GetOtherRoleInfo(rid, (obj) => {
            CoroutineHost coroutineHost = CoroutineHost.GetCoroutineHost();
            List<string> toLoadList = new List<string>
		{
			UIFactory.GetResPath<UI_Protecter1>()
		};
            coroutineHost.StartCoroutine(ResourceMgr.LoadResBundle(toLoadList, delegate
            {
                // Copies the server reply field by field into PlayerOtherInfoData, the shape
                // Init(int, PlayerOtherInfoData) and setProtecterInfo(data) read; a field added to
                // the reply is not shown unless it is also copied here.
                var playerInfo = new PlayerOtherInfoData();
                playerInfo.icon = obj.icon;
                playerInfo.name = obj.name;
                playerInfo.id = obj.roleId;
                playerInfo.vip = obj.vipLevel;
                playerInfo.fightP = obj.zhandouli;
                playerInfo.isLandNo = obj.countryId;
                playerInfo.gname = obj.guildName;
                playerInfo.gid = obj.gid;
                playerInfo.heroid = obj.protecterID;
                playerInfo.heroquality = obj.protecterQuality;
                playerInfo.herolv = obj.herolv;
                playerInfo.gongxun = obj.gongxun;
                // The callback fires before the panel exists, the same order as the other
                // overload.
                if (callback != null)
                {
                    callback();
                }
                UI_Protecter1 aiTownHall = UIFactory.CreateGetUI<UI_Protecter1>(null, false);
                aiTownHall.Init(type, playerInfo);
            }, true));
        }));
    }
    /// <summary>
    /// Fills the panel for another player: editing and stamina widgets are hidden, the header,
    /// protector and tab buttons are filled from data, and the three tab buttons get handlers
    /// suited to a foreign player.
    /// </summary>
    private void Init(int type, PlayerOtherInfoData data)
    {
        m_Type = type;
        // These children are hidden because they only make sense for the local player, whose
        // Init(int) leaves them as the prefab has them.
        transform.Find("toubu/bianji").gameObject.SetActive(false);
        transform.Find("toubu/tilizhi").gameObject.SetActive(false);
        transform.Find("toubu/tilizhi999").gameObject.SetActive(false);
        transform.Find("toubu/tl_tubiao").gameObject.SetActive(false);
        transform.Find("toubu/xiugai").gameObject.SetActive(false);
        transform.Find("zhongjian/shouhuzhe/heronr2/shizi").gameObject.SetActive(false);
        transform.Find("zhongjian/shouhuzhe/heronr1/bianji").gameObject.SetActive(false);

        // An empty or null guild name gives just the name; otherwise the guild is appended in
        // parentheses, e.g. "Ann (Reds)".
        if (string.IsNullOrEmpty(data.gname))
        {
            transform.Find("toubu/gamer").GetComponent<UILabel>().text = data.name;
        }
        else
        {
            transform.Find("toubu/gamer").GetComponent<UILabel>().text = data.name + " (" + data.gname + ")";
        }

        transform.Find("toubu/zhandouli999").GetComponent<UILabel>().text = data.fightP.ToString();
        transform.Find("toubu/gongxun999").GetComponent<UILabel>().text = data.gongxun.ToString();

        setPlayerIcon(data.icon);

        setProtecterInfo(data);

        // A gid of zero or less disables the yeqian2 button under shuxing; its click handler below
        // is assigned either way.
        if(data.gid<=0)
        {
            transform.Find("yeqian/shuxing/yeqian2").GetComponent<UIButton>().isEnabled = false;
        }
        transform.Find("yeqian/shuxing/shuxing").GetComponent<UILabel>().text = GameLocalData.GetLocalText("otherplayer1");
        // onClick is assigned with =, so when Awake has already run this replaces Awake's handler
        // on the same button instead of adding a second one.
        UIEventListener.Get(transform.Find("yeqian/shuxing/yeqian2").gameObject).onClick = delegate (GameObject _obj)
        {
            Debug.LogError("联盟");
            UI_Bottom uI = UIFactory.FindUI<UI_Bottom>();
            // Four init params are queued before uI.Init(29, null): the guild id, int.MaxValue as
            // text, then "0" twice; their order is what UI_Bottom receives.
            uI.AddInitParam(data.gid.ToString());
            uI.AddInitParam(int.MaxValue.ToString());
            uI.AddInitParam("0");
            uI.AddInitParam("0");
            uI.Init(29, null);
        };

        // A null result from PlayerData.GetFriend means data.id is not in the friend list, so the
        // add button stays enabled; an existing friend gets the "friendsh" text and a disabled
        // button.
        if (PlayerData.GetFriend(data.id) == null)//如果没加好友
        {
            transform.Find("yeqian/chengjiu/chengjiu").GetComponent<UILabel>().text = GameLocalData.GetLocalText("otherplayer2");
        }
        else
        {
            transform.Find("yeqian/chengjiu/chengjiu").GetComponent<UILabel>().text = GameLocalData.GetLocalText("friendsh");
            transform.Find("yeqian/chengjiu/yeqian2").GetComponent<UIButton>().isEnabled = false;
        }

        
        UIEventListener.Get(transform.Find("yeqian/chengjiu/yeqian2").gameObject).onClick = delegate (GameObject _obj)
        {
            Debug.LogError("好友");
            // The success callback disables the button, shows a hint and changes the label, so a
            // second request cannot be sent from this panel after success.
            StartCoroutine(NetCmd.AddFriend(data.id, ()=> {
                transform.Find("yeqian/chengjiu/yeqian2").GetComponent<UIButton>().isEnabled = false;
                UI_Tips.MessageHint(null, GameLocalData.GetLocalText("addfriend"));
                transform.Find("yeqian/chengjiu/chengjiu").GetComponent<UILabel>().text = GameLocalData.GetLocalText("applyingAlliance");
            }));
        };

        transform.Find("yeqian/set/set").GetComponent<UILabel>().text = GameLocalData.GetLocalText("otherplayer3");
        UIEventListener.Get(transform.Find("yeqian/set/yeqian2").gameObject).onClick = delegate (GameObject _obj)
        {
            Debug.LogError("聊天");
            // GetGroupId returns a number; a positive value is passed to UI_Bottom as the first
            // param before the name, and zero or less sends only the name, so UI_Bottom's page 30
            // gets one or two params.
            StartCoroutine(NetCmd.GetGroupId(data.id, (obj) => {
                if(obj>0)
                {
                    UI_Bottom uI = UIFactory.FindUI<UI_Bottom>();
                    uI.AddInitParam(obj.ToString());
                    uI.AddInitParam(data.name);
                    uI.Init(30, null);
                }
                else
                {
                    UI_Bottom uI = UIFactory.FindUI<UI_Bottom>();
                    uI.AddInitParam(data.name);
                    uI.Init(30, null);
                }
            }));
        };
    }
    /// <summary>
    /// Fills the panel from the local PlayerData, including stamina as current/max, e.g. "45/120",
    /// and disables the yeqian2 button under chengjiu.
    /// </summary>
    private void Init(int type)
    {
        m_Type = type;
        // Both MyAlliance and its info are checked, since either may be null when the player has
        // no alliance; then only the plain name is shown.
        if (PlayerData.MyAlliance != null && PlayerData.MyAlliance.info != null)
        {
            transform.Find("toubu/gamer").GetComponent<UILabel>().text = PlayerData.Name + " (" + PlayerData.MyAlliance.info.name + ")";
        }
        else
        {
            transform.Find("toubu/gamer").GetComponent<UILabel>().text =PlayerData.Name;
        }

        transform.Find("toubu/zhandouli999").GetComponent<UILabel>().text = PlayerData.RoleInfo.fightP.ToString();
        transform.Find("toubu/gongxun999").GetComponent<UILabel>().text = PlayerData.RoleInfo.gongxun.ToString();
        transform.Find("toubu/tilizhi999").GetComponent<UILabel>().text = PlayerData.GetTili() + "/" + PlayerData.GetTiliMax();
        transform.Find("yeqian/chengjiu/yeqian2").GetComponent<UIButton>().isEnabled = false;
        setPlayerIcon();
        setProtecterInfo();
    }

    /// <summary>
    /// True when getProtecter finds a captain, i.e. when any entry of PlayerData.CaptainList has
    /// islandId above zero.
    /// </summary>
    public static bool IsHaveProtecter
    {
        get
        {
            return getProtecter()!=null;
        }

    }

    /// <summary>
    /// Linear scan returning the first captain with islandId &gt; 0; an empty list or no match
    /// gives null, and with several matches the lowest index wins.
    /// </summary>
    private static Captain getProtecter()
    {
        for (int i = 0; i < PlayerData.CaptainList.Count; i++)
        {
            if (PlayerData.CaptainList[i].islandId > 0)
            {
                return PlayerData.CaptainList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Shows another player's protector from the flat fields of data; heroid of zero or less shows
    /// heronr2 and hides heronr1 and the three skill icons instead.
    /// </summary>
    public void setProtecterInfo(PlayerOtherInfoData data)
    {
        if (data.heroid > 0)
        {
            transform.Find("zhongjian/shouhuzhe/heronr1").gameObject.SetActive(true);
            // heroDB is looked up by hero id and quality together, so the same heroid with a
            // different heroquality may yield a different entry.
            HerosDB heroDB = GameLocalData.GetHerosDBByID(data.heroid, data.heroquality);

            transform.Find("zhongjian/shouhuzhe/heronr2").gameObject.SetActive(false);

            UITool.ChangeSprIcon(transform.Find("zhongjian/shouhuzhe/heronr1/hero").GetComponent<UISprite>(), heroDB.Paint1);
            // i runs 1 to 5, turning on xing1..xingN for N = Star; e.g. Star 3 shows xing1-xing3
            // and hides xing4 and xing5, and Star above 5 shows all five.
            for (int i = 1; i < 6; i++)
            {
                if (heroDB.Star >= i)
                {
                    transform.Find("zhongjian/shouhuzhe/heronr1/s5/xing" + i).gameObject.SetActive(true);
                }
                else
                {
                    transform.Find("zhongjian/shouhuzhe/heronr1/s5/xing" + i).gameObject.SetActive(false);
                }

            }

            // Level and exp are hidden here because PlayerOtherInfoData carries no exp; only
            // herolv is used, to pick skill data.
            transform.Find("zhongjian/shouhuzhe/heronr1/lv").gameObject.SetActive(false);

            UITool.ChangeKuang(transform.Find("zhongjian/shouhuzhe/heronr1/bai").GetComponent<UISprite>(), data.heroquality);

            // Each skill icon is looked up by skill id and the hero level, gets a collider so it
            // can be clicked, and opens UI_HeroSkillPopup with mode 4 for that skill; the handlers
            // capture heroDB and data.
            UITool.ChangeSprIcon(transform.Find("zhongjian/skill/skillicon1").GetComponent<UISprite>(), GameLocalData.GetSkillDBBySkillID(heroDB.Skill1, data.herolv).Icon);
            UITool.AddBoxCollider(transform.Find("zhongjian/skill/skillicon1"));
            UIEventListener.Get(transform.Find("zhongjian/skill/skillicon1").gameObject).onClick = delegate (GameObject _obj)
            {
                UI_HeroSkillPopup.Create(4, heroDB.Id, data.herolv, data.heroquality, -1, heroDB.Skill1);
            };
            UITool.ChangeSprIcon(transform.Find("zhongjian/skill/skillicon2").GetComponent<UISprite>(), GameLocalData.GetSkillDBBySkillID(heroDB.Skill2, data.herolv).Icon);
            UITool.AddBoxCollider(transform.Find("zhongjian/skill/skillicon2"));
            UIEventListener.Get(transform.Find("zhongjian/skill/skillicon2").gameObject).onClick = delegate (GameObject _obj)
            {
                UI_HeroSkillPopup.Create(4, heroDB.Id, data.herolv, data.heroquality, -1, heroDB.Skill2);
            };
            UITool.ChangeSprIcon(transform.Find("zhongjian/skill/skillicon3").GetComponent<UISprite>(), GameLocalData.GetSkillDBBySkillID(heroDB.Skill3, data.herolv).Icon);
            UITool.AddBoxCollider(transform.Find("zhongjian/skill/skillicon3"));
            UIEventListener.Get(transform.Find("zhongjian/skill/skillicon3").gameObject).onClick = delegate (GameObject _obj)
            {
                UI_HeroSkillPopup.Create(4,heroDB.Id, data.herolv, data.heroquality, -1, heroDB.Skill3);
            };
        }
        else
        {
            // The skill icons are only deactivated, never reactivated by the branch above, so a
            // panel that once showed no protector keeps them hidden if filled again.
            transform.Find("zhongjian/shouhuzhe/heronr1").gameObject.SetActive(false);

            transform.Find("zhongjian/skill/skillicon3").gameObject.SetActive(false);
            transform.Find("zhongjian/skill/skillicon2").gameObject.SetActive(false);
            transform.Find("zhongjian/skill/skillicon1").gameObject.SetActive(false);

            transform.Find("zhongjian/shouhuzhe/heronr2").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Same layout as the overload above but sourced from the local captain found by getProtecter,
    /// and additionally shows level, exp text and an exp bar.
    /// </summary>
    public void setProtecterInfo()
    {
        if (getProtecter() != null)
        {
            transform.Find("zhongjian/shouhuzhe/heronr1").gameObject.SetActive(true);
            // getProtecter is run a second time here; it returns the same captain as long as
            // CaptainList has not changed in between.
            Captain cap = getProtecter();
            HerosDB heroDB = GameLocalData.GetHerosDBByID(cap.tmpId, cap.quality);

            transform.Find("zhongjian/shouhuzhe/heronr2").gameObject.SetActive(false);

            UITool.ChangeSprIcon(transform.Find("zhongjian/shouhuzhe/heronr1/hero").GetComponent<UISprite>(), heroDB.Paint1);
            for (int i = 1; i < 6; i++)
            {
                // Uses the captain's own star count, not heroDB.Star as the other overload does.
                if (cap.star >= i)
                {
                    transform.Find("zhongjian/shouhuzhe/heronr1/s5/xing" + i).gameObject.SetActive(true);
                }
                else
                {
                    transform.Find("zhongjian/shouhuzhe/heronr1/s5/xing" + i).gameObject.SetActive(false);
                }

            }
            transform.Find("zhongjian/shouhuzhe/heronr1/lv/lv").GetComponent<UILabel>().text = cap.lv.ToString();
            int expMax = 0;
            // HeroMaxLevel is read from settings and parsed each call; a value that is not an
            // integer makes int.Parse throw. At max level the text is the "LvMax" string and the
            // bar is full.
            if (cap.lv == int.Parse(GameLocalData.GetSettingDBByParam("HeroMaxLevel").Value))
            {
                transform.Find("zhongjian/shouhuzhe/heronr1/lv/exp").GetComponent<UILabel>().text = GameLocalData.GetLocalText("LvMax");
                transform.Find("zhongjian/shouhuzhe/heronr1/lv/jindutiao").localScale = new Vector3(1, 1, 1);
            }
            else
            {
                // Exp needed is looked up for level lv + 1, i.e. the exp target to reach the next
                // level.
                expMax = GameLocalData.GetHerosLevelDB(heroDB.Id, cap.lv + 1);
                Debug.LogError("expMax: " + expMax);
                transform.Find("zhongjian/shouhuzhe/heronr1/lv/exp").GetComponent<UILabel>().text = cap.exp + "/" + expMax;
                // The guard skips the bar update when expMax is zero or less, so the float
                // division never runs with a zero divisor and the bar keeps its previous scale.
                // Example: exp 30 and expMax 120 give an x scale of 0.25.
                if (expMax > 0)
                {
                    transform.Find("zhongjian/shouhuzhe/heronr1/lv/jindutiao").localScale = new Vector3(cap.exp / (float)expMax, 1, 1);
                }
            }
            
            UITool.ChangeKuang(transform.Find("zhongjian/shouhuzhe/heronr1/bai").GetComponent<UISprite>(), cap.quality);

            // Skill data uses cap.lv, so the icons can change with the captain's level; each
            // handler captures cap and heroDB as they were at this call.
            UITool.ChangeSprIcon(transform.Find("zhongjian/skill/skillicon1").GetComponent<UISprite>(), GameLocalData.GetSkillDBBySkillID(heroDB.Skill1, cap.lv).Icon);
            UITool.AddBoxCollider(transform.Find("zhongjian/skill/skillicon1"));
            UIEventListener.Get(transform.Find("zhongjian/skill/skillicon1").gameObject).onClick = delegate (GameObject _obj)
            {
                UI_HeroSkillPopup.Create(4, heroDB.Id, cap.lv, cap.quality, -1, heroDB.Skill1);
            };
            UITool.ChangeSprIcon(transform.Find("zhongjian/skill/skillicon2").GetComponent<UISprite>(), GameLocalData.GetSkillDBBySkillID(heroDB.Skill2, cap.lv).Icon);
            UITool.AddBoxCollider(transform.Find("zhongjian/skill/skillicon2"));
            UIEventListener.Get(transform.Find("zhongjian/skill/skillicon2").gameObject).onClick = delegate (GameObject _obj)
            {
                UI_HeroSkillPopup.Create(4, heroDB.Id, cap.lv, cap.quality, -1, heroDB.Skill2);
            };
            UITool.ChangeSprIcon(transform.Find("zhongjian/skill/skillicon3").GetComponent<UISprite>(), GameLocalData.GetSkillDBBySkillID(heroDB.Skill3, cap.lv).Icon);
            UITool.AddBoxCollider(transform.Find("zhongjian/skill/skillicon3"));
            UIEventListener.Get(transform.Find("zhongjian/skill/skillicon3").gameObject).onClick = delegate (GameObject _obj)
            {
                UI_HeroSkillPopup.Create(4, heroDB.Id, cap.lv, cap.quality, -1, heroDB.Skill3);
            };
        }
        else
        {
            // Same fallback as the other overload: heronr2 becomes visible and the protector and
            // skill icons are hidden.
            transform.Find("zhongjian/shouhuzhe/heronr1").gameObject.SetActive(false);

            transform.Find("zhongjian/skill/skillicon3").gameObject.SetActive(false);
            transform.Find("zhongjian/skill/skillicon2").gameObject.SetActive(false);
            transform.Find("zhongjian/skill/skillicon1").gameObject.SetActive(false);

            transform.Find("zhongjian/shouhuzhe/heronr2").gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Writes the given icon id to the toubu/tu sprite; the no-argument overload uses
    /// PlayerData.Icon instead.
    /// </summary>
    public void setPlayerIcon(int icon)
    {
        UITool.ChangeSprIcon(transform.Find("toubu/tu").GetComponent<UISprite>(), icon);
    }

    public void setPlayerIcon()
    {
        UITool.ChangeSprIcon(transform.Find("toubu/tu").GetComponent<UISprite>(), PlayerData.Icon);
    }

    /// <summary>
    /// Wires the default handlers and layout for the local player's view; Init(int,
    /// PlayerOtherInfoData) reassigns the three yeqian2 handlers for another player's view.
    /// </summary>
    void Awake()
    {
        // Left pivots make the label and the bar grow to the right; the exp bar relies on this so
        // its x scale fills from the left edge.
        transform.Find("zhongjian/skill/miaoshu").GetComponent<UILabel>().pivot = UIWidget.Pivot.Left;
        transform.Find("zhongjian/shouhuzhe/heronr1/lv/jindutiao").GetComponent<UISprite>().pivot = UIWidget.Pivot.Left;
        UIEventListener.Get(transform.Find("toubu/xiugai").gameObject).onClick = delegate (GameObject _obj)
        {
            // Shop entry 23's Commodity is split on '|'; index 1 is parsed as an item id and index
            // 2 as a count, so the string needs at least three parts or the click throws.
            ShopDB sdb = GameLocalData.GetShopDBByID(23);
            string[] comm = sdb.Commodity.Split('|');
            ItemDB idb = GameLocalData.GetItemDBByID(int.Parse(comm[1]));
            int cnt = PlayerData.GetItemInfoCnt(int.Parse(comm[1]));

            // With none of that item held, the popup shows a price text: the "firstfree" template
            // when needModiName equals 2, otherwise "Consume", each formatted with the shop price
            // followed by the localized name of TypedefDB entry 1.
            if (cnt <= 0)
            {
                TypedefDB tyBD = GameLocalData.GetTypedefDBByID(1);
                string hitStr = string.Empty;
                if (PlayerData.RoleInfo.needModiName == 2)
                {
                    hitStr = GameLocalData.GetLocalText("firstfree");
                }else
                {
                    hitStr = GameLocalData.GetLocalText("Consume");
                }
                UI_FleetPopup3.CreateFleetPopup3(-1, string.Empty, 2, string.Format(hitStr, sdb.Price + GameLocalData.GetLocalText(tyBD.Name)));
                
            }
            else
            {
                // With at least one held, the "useTaskCost" template is filled with the count from
                // comm[2], the shop entry's localized name and the number held.
                UI_FleetPopup3.CreateFleetPopup3(-1, string.Empty, 2, string.Format(GameLocalData.GetLocalText("useTaskCost"), int.Parse(comm[2]), GameLocalData.GetLocalText(sdb.Name), cnt));
            }
        };
        // The yeqian1 children of all three tabs are hidden, so only the yeqian2 buttons are used
        // for clicks.
        transform.Find("yeqian/set/yeqian1").gameObject.SetActive(false);
        transform.Find("yeqian/chengjiu/yeqian1").gameObject.SetActive(false);
        transform.Find("yeqian/shuxing/yeqian1").gameObject.SetActive(false);

        UIEventListener.Get(transform.Find("zhongjian/wenhao").gameObject).onClick = delegate (GameObject _obj)
        {
            UI_CaptainQuality.Create(1, GameLocalData.GetLocalText("protectorhelp"));
        };

        UIEventListener.Get(transform.Find("yeqian/shuxing/yeqian2").gameObject).onClick = delegate (GameObject _obj)
        {
            UI_PlayerPro.OpenUIPlayerPro(UI_PlayerInfo.CreateData());
        };
        // An empty handler so the yeqian2 button under chengjiu does nothing for the local player;
        // the other-player Init replaces it.
        UIEventListener.Get(transform.Find("yeqian/chengjiu/yeqian2").gameObject).onClick = delegate (GameObject _obj)
        {

        };
        UIEventListener.Get(transform.Find("yeqian/set/yeqian2").gameObject).onClick = delegate (GameObject _obj)
        {
            UI_GameSetting.Create();
        };

        // The collider is given a fixed center and size, so the clickable area does not follow the
        // sprite's bounds.
        transform.Find("toubu/bianji").GetComponent<BoxCollider>().center = new Vector3(-52, 45, 0);
        transform.Find("toubu/bianji").GetComponent<BoxCollider>().size = new Vector3(123, 123, 1);
        UIEventListener.Get(transform.Find("toubu/bianji").gameObject).onClick = delegate (GameObject clickObj)
        {
            UI_AllianceSetting3.Create(2, GameLocalData.GetAvatarIDByIcon(PlayerData.Icon));
        };

        UIEventListener.Get(transform.Find("yeqian/fanhui").gameObject).onClick = delegate (GameObject clickObj)
        {
            UITool.ReturnLastUI();
        };

        // The collider is added first so shizi can receive clicks; it and the heronr1 bianji area
        // below both open UI_Protecter2.
        UITool.AddBoxCollider(transform.Find("zhongjian/shouhuzhe/heronr2/shizi"));
        UIEventListener.Get(transform.Find("zhongjian/shouhuzhe/heronr2/shizi").gameObject).onClick = delegate (GameObject clickObj)
        {
            UI_Protecter2.OpenUIProtecter2();
         };

        transform.Find("zhongjian/shouhuzhe/heronr1/bianji").GetComponent<BoxCollider>().center = new Vector3(-118, -171, 0);
        transform.Find("zhongjian/shouhuzhe/heronr1/bianji").GetComponent<BoxCollider>().size = new Vector3(300, 400, 1);
        UIEventListener.Get(transform.Find("zhongjian/shouhuzhe/heronr1/bianji").gameObject).onClick = delegate (GameObject clickObj)
        {
            UI_Protecter2.OpenUIProtecter2();
        };
    }

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Runs each frame: when m_Type is not 2 and the label differs from PlayerData.Name, it is
        // reset to that name, which also replaces any " (alliance)" suffix Init wrote; with m_Type
        // 2 the label is never touched here.
        if (transform.Find("toubu/gamer").GetComponent<UILabel>().text != PlayerData.Name&&m_Type!=2)
        {
            transform.Find("toubu/gamer").GetComponent<UILabel>().text = PlayerData.Name;
        }
    }
}
