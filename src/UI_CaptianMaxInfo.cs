/*
 * Shows an information panel for a hero at its top grade. Init reads the hero's HerosDB row at
 * quality 5 and fills the panel from it at the row's MaxLv: derived stats, the portrait painting,
 * three inborn and three active skill icons, the frame and the star count. OpenUICaptianMaxInfo
 * loads the panel bundle in a coroutine, then creates the panel, shades it at 0.7 and calls Init.
 * Awake wires the close button and four question-mark buttons. Those handlers and the skill-icon
 * handlers open UI_HeroSkillPopup with a type code plus the hero id and max level that Init
 * stored, and quality 5.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UI_CaptianMaxInfo : MonoBehaviour
{
    /// <summary>
    /// Only Init sets m_HeroID and m_Maxlv. The Awake handlers read them when clicked, so a click
    /// before Init passes 0 for both.
    /// </summary>
    private int m_HeroID;
    private int m_Maxlv;
    public static void OpenUICaptianMaxInfo(int heroid)
    {
        CoroutineHost host = CoroutineHost.GetCoroutineHost();
        List<string> assetList = new List<string>();
        assetList.Add(UIFactory.GetResPath<UI_CaptianMaxInfo>());
        host.StartCoroutine(ResourceMgr.LoadResBundle(assetList, delegate
        {
            UI_CaptianMaxInfo ui = UIFactory.CreateGetUI<UI_CaptianMaxInfo>();
            UIFactory.GrayShade(-1, ui.gameObject, 0.7f);
            ui.Init(heroid);
        }));
    }

    private void Init(int id)
    {
        m_HeroID = id;
        HerosDB herosdb = GameLocalData.GetHerosDBByID(id, 5);
        #region 属性数值
        m_Maxlv = herosdb.MaxLv;
        string[] strArr = herosdb.CommanderNumber.Split('|');
        // The first label is the base value plus growth per level times MaxLv, taken from the two
        // '|' fields of CommanderNumber. For example, "100|5" with MaxLv 60 gives 100 + 5 * 60 =
        // 400. The power label is built the same way from FightScore + FightScoreStar * MaxLv, for
        // example 1000 + 20 * 60 = 2200. int.Parse throws if either field is not an integer.
        transform.Find("chuanzxiangq/youcenr/sx1/sx9999").GetComponent<UILabel>().text = (int.Parse(strArr[0]) + int.Parse(strArr[1]) * herosdb.MaxLv).ToString() + "";
        transform.Find("chuanzxiangq/youcenr/sx2/sx9999").GetComponent<UILabel>().text = strArr[0];
        transform.Find("chuanzxiangq/youcenr/sx3/sx9999").GetComponent<UILabel>().text = strArr[1];
        transform.Find("chuanzxiangq/youcenr/sx4/sx9999").GetComponent<UILabel>().text = (herosdb.FightScore + herosdb.FightScoreStar * herosdb.MaxLv).ToString();
        // The "exp" label is cleared, and "99" shows MaxLv.
        transform.Find("chuanzxiangq/zuocenr/herolv/exp").GetComponent<UILabel>().text = "";
        transform.Find("chuanzxiangq/zuocenr/herolv/99").GetComponent<UILabel>().text = herosdb.MaxLv.ToString();
        #endregion
        #region 左侧信息展示
        UITool.ChangeSprIcon(transform.Find("chuanzxiangq/zuocenr/herobj").GetComponent<UISprite>(), herosdb.Paint1);
        #endregion
        #region 天赋技能
        // Inborn skills are looked up by their own id, and active skills by skill id at MaxLv.
        // Each lookup must return a row, since its Icon is read straight away.
        SkillDB skilldb1       = GameLocalData.GetSkillDBByID(herosdb.Inborn1);
        SkillDB skilldb2       = GameLocalData.GetSkillDBByID(herosdb.Inborn2);
        SkillDB skilldb3       = GameLocalData.GetSkillDBByID(herosdb.Inborn3);

        SkillDB skilldbsporty1 = GameLocalData.GetSkillDBBySkillID(herosdb.Skill1, herosdb.MaxLv);
        SkillDB skilldbsporty2 = GameLocalData.GetSkillDBBySkillID(herosdb.Skill2, herosdb.MaxLv);
        SkillDB skilldbsporty3 = GameLocalData.GetSkillDBBySkillID(herosdb.Skill3, herosdb.MaxLv);

        // Each skill icon gets a box collider so it can take clicks. Inborn skill clicks open
        // popup type 3 with the row's Id and -1 as the skill id. Active skill clicks open type 4
        // with -1 as the Id and the row's SkillId. Each lambda captures its own SkillDB local, so
        // every button keeps its own skill.
        UITool.ChangeSprIcon(transform.Find("chuanzxiangq/tfjn/skill1").GetComponent<UISprite>(), skilldb1.Icon);
        UITool.AddBoxCollider(transform.Find("chuanzxiangq/tfjn/skill1"));
        UIEventListener.Get(transform.Find("chuanzxiangq/tfjn/skill1").gameObject).onClick = delegate(GameObject _obj)
        {
            UI_HeroSkillPopup.Create(3, m_HeroID, m_Maxlv, 5, skilldb1.Id, -1);
        };
        UITool.ChangeSprIcon(transform.Find("chuanzxiangq/tfjn/skill2").GetComponent<UISprite>(), skilldb2.Icon);
        UITool.AddBoxCollider(transform.Find("chuanzxiangq/tfjn/skill2"));
        UIEventListener.Get(transform.Find("chuanzxiangq/tfjn/skill2").gameObject).onClick = delegate(GameObject _obj)
        {
            UI_HeroSkillPopup.Create(3, m_HeroID, m_Maxlv, 5, skilldb2.Id, -1);
        };
        UITool.ChangeSprIcon(transform.Find("chuanzxiangq/tfjn/skill3").GetComponent<UISprite>(), skilldb3.Icon);
        UITool.AddBoxCollider(transform.Find("chuanzxiangq/tfjn/skill3"));
        UIEventListener.Get(transform.Find("chuanzxiangq/tfjn/skill3").gameObject).onClick = delegate(GameObject _obj)
        {
            UI_HeroSkillPopup.Create(3, m_HeroID, m_Maxlv, 5, skilldb3.Id, -1);
        };
        UITool.ChangeSprIcon(transform.Find("chuanzxiangq/tfjn/jj1").GetComponent<UISprite>(), skilldbsporty1.Icon);
        UITool.AddBoxCollider(transform.Find("chuanzxiangq/tfjn/jj1"));
        UIEventListener.Get(transform.Find("chuanzxiangq/tfjn/jj1").gameObject).onClick = delegate(GameObject _obj)
        {
            UI_HeroSkillPopup.Create(4, m_HeroID, m_Maxlv, 5, -1, skilldbsporty1.SkillId);
        };
        UITool.ChangeSprIcon(transform.Find("chuanzxiangq/tfjn/jj2").GetComponent<UISprite>(), skilldbsporty2.Icon);
        UITool.AddBoxCollider(transform.Find("chuanzxiangq/tfjn/jj2"));
        UIEventListener.Get(transform.Find("chuanzxiangq/tfjn/jj2").gameObject).onClick = delegate(GameObject _obj)
        {
            UI_HeroSkillPopup.Create(4, m_HeroID, m_Maxlv, 5, -1, skilldbsporty2.SkillId);
        };
        UITool.ChangeSprIcon(transform.Find("chuanzxiangq/tfjn/jj3").GetComponent<UISprite>(), skilldbsporty3.Icon);
        UITool.AddBoxCollider(transform.Find("chuanzxiangq/tfjn/jj3"));
        UIEventListener.Get(transform.Find("chuanzxiangq/tfjn/jj3").gameObject).onClick = delegate(GameObject _obj)
        {
            UI_HeroSkillPopup.Create(4, m_HeroID, m_Maxlv, 5, -1, skilldbsporty3.SkillId);
        };
        #endregion
        #region 品阶显示
        UITool.ChangeKuang(transform.Find("chuanzxiangq/zuocenr/bai").GetComponent<UISprite>(), 5);
        // Stars 1 to 5 under "s5" are hidden first, then those up to herosdb.Star are shown. Star
        // 3 shows stars 1, 2 and 3, and a Star of 0 or less shows none.
        for (int i = 1; i < 6; i++)
        {
            transform.Find("chuanzxiangq/zuocenr/s5/" + i).gameObject.SetActive(false);
            if (i <= herosdb.Star)
            {
                transform.Find("chuanzxiangq/zuocenr/s5/" + i).gameObject.SetActive(true);
            }
        }
        #endregion
    }

	void Awake () 
    {
        UIEventListener.Get(transform.Find("chuanzxiangq/di011/guanbi").gameObject).onClick = delegate(GameObject btn)
        {
            UIFactory.DestroyUI<UI_CaptianMaxInfo>();
        };
        // The question-mark buttons on sx1, sx2, sx3 and sx4 open popup types 1, 2, 5 and 6 in
        // that order, with no skill ids.
        UIEventListener.Get(transform.Find("chuanzxiangq/youcenr/sx1/wenhao").gameObject).onClick = delegate(GameObject btn)
        {
            UI_HeroSkillPopup.Create(1, m_HeroID, m_Maxlv, 5, -1, -1);
        };
        UIEventListener.Get(transform.Find("chuanzxiangq/youcenr/sx2/wenhao").gameObject).onClick = delegate(GameObject btn)
        {
            UI_HeroSkillPopup.Create(2, m_HeroID, m_Maxlv, 5, -1, -1);
        };
        UIEventListener.Get(transform.Find("chuanzxiangq/youcenr/sx3/wenhao").gameObject).onClick = delegate(GameObject btn)
        {
            HerosDB herosdb = GameLocalData.GetHerosDBByID(m_HeroID, 5);
            UI_HeroSkillPopup.Create(5, m_HeroID, m_Maxlv, 5, -1, -1);
        };
        UIEventListener.Get(transform.Find("chuanzxiangq/youcenr/sx4/wenhao").gameObject).onClick = delegate(GameObject btn)
        {
            HerosDB herosdb = GameLocalData.GetHerosDBByID(m_HeroID, 5);
            UI_HeroSkillPopup.Create(6, m_HeroID, m_Maxlv, 5, -1, -1);
        };
	}

	void Start () {
	}
	
	void Update () {
	}
}
