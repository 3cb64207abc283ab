/*
 * ItemTips builds one display record (icon, localized name, description, count) from one of four
 * config tables, chosen by type. UI_ItemTips loads its bundle, creates the tip popup and copies
 * that record into its labels and icon sprite.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemTips
{
    public int icon;
    public string name;
    /// <summary>
    /// Starts empty because the type 0 branch below never sets a description.
    /// </summary>
    public string desc = string.Empty;
    public int cnt;

    //type: 0资源 1道具 2舰船 其他英雄
    public static ItemTips createData(int type, int id, int cnt)
    {
        ItemTips data = new ItemTips();
        data.cnt = cnt;
        // Type 0 reads icon1 and the name only, so desc stays empty.
        if (type == 0)
        {
            TypedefDB db = GameLocalData.GetTypedefDBByID(id);
            data.icon = db.icon1;
            data.name = GameLocalData.GetLocalText(db.Name);
        }
        else if (type == 1)
        {
            ItemDB db = GameLocalData.GetItemDBByID(id);
            data.icon = db.Icon1;
            data.name = GameLocalData.GetLocalText(db.Name);
            data.desc = GameLocalData.GetLocalText(db.Desc);
        }
        else if (type == 2)
        {
            UnitsDB db = GameLocalData.GetUnitsDBByID(id);
            data.icon = db.Icon;
            data.name = GameLocalData.GetLocalText(db.Name);
            data.desc = GameLocalData.GetLocalText(db.Desc);
        }
        else
        {
            // Every type other than 0, 1 or 2, for example 3 or -1, is read from the hero table.
            HerosDB db = GameLocalData.GetHerosDBByID(id);
            data.icon = db.Icon;
            data.name = GameLocalData.GetLocalText(db.Name);
            data.desc = GameLocalData.GetLocalText(db.Desc);
        }
        return data;
    }
}

public class UI_ItemTips : MonoBehaviour
{
    public static void Create(ItemTips data)
    {
        List<string> pathList = new List<string>();
        pathList.Add(UIFactory.GetResPath<UI_ItemTips>());
        CoroutineHost.GetCoroutineHost().StartCoroutine(ResourceMgr.LoadResBundle(pathList, delegate
        {
            UI_ItemTips ui = UIFactory.CreateGetUI<UI_ItemTips>();
            ui.Init(data);
        }));
    }

    void Awake()
    {
        UICommon.ScreenAutoFit(gameObject);
        UIFactory.GrayShade(-1, gameObject, 0.7f);
        UIEventListener.Get(transform.Find("tan/guanbi").gameObject).onClick = delegate(GameObject _obj)
        {
            UIFactory.DestroyUI<UI_ItemTips>();
        };
    }

    void Init(ItemTips data)
    {
        // The icon value is passed as a number to UITool.ChangeSprIcon.
        UITool.ChangeSprIcon(transform.Find("tan/icon").GetComponent<UISprite>(), data.icon);
        transform.Find("tan/mingzi").GetComponent<UILabel>().text = data.name;
        transform.Find("tan/shuliang").GetComponent<UILabel>().text = data.cnt.ToString();
        transform.Find("tan/miaoshu").GetComponent<UILabel>().text = data.desc;
    }
}
