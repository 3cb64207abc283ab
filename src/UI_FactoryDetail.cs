/*
 * Detail popup for one part recipe, shown in one of three layouts: a unit with stats, a
 * part-factory recipe with its child parts, or a plain item. Create loads the UI bundle
 * asynchronously and, once it is loaded, instantiates the UI, builds a FactoryDetailData from
 * static game tables through CreateData, picks the layout from which sub-data is set, and passes
 * both to Init. Init stores them in m_type and m_Data, toggles the three panel roots and then
 * calls RefreshShip or RefreshComponent, which read m_Data, so Init must assign the fields before
 * these calls.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 工厂细节界面
/// </summary>
public class UI_FactoryDetail : MonoBehaviour
{
    //界面类型
    private int m_type;
    //Ui数据
    private FactoryDetailData m_Data;

    /// <summary>
    /// Looks up the recipe by pid and branches on its WorkShop value: 1 reads the unit table and
    /// fills feichuanData; any other value reads the item table, and 2 additionally fills
    /// componentData with the recipe's child parts. Exactly one sub-object is set for WorkShop 1 or
    /// 2 and neither for any other value, which Create relies on to pick the layout.
    /// </summary>
    public static FactoryDetailData CreateData(int pid)
    {
        FactoryDetailData data = new FactoryDetailData();
        PartRecipeDB dbData = GameLocalData.GetPartRecipeDBByID(pid);
        data.pid = pid;
        //如果为单位
        if (dbData.WorkShop == 1)
        {
            UnitsDB unitDB = GameLocalData.GetUnitsDBByID(dbData.ItemId);
            //数据填充
            if (unitDB.UnitPosition != string.Empty)
            {
                // A non-empty UnitPosition is appended in parentheses, e.g. a name "X" with
                // position "F" becomes "X (F)"; this decorated name is also passed into the ship
                // data below.
                data.name = GameLocalData.GetLocalText(dbData.Name) + " (" + unitDB.UnitPosition + ")";
            }
            else
            {
                data.name = GameLocalData.GetLocalText(dbData.Name);
            }
            data.des = GameLocalData.GetLocalText(unitDB.Desc);
            // The ship data below maps table columns onto display fields: Carry becomes volume,
            // MarchSpeed speed, AtkRepair recover, Space dockyard, Special recycle and TargetType
            // intend2, and the production time is divided by 10 before storing, e.g. a product
            // time of 600 is stored as 60.
            data.icon = unitDB.Icon;
            //建造费用
            data.feichuanData = FactorySpaceShipData.CreateData(unitDB.Id, unitDB.Icon,
                data.name,
                unitDB.AtkAir,
                unitDB.AtkGround,
                unitDB.Def,
                unitDB.Hp,
                unitDB.Carry,
                unitDB.MarchSpeed,
                unitDB.AtkRepair,
                unitDB.Space,
                dbData.Pop,
                PlayerData.GetProductTime(dbData.Id) / 10,
                GameLocalData.GetPartRecipeCostDict(dbData.Id),
                GameLocalData.GetLocalText(unitDB.Desc),
                unitDB.Special,
                1, "(" + unitDB.UnitPosition + ")",
                unitDB.Star, unitDB.TargetType
                );
        }
        else
        {
            //否则为零件
            ItemDB itemDB = GameLocalData.GetItemDBByID(dbData.ItemId);
            //数据填充
            data.name = GameLocalData.GetLocalText(dbData.Name);
            data.des = GameLocalData.GetLocalText(itemDB.Desc);
            // Only items carry a space value; for units data.space stays 0, and for items the icon
            // comes from the recipe rather than the item table.
            data.space = itemDB.Space;
            data.icon = dbData.Icon;

            if (dbData.WorkShop == 2)
            {
                //如果是零件工厂,查找有哪些子零件
                data.componentData = new FactoryComponentData();
                // The returned list replaces the empty pid list the constructor created; the name,
                // icon and time lists are then appended in the same order, so index i refers to
                // the same child in all four lists.
                data.componentData.pid = GameLocalData.GetPartRecipeDBParentDB(dbData.Id);
                //子零件数据填充
                for (int i = 0; i < data.componentData.pid.Count; i++)
                {
                    // Each child pid is looked up again as a recipe to read its localized name,
                    // icon and build time.
                    PartRecipeDB chlidData = GameLocalData.GetPartRecipeDBByID(data.componentData.pid[i]);
                    data.componentData.name.Add(GameLocalData.GetLocalText(chlidData.Name));
                    data.componentData.icon.Add(chlidData.Icon);
                    data.componentData.time.Add(chlidData.Time);
                }
            }
        }
        return data;
    }

    /// <summary>
    /// The callback runs only after the bundle has loaded, and only then is the UI instantiated and
    /// the data built. The layout defaults to 3 and becomes 2 when componentData is set or 1 when
    /// feichuanData is set.
    /// </summary>
    public static void Create(int pid)
    {
        CoroutineHost host = CoroutineHost.GetCoroutineHost();

        List<string> bundles = new List<string>();
        bundles.Add(UIFactory.GetResPath<UI_FactoryDetail>());
        host.StartCoroutine(ResourceMgr.LoadResBundle(bundles, () =>
        {
            UI_FactoryDetail ui = UIFactory.CreateGetUI<UI_FactoryDetail>();
            int type = 3;
            FactoryDetailData d = CreateData(pid);
            if (d.componentData != null)
            {
                type = 2;
            }
            else if (d.feichuanData != null)
            {
                type = 1;
            }
            ui.Init(type, d);
            
        }, true));

    }
    //唤醒逻辑
    private void Awake()
    {
        UICommon.ScreenAutoFit(gameObject, true);
        //退出按钮触发事件
        UIEventListener.Get(transform.Find("guanbi").gameObject).onClick = (_obj) =>
        {
            // Closing destroys the whole detail UI through UIFactory rather than hiding it.
            UIFactory.DestroyUI<UI_FactoryDetail>();
        };
        //遮罩
        UIFactory.GrayShade(-1, this.gameObject, 0.7f);
        //描述
        transform.Find("miaoshu/cnt").GetComponent<UILabel>().pivot = UIWidget.Pivot.TopLeft;
        // Together with the top-left pivot, ResizeHeight lets a long description grow the label
        // downward from a fixed top edge instead of overflowing its box.
        transform.Find("miaoshu/cnt").GetComponent<UILabel>().overflowMethod = UILabel.Overflow.ResizeHeight;
    }

    //开始逻辑
    private void Start()
    {

    }
    //更新逻辑
    private void Update()
    {

    }
    //Ui设置
    private void Init(int type, FactoryDetailData data)
    {
        m_type = type;
        m_Data = data;
        //根据Ui查找子节点
        switch (m_type)
        {
            // Unit layout: only the ship panel is shown; type 1 from Create means feichuanData is
            // non-null here.
            case 1:
                transform.Find("wuzixq").gameObject.SetActive(false);
                transform.Find("lingjxq").gameObject.SetActive(false);
                transform.Find("feichuanxq").gameObject.SetActive(true);
                UITool.ChangeSprIcon(transform.Find("feichuanxq/dingbu3/icon1/feichuan/icon1").GetComponent<UISprite>(), data.icon);
                RefreshShip();
                //数值
                transform.Find("feichuanxq/dingbu3/icon2/1").gameObject.SetActive(false);
                transform.Find("feichuanxq/dingbu3/icon2/2").gameObject.SetActive(false);
                transform.Find("feichuanxq/dingbu3/icon2/4").gameObject.SetActive(false);
                transform.Find("feichuanxq/dingbu3/icon2/5").gameObject.SetActive(false);
                transform.Find("feichuanxq/dingbu3/icon2/6").gameObject.SetActive(false);
                transform.Find("feichuanxq/dingbu3/icon2/7").gameObject.SetActive(false);
                // All intend icons are hidden first, then at most one is re-enabled by intend2;
                // the label text comes from the localization key "shiptype" followed by the
                // number, e.g. intend2 4 reads the key "shiptype4".
                transform.Find("feichuanxq/dingbu3/icon2/pianhao").GetComponent<UILabel>().text = GameLocalData.GetLocalText("shiptype" + m_Data.feichuanData.intend2);
                switch (m_Data.feichuanData.intend2)
                {
                    case 1:
                        transform.Find("feichuanxq/dingbu3/icon2/1").gameObject.SetActive(true);
                        break;
                    case 2:
                        transform.Find("feichuanxq/dingbu3/icon2/2").gameObject.SetActive(true);
                        break;
                    // intend2 3 shows the same child "2" as intend2 2, and values outside 1 to 7
                    // leave every icon hidden.
                    case 3:
                        transform.Find("feichuanxq/dingbu3/icon2/2").gameObject.SetActive(true);
                        break;
                    case 4:
                        transform.Find("feichuanxq/dingbu3/icon2/4").gameObject.SetActive(true);
                        break;
                    case 5:
                        transform.Find("feichuanxq/dingbu3/icon2/5").gameObject.SetActive(true);
                        break;
                    case 6:
                        transform.Find("feichuanxq/dingbu3/icon2/6").gameObject.SetActive(true);
                        break;
                    case 7:
                        transform.Find("feichuanxq/dingbu3/icon2/7").gameObject.SetActive(true);
                        break;
                }
                break;
            // Part-factory layout: the space line is the localized "pspace" text with the item's
            // space number appended, then the child-part grid is built.
            case 2:
                transform.Find("wuzixq").gameObject.SetActive(false);
                transform.Find("lingjxq").gameObject.SetActive(true);
                transform.Find("feichuanxq").gameObject.SetActive(false);
                UITool.ChangeSprIcon(transform.Find("lingjxq/dingbu2/lingj").GetComponent<UISprite>(), data.icon);
                transform.Find("lingjxq/dingbu2/space11").GetComponent<UILabel>().text = GameLocalData.GetLocalText("pspace") + data.space;
                RefreshComponent(); break;
            // The plain item layout only sets the icon; name and description are filled after the
            // switch.
            case 3:
                transform.Find("wuzixq").gameObject.SetActive(true);
                transform.Find("lingjxq").gameObject.SetActive(false);
                transform.Find("feichuanxq").gameObject.SetActive(false);
                UITool.ChangeSprIcon(transform.Find("wuzixq/dingbu1/lingj").GetComponent<UISprite>(), data.icon);
                break;
            default:
                break;
        }
        // Runs for every type, including unknown ones, so the title and description are always
        // set.
        transform.Find("biaoti").GetComponent<UILabel>().text = data.name;
        transform.Find("miaoshu/cnt").GetComponent<UILabel>().text = data.des;
    }
    /// <summary>
    /// Fills the ship panel: picks a star group, clones the first star into further slots, then
    /// lists each non-zero stat in up to ten rows.
    /// </summary>
    void RefreshShip()
    {
        //星星
        GameObject starParent = null;
        // Integer division sends star 0 or 1 to the four-star group and 2 or more to the five-star
        // group, e.g. star 3 gives 3 / 2 = 1 and uses the five-star group.
        if (m_Data.feichuanData.star / 2 == 0)
        {
            starParent = transform.Find("feichuanxq/dingbu3/icon1/4xing").gameObject;
            transform.Find("feichuanxq/dingbu3/icon1/5xing").gameObject.SetActive(false);
            transform.Find("feichuanxq/dingbu3/icon1/4xing").gameObject.SetActive(true);
        }
        else
        {
            starParent = transform.Find("feichuanxq/dingbu3/icon1/5xing").gameObject;
            transform.Find("feichuanxq/dingbu3/icon1/4xing").gameObject.SetActive(false);
            transform.Find("feichuanxq/dingbu3/icon1/5xing").gameObject.SetActive(true);
        }
        GameObject star = starParent.transform.Find("xing1").gameObject;
        // Slot xing1 already holds the template star, so the loop adds star - 1 clones into xing2
        // onward; e.g. star 3 clones into xing2 and xing3, while star 0 or 1 adds none. Each clone
        // is reset to unit scale and zero local position so it sits exactly on its slot.
        for (int i = 1; i < m_Data.feichuanData.star; i++)
        {
            GameObject s = Instantiate(star) as GameObject;
            s.transform.parent = starParent.transform.Find("xing" + (i + 1).ToString());
            s.transform.localScale = new Vector3(1, 1, 1);
            s.transform.localPosition = new Vector3(0, 0, 0);
        }
        //数值
        Dictionary<int, string> valueDict = new Dictionary<int, string>();
        if (m_Data.feichuanData.atk1 != 0)
            valueDict.Add(0, m_Data.feichuanData.atk1.ToString());
        if (m_Data.feichuanData.atk2 != 0)
            valueDict.Add(1, m_Data.feichuanData.atk2.ToString());
        if (m_Data.feichuanData.recover != 0)
            valueDict.Add(2, m_Data.feichuanData.recover.ToString());
        if (m_Data.feichuanData.recycle != 0)
            valueDict.Add(3, m_Data.feichuanData.recycle.ToString());
        if (m_Data.feichuanData.hp != 0)
            valueDict.Add(4, m_Data.feichuanData.hp.ToString());
        if (m_Data.feichuanData.def != 0)
            valueDict.Add(5, m_Data.feichuanData.def.ToString());
        if (m_Data.feichuanData.speed != 0)
            valueDict.Add(6, m_Data.feichuanData.speed.ToString());
        if (m_Data.feichuanData.volume != 0)
            valueDict.Add(7, m_Data.feichuanData.volume.ToString());
        if (m_Data.feichuanData.dockyard != 0)
            valueDict.Add(8, m_Data.feichuanData.dockyard.ToString());
        if (m_Data.feichuanData.pop != 0)
            valueDict.Add(9, m_Data.feichuanData.pop.ToString());
        if (m_Data.feichuanData.time != 0)
            valueDict.Add(10, UITool.ChangeSecToTime(m_Data.feichuanData.time));
        // This list turns a row index into a stat key, so present stats fill rows from the top
        // with no gaps, in the dictionary's enumeration order.
        List<int> valueDictKeyList = new List<int>(valueDict.Keys);
        // There are ten rows but up to eleven stats, so when every stat is non-zero the eleventh
        // entry gets no row. Example: atk1 5, hp 100 and all else 0 give keys 0 and 4, so row 1
        // shows the Atk1 caption with 5, row 2 the Hp2 caption with 100, and rows 3 to 10 are
        // hidden.
        for (int i = 0; i < 10; i++)
        {
            //如果有数据
            if (i < valueDict.Count)
            {
                transform.Find("feichuanxq/shuxing/" + (i + 1)).gameObject.SetActive(true);
                switch (valueDictKeyList[i])
                {
                    case 0:
                        // Most captions format a localized pattern with an empty argument, which
                        // fills any {0} placeholder with nothing; Hp2 instead gets ": " appended
                        // and Dockyard2 is used as it is.
                        transform.Find("feichuanxq/shuxing/" + (i + 1) + "/gognji100").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("Atk1"), "");
                        break;
                    case 1:
                        transform.Find("feichuanxq/shuxing/" + (i + 1) + "/gognji100").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("Atk2"), "");
                        break;
                    case 2:
                        transform.Find("feichuanxq/shuxing/" + (i + 1) + "/gognji100").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("Recover"), "");
                        break;
                    case 3:
                        transform.Find("feichuanxq/shuxing/" + (i + 1) + "/gognji100").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("RecyclePower"), "");
                        break;
                    case 4:
                        transform.Find("feichuanxq/shuxing/" + (i + 1) + "/gognji100").GetComponent<UILabel>().text = GameLocalData.GetLocalText("Hp2") + ": ";
                        break;
                    case 5:
                        transform.Find("feichuanxq/shuxing/" + (i + 1) + "/gognji100").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("Def"), "");
                        break;
                    case 6:
                        transform.Find("feichuanxq/shuxing/" + (i + 1) + "/gognji100").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("Speed"), "");
                        break;
                    case 7:
                        transform.Find("feichuanxq/shuxing/" + (i + 1) + "/gognji100").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("Volume"), "");
                        break;
                    case 8:
                        transform.Find("feichuanxq/shuxing/" + (i + 1) + "/gognji100").GetComponent<UILabel>().text = GameLocalData.GetLocalText("Dockyard2");
                        break;
                    case 9:
                        transform.Find("feichuanxq/shuxing/" + (i + 1) + "/gognji100").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("Pop2"), "");
                        break;
                    case 10:
                        transform.Find("feichuanxq/shuxing/" + (i + 1) + "/gognji100").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("BuildTime"), "");
                        break;
                    default:
                        break;
                }
                transform.Find("feichuanxq/shuxing/" + (i + 1) + "/9999").GetComponent<UILabel>().text = valueDict[valueDictKeyList[i]];
            }
            else
            {
                transform.Find("feichuanxq/shuxing/" + (i + 1)).gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Builds a grid of child-part buttons from the hidden template "1": the distances from the
    /// template to the markers ckao1 and ckao2 give the column step t and the row step h, and both
    /// markers are then hidden.
    /// </summary>
    void RefreshComponent()
    {
        //子零件
        GameObject item = transform.Find("lingjxq/hecheng/1").gameObject;
        item.SetActive(false);
        float t = transform.Find("lingjxq/hecheng/ckao1").localPosition.x - item.transform.localPosition.x;
        float h = transform.Find("lingjxq/hecheng/ckao2").localPosition.y - item.transform.localPosition.y;
        transform.Find("lingjxq/hecheng/ckao1").gameObject.SetActive(false);
        transform.Find("lingjxq/hecheng/ckao2").gameObject.SetActive(false);
        for (int i = 0; i < m_Data.componentData.pid.Count; i++)
        {
            GameObject go = GameObject.Instantiate(item) as GameObject;
            // Each clone is named after its index so the click handler can read the index back; a
            // for-loop variable captured in the lambda would be shared by all iterations and hold
            // the final count at click time.
            go.name = i.ToString();
            go.transform.parent = item.transform.parent;
            go.transform.localScale = new Vector3(1, 1, 1);
            // Four per row: clone i goes to column i % 4 and row i / 4, e.g. i = 5 lands at column
            // 1, row 1, offset (t, h) from the template.
            go.transform.localPosition = item.transform.localPosition + new Vector3(t * (i % 4), h * (i / 4), 0);
            go.SetActive(true);
            UITool.ChangeSprIcon(go.transform.Find("icon").GetComponent<UISprite>(), m_Data.componentData.icon[i]);
            UITool.AddBoxCollider(go.transform.Find("icon"));
            go.transform.Find("hcmc").GetComponent<UILabel>().text = m_Data.componentData.name[i];
            UIEventListener.Get(go.transform.Find("icon").gameObject).onClick = (clickObj) =>
                {
                    // The click lands on the icon, so its parent is the clone whose name holds the
                    // index.
                    int index = int.Parse(clickObj.transform.parent.name);
                    List<string> param = new List<string>();
                    param.Add(m_Data.pid.ToString());
                    UITool.AddLastUI<UI_FactoryDetail>(param);
                    // The detail screen is destroyed first, then the bottom bar is initialised
                    // with 6 and a callback that calls UI_Factory01.Init with the clicked child's
                    // pid among its arguments; m_Data is read through the closure.
                    UIFactory.DestroyUI<UI_FactoryDetail>();
                    //生產
                    UIFactory.FindUI<UI_Bottom>().Init(6, () =>
                    {
                        UI_Factory01 ui = UIFactory.FindUI<UI_Factory01>();
                        ui.Init(UI_Factory01.CreateData(), 2, 1, 1, 0, ui.m_ScY1, ui.m_ScY2, ui.m_ClipY1, ui.m_ClipY2, m_Data.componentData.pid[index], 0);
                    });
                };
        }
    }
}
