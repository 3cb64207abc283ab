/*
 * Shows a player's attributes as a scrolling list of groups, one group for each attribute type in
 * the local tables. OpenUIPlayerPro loads the view's bundle, creates the view and passes the
 * PlayerInfoData to Init. Init clones a group template for each type and, inside each group,
 * clones a row template for each table entry. Row names come from localized table text, and row
 * values come from the data array that matches the group: arr1 for the first type through arr7 for
 * the seventh.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_PlayerPro : MonoBehaviour
{
    //玩家资料属性信息
    private PlayerInfoData m_Data;
    /// <summary>
    /// offecty is the vertical step per row and is set to 50 in Init. index counts the rows placed
    /// so far across all groups and determines where each group is placed.
    /// </summary>
    private int offecty;
    private int index;
    #region 通用方法
    void Awake()
    {
        UICommon.ScreenAutoFit(this.gameObject);
        UIFactory.GrayShade(-1, this.gameObject);
        
        UIEventListener.Get(transform.Find("di01/guanbi").gameObject).onClick = delegate(GameObject go)
        {
            UIFactory.DestroyUI<UI_PlayerPro>();
        };

       
    }
    public static void OpenUIPlayerPro(PlayerInfoData data)
    {
        CoroutineHost coroutine = CoroutineHost.GetCoroutineHost();
        List<string> bundlename = new List<string>();
        bundlename.Add(UIFactory.GetResPath<UI_PlayerPro>());
        coroutine.StartCoroutine(ResourceMgr.LoadResBundle(bundlename, delegate()
        {
            var ui = UIFactory.CreateGetUI<UI_PlayerPro>(null, false);
            ui.Init(data);
        }));
    }

    private void Init(PlayerInfoData data)
    {
        m_Data = data;
        offecty = 50;
        GameObject gobj = transform.Find("sc/ScrollView/zu1").gameObject;
        // The templates are hidden so that only their clones appear in the list.
        gobj.SetActive(false);

        for (int i = 0; i < GameLocalData.GetPlayerProTypeCnt(); i++)
        {
            GameObject obj1 = (GameObject)GameObject.Instantiate(gobj);
            obj1.transform.parent = gobj.transform.parent;
            obj1.transform.localScale = new Vector3(1f, 1f, 1f);
            // Each group moves down 50 for its own heading plus 50 for every row placed before it.
            // For example, if the first group has 3 rows it sits at offset 0, index becomes 3, and
            // the second group sits 3*50 + 50*1 = 200 below the template.
            obj1.transform.localPosition = gobj.transform.localPosition - new Vector3(0, index * offecty + 50 * i, 0);
            obj1.SetActive(true);

            List<PlayerDataShowDB> list = new List<PlayerDataShowDB>(GameLocalData.GetPlayerProByType(i + 1));
            // The group heading uses Desc from the type's first entry, so every type needs at
            // least one entry or list[0] throws.
            obj1.transform.Find("ziybt").GetComponent<UILabel>().text = GameLocalData.GetLocalText(list[0].Desc);
            GameObject obj = obj1.transform.Find("1").gameObject;
            obj.SetActive(false);
            for (int icnt = 0; icnt < list.Count; icnt++)
            {
                GameObject obj0 = (GameObject)GameObject.Instantiate(obj);
                obj0.transform.parent = obj.transform.parent;
                obj0.transform.localScale = new Vector3(1f, 1f, 1f);
                // Rows are placed relative to this group's own row template, 50 apart.
                obj0.transform.localPosition = obj.transform.localPosition - new Vector3(0, icnt * offecty, 0);

                obj0.transform.Find("kuang").GetComponent<UILabel>().text = GameLocalData.GetLocalText(list[icnt].Desc1);
                string str = string.Empty;
                // i is the zero-based type, so type i+1 reads arr(i+1). For an eighth type or
                // beyond, str stays empty. Each array needs at least as many elements as its type
                // has entries.
                switch (i)
                {
                    case 0:
                        str = data.arr1[icnt].ToString();
                        
                        break;
                    case 1:
                        str = data.arr2[icnt].ToString();
                        break;
                    case 2:
                        str = data.arr3[icnt].ToString();
                        break;
                    case 3:
                        str = data.arr4[icnt].ToString();
                        break;
                    case 4:
                        str = data.arr5[icnt].ToString();
                        break;
                    case 5:
                        str = data.arr6[icnt].ToString();
                        break;
                    case 6:
                        str = data.arr7[icnt].ToString();
                        break;
                }
                // NumberType 2 marks a percentage, so a value of 15 shows as 15%. Any other
                // NumberType shows the number as it is.
                if (list[icnt].NumberType == 2)
                {
                    obj0.transform.Find("kuang99").GetComponent<UILabel>().text = str + "%";
                }
                else
                {
                    obj0.transform.Find("kuang99").GetComponent<UILabel>().text = str;
                }
                
                obj0.gameObject.SetActive(true);
                index++;
            }
            
        }
    }

    private void RefreshProduct()
    {
        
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
}
