/*
 * Shows a name-entry popup whose confirm action depends on a type code. Type 0 opens
 * UI_FleetPopup1 for a fleet with the main island's ships, 1 and 2 rename the role over the
 * network, 3 renames the alliance and 4 passes the name to an open UI_FleetPopup1. Update calls
 * refreshName every other frame to copy the input field into the bbb label, cut to 12 units of
 * UITool.caluStrLen, and, for type 0, to flag duplicate team names. The confirm handler reads bbb
 * rather than the input, so it acts on the shortened text.
 */
using UnityEngine;

public class UI_FleetPopup3 : MonoBehaviour 
{
    /// <summary>
    /// The fleet being named; with -1, type 0 starts every ship count at zero.
    /// </summary>
    private long m_FleetIndex;
    /// <summary>
    /// Frame counter that limits refreshName to even frames.
    /// </summary>
    private long m_ticks = 0;
    private int m_type;
    public static void CreateFleetPopup3(long fleetIndex, string name = "", int type = 0, string tips = "")
    {
        CoroutineHost host = CoroutineHost.GetCoroutineHost();
        var resList = new System.Collections.Generic.List<string>();
        resList.Add(UIFactory.GetResPath<UI_FleetPopup3>());
        host.StartCoroutine(ResourceMgr.LoadResBundle(resList, delegate()
        {
            UI_FleetPopup3 ui = UIFactory.CreateGetUI<UI_FleetPopup3>();
            ui.Init(fleetIndex, name, type, tips);
        }));
    }

    /// <summary>
    /// Same as CreateFleetPopup3, but after Init it moves the popup and its children onto the
    /// CURTAIN layer.
    /// </summary>
    public static void CreateCurtainFleetPopup3(long fleetIndex, string name = "", int type = 0, string tips = "")
    {
        CoroutineHost host = CoroutineHost.GetCoroutineHost();
        var resList = new System.Collections.Generic.List<string>();
        resList.Add(UIFactory.GetResPath<UI_FleetPopup3>());
        host.StartCoroutine(ResourceMgr.LoadResBundle(resList, delegate()
        {
            UI_FleetPopup3 ui = UIFactory.CreateGetUI<UI_FleetPopup3>();
            ui.Init(fleetIndex, name, type, tips);
            UICommon.SetLayerWithChild(ui.gameObject, (int)UILayers.CURTAIN);
        }));
    }

