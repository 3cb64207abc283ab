/*
 * Shows a short unlock banner with a name, briefly pulses the given object's scale, and after 2
 * seconds closes the banner and runs a callback. The three public entry points differ only in
 * which open screen that callback looks up to play its own unlock animation; each one does nothing
 * if that screen is not open.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class UI_Unlock : MonoBehaviour
{
    public static void CreateBuild(GameObject obj, string name)
    {
        Create(obj, name, delegate()
        {
            UI_Main_New ui = UIFactory.FindUI<UI_Main_New>();
            if (ui != null)
            {
                ui.PlayUnlockAnmi();
            }
        });
    }

    public static void CreateFYBuild(GameObject obj, string name)
    {
        Create(obj, name, delegate()
        {
            UI_FYBuild ui = UIFactory.FindUI<UI_FYBuild>();
            if (ui != null)
            {
                // The unlocked object is passed on so this screen can animate that specific
                // element.
                ui.PlayUnlockAnmi(obj);
            }
        });
    }

    public static void CreateUnits(GameObject obj, string name)
    {
        Create(obj, name, delegate()
        {
            UI_Factory01 ui = UIFactory.FindUI<UI_Factory01>();
            if (ui != null)
            {
                ui.PlayUnlockAnmi(obj);
            }
        });
    }

    static void Create(GameObject obj, string name, Action callback)
    {
        List<string> list = new List<string>();
        list.Add(UIFactory.GetResPath<UI_Unlock>());
        CoroutineHost.GetCoroutineHost().StartCoroutine(ResourceMgr.LoadResBundle(list, delegate()
        {
            UI_Unlock ui = UIFactory.CreateGetUI<UI_Unlock>();
            ui.transform.Find("jiesuo/mingzi").GetComponent<UILabel>().text = name;
            // The starting scale is captured first so the pulse returns exactly to it. For
            // example, a scale of 1 goes to 1.3 over 0.5 s, then back to 1 over 0.5 s.
            Vector3 scale = obj.transform.localScale;
            iAction.AddAction(obj, new ActionSequence(new ActionScaleTo(0.5f, scale * 1.3f), new ActionScaleTo(0.5f, scale)));
            ui.StartCoroutine(ui.Play(callback));
        }, true));
    }

    /// <summary>
    /// Waits 2 seconds, closes the banner, then runs the callback.
    /// </summary>
    IEnumerator Play(Action callback)
    {
        yield return new WaitForSeconds(2f);
        UIFactory.DestroyUI<UI_Unlock>();
        callback();
    }
}
