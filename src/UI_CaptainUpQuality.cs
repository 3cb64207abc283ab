/*
 * Shows a quality-upgrade popup for a captain: the portrait, the frames before and after, a table
 * of stat rows and the skill the upgrade unlocks. Create loads the panel bundle in a coroutine,
 * then creates the panel and hands every argument to Init. Awake fits the panel to the screen,
 * shades it at 0.7, makes "tan/anniu/an1" close it and plays the pop-up effect. Start registers a
 * back-key callback that also closes the panel, and OnDestroy clears that callback. Init uses the
 * hidden "tan/1" row as a template and reads "tan/2" only to measure the spacing between rows.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UI_CaptainUpQuality : MonoBehaviour
{
    /// <summary>
    /// Every inner list of dataList must hold at least six strings, one for each label in a table
    /// row. icon is used for both portraits. rank1 chooses the frame of the first portrait and
    /// rank2 the frame of the second; each is expected to be 1 to 4.
    /// </summary>
    public static void Create(List<List<string>> dataList, CpSkillData newSkill, int icon,int rank1,int rank2)
    {
        CoroutineHost host = CoroutineHost.GetCoroutineHost();
        List<string> assetList = new List<string>();
        assetList.Add(UIFactory.GetResPath<UI_CaptainUpQuality>());
        host.StartCoroutine(ResourceMgr.LoadResBundle(assetList, delegate
        {
            UI_CaptainUpQuality ui = UIFactory.CreateGetUI<UI_CaptainUpQuality>();
            ui.Init(dataList, newSkill, icon,rank1,rank2);
        }));
    }
    void Awake()
    {

        UICommon.ScreenAutoFit(this.gameObject);
        UIFactory.GrayShade(-1, this.gameObject, 0.7f);
        UIEventListener.Get(gameObject.transform.Find("tan/anniu/an1").gameObject).onClick = delegate(GameObject obj)
        {
            UIFactory.DestroyUI<UI_CaptainUpQuality>();
        };
        UITool.UIPopUp(this.gameObject);
    }
    void Start()
    {
        // BackKeyCallback is one shared static slot, so setting it here replaces any callback
        // another panel has set. OnDestroy sets it back to null.
        UIFactory.BackKeyCallback = new System.Action(delegate ()
        {
            UIFactory.DestroyUI<UI_CaptainUpQuality>();
        });
    }
    void OnDestroy()
    {
        UIFactory.BackKeyCallback = null;
    }
    void Update()
    {
    }
    private void Init(List<List<string>> dataList, CpSkillData newSkill,int icon,int rank1,int rank2)
    {

        // The template row is hidden so that only its clones are visible. The gap between the
        // template's y and the y of "tan/2" sets the row step. For example, a template at y = 40
        // and "tan/2" at y = 0 give a step of -40, so row i sits at 40 - 40 * i.
        GameObject cloneObj = transform.Find("tan/1").gameObject;
        cloneObj.SetActive(false);
        float iy = cloneObj.transform.localPosition.y;
        float y = transform.Find("tan/2").localPosition.y - iy;

        #region 头像
        UITool.ChangeSprIcon(transform.Find("tan/icon1/icon1").GetComponent<UISprite>(), icon);   //图像
        UITool.ChangeSprIcon(transform.Find("tan/icon2/icon2").GetComponent<UISprite>(), icon);
        #endregion

        #region 现有的框的显现
        // Frame "touxiangkuang4" is hidden on both portraits whatever the rank.
        transform.Find("tan/icon1/touxiangkuang4").gameObject.SetActive(false);
        transform.Find("tan/icon2/touxiangkuang4").gameObject.SetActive(false);
     

        // Ranks 1 to 4 each show exactly one of the frames "touxiangkuang" to "touxiangkuang3" and
        // hide the other three. Any other rank matches no case and leaves those four frames as the
        // prefab had them.
        switch (rank1)
        {
            case 1:
                {
                    transform.Find("tan/icon1/touxiangkuang").gameObject.SetActive(true);
                    transform.Find("tan/icon1/touxiangkuang1").gameObject.SetActive(false);
                    transform.Find("tan/icon1/touxiangkuang2").gameObject.SetActive(false);
                    transform.Find("tan/icon1/touxiangkuang3").gameObject.SetActive(false);
                    break;
                }
            case 2:
                {
                    transform.Find("tan/icon1/touxiangkuang").gameObject.SetActive(false);
                    transform.Find("tan/icon1/touxiangkuang1").gameObject.SetActive(true);
                    transform.Find("tan/icon1/touxiangkuang2").gameObject.SetActive(false);
                    transform.Find("tan/icon1/touxiangkuang3").gameObject.SetActive(false);
                    break;
                }
            case 3:
                {
                    transform.Find("tan/icon1/touxiangkuang").gameObject.SetActive(false);
                    transform.Find("tan/icon1/touxiangkuang1").gameObject.SetActive(false);
                    transform.Find("tan/icon1/touxiangkuang2").gameObject.SetActive(true);
                    transform.Find("tan/icon1/touxiangkuang3").gameObject.SetActive(false);
                    break;
                }
            case 4:
                {
                    transform.Find("tan/icon1/touxiangkuang").gameObject.SetActive(false);
                    transform.Find("tan/icon1/touxiangkuang1").gameObject.SetActive(false);
                    transform.Find("tan/icon1/touxiangkuang2").gameObject.SetActive(false);
                    transform.Find("tan/icon1/touxiangkuang3").gameObject.SetActive(true);
                    break;
                }
        }
        // Applies the same rank-to-frame mapping as rank1, here to the second portrait's frames.
        switch (rank2)
        {
            case 1:
                {
                    transform.Find("tan/icon2/touxiangkuang").gameObject.SetActive(true);
                    transform.Find("tan/icon2/touxiangkuang1").gameObject.SetActive(false);
                    transform.Find("tan/icon2/touxiangkuang2").gameObject.SetActive(false);
                    transform.Find("tan/icon2/touxiangkuang3").gameObject.SetActive(false);
                    break;
                }
            case 2:
                {
                    transform.Find("tan/icon2/touxiangkuang").gameObject.SetActive(false);
                    transform.Find("tan/icon2/touxiangkuang1").gameObject.SetActive(true);
                    transform.Find("tan/icon2/touxiangkuang2").gameObject.SetActive(false);
                    transform.Find("tan/icon2/touxiangkuang3").gameObject.SetActive(false);
                    break;
                }
            case 3:
                {
                    transform.Find("tan/icon2/touxiangkuang").gameObject.SetActive(false);
                    transform.Find("tan/icon2/touxiangkuang1").gameObject.SetActive(false);
                    transform.Find("tan/icon2/touxiangkuang2").gameObject.SetActive(true);
                    transform.Find("tan/icon2/touxiangkuang3").gameObject.SetActive(false);
                    break;
                }
            case 4:
                {
                    transform.Find("tan/icon2/touxiangkuang").gameObject.SetActive(false);
                    transform.Find("tan/icon2/touxiangkuang1").gameObject.SetActive(false);
                    transform.Find("tan/icon2/touxiangkuang2").gameObject.SetActive(false);
                    transform.Find("tan/icon2/touxiangkuang3").gameObject.SetActive(true);
                    break;
                }
        }
        #endregion

        #region 属性表
        // One row is cloned for each entry of dataList, so an empty list leaves the table with no
        // visible rows. Setting transform.parent keeps the clone's world scale, so its localScale
        // is then reset to one to match the template. The clone is then placed i row steps away
        // from the template.
        for (int i = 0; i < dataList.Count; i++)                                          //属性表
        {
            GameObject obj = Instantiate(cloneObj) as GameObject;
            obj.transform.parent = cloneObj.transform.parent;
            obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            obj.transform.localPosition = cloneObj.transform.localPosition + new Vector3(0, i * y, 0);
            obj.SetActive(true);

            // Entries 0 to 2 fill the first group of labels and entries 3 to 5 fill the second
            // group. A row with fewer than six entries throws when it is indexed.
            obj.transform.Find("zhihui").GetComponent<UILabel>().text = dataList[i][0];
            obj.transform.Find("99.9").GetComponent<UILabel>().text = dataList[i][1];
            obj.transform.Find("99.99").GetComponent<UILabel>().text = dataList[i][2];
            obj.transform.Find("zhihui1").GetComponent<UILabel>().text = dataList[i][3];
            obj.transform.Find("99.91").GetComponent<UILabel>().text = dataList[i][4];
            obj.transform.Find("99.991").GetComponent<UILabel>().text = dataList[i][5];
        }
        #endregion

        #region 解锁技能
        // The heading is the localized "NewSkill" text, then ": ", then the skill name, so
        // newSkill must not be null. The description label below it grows in height to fit des.
        transform.Find("tan/jiesuojineng/xinjineng").GetComponent<UILabel>().text = GameLocalData.GetLocalText("NewSkill") + ": " + newSkill.name;
        UITool.ChangeSprIcon(transform.Find("tan/jiesuojineng/jinengkuang").GetComponent<UISprite>(), newSkill.icon);

        UILabel lb = transform.Find("tan/jiesuojineng/jinengms").GetComponent<UILabel>();
        lb.overflowMethod = UILabel.Overflow.ResizeHeight;
        lb.text = newSkill.des;

        #endregion
    }
}