    void Awake()
    {
        UICommon.ScreenAutoFit(this.gameObject);

        UIEventListener.Get(this.transform.Find("guanbi").gameObject).onClick = delegate(GameObject _obj) {
            UIFactory.DestroyUI<UI_FleetPopup3>();
        };
        UIEventListener.Get(this.transform.Find("anniu").gameObject).onClick = delegate(GameObject _obj) {
            // An empty label means no name has been entered yet, so confirm does nothing.
            if (this.transform.Find("mingzi/bbb").GetComponent<UILabel>().text == string.Empty)
                return;
            if (m_type == 0)
            {
                // A visible chongfu blocks confirm; refreshName shows it when the team name is a
                // duplicate.
                if (this.transform.Find("mingzi/chongfu").gameObject.activeInHierarchy)
                {
                    UI_Tips.MessageHint(this.gameObject, GameLocalData.GetLocalText("TeamRepeat"));//不允许设置重复名字
                    return;
                }
                System.Collections.Generic.List<SpaceShipData> spaceList2 = new System.Collections.Generic.List<SpaceShipData>();
                // Ships come from the main island's ship list, leaving out the spy unit.
                SpaceShipInfo[] array3 = PlayerData.SpaceShipDic[PlayerData.IslandList[PlayerData.MainLandIndex].id].ToArray();
                for (int j = 0; j < array3.Length; j++)
                {
                    SpaceShipInfo spaceShipInfo2 = array3[j];
                    if (spaceShipInfo2.templateId == GameLocalData.SpyUnitID)
                    {
                        continue;
                    }
                    int num4 = 0;
                    // For an existing fleet, the count of each ship type already in that team is
                    // copied in; a type not in the team keeps 0.
                    if (m_FleetIndex != -1L)
                    {
                        TeamInfo teamInfo = PlayerData.GetTeamInfo(PlayerData.IslandList[PlayerData.MainLandIndex].id, m_FleetIndex);
                        for(int i = 0 ; i < teamInfo.info.Count ; i ++){
                            if(spaceShipInfo2.templateId == teamInfo.info[i].tempId){
                                num4 = teamInfo.info[i].count;
                                break;
                            }
                        }
                    }
                    spaceList2.Add(SpaceShipData.CreateData(spaceShipInfo2.templateId, GameLocalData.GetUnitsDBByID(spaceShipInfo2.templateId).Icon, GameLocalData.GetLocalText(GameLocalData.GetUnitsDBByID(spaceShipInfo2.templateId).Name), num4, spaceShipInfo2.count, GameLocalData.GetPartRecipeDBByTID(spaceShipInfo2.templateId).Sequence, GameLocalData.GetUnitsDBByID(spaceShipInfo2.templateId).Carry, GameLocalData.GetUnitsDBByID(spaceShipInfo2.templateId).MarchSpeed));
                }
                // The capacity passed is the TeamUnitNumber setting parsed as an integer, and this
                // popup closes right after the handover.
                UI_FleetPopup1.CreateFleetPopup1(FleetPopup1Data.CreateData(m_FleetIndex, this.transform.Find("mingzi/bbb").GetComponent<UILabel>().text, null, int.Parse(GameLocalData.GetSettingDBByParam("TeamUnitNumber").Value), spaceList2, 1));
                UIFactory.DestroyUI<UI_FleetPopup3>();
            }
            else if (m_type == 1 || m_type == 2)
            {
                // Types 1 and 2 close only in the success callback of the rename request, which
                // then sets the UPDATE_ROLE flag.
                this.StartCoroutine(NetCmd.ModifyName(this.transform.Find("mingzi/bbb").GetComponent<UILabel>().text, delegate()
                    {
                        UIFactory.DestroyUI<UI_FleetPopup3>();
                        PlayerData.SetFlagValue((int)Flags.UPDATE_ROLE, true);
                        UI_Tips.MessageHint(this.gameObject, GameLocalData.GetLocalText("changenamesc"));//名字更改成功
                    }));
            }
            else if (m_type == 3)
            {
                // The alliance name cached in PlayerData is changed only after the server call
                // succeeds.
                this.StartCoroutine(NetCmd.ChangeSetting4(this.transform.Find("mingzi/bbb").GetComponent<UILabel>().text, delegate()
                    {
                        PlayerData.MyAlliance.info.name = this.transform.Find("mingzi/bbb").GetComponent<UILabel>().text;
                        UIFactory.DestroyUI<UI_FleetPopup3>();
                    }));
            }
            else if(m_type == 4)
            {
                // If no UI_FleetPopup1 is open, the name is dropped and the popup still closes.
                UI_FleetPopup1 ui = UIFactory.FindUI<UI_FleetPopup1>();
                if (ui != null)
                {
                    ui.SetName(this.transform.Find("mingzi/bbb").GetComponent<UILabel>().text);
                }
                UIFactory.DestroyUI<UI_FleetPopup3>();
            }
        };
    }

    void Start()
    {
        // The back key closes the popup for every type except 1, which also has its close button
        // hidden. m_type is read when the key is pressed, so the check sees the value Init set.
        UIFactory.BackKeyCallback = delegate()
        {
            if (m_type != 1)
                UIFactory.DestroyUI<UI_FleetPopup3>();
        };
    }

    void OnDestroy()
    {
        // Clears the global callback so the back key no longer targets this destroyed popup.
        UIFactory.BackKeyCallback = null;
    }

    // Update is called once per frame
    void Update()
    {
        // refreshName runs on even ticks only, that is, every other frame.
        if (m_ticks % 2 == 0)
        {
            refreshName();
        }
        m_ticks++;
    }

