/*
 * Builds a screen with four buttons, each tied to an integer key (2, 4, 1, 3) in
 * PlayerData.Paihangbang, plus a back button. Create loads this UI's resource bundle in a
 * coroutine on the shared CoroutineHost and instantiates the UI once loading completes. Awake
 * wires every button: a rank button reuses its cached entry while GetSpanTime on that entry's
 * nextRefreshTime is positive, and otherwise drops the entry, fetches a new one with
 * NetCmd.GetPaihangbang(1, key, ...) and stores it. Either way it calls
 * UITool.AddLastUI<UI_Rank1>, then UI_Bottom.Init(25, ...), whose callback passes the key and data
 * to UI_Rank2.init.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UI_Rank1 : MonoBehaviour
{
        /// <summary>
        /// Both callbacks are optional and run inside the load callback: callback2 before the UI is
        /// created, callback after.
        /// </summary>
        public static void Create(Action callback = null, Action callback2 = null)
    {
        CoroutineHost host = CoroutineHost.GetCoroutineHost();
        List<string> paths = new List<string>();
        // Only this UI's own resource path is requested.
        paths.Add(UIFactory.GetResPath<UI_Rank1>());
        host.StartCoroutine(ResourceMgr.LoadResBundle(paths, (() =>
        {
            if (callback2 != null) { callback2(); }
           UI_Rank1 temp = UIFactory.CreateGetUI<UI_Rank1>();
if (callback != null) callback();

        })));
    }

    void Awake()
    {
        // Button for key 2; it is the only handler that disables its collider while the request is
        // pending.
        UIEventListener.Get(this.transform.Find("lmzdl/lmzdlan").gameObject).onClick = delegate (GameObject _obj)
        {
            // kd stays true when no entry exists, so a missing key always leads to a fetch.
            bool kd = true;
            if (PlayerData.Paihangbang.ContainsKey(2))
            {
                int tims = TimeTools.GetSpanTime(PlayerData.Paihangbang[2].nextRefreshTime);
                // A span of 0 or less keeps kd true and forces a refetch; a positive span keeps
                // the cached entry.
                if (tims > 0)
                {
                    kd = false;
                }


            }
            if (kd)
            {
                // Removing first means the Add in the reply callback meets no existing entry for
                // key 2.
                if (PlayerData.Paihangbang.ContainsKey(2)) { PlayerData.Paihangbang.Remove(2); }
                // Further clicks on this button have no effect until the reply callback turns the
                // collider back on.
                _obj.GetComponent<BoxCollider>().enabled = false;
                CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.GetPaihangbang(1, 2, (Paihangbang obj) =>
                {
                    _obj.GetComponent<BoxCollider>().enabled = true;
                    PlayerData.Paihangbang.Add(2, obj);
                    // The fetched object is passed to UI_Rank2.init directly rather than being
                    // read back from PlayerData.
                    UITool.AddLastUI<UI_Rank1>();
                    UIFactory.FindUI<UI_Bottom>().Init(25, () =>
                    {
                        UIFactory.FindUI<UI_Rank2>().init(2, obj);
                    });
                }));
            }
            else
            {
                UITool.AddLastUI<UI_Rank1>();
                UIFactory.FindUI<UI_Bottom>().Init(25, () =>
                {
                    // The indexer runs only when UI_Bottom invokes this callback, so it reads
                    // whatever entry key 2 holds at that moment.
                    UIFactory.FindUI<UI_Rank2>().init(2, PlayerData.Paihangbang[2]);
                });
            }
        };
        // Button for key 4; same flow as key 2, but the collider stays enabled during the request.
        UIEventListener.Get(this.transform.Find("grzdl/grzdlan").gameObject).onClick = (GameObject _obj) =>
        {
            bool kd = true;
            if (PlayerData.Paihangbang.ContainsKey(4))
            {
                
                int tims = TimeTools.GetSpanTime(PlayerData.Paihangbang[4].nextRefreshTime);
                if (tims > 0)
                {
                    kd = false;
                }
            }
            if (kd)
            {
                if (PlayerData.Paihangbang.ContainsKey(4)) { PlayerData.Paihangbang.Remove(4); }
                CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.GetPaihangbang(1, 4, (Paihangbang obj) =>
                {
                    PlayerData.Paihangbang.Add(4, obj);
                    UITool.AddLastUI<UI_Rank1>();
                    UIFactory.FindUI<UI_Bottom>().Init(25, () =>
                    {
                        UIFactory.FindUI<UI_Rank2>().init(4, obj);
                    });
                }));
            }
            else
            {
                UITool.AddLastUI<UI_Rank1>();
                UIFactory.FindUI<UI_Bottom>().Init(25, () =>
                {
                    UIFactory.FindUI<UI_Rank2>().init(4, PlayerData.Paihangbang[4]);
                });
            }
        };
        // Button for key 1; its child is also named "lmzdlan", but it is found under "lmgx".
        UIEventListener.Get(this.transform.Find("lmgx/lmzdlan").gameObject).onClick = (GameObject _obj) =>
        {
            bool kd = true;
            if (PlayerData.Paihangbang.ContainsKey(1))
            {
                int tims = TimeTools.GetSpanTime(PlayerData.Paihangbang[1].nextRefreshTime);
                if (tims > 0)
                {
                    kd = false;
                }
            }
            if (kd)
            {
                if (PlayerData.Paihangbang.ContainsKey(1)) { PlayerData.Paihangbang.Remove(1); }
                CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.GetPaihangbang(1, 1, (Paihangbang obj) =>
                {
                    PlayerData.Paihangbang.Add(1, obj);
                    UITool.AddLastUI<UI_Rank1>();
                    UIFactory.FindUI<UI_Bottom>().Init(25, () =>
                    {
                        UIFactory.FindUI<UI_Rank2>().init(1, obj);
                    });
                }));
            }
            else
            {
                UITool.AddLastUI<UI_Rank1>();
                UIFactory.FindUI<UI_Bottom>().Init(25, () =>
                {
                    UIFactory.FindUI<UI_Rank2>().init(1, PlayerData.Paihangbang[1]);
                });
            }
        };
        // Button for key 3; same flow as the other rank buttons.
        UIEventListener.Get(this.transform.Find("grgx/grzdlan").gameObject).onClick = delegate (GameObject _obj)
        {
            bool kd = true;
            if (PlayerData.Paihangbang.ContainsKey(3))
            {
                int tims = TimeTools.GetSpanTime(PlayerData.Paihangbang[3].nextRefreshTime);
                if (tims > 0)
                {
                    kd = false;
                }
            }
            if (kd)
            {
                if (PlayerData.Paihangbang.ContainsKey(3)) { PlayerData.Paihangbang.Remove(3); }
                CoroutineHost.GetCoroutineHost().StartCoroutine(NetCmd.GetPaihangbang(1, 3, (Paihangbang obj) =>
                {
                    PlayerData.Paihangbang.Add(3, obj);
                    UITool.AddLastUI<UI_Rank1>();
                    UIFactory.FindUI<UI_Bottom>().Init(25, () =>
                    {
                        UIFactory.FindUI<UI_Rank2>().init(3, obj);
                    });
                }));
            }
            else
            {
                UITool.AddLastUI<UI_Rank1>();
                UIFactory.FindUI<UI_Bottom>().Init(25, () =>
                {
                    UIFactory.FindUI<UI_Rank2>().init(3, PlayerData.Paihangbang[3]);
                });
            }
        };
        // The back button only calls UITool.ReturnLastUI and touches no ranking data.
        UIEventListener.Get(this.transform.Find("fanhui").gameObject).onClick = delegate (GameObject obj)
        {
            UITool.ReturnLastUI();
        };

    }

    /// <summary>
    /// Start and Update are empty; all wiring happens in Awake.
    /// </summary>
    void Start()
    {
    }

    void Update()
    {
    }
}
