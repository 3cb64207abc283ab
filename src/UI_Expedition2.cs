/*
 * Popup that shows a target player's name, coordinates, distance, travel time and count. Its
 * confirm button sends a spy request from the player's main island to the target position and
 * closes the popup once the request's callback runs.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_Expedition2 : MonoBehaviour
{
    Expedition2Data m_Data;

    public static void CreateExpedition2(Expedition2Data data)
    {
        List<string> pathList = new List<string>();
        pathList.Add(UIFactory.GetResPath<UI_Expedition2>());
        CoroutineHost.GetCoroutineHost().StartCoroutine(ResourceMgr.LoadResBundle(pathList, () =>
        {
            UI_Expedition2 ui = UIFactory.CreateGetUI<UI_Expedition2>();
            ui.Init(data);
        }));
    }

    void Awake()
    {
        UICommon.ScreenAutoFit(gameObject);
        UIFactory.GrayShade(-1, gameObject);
        UIEventListener.Get(transform.Find("kuang/kuang1").gameObject).onClick = delegate(GameObject _obj)
        {
            // The target coordinates are cast to int, so fractional positions are truncated.
            StartCoroutine(NetCmd.SpyIsland(PlayerData.IslandList[PlayerData.MainLandIndex].id, GameLocalData.SpyUnitID, 1, (int)m_Data.Pos.x, (int)m_Data.Pos.y, delegate()
            {
                UIFactory.DestroyUI<UI_Expedition2>();
            }));
        };
    }

    void Init(Expedition2Data data)
    {
        m_Data = data;
        transform.Find("kuang1/wanjia").GetComponent<UILabel>().text = data.PlayerName + "(X: " + data.Pos.x + ", Y: " + data.Pos.y + ")";
        // The localized "kilometre" text is a format string that receives the distance as its
        // first argument.
        transform.Find("wenzi/juli").GetComponent<UILabel>().text = string.Format(GameLocalData.GetLocalText("kilometre"), data.Distance);
        transform.Find("wenzi/shi").GetComponent<UILabel>().text = UITool.ChangeSecToTime(data.Time);
        transform.Find("wenzi/shuliang").GetComponent<UILabel>().text = data.Count.ToString();
    }
}
