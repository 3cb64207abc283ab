/*
 * Shows a single resource-collection report as a popup. Create loads the UI bundle, builds the
 * window and passes the CollectionInfo to Init. Awake caches child widgets by fixed hierarchy
 * paths and wires the back and delete buttons. Init then fills the labels, makes the coordinates
 * clickable and gathers all rewards into m_awards, which SetAward lays out as a two-column grid
 * cloned from a hidden template. Init must run before the delete button is used, since the delete
 * handler reads m_Info.
 */
using System.Collections.Generic;
using UnityEngine;

public class UI_CollectionReport : MonoBehaviour
{
    /// <summary>
    /// 任务标题
    /// </summary>
    UILabel m_LabTitle;
    /// <summary>
    /// 时间
    /// </summary>
    UILabel m_Time;
    /// <summary>
    /// 头像
    /// </summary>
    UISprite m_icon;
    /// <summary>
    /// 坐标
    /// </summary>
    UILabel m_LabVec2;
    /// <summary>
    /// 船队名称
    /// </summary>
    UILabel m_LabName;
    /// <summary>
    /// 岛屿名称
    /// </summary>
    UILabel m_island;
    /// <summary>
    /// 时间消耗
    /// </summary>
    UILabel m_LabCostTime;
    /// <summary>
    /// 资源组
    /// </summary>
    GameObject m_ResGroup;
    /// <summary>
    /// 返回按钮
    /// </summary>
    UIButton m_BtnBack;
    /// <summary>
    /// 删除按钮
    /// </summary>
    UIButton m_BtnDel;

    private CollectionInfo m_Info;
    /// <summary>
    /// Rewards in display order: resources, then goods, then ships, as Init appends them.
    /// </summary>
    private List<Bean2> m_awards = new List<Bean2>();
    
    /// <summary>
    /// Creation is asynchronous: the window exists and is initialized only after the bundle-load
    /// coroutine invokes the callback, so the caller gets no instance back.
    /// </summary>
    public static void Create(CollectionInfo info)
    {
        CoroutineHost host = CoroutineHost.GetCoroutineHost();
        List<string> resNames = new List<string>();
        resNames.Add(UIFactory.GetResPath<UI_CollectionReport>());
        host.StartCoroutine(ResourceMgr.LoadResBundle(resNames, delegate()
        {
            UI_CollectionReport login = UIFactory.CreateGetUI<UI_CollectionReport>();
            login.Init(info);
        }));
    }
    void Awake()
    {
        m_LabTitle = transform.Find("biaoti").GetComponent<UILabel>();
        m_Time = transform.Find("shijian").GetComponent<UILabel>();
        m_icon = transform.Find("touxiang/tu").GetComponent<UISprite>();
        m_LabVec2 = transform.Find("touxiang/zuobiao").GetComponent<UILabel>();
        m_LabName = transform.Find("caijichuandui").GetComponent<UILabel>();
        m_island = transform.Find("touxiang/zymc").GetComponent<UILabel>();
        m_LabCostTime = transform.Find("wenzi").GetComponent<UILabel>();

        m_ResGroup = transform.Find("ziyuan").gameObject;
        m_BtnBack = transform.Find("anniu/fanhui").GetComponent<UIButton>();
        m_BtnDel = transform.Find("anniu/shanchuicon").GetComponent<UIButton>();
        UIEventListener.Get(m_BtnBack.gameObject).onClick = delegate(GameObject _obj)
        {
            UIFactory.DestroyUI<UI_CollectionReport>();
        };

        // Deletes this report on the server; only in the success callback is the window closed and
        // the mail window told to drop the entry.
        UIEventListener.Get(m_BtnDel.gameObject).onClick = (_obj =>
        {
            List<long> ids = new List<long>();
            ids.Add(m_Info.id);
            StartCoroutine(NetCmd.DelFightReport(ids, delegate()
            {
                UIFactory.DestroyUI<UI_CollectionReport>();
                UIFactory.FindUI<UI_MailMain>().DelFigthReport();
            }));
            });
    }
     void Start()
    {

    }
     void Update()
    {

    }

