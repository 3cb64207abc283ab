/*
 * Shows a result panel that compares a captain's current quality with the quality one step below.
 * OpenUICaptainQualityUp loads the panel bundle in a coroutine, creates the panel, adds a nearly
 * transparent 0.01 gray shade and calls Init with the table id. Init reads the captain from
 * PlayerData and two HerosDB rows, one at captain.quality and one at captain.quality - 1. From
 * these rows it fills the portraits, frames, medal sprites, localized medal names and stat labels.
 * Start then plays the "SE_shengjiecg" animation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UI_CaptainQualityUp : MonoBehaviour
{
    public static void OpenUICaptainQualityUp(int id)
    {
        CoroutineHost host = CoroutineHost.GetCoroutineHost();
        List<string> assetList = new List<string>();
        assetList.Add(UIFactory.GetResPath<UI_CaptainQualityUp>());
        host.StartCoroutine(ResourceMgr.LoadResBundle(assetList, delegate
        {
            UI_CaptainQualityUp ui = UIFactory.CreateGetUI<UI_CaptainQualityUp>();
            UIFactory.GrayShade(-1, ui.gameObject, 0.01f);
            ui.Init(id);
        }));
    }
    /// <summary>
    /// PlayerData.GetCaptainByTbID(id) must return a captain, because both HerosDB lookups read its
    /// quality. Both portraits use the current row's icon, and only their frames differ. For
    /// quality 3, "touxiang2", "aa" and "xunzhang1" show quality 2, while "touxiang1", "bb" and
    /// "xunzhang2" show quality 3.
    /// </summary>
    private void Init(int id)
    {
        Captain captain = PlayerData.GetCaptainByTbID(id);
        HerosDB herosdb = GameLocalData.GetHerosDBByID(id, captain.quality);
        HerosDB herosdbcf = GameLocalData.GetHerosDBByID(id, captain.quality - 1);
        UITool.ChangeSprIcon(transform.Find("chuanzshengjie/touxiang/touxiang2/tu").GetComponent<UISprite>(), herosdb.Icon);
        UITool.ChangeSmallKuang(transform.Find("chuanzshengjie/touxiang/touxiang2/touxiangkuang").GetComponent<UISprite>(), captain.quality - 1);
        UITool.ChangeSprIcon(transform.Find("chuanzshengjie/touxiang/touxiang1/tu").GetComponent<UISprite>(), herosdb.Icon);
        UITool.ChangeSmallKuang(transform.Find("chuanzshengjie/touxiang/touxiang1/touxiangkuang").GetComponent<UISprite>(), captain.quality);
        UITool.ChangeXunzhang(transform.Find("chuanzshengjie/xunzhang/aa").GetComponent<UISprite>(), captain.quality - 1);
        // The localization key is "xunzhang" followed by the quality number, for example
        // "xunzhang2" for quality 2.
        transform.Find("chuanzshengjie/xunzhang/xunzhang1").GetComponent<UILabel>().text = GameLocalData.GetLocalText("xunzhang" + (captain.quality - 1).ToString());
        UITool.ChangeXunzhang(transform.Find("chuanzshengjie/xunzhang/bb").GetComponent<UISprite>(), captain.quality);
        transform.Find("chuanzshengjie/xunzhang/xunzhang2").GetComponent<UILabel>().text = GameLocalData.GetLocalText("xunzhang" + captain.quality.ToString());
        UILabel lv = transform.Find("chuanzshengjie/shuxingts/jczhsz").GetComponent<UILabel>();
        UILabel lv1 = transform.Find("chuanzshengjie/shuxingts/zhczsz").GetComponent<UILabel>();
        UILabel lv2 = transform.Find("chuanzshengjie/shuxingts/jczhsz1").GetComponent<UILabel>();
        UILabel lv3 = transform.Find("chuanzshengjie/shuxingts/zhczsz1").GetComponent<UILabel>();
        // CommanderNumber is split on '|' and needs at least two fields. Fields 0 and 1 of the
        // lower-quality row fill jczhsz and zhczsz, and those of the current row fill jczhsz1 and
        // zhczsz1. For example, "120|8" puts "120" and "8" in the pair.
        lv.text = herosdbcf.CommanderNumber.Split('|')[0];
        lv1.text = herosdbcf.CommanderNumber.Split('|')[1];
        lv2.text = herosdb.CommanderNumber.Split('|')[0];
        lv3.text = herosdb.CommanderNumber.Split('|')[1];
    }
	void Awake ()
	{
        UIEventListener.Get(transform.Find("chuanzshengjie/di0222/guanbi").gameObject).onClick = delegate(GameObject btn)
        {
            UIFactory.DestroyUI<UI_CaptainQualityUp>();
        };
	}
    void Start()
    {
        StartCoroutine(playAnim());
    }

    void Update()
    {
    }
    /// <summary>
    /// Start runs this as a coroutine. It creates the animation under "sjcgdi" and ends after one
    /// frame.
    /// </summary>
    IEnumerator playAnim()
    {
        UITool.CreateAnim(transform.Find("chuanzshengjie/di0222/sjcgdi"), "SE_shengjiecg", -1);
        yield return null;
    }
}
