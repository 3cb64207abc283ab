/*
 * Shows a popup for a map point with a monster: its name, icon, coordinates, description, a grid
 * of drop items and the stamina and item costs. Create loads the popup's resource bundle on a
 * coroutine host, then builds the UI and calls Init. Awake runs when the UI is built and wires the
 * close, collect and raid buttons; their handlers read m_Data, which Init sets, so they depend on
 * Init having run. The collect icon state and the stamina colour have public refresh methods.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MonsterDetailData
{
    public int tid;
    public int icon;
    public string name;
    public int x;
    public int y;
    public string des;
    public int costTili;
    public int costItem;
    public int costItemCnt;
    public List<LootInfo> dropItem = new List<LootInfo>();
}

public class UI_MonsterDetail : MonoBehaviour
{
    /// <summary>
    /// Stays null between Awake and Init.
    /// </summary>
    MonsterDetailData m_Data;
    void Awake()
    {
        UICommon.ScreenAutoFit(gameObject);
        UIFactory.GrayShade(-1, gameObject);

        UIEventListener.Get(transform.Find("diban/guanbii").gameObject).onClick = (GameObject _obj) =>
        {
            UIFactory.DestroyUI<UI_MonsterDetail>();
        };
        UIEventListener.Get(transform.Find("toubu/shoucang/yuandi").gameObject).onClick = (GameObject _obj) =>
        {
            // Already collected: a network request removes the entry, and only its success
            // callback updates local data and the icons. Not yet collected: the collect dialog
            // opens instead.
            if (PlayerData.PointIsCollect(m_Data.x, m_Data.y))
            {
                StartCoroutine(NetCmd.DelShoucang(m_Data.x,m_Data.y,()=>
                {
                    PlayerData.RemoveCollectPoint(m_Data.x, m_Data.y);
                    RefreshSoucang();
                }));
            }
            else
            {
                UI_Collect2.CreateCollect(m_Data.x, m_Data.y, GameLocalData.GetLocalText(m_Data.name));
            }
        };
        UIEventListener.Get(transform.Find("diban/anniu").gameObject).onClick = (GameObject _obj) =>
        {
			// The raid command only works while the expedition screen exists. It gets the point as
			// an "x_y" key; with no such screen the click does nothing and the popup stays open.
			UI_ExpeditionMain uime = UIFactory.FindUI<UI_ExpeditionMain>();
			if(uime != null)
			{
				uime.ClickAction(this.m_Data.x.ToString()+ "_" + this.m_Data.y.ToString(),(int)UI_ExpeditionMain.emActionType.raid);
				UIFactory.DestroyUI<UI_MonsterDetail>();
			}
		};
        // A top-left pivot with height resizing makes long descriptions grow downward inside the
        // scroll view.
        transform.Find("miaosu/miaosu").GetComponent <UILabel >().pivot = UIWidget . Pivot.TopLeft;
        transform.Find("miaosu/miaosu").GetComponent < UILabel >().overflowMethod = UILabel. Overflow.ResizeHeight;

        transform.Find("diaoluo/sc/ScrollView").GetComponent<UIScrollView>().movement = UIScrollView.Movement.Vertical;
        // These markers are hidden; Init uses their positions only to measure grid spacing.
        transform.Find("diaoluo/sc/ScrollView/canzhao1").gameObject.SetActive(false);
        transform.Find("diaoluo/sc/ScrollView/canzhao2").gameObject.SetActive(false);

        UITool.UIPopUp(gameObject);
    }

    void Start () 
    {
    }
	void Update () 
    {
	}
    public static void Create(MonsterDetailData data)
    {
        CoroutineHost Host = CoroutineHost.GetCoroutineHost();
        Host.StartCoroutine(ResourceMgr.LoadResBundle(new List<string>()
        {
            UIFactory.GetResPath<UI_MonsterDetail>()
        }, () =>
        {
            UI_MonsterDetail _this = UIFactory.CreateGetUI<UI_MonsterDetail>(null, false);
            _this.Init(data);
        }));
    }
    public void RefreshSoucang()
    {
        if(PlayerData.PointIsCollect(m_Data.x,m_Data.y))
        {
            transform.Find("toubu/shoucang/shoucang").gameObject.SetActive(false);
            transform.Find("toubu/shoucang/yishoucang").gameObject.SetActive(true); 
        }
        else
        {
            transform.Find("toubu/shoucang/shoucang").gameObject.SetActive(true);
            transform.Find("toubu/shoucang/yishoucang").gameObject.SetActive(false); 
        }

    }
    public void RefreshTili()
    {
        if (m_Data.costTili > PlayerData.RoleInfo.tili)
        {
            // Inline colour codes give red when the cost exceeds the player's current stamina and
            // green otherwise; the closing code ends the colour.
            transform.Find("xiaohao/tilishuzi1").GetComponent<UILabel>().text = "[ff0000]" + m_Data.costTili + "[-]";
        }
        else
        {
            transform.Find("xiaohao/tilishuzi1").GetComponent<UILabel>().text = "[32a709]" + m_Data.costTili + "[-]";
        }
    }
    void Init(MonsterDetailData data)
    {
        m_Data = data;

        RefreshSoucang();

        transform.Find("biaoti").GetComponent<UILabel>().text = GameLocalData.GetLocalText(data.name);
        UITool.ChangeSprIcon(transform.Find("toubu/youling").GetComponent<UISprite>(), data.icon);
        transform.Find("toubu/zuobiaoshu").GetComponent<UILabel>().text = "X:" + data.x + " Y:" + data.y;
        transform.Find("miaosu/miaosu").GetComponent<UILabel>().text = data.des;

        GameObject itemObj_ = transform.Find("diaoluo/sc/ScrollView/1").gameObject;
        itemObj_.SetActive(false);
        // Column and row spacing come from the distance between the template item and each
        // reference marker.
        float xSpacing_ = transform.Find("diaoluo/sc/ScrollView/canzhao1").localPosition.x - itemObj_.transform.localPosition.x;
        float ySpacing_ = transform.Find("diaoluo/sc/ScrollView/canzhao2").localPosition.y - itemObj_.transform.localPosition.y;
        for (int i = 0; i < data.dropItem.Count; i++)
        {
            GameObject newObj_ = UnityEngine.Object.Instantiate(itemObj_) as GameObject;
            newObj_.name = i.ToString();
            newObj_.transform.parent = itemObj_.transform.parent;
            newObj_.transform.localScale = new Vector3(1f, 1f, 1f);
            // Four items per row: index 5 gives column 1 and row 1, one spacing step across and
            // one down.
            newObj_.transform.localPosition = itemObj_.transform.localPosition + new Vector3((i % 4) * xSpacing_, (i / 4) * ySpacing_, 0);
            newObj_.SetActive(true);
            UITool.AddBoxCollider(newObj_.transform);
            UIEventListener.Get(newObj_).onClick = (GameObject _obj) => 
            {
                // Each item is named after its index, so the shared handler gets the drop entry
                // back from the clicked object's name.
                int _index = int.Parse(_obj.name);
                UI_ItemTips.Create(ItemTips.createData(m_Data.dropItem[_index].type, m_Data.dropItem[_index].id, m_Data.dropItem[_index].cnt));
            };
            UITool.ChangeSprIcon(newObj_.transform.Find("item").GetComponent<UISprite>(), data.dropItem[i].icon);
            newObj_.transform.Find("shuliang").GetComponent<UILabel>().text = data.dropItem[i].cnt.ToString();
            // Special drops use the second frame sprite in place of the normal one.
            if (data.dropItem[i].special)
            {
                newObj_.transform.Find("itemkuang").gameObject.SetActive(false);
                newObj_.transform.Find("itemkuang2").gameObject.SetActive(true);
            }
            else
            {
                newObj_.transform.Find("itemkuang").gameObject.SetActive(true);
                newObj_.transform.Find("itemkuang2").gameObject.SetActive(false);
            }
        }

        // A white base colour leaves the inline colour codes set by RefreshTili as written.
        transform.Find("xiaohao/tilishuzi1").GetComponent<UILabel>().color = Color.white;
        RefreshTili();
        // A positive item id shows that item's icon, name and required count; otherwise both the
        // item cost icon and its label are hidden.
        if (data.costItem > 0)
        {
            ItemDB view_itemdb = GameLocalData.GetItemDBByID(data.costItem);
            UITool.ChangeSprIcon(transform.Find("xiaohao/xiaohao2/item").GetComponent<UISprite>(),view_itemdb.Icon1 );
            transform.Find("xiaohao/xhdj").GetComponent<UILabel>().text = "[634e3c]"+ GameLocalData.GetLocalText(view_itemdb.Name) + ":[-] [32a709]" + data.costItemCnt.ToString() + "[-]";
            UITool.AddBoxCollider(transform.Find("xiaohao/xiaohao2"));
            UIEventListener.Get(transform.Find("xiaohao/xiaohao2").gameObject).onClick = (GameObject _obj) =>
            {       
            };
        }
        else
        {
            transform.Find("xiaohao/xiaohao2").gameObject.SetActive(false);
            transform.Find("xiaohao/xhdj").gameObject.SetActive(false);
        }
    }
}