    void Init(CollectionInfo info)
    {
        m_Info = info;
        m_LabTitle.text = info.title;
        m_Time.text = TimeTools.GetTime2(info.time);
        m_LabVec2.text = "X:" + info.caijiInfo.x + " Y:" + info.caijiInfo.y;

        // NGUI labels carry no collider by default, so one is added for the click handler below to
        // receive clicks.
        UITool.AddBoxCollider(m_LabVec2.transform);
        // Closes this report and the mail window, then calls UI_Bottom.Init with a callback that
        // refreshes the expedition view at the report's coordinates.
        UIEventListener.Get(m_LabVec2.gameObject).onClick = delegate(GameObject clickobj)
        {
            UIFactory.DestroyUI<UI_CollectionReport>();
            UIFactory.DestroyUI<UI_MailMain>();
            UIFactory.FindUI<UI_Bottom>().Init(2, delegate()
                {
                    UIFactory.FindUI<UI_ExpeditionMain>().RefreshFrame(info.caijiInfo.x, info.caijiInfo.y);
                    
                });
        };

        m_LabName.text = GameLocalData.GetLocalText("collectteame") + info.caijiInfo.teamName;
        m_LabCostTime.text = GameLocalData.GetLocalText("collectsuc") + UITool.ChangeSecToTime(info.caijiInfo.seconds);


        for (int i = 0; i < info.caijiInfo.res.Count; i++)
        {
            m_awards.Add(info.caijiInfo.res[i]);
        }
        for (int i = 0; i < info.caijiInfo.goods.Count; i++)
        {
            m_awards.Add(info.caijiInfo.goods[i]);
        }
        for (int i = 0; i < info.caijiInfo.ships.Count; i++)
        {
            m_awards.Add(info.caijiInfo.ships[i]);
        }

        // If no creature entry matches the collection id, the island name and icon keep whatever
        // the prefab shows.
        CreatureDB db = GameLocalData.GetCreatureDBByID(info.caijiInfo.id);
        if (db != null)
        {
            m_island.text = db.Name;

            UITool.ChangeSprIcon(transform.Find("touxiang/tu").GetComponent<UISprite>(), db.Icon);
        }



        SetAward();
    }
    void SetAward()
    {
        // The template item is hidden and only cloned; its distance to the qiti and pos markers
        // gives the column and row spacing, after which the markers are hidden too.
        GameObject awardGb = m_ResGroup.transform.Find("kuangshi1").gameObject;
        awardGb.SetActive(false);
        float offsetX = Mathf.Abs(m_ResGroup.transform.Find("qiti").localPosition.x - awardGb.transform.localPosition.x);
        float offsetY = Mathf.Abs(m_ResGroup.transform.Find("pos").localPosition.y - awardGb.transform.localPosition.y);

        m_ResGroup.transform.Find("qiti").gameObject.SetActive(false);
        m_ResGroup.transform.Find("pos").gameObject.SetActive(false);

        for (int i = 0; i < m_awards.Count; i++)
        {
            GameObject obj = GameObject.Instantiate(awardGb) as GameObject;
            obj.transform.parent = awardGb.transform.parent;
            obj.transform.localScale = new Vector3(1, 1, 1);
            obj.transform.localPosition = awardGb.transform.localPosition;
            // Even indices go in the left column and odd ones in the right column shifted by
            // offsetX; row i/2 moves down by offsetY, so i=3 lands at (offsetX, -offsetY) from the
            // template.
            obj.transform.localPosition += i%2 != 0 ? new Vector3(offsetX, ((i/2) * -offsetY), 0) : new Vector3(0, ((i/2) * -offsetY), 0);

            string name = string.Empty;

            int iconID;
            // The item table is tried first; otherwise the typedef table supplies the name and the
            // reward id itself is used as the icon id, and if neither table matches, the name
            // stays empty.
            ItemDB _itemdbdb = GameLocalData.GetItemDBByID(m_awards[i].id);
            if (_itemdbdb != null)
            {
                name = GameLocalData.GetLocalText(_itemdbdb.Name);
                iconID = _itemdbdb.Icon1;
            }
            else
            {
                TypedefDB typeDB = GameLocalData.GetTypedefDBByID(m_awards[i].id);
                if (typeDB != null)
                {
                    name = typeDB.Name1;
                }
                iconID = m_awards[i].id;
            }

            UITool.ChangeSprIcon(obj.transform.Find("kuangshi1").GetComponent<UISprite>(), iconID);
            // NGUI color tags wrap the name and the value separately, giving name:value in two
            // colors.
            obj.transform.Find("kuangshi").GetComponent<UILabel>().text = "[634e3c]" +name + ":[-][8d4b27]" + m_awards[i].value + "[-]";
            obj.SetActive(true);
        }



    }
}
