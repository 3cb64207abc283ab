/*
 * Shows a popup that describes one aspect of a hero, chosen by a type code from 1 to 6. Create
 * loads the popup's resource bundle on the shared coroutine host, and when loading finishes it
 * builds the UI and passes every argument to Init. Awake first hides all five panels under
 * tankuang, and Init then turns on only the panel for the requested type and fills it from the
 * hero, skill and buff tables in GameLocalData. Types 2 and 5 share panel 02 and show the first or
 * the second '|'-separated field of the hero's CommanderNumber. Types 2, 3 and 5 list a value for
 * each of the five qualities and mark the current one.
 */
using UnityEngine;
using System.Collections.Generic;
public class UI_HeroSkillPopup : MonoBehaviour
{
    public static class eType { public const int Max = 4; }
    #region 通用方法
    void Awake()
    {
        UICommon.ScreenAutoFit(this.gameObject);
        UIFactory.GrayShade(-1, this.gameObject);
        // All panels start hidden so that Init can switch on the one it needs. A type with no
        // matching case leaves the popup with no panel visible.
        transform.Find("tankuang/01").gameObject.SetActive(false);
        transform.Find("tankuang/02").gameObject.SetActive(false);
        transform.Find("tankuang/03").gameObject.SetActive(false);
        transform.Find("tankuang/04").gameObject.SetActive(false);
        transform.Find("tankuang/05").gameObject.SetActive(false);
        // The two description labels of panel 04 keep their width and grow in height to fit their
        // text, because type 4 fills them with localized descriptions of any length.
        transform.Find("tankuang/04/04ms").GetComponent<UILabel>().overflowMethod = UILabel.Overflow.ResizeHeight;
        transform.Find("tankuang/04/04ms1").GetComponent<UILabel>().overflowMethod = UILabel.Overflow.ResizeHeight;
    }
    public static void Create(int type,int heroid,int lv,int quality,int inbornid,int skillid)
    {
        CoroutineHost coroutine = CoroutineHost.GetCoroutineHost();
        List<string> bundlename = new List<string>();
        bundlename.Add(UIFactory.GetResPath<UI_HeroSkillPopup>());
        // The delegate captures every argument and runs only after LoadResBundle has loaded the
        // bundle at the popup's resource path, so the UI is created and initialized only once that
        // load is done.
        coroutine.StartCoroutine(ResourceMgr.LoadResBundle(bundlename, delegate()
        {
            var ui = UIFactory.CreateGetUI<UI_HeroSkillPopup>(null, false);
            
            ui.Init(type,heroid, lv,quality,inbornid,skillid);
        }));
    }
    // Use this for initialization
    void Start()
    {
    }
    // Update is called once per frame
    void Update()
    {
    }
    #endregion
    //弹出指挥官偏好礼包
    void Init(int type, int heroid, int lv, int quality, int inbornid, int skillid)
    {
        // The hero record is looked up at the popup's own quality. Its CommanderNumber is split on
        // '|': type 2 reads field 0 and type 5 reads field 1, so for type 5 each record needs at
        // least two fields or indexing throws IndexOutOfRangeException.
        HerosDB herodb = GameLocalData.GetHerosDBByID(heroid,quality);
        string[] hero = herodb.CommanderNumber.Split('|');
        switch (type)
        {
            // Types 1 and 6 only switch on panels 01 and 05 and write nothing into them.
            case 1:
                transform.Find("tankuang/01").gameObject.SetActive(true);
                break;
            case 2:
                transform.Find("tankuang/02").gameObject.SetActive(true);
                //指挥官经商值
                transform.Find("tankuang/02/jichuzhihuisz").GetComponent<UILabel>().text = hero[0];
                //紫色
                HerosDB herodb0 = GameLocalData.GetHerosDBByID(heroid, 1);
                // Slot n of the medal row is filled from the same hero looked up at quality n,
                // from 1 to 5, so each slot shows its own quality's value whatever quality the
                // popup was opened with.
                string[] hero0 = herodb0.CommanderNumber.Split('|');
                transform.Find("tankuang/02/xunzhang/1/shuzi").GetComponent<UILabel>().text = hero0[0];
                // Each slot's medal sprite is set with the same number, 1 to 5, that was used for
                // that slot's quality lookup.
                UITool.ChangeXunzhang(transform.Find("tankuang/02/xunzhang/1/xunzhang").GetComponent<UISprite>(), 1);
                //金色
                HerosDB herodb1 = GameLocalData.GetHerosDBByID(heroid, 2);
                string[] hero1 = herodb1.CommanderNumber.Split('|');
                transform.Find("tankuang/02/xunzhang/2/shuzi").GetComponent<UILabel>().text = hero1[0];
                UITool.ChangeXunzhang(transform.Find("tankuang/02/xunzhang/2/xunzhang").GetComponent<UISprite>(), 2);
                //红声
                HerosDB herodb2 = GameLocalData.GetHerosDBByID(heroid, 3);
                string[] hero2 = herodb2.CommanderNumber.Split('|');
                transform.Find("tankuang/02/xunzhang/3/shuzi").GetComponent<UILabel>().text = hero2[0];
                UITool.ChangeXunzhang(transform.Find("tankuang/02/xunzhang/3/xunzhang").GetComponent<UISprite>(), 3);
                //蓝声
                HerosDB herodb3 = GameLocalData.GetHerosDBByID(heroid, 4);
                string[] hero3 = herodb3.CommanderNumber.Split('|');
                transform.Find("tankuang/02/xunzhang/4/shuzi").GetComponent<UILabel>().text = hero3[0];
                UITool.ChangeXunzhang(transform.Find("tankuang/02/xunzhang/4/xunzhang").GetComponent<UISprite>(), 4);
                //紫声
                HerosDB herodb4 = GameLocalData.GetHerosDBByID(heroid, 5);
                string[] hero4 = herodb4.CommanderNumber.Split('|');
                transform.Find("tankuang/02/xunzhang/5/shuzi").GetComponent<UILabel>().text = hero4[0];
                UITool.ChangeXunzhang(transform.Find("tankuang/02/xunzhang/5/xunzhang").GetComponent<UISprite>(), 5);
                // The background highlight is switched off in all five slots and then on only in
                // the slot whose number equals quality. A quality outside 1 to 5 makes Find return
                // null, and the SetActive call that follows throws NullReferenceException.
                for (var i = 1; i <= 5; i++)
                {
                    transform.Find("tankuang/02/xunzhang/" + i + "/xunzhangdi").gameObject.SetActive(false);
                }
                transform.Find("tankuang/02/xunzhang/" + quality + "/xunzhangdi").gameObject.SetActive(true);
                break;
            case 3:
                transform.Find("tankuang/03").gameObject.SetActive(true);
                // Type 3 first shows the inborn skill itself, then builds its five quality
                // variants by replacing the last decimal digit of inbornid. Integer division by 10
                // followed by multiplying by 10 clears that digit, so inbornid 1234 gives 1230,
                // and slots 1 to 5 read skills 1231 to 1235.
                SkillDB skilldb = GameLocalData.GetSkillDBByID(inbornid);
                UITool.ChangeSprIcon(transform.Find("tankuang/03/jnicon1").GetComponent<UISprite>(), skilldb.Icon);
                transform.Find("tankuang/03/03bt").GetComponent<UILabel>().text = GameLocalData.GetLocalText(skilldb.Name);
                transform.Find("tankuang/03/03ms").GetComponent<UILabel>().text = GameLocalData.GetLocalText(skilldb.Desc);
                //紫色ZI
                SkillDB skills0 = GameLocalData.GetSkillDBByID(inbornid / 10 * 10 + 1);
                // BuffId is stored as a string and parsed with int.Parse, which throws
                // FormatException if the text is not a plain integer.
                BuffDB buffss0 = GameLocalData.GetBuffDBByID(int.Parse(skills0.BuffId));
                // ValueType 1 shows the raw value. Any other ValueType divides by 100 and adds a
                // percent sign, so a Value of 1500 shows as 15% and 250 shows as 2.5%.
                transform.Find("tankuang/03/xunzhang/1/shuzi").GetComponent<UILabel>().text = buffss0.ValueType != 1 ? (buffss0.Value/100f)+"%" : buffss0.Value.ToString();
                UITool.ChangeXunzhang(transform.Find("tankuang/03/xunzhang/1/xunzhang").GetComponent<UISprite>(), 1);
                //金色
                SkillDB skills1 = GameLocalData.GetSkillDBByID(inbornid / 10 * 10 + 2);
                BuffDB buffss1 = GameLocalData.GetBuffDBByID(int.Parse(skills1.BuffId));
                transform.Find("tankuang/03/xunzhang/2/shuzi").GetComponent<UILabel>().text = buffss1.ValueType != 1 ? (buffss1.Value / 100f) + "%" : buffss1.Value.ToString();
                UITool.ChangeXunzhang(transform.Find("tankuang/03/xunzhang/2/xunzhang").GetComponent<UISprite>(), 2);
                //红声
                SkillDB skills2 = GameLocalData.GetSkillDBByID(inbornid / 10 * 10 + 3);
                BuffDB buffss2 = GameLocalData.GetBuffDBByID(int.Parse(skills2.BuffId));
                transform.Find("tankuang/03/xunzhang/3/shuzi").GetComponent<UILabel>().text = buffss2.ValueType != 1 ? (buffss2.Value / 100f) + "%" : buffss2.Value.ToString();
                UITool.ChangeXunzhang(transform.Find("tankuang/03/xunzhang/3/xunzhang").GetComponent<UISprite>(), 3);
                //蓝声
                SkillDB skills3 = GameLocalData.GetSkillDBByID(inbornid / 10 * 10 + 4);
                BuffDB buffss3 = GameLocalData.GetBuffDBByID(int.Parse(skills3.BuffId));
                transform.Find("tankuang/03/xunzhang/4/shuzi").GetComponent<UILabel>().text = buffss3.ValueType != 1 ? (buffss3.Value / 100f) + "%" : buffss3.Value.ToString();
                UITool.ChangeXunzhang(transform.Find("tankuang/03/xunzhang/4/xunzhang").GetComponent<UISprite>(), 4);
                //紫声
                SkillDB skills4 = GameLocalData.GetSkillDBByID(inbornid / 10 * 10 + 5);
                BuffDB buffss4 = GameLocalData.GetBuffDBByID(int.Parse(skills4.BuffId));
                transform.Find("tankuang/03/xunzhang/5/shuzi").GetComponent<UILabel>().text = buffss4.ValueType != 1 ? (buffss4.Value / 100f) + "%" : buffss4.Value.ToString();

                for (var i = 1; i <= 5; i++)
                {
                    transform.Find("tankuang/03/xunzhang/" + i + "/xunzhangdi").gameObject.SetActive(false);
                }
                transform.Find("tankuang/03/xunzhang/" + quality + "/xunzhangdi").gameObject.SetActive(true);
                // Slot 5's medal sprite is set after the highlight loop rather than before it. The
                // two steps touch different children, so the displayed result is the same as for
                // the other slots.
                UITool.ChangeXunzhang(transform.Find("tankuang/03/xunzhang/5/xunzhang").GetComponent<UISprite>(), 5);
                break;
            case 4:
                transform.Find("tankuang/04").gameObject.SetActive(true);
                // Type 4 looks up the skill by skillid and lv together and adds the level to the
                // localized name, so a name Strike at lv 3 becomes "Strike LV3".
                SkillDB skilldb1 = GameLocalData.GetSkillDBBySkillID(skillid,lv);
                UITool.ChangeSprIcon(transform.Find("tankuang/04/jnicon04").GetComponent<UISprite>(), skilldb1.Icon);
                transform.Find("tankuang/04/04bt").GetComponent<UILabel>().text = GameLocalData.GetLocalText(skilldb1.Name) + " LV" + lv;
                transform.Find("tankuang/04/04ms").GetComponent<UILabel>().text = GameLocalData.GetLocalText(skilldb1.Desc);
                // Desc2 goes into the second description label, which, like 04ms, was set in Awake
                // to grow in height.
                transform.Find("tankuang/04/04ms1").GetComponent<UILabel>().text = GameLocalData.GetLocalText(skilldb1.Desc2);
                break;
            case 5:
                // Type 5 reuses panel 02 but replaces its heading with the localized "cpUp" text,
                // and it reads field index 1 of CommanderNumber wherever type 2 reads index 0.
                transform.Find("tankuang/02").gameObject.SetActive(true);
                //指挥官经商值
                transform.Find("tankuang/02/jichuzhihui").GetComponent<UILabel>().text = GameLocalData.GetLocalText("cpUp");
                transform.Find("tankuang/02/jichuzhihuisz").GetComponent<UILabel>().text = hero[1];
                //紫色
                HerosDB herodb6 = GameLocalData.GetHerosDBByID(heroid, 1);
                string[] hero6 = herodb6.CommanderNumber.Split('|');
                transform.Find("tankuang/02/xunzhang/1/shuzi").GetComponent<UILabel>().text = hero6[1];
                UITool.ChangeXunzhang(transform.Find("tankuang/02/xunzhang/1/xunzhang").GetComponent<UISprite>(), 1);
                //金色
                HerosDB herodb7 = GameLocalData.GetHerosDBByID(heroid, 2);
                string[] hero7 = herodb7.CommanderNumber.Split('|');
                transform.Find("tankuang/02/xunzhang/2/shuzi").GetComponent<UILabel>().text = hero7[1];
                UITool.ChangeXunzhang(transform.Find("tankuang/02/xunzhang/2/xunzhang").GetComponent<UISprite>(), 2);
                //红声
                HerosDB herodb8 = GameLocalData.GetHerosDBByID(heroid, 3);
                string[] hero8 = herodb8.CommanderNumber.Split('|');
                transform.Find("tankuang/02/xunzhang/3/shuzi").GetComponent<UILabel>().text = hero8[1];
                UITool.ChangeXunzhang(transform.Find("tankuang/02/xunzhang/3/xunzhang").GetComponent<UISprite>(), 3);
                //蓝声
                HerosDB herodb9 = GameLocalData.GetHerosDBByID(heroid, 4);
                string[] hero9 = herodb9.CommanderNumber.Split('|');
                transform.Find("tankuang/02/xunzhang/4/shuzi").GetComponent<UILabel>().text = hero9[1];
                UITool.ChangeXunzhang(transform.Find("tankuang/02/xunzhang/4/xunzhang").GetComponent<UISprite>(), 4);
                //紫声
                HerosDB herodb10 = GameLocalData.GetHerosDBByID(heroid, 5);
                string[] hero10 = herodb10.CommanderNumber.Split('|');
                transform.Find("tankuang/02/xunzhang/5/shuzi").GetComponent<UILabel>().text = hero10[1];
                UITool.ChangeXunzhang(transform.Find("tankuang/02/xunzhang/5/xunzhang").GetComponent<UISprite>(), 5);
                // The highlight follows the same rule as in type 2: only the slot numbered quality
                // keeps its background.
                for (var i = 1; i <= 5; i++)
                {
                    transform.Find("tankuang/02/xunzhang/" + i + "/xunzhangdi").gameObject.SetActive(false);
                }
                transform.Find("tankuang/02/xunzhang/" + quality + "/xunzhangdi").gameObject.SetActive(true);
                break;
            case 6:
                transform.Find("tankuang/05").gameObject.SetActive(true);
                break;
        }

    }
    
}
