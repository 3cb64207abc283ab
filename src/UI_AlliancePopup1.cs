/*
 * Shows a small alliance popup with name, language and icon, and sends a join request for it.
 * Create loads the popup bundle and passes the guild's fields to Init, which stores the id for the
 * join button. After a successful request, the popup closes and the alliance frame opens. If the
 * player still has no alliance at that point, UI_AllianceRank.CreateData runs with 1, and its
 * callback closes the alliance frame again.
 */
using UnityEngine;

public class UI_AlliancePopup1 : MonoBehaviour {
    /// <summary>
    /// Stays 0 until Init sets it, so the join button depends on Init having run.
    /// </summary>
    long m_ID;
    public static void Create (GuildInfo info) {
        CoroutineHost coroutineHost = CoroutineHost.GetCoroutineHost ();
        System.Collections.Generic.List<string> asset = new System.Collections.Generic.List<string> ();
        asset.Add (UIFactory.GetResPath<UI_AlliancePopup1> ());
        coroutineHost.StartCoroutine (ResourceMgr.LoadResBundle (asset, delegate () {
            UI_AlliancePopup1 t = UIFactory.CreateGetUI<UI_AlliancePopup1> (null, false);
            t.Init (info.name, GameLocalData.LangName (info.langtype), info.icon, info.id);
        }, true));
    }

    void Awake()
    {
        UIEventListener.Get (transform.Find ("guanbi").gameObject).onClick = delegate(GameObject _obj) {
            UIFactory.DestroyUI<UI_AlliancePopup1> ();
        };

        UIEventListener.Get(transform.Find("neir/jiarulm/an1").gameObject).onClick = delegate (GameObject _obj) {
            // Everything after the request happens only in the success callback; the popup stays
            // open until it runs.
            StartCoroutine (NetCmd.ApplyJoinGuild(m_ID, delegate() {
                UIFactory.DestroyUI<UI_AlliancePopup1> ();
                (UIFactory.FindUI<UI_Bottom>() as UI_Bottom).Init ((int)UITool.UIType.UI_Alliance, delegate() {
                    // Checked after the frame has opened, so it reads the alliance state at that
                    // moment.
                    if(PlayerData.MyAlliance.info == null)
                    {
                        UI_AllianceRank.CreateData (1 , delegate(){
                            (UIFactory.FindUI<UI_Bottom>() as UI_Bottom).closeCurFrame((int)UITool.UIType.UI_Alliance);
                        });
                    }
                });
            }));
        };
    }


    void Start()
    {

    }

    void Update()
    {

    }

    /// <summary>
    /// Called once by Create; the language arrives already converted to display text by
    /// GameLocalData.LangName.
    /// </summary>
    void Init(string name, string langtype, int icon, long id)
    {
        UITool.ChangeSprIcon(transform.Find("neir/battle_mark").GetComponent<UISprite>(), icon);
        transform.Find("neir/lmmc").GetComponent<UILabel>().text = name;
        transform.Find("neir/zwen").GetComponent<UILabel>().text = langtype;
        m_ID = id;

    }
        
}
