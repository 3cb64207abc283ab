/*
 * Loads the alliance tips bundle on the shared coroutine host and creates the panel, which calls
 * UIFactory.GrayShade on itself with 0.7 in Awake. AllianceWarData is a plain field holder.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_AllianceTips : MonoBehaviour {

    public static void Create() {
        CoroutineHost host = CoroutineHost.GetCoroutineHost();
        List<string> paths = new List<string>();
        paths.Add(UIFactory.GetResPath<UI_AllianceTips>());
        host.StartCoroutine(ResourceMgr.LoadResBundle(paths, () => {
            UIFactory.CreateGetUI<UI_AllianceTips>();
        }, true));
    }
    void Awake() {
        UIFactory.GrayShade(-1, gameObject, 0.7f);
    }
    void Start() {
       
    }
    void Update() {
       
    }

}

/// <summary>
/// Public fields only; nothing shown here sets or reads them.
/// </summary>
public class AllianceWarData
{
     public int type;
     public int type2;
     public int action;
     public Assemble2Data ad;
     public WarningData gd;

}
