/*
 * Shows a skill detail popup with a title and two text blocks. Create loads the panel bundle in a
 * coroutine, then creates the panel and calls Init with the three strings. Awake fits and shades
 * the panel and plays the pop-up effect. Start sets the shared back-key callback so it closes the
 * panel, and OnDestroy clears it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UI_CaptianSkillDetail : MonoBehaviour
{
    public static void Create(string str1,string str2,string str3)
    {
        CoroutineHost host = CoroutineHost.GetCoroutineHost();
        List<string> assetList = new List<string>();
        assetList.Add(UIFactory.GetResPath<UI_CaptianSkillDetail>());
        host.StartCoroutine(ResourceMgr.LoadResBundle(assetList, delegate
        {
            UI_CaptianSkillDetail ui = UIFactory.CreateGetUI<UI_CaptianSkillDetail>();
            ui.Init(str1, str2, str3);
        }));
    }
    void Awake()
    {
        UICommon.ScreenAutoFit(this.gameObject);
        UIFactory.GrayShade(-1, this.gameObject, 0.7f);
        UITool.UIPopUp(gameObject);
    }
    void Start()
    {
        UIFactory.BackKeyCallback = new System.Action(delegate ()
        {
            UIFactory.DestroyUI<UI_CaptianSkillDetail>();
        });
    }
    void OnDestroy()
    {
        UIFactory.BackKeyCallback = null;
    }
    void Update()
    {
    }
    /// <summary>
    /// str1 fills "jineng" and str3 fills "jinengmiaosu". str2 is shown in "jinengxiaoguo" only
    /// when str3 is not empty; otherwise that label is hidden, so str3 controls both text blocks.
    /// Both text labels are pivoted top-left and grow in height to fit.
    /// </summary>
    private void Init(string str1, string str2,string str3)
    {
        transform.Find("tan/jineng").GetComponent<UILabel>().text = str1;
        transform.Find("tan/jinengmiaosu").GetComponent<UILabel>().pivot = UIWidget.Pivot.TopLeft;
        transform.Find("tan/jinengmiaosu").GetComponent<UILabel>().overflowMethod = UILabel.Overflow.ResizeHeight;
        transform.Find("tan/jinengmiaosu").GetComponent<UILabel>().text = str3;
        if (str3 != string.Empty)
        {
            transform.Find("tan/jinengxiaoguo").GetComponent<UILabel>().pivot = UIWidget.Pivot.TopLeft;
            transform.Find("tan/jinengxiaoguo").GetComponent<UILabel>().overflowMethod = UILabel.Overflow.ResizeHeight;
            transform.Find("tan/jinengxiaoguo").GetComponent<UILabel>().text = str2;
        }
        else
        {
            transform.Find("tan/jinengxiaoguo").gameObject.SetActive(false);
        }
    }

}
