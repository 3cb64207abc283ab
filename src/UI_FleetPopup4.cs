/*
 * Popup where the player types target coordinates for one fleet. On confirm it builds a single
 * FleetData from that team, computes the travel distance from the main island and opens the
 * Expedition1 screen, then closes itself. SetTargetPos lets other code fill the two coordinate
 * inputs. The Android back key is bound to closing the popup in Start and unbound in OnDestroy.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_FleetPopup4 : MonoBehaviour 
{
    private FleetPopup4Data m_Data;

    public static void CreateFleetPopup4(FleetPopup4Data data)
    {
        CoroutineHost host = CoroutineHost.GetCoroutineHost();
        List<string> resList = new List<string>();
        resList.Add(UIFactory.GetResPath<UI_FleetPopup4>());
        host.StartCoroutine(ResourceMgr.LoadResBundle(resList, delegate()
        {
            UI_FleetPopup4 ui = UIFactory.CreateGetUI<UI_FleetPopup4>();
            ui.Init(data);
        }));
    }

    void Awake()
    {
        UICommon.ScreenAutoFit(this.gameObject);
        UIFactory.GrayShade(-1, this.gameObject, 0.7f);
        UIEventListener.Get(this.transform.Find("guanbi").gameObject).onClick = delegate(GameObject _obj) {
            UIFactory.DestroyUI<UI_FleetPopup4>();
        };
        UIEventListener.Get(this.transform.Find("tan/shoucang").gameObject).onClick = delegate(GameObject _obj) {
            UI_Collect.CreateCollect();
        };
        UIEventListener.Get(this.transform.Find("tan/anniu").gameObject).onClick = delegate(GameObject _obj) {
            int x, y;
            // If either field is empty or not a number, nothing happens and the popup stays open.
            if (!int.TryParse(this.transform.Find("tan/zuobiao/num11").GetComponent<UIInput>().value, out x)
                || !int.TryParse(this.transform.Find("tan/zuobiao/num21").GetComponent<UIInput>().value, out y))
                return;
            TeamInfo team = PlayerData.GetTeamInfo(m_Data.id);
            // Total number of ships in the team, summed over every unit entry.
            int num = 0;
            for (int i = 0; i < team.info.Count; i++)
            {
                num += team.info[i].count;
            }
            // Fallback icon, used when the team has no leader (leaderId 0 or less); otherwise the
            // leader captain's hero icon is used.
            int icon = 51000;
            if (team.leaderId > 0)
            {
                icon = GameLocalData.GetHerosDBByID(PlayerData.GetCaptain(team.leaderId).tmpId).Icon;
            }
            List<FleetData> fleetList = new List<FleetData>();
            fleetList.Add(FleetData.CreateData(team.id, icon, team.name, num, team.status, team.action, team.endTime, Vector2.zero, false, (int)m_Data.spaceAll));
            int originX = PlayerData.IslandList[PlayerData.MainLandIndex].x;
            int originY = PlayerData.IslandList[PlayerData.MainLandIndex].y;
            // Distance is the straight-line grid distance times the PerPointDistance setting,
            // truncated to int. For example, main island (0,0) and target (3,4) give 5 points;
            // with a setting of 10 the distance is 50.
            m_Data.distance = (int)(Mathf.Sqrt((x - originX) * (x - originX) + (y - originY) * (y - originY)) * int.Parse(GameLocalData.GetSettingDBByParam("PerPointDistance").Value));
            UI_Expedition1.CreateExpedition1(Expedition1Data.CreateData(5, string.Empty, m_Data.targetName, new Vector2(x, y), m_Data.distance, m_Data.speed, 0, 0, 0, fleetList, m_Data.transportList));
            UIFactory.DestroyUI<UI_FleetPopup4>();
        };
        // Restricts typing to integers. The TryParse check above still guards against empty or
        // partial input.
        this.transform.Find("tan/zuobiao/num11").GetComponent<UIInput>().validation = UIInput.Validation.Integer;
        this.transform.Find("tan/zuobiao/num21").GetComponent<UIInput>().validation = UIInput.Validation.Integer;
    }

    void Start()
    {
        // Set in Start rather than Awake; OnDestroy clears it again.
        UIFactory.BackKeyCallback = delegate()
        {
            UIFactory.DestroyUI<UI_FleetPopup4>();
        };
    }

    void OnDestroy()
    {
        // Clears the shared back-key handler so it no longer refers to this destroyed popup.
        UIFactory.BackKeyCallback = null;
    }

    public void Init(FleetPopup4Data data)
    {
        m_Data = data;
        this.transform.Find("tan/mingzi").GetComponent<UILabel>().text = data.fleetName;
        this.transform.Find("tan/sudu").GetComponent<UILabel>().text = data.speed + string.Empty;
        this.transform.Find("tan/kongjian").GetComponent<UILabel>().text = data.spaceAll + string.Empty;
        UITool.UIPopUp(this.gameObject);
    }

    public void SetTargetPos(Vector3 pos)
    {
        // Casting truncates the coordinates, so 12.9 becomes "12".
        this.transform.Find("tan/zuobiao/num11").GetComponent<UIInput>().value = (int)pos.x + string.Empty;
        this.transform.Find("tan/zuobiao/num21").GetComponent<UIInput>().value = (int)pos.y + string.Empty;
    }
}
