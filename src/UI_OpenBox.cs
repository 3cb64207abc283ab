/*
 * Shows what an opened box item gave: a header with the box's icon and name with a count, plus a
 * vertical list of rows cloned from one template. Create closes any open instance, loads the
 * bundle, then creates the UI and calls Init. Awake caches the template row, measures the row
 * spacing from two reference widgets and hides them. Init adds one row per ResBean and then one
 * per RewardBean except type 2, each placed one spacing below the last.
 */
using UnityEngine;
using System.Collections.Generic;
public class UI_OpenBox : MonoBehaviour
{
    UISprite m_BoxIcon;//宝箱图标
    UILabel m_LabTitle;
    GameObject m_Item;
    /// <summary>
    /// Vertical spacing between rows, measured in Awake from the gap between icon1 and
    /// icon1canzhao1. If those are at y 100 and 20, it is 80 and row n goes to y 100 - 80n.
    /// </summary>
    float m_offectY;
    /// <summary>
    /// Counts placed rows across both lists and starts at 0 for each new instance, so rows from the
    /// second list continue below those from the first.
    /// </summary>
    int m_Index;

    public static void Create(List<ResBean> resList, List<RewardBean> itemList, int id, int count)
    {
        // Any open instance is destroyed first, so only one result popup exists at a time.
        UIFactory.DestroyUI<UI_OpenBox>();
        CoroutineHost ch = CoroutineHost.GetCoroutineHost();
        List<string> lst = new List<string>();
        lst.Add(UIFactory.GetResPath<UI_OpenBox>());
        ch.StartCoroutine(
            ResourceMgr.LoadResBundle(
                lst,
                () =>
                {
                    UI_OpenBox ui = UIFactory.CreateGetUI<UI_OpenBox>(null, false);
                    ui.Init(resList, itemList, id, count);
                }, 
                true
            )
        );
    }

    void Init(List<ResBean> resList, List<RewardBean> itemList, int id, int cont)
    {
        // The box row gives the header icon and name, and the name is shown followed by "X" and
        // the count.
        ItemDB db = GameLocalData.GetItemDBByID(id);
        UITool.ChangeSprIcon(m_BoxIcon, db.Icon1);
        m_LabTitle.text = GameLocalData.GetLocalText(db.Name) + "X" + cont;
        for (int i = 0; i < resList.Count; i++)
        {
            GameObject item = Instantiate(m_Item) as GameObject;
            // Clones share the template's parent so they sit inside the ScrollView, and the scale
            // is set back to 1.
            item.transform.parent = m_Item.transform.parent;
            item.transform.localScale = new Vector3(1f, 1f, 1f);
            item.transform.localPosition = m_Item.transform.localPosition + new Vector3(0, -m_Index * m_offectY, 0);
            setItem(item, resList[i]);
            item.SetActive(true);
            m_Index++;
        }

        for (int i = 0; i < itemList.Count; i++)
        {
            // Rewards of type 2 get no row and don't advance m_Index, so the remaining rows stay
            // evenly spaced.
            if (itemList[i].type == 2)
                continue;
            GameObject item = Instantiate(m_Item) as GameObject;
            item.transform.parent = m_Item.transform.parent;
            item.transform.localScale = new Vector3(1f, 1f, 1f);
            item.transform.localPosition = m_Item.transform.localPosition + new Vector3(0, -m_Index * m_offectY, 0);
            setItem(item, itemList[i]);
            item.SetActive(true);
            m_Index++;
        }
    }



    /// <summary>
    /// ResBean.type is used directly as the TypedefDB ID for the icon and name, and value is the
    /// amount shown.
    /// </summary>
    void setItem(GameObject go, ResBean resbean)
    {
        TypedefDB db = GameLocalData.GetTypedefDBByID(resbean.type);
        UITool.ChangeSprIcon(go.transform.Find("icon").GetComponent<UISprite>(), db.icon);
        go.transform.Find("icon1").GetComponent<UILabel>().text = GameLocalData.GetLocalText(db.Name);
        go.transform.Find("9999").GetComponent<UILabel>().text = resbean.value.ToString();
    }

    /// <summary>
    /// The count c is set before the switch, so a type matching no case still shows its count with
    /// the template's icon and name. Type 1 is read as an item, 2 as a unit and 3 as a hero.
    /// </summary>
    void setItem(GameObject go, RewardBean rewardBean)
    {
        go.transform.Find("9999").GetComponent<UILabel>().text = rewardBean.c.ToString();
        switch(rewardBean.type)
        {
            case 1:
                ItemDB db1 = GameLocalData.GetItemDBByID(rewardBean.id);
                UITool.ChangeSprIcon(go.transform.Find("icon").GetComponent<UISprite>(), db1.Icon1);
                go.transform.Find("icon1").GetComponent<UILabel>().text = GameLocalData.GetLocalText(db1.Name);
                break;
            case 2:
                UnitsDB uDB = GameLocalData.GetUnitsDBByID(rewardBean.id);
                UITool.ChangeSprIcon(go.transform.Find("icon").GetComponent<UISprite>(), uDB.Icon);
                go.transform.Find("icon1").GetComponent<UILabel>().text = GameLocalData.GetLocalText(uDB.Name);
                break;
            case 3:
                HerosDB hDB = GameLocalData.GetHerosDBByID(rewardBean.id);
                UITool.ChangeSprIcon(go.transform.Find("icon").GetComponent<UISprite>(), hDB.Icon);
                go.transform.Find("icon1").GetComponent<UILabel>().text = GameLocalData.GetLocalText(hDB.Name);
                break;
        }
    }

    void Awake()
    {
        UIFactory.GrayShade(-1, this.gameObject, 0.7f);
        iAction.AddAction(this.transform.Find("di01/tou/dibufaguang").gameObject, new ActionForever(new ActionRotateBySimple(0.5f, new Vector3(0, 0, 90))));
        m_BoxIcon = transform.Find("di01/tou/bicon").GetComponent<UISprite>();
        m_LabTitle = transform.Find("di01/tou/icon1").GetComponent<UILabel>();
        // The spacing is measured from the prefab's layout before either reference widget is
        // hidden.
        m_offectY = transform.Find("di01/sc/ScrollView/icon1").localPosition.y - transform.Find("di01/sc/ScrollView/icon1canzhao1").localPosition.y;
        m_Item = transform.Find("di01/sc/ScrollView/icon1").gameObject;
        transform.Find("di01/sc/ScrollView").GetComponent<UIScrollView>().movement = UIScrollView.Movement.Vertical;
        transform.Find("di01/sc/ScrollView/icon1canzhao1").gameObject.SetActive(false);
        transform.Find("di01/sc/ScrollView/icon1canzhao2").GetComponent<UISprite>().alpha = 0f;
        // The template stays inactive and is only copied, and each clone is activated after
        // setItem fills it.
        m_Item.SetActive(false);
        UIEventListener.Get(transform.Find("di01/guanbii").gameObject).onClick =
            (GameObject btn) =>
            {
                UIFactory.DestroyUI<UI_OpenBox>();
            };
        UITool.UIPopUp(this.gameObject);
    }
	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}


}
