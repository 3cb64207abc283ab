/*
 * Stat popup for one FactorySpaceShipData. CreateFactoryPopup1 loads the UI bundle asynchronously
 * and, in its callback, instantiates the UI and calls Init with the data; Awake sets up the screen
 * fit, background shade, close button and popup effect. Init writes the stats into fixed labels
 * and switches layouts on data.type: 1 for units, anything else for resource points.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 工厂气泡1
/// </summary>
public class UI_FactoryPopup1 : MonoBehaviour
{
    public static void CreateFactoryPopup1(FactorySpaceShipData data)
    {
        CoroutineHost host = CoroutineHost.GetCoroutineHost();

        List<string> bundles = new List<string>();
        bundles.Add(UIFactory.GetResPath<UI_FactoryPopup1>());
        host.StartCoroutine(ResourceMgr.LoadResBundle(bundles, () =>
        {
            UI_FactoryPopup1 ui = UIFactory.CreateGetUI<UI_FactoryPopup1>();
            ui.Init(data);
        }, true));

    }
    //唤醒逻辑
    private void Awake()
    {
        UICommon.ScreenAutoFit(gameObject, true);
        UIFactory.GrayShade(-1, this.gameObject, 0.7f);
        //退出点击事件
        UIEventListener.Get(transform.Find("tan/guanbi").gameObject).onClick = (_obj) =>
        {
            UIFactory.DestroyUI<UI_FactoryPopup1>();
        };
        //动态弹窗
        UITool.UIPopUp(gameObject);
    }
    //更新逻辑
    private void Update()
    {

    }
    //Ui初始化
    void Init(FactorySpaceShipData data)
    {
        transform.Find("tan/zhencha").GetComponent<UILabel>().text = data.name;
        //描述
        transform.Find("tan/wenzi").GetComponent<UILabel>().overflowMethod = UILabel.Overflow.ResizeHeight;
        // The wrapping settings are applied before the text so the label grows downward from its
        // top edge to fit the description.
        transform.Find("tan/wenzi").GetComponent<UILabel>().pivot = UIWidget.Pivot.Top;
        transform.Find("tan/wenzi").GetComponent<UILabel>().alignment = NGUIText.Alignment.Left;
        transform.Find("tan/wenzi").GetComponent<UILabel>().text = data.des;
        //数值
        transform.Find("tan/ddd/duikong3").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("Atk11"), data.atk1);
        transform.Find("tan/ddd/duikong4").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("Atk21"), data.atk2);
        transform.Find("tan/ddd/duikong7").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("Pop21"), data.pop);
        transform.Find("tan/ddd/duikong10").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("Def1"), data.def);
        transform.Find("tan/ddd/duikong11").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("Hp1"), data.hp);
        // Unit layout: speed, volume, dock space and build time fill their rows; build time is
        // divided by 10 before formatting, e.g. time 600 is shown as UITool.ChangeSecToTime(60).
        if (data.type == 1)
        {
            transform.Find("tan/ddd/duikong12").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("Speed1"), data.speed);
            transform.Find("tan/ddd/duikong5").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("Volume1"), data.volume);
            transform.Find("tan/ddd/duikong14").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("Dockyard1"), data.dockyard);
            transform.Find("tan/ddd/duikong13").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("BuildTime1"), UITool.ChangeSecToTime(data.time / 10));
            // Row duikong6 shows the recycle value only for tid 23 and the recover value for every
            // other unit.
            if (data.tid == 23)
                transform.Find("tan/ddd/duikong6").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("RecyclePower1"), data.recycle);
            else
                transform.Find("tan/ddd/duikong6").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("Recover1"), data.recover);
        }
        else
        {
            // The resource-point layout reuses rows: duikong14 shows the build space with NGUI
            // colour markup, duikong12 shows the build time without the division by 10, duikong5
            // shows recover, and rows duikong13 and duikong6 plus the bottom section are hidden.
            transform.Find("tan/ddd/duikong14").GetComponent<UILabel>().text = "[634e3c]" + GameLocalData.GetLocalText("BuildSpace") + ": [-][8d4b27]" + data.dockyard + "[-]";
            transform.Find("tan/ddd/duikong13").gameObject.SetActive(false);
            transform.Find("tan/ddd/duikong6").gameObject.SetActive(false);
            transform.Find("tan/ddd/duikong12").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("BuildTime1"), UITool.ChangeSecToTime(data.time));
            transform.Find("tan/ddd/duikong5").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("Recover1"), data.recover);
            transform.Find("tan/bottom").gameObject.SetActive(false);
        }
    }
}