    public void Init(long fleetIndex, string name, int type, string tips)
    {
        m_FleetIndex = fleetIndex;
        // Type 1 uses GrayShade2 and every other type uses GrayShade.
        if (type == 1)
        {
            UIFactory.GrayShade2(-1, this.gameObject, 0.7f);
        }
        else
        {
            UIFactory.GrayShade(-1, this.gameObject, 0.7f);
        }
        this.transform.Find("mingzi/inputBox/Label").GetComponent<UILabel>().trueTypeFont = null;
        this.transform.Find("mingzi/inputBox").GetComponent<UIInput>().keyboardType = UIInput.KeyboardType.Default;
        this.transform.Find("mingzi/inputBox").GetComponent<UIInput>().validation = UIInput.Validation.None;
        // The field accepts up to 20 characters, but refreshName shows, and confirm submits, at
        // most 12 units by UITool.caluStrLen.
        this.transform.Find("mingzi/inputBox").GetComponent<UIInput>().characterLimit = 20;
        this.transform.Find("mingzi/inputBox").GetComponent<UIInput>().value = name;
        this.transform.Find("mingzi/bbb").gameObject.SetActive(false);
        this.transform.Find("mingzi/chongfu").gameObject.SetActive(false);
        // Types 1 to 3 hide the close button and retitle the popup, and 2 and 3 also show the tips
        // text in chongfu. refreshName toggles chongfu only for type 0, and confirm checks it only
        // for type 0, so for these types the tips stay visible and do not block confirm.
        if (type == 1 || type == 2 || type == 3)
        {
            this.transform.Find("guanbi").gameObject.SetActive(false);
            this.transform.Find("mingzi/gengming").GetComponent<UILabel>().text = GameLocalData.GetLocalText("NewRoleName");//角色命名
            this.transform.Find("mingzi/aaa").GetComponent<UILabel>().text = GameLocalData.GetLocalText("PleaseEnterName");//请输入您的角色名
            if(type == 2 || type == 3){
                this.transform.Find("mingzi/gengming").GetComponent<UILabel>().text = GameLocalData.GetLocalText("changeName");//名字更改
                this.transform.Find("mingzi/chongfu").gameObject.SetActive(true);
                this.transform.Find("mingzi/chongfu").GetComponent<UILabel>().text = tips;
            }
        }
        m_type = type;
        UITool.UIPopUp(this.gameObject);
    }

    void refreshName()
    {
        var inputString = this.transform.Find("mingzi/inputBox").GetComponent<UIInput>().value;
        UILabel nameLabel = this.transform.Find("mingzi/bbb").GetComponent<UILabel>();
        // When the input is longer than the limit, the label keeps the shortened text, so this
        // comparison stays unequal and the block reruns on each refresh.
        if (inputString != nameLabel.text)
        {
            if (inputString != null && inputString != string.Empty)
            {
                this.transform.Find("mingzi/aaa").gameObject.SetActive(false);
                this.transform.Find("mingzi/bbb").gameObject.SetActive(true);
                if (UITool.caluStrLen(inputString) > 12)
                {
                    inputString = UITool.subStrLen(inputString, 12);
                }
                this.transform.Find("mingzi/bbb").GetComponent<UILabel>().text = inputString;
                if (m_type == 0)
                {
                    // Checks the name against existing team names, for type 0 only.
                    if (PlayerData.CheckTeamNameIsRepeat(inputString))
                    {
                        this.transform.Find("mingzi/chongfu").gameObject.SetActive(true);
                    }
                    else
                    {
                        this.transform.Find("mingzi/chongfu").gameObject.SetActive(false);
                    }
                }
            }
            else 
            {
                this.transform.Find("mingzi/aaa").gameObject.SetActive(true);
                this.transform.Find("mingzi/bbb").gameObject.SetActive(false);
                nameLabel.text = string.Empty;
            }
        }
        // Covers an empty input when the label is already empty, where the branch above is
        // skipped, and keeps the placeholder aaa shown.
        if (inputString == null || inputString == string.Empty)
        {
            this.transform.Find("mingzi/aaa").gameObject.SetActive(true);
            this.transform.Find("mingzi/bbb").gameObject.SetActive(false);
        }
    }
}
