/*
 * Plays scripted step sequences taken from local tables once a single GameCourse object exists.
 * Start walks the GameCourseDB entries in order. For each entry it waits for a trigger object to
 * appear, then runs the entry's actions one after another through DoAction. IsDoingCourse reports
 * whether an entry is running. Each action either waits for a click on a target, plays an
 * animation UI, slides an object between two positions, or waits a set number of seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameCourse : MonoBehaviour
{
    static GameCourse s_CourseObj;
    bool m_IsDoing = false;

    /// <summary>
    /// Repeated calls do nothing while the object lives; Start runs later, before the component's
    /// first Update, not inside this call.
    /// </summary>
    public static void CreateCourseObj()
    {
        if (s_CourseObj == null)
        {
            s_CourseObj = new GameObject("GameCourse").AddComponent<GameCourse>();
        }
    }

    public static GameCourse GetCourseObj()
    {
        return s_CourseObj;
    }

    public bool IsDoingCourse()
    {
        return m_IsDoing;
    }

    /// <summary>
    /// Unity runs an IEnumerator Start as a coroutine, so the whole sequence lives in this one
    /// coroutine.
    /// </summary>
    IEnumerator Start()
    {
        List<GameCourseDB> list = GameLocalData.GetGameCourseList();
        for (int i = 0; list != null && i < list.Count; i++)
        {
            GameCourseDB db = list[i];
            // An entry with IsRepeat 0 whose flag is already set is skipped; repeatable entries
            // run every time.
            if (db.IsRepeat == 0 && PlayerData.GetFlagValue(db.ID))
            {
                continue;
            }
            // Polls once per frame until the named object exists; an empty TriggerData starts at
            // once. GameObject.Find only sees active objects.
            while (!string.IsNullOrEmpty(db.TriggerData) && GameObject.Find(db.TriggerData) == null)
            {
                yield return null;
            }
            m_IsDoing = true;
            // ActionID is a '|'-separated id list: '5|6|7' runs actions 5, 6 and 7 in turn.
            // Unknown ids are skipped, and a non-numeric piece makes int.Parse throw, which ends
            // the coroutine.
            string[] ids = db.ActionID.Split('|');
            for (int j = 0; j < ids.Length; j++)
            {
                GameCourseActionDB action = GameLocalData.FindGameCourseAction(int.Parse(ids[j]));
                if (action != null)
                {
                    yield return StartCoroutine(DoAction(action));
                }
            }
            // The flag is set only after all actions finish, so an entry that is cut short is not
            // marked. The third argument is true when end is 1.
            PlayerData.SetFlagValue(db.ID, true, db.end == 1);
            m_IsDoing = false;
        }
    }

    /// <summary>
    /// Finishes only once done is set; each case sets it either directly or from a callback.
    /// </summary>
    IEnumerator DoAction(GameCourseActionDB action)
    {
        bool done = false;
        // The target is looked up once, before the switch.
        GameObject target = string.IsNullOrEmpty(action.TargetPath) ? null : GameObject.Find(action.TargetPath);
        switch (action.Type)
        {
            case 1:
                UI_GameLvArrow.Create(target).CreateArrow(target, GameLocalData.FindGameCourseArrow(action.Index));
                UIEventListener listener = UIEventListener.Get(target);
                // The existing click handler is saved so the wrapper can put it back after the
                // first click and still pass that click on.
                UIEventListener.VoidDelegate click = listener.onClick;
                // One-shot wrapper: the first click restores the old handler, sets done, removes
                // the arrow and any SE_shouzhi child, then calls the original handler.
                listener.onClick = delegate(GameObject go)
                {
                    listener.onClick = click;
                    done = true;
                    Destroy(target.GetComponent<UI_GameLvArrow>());
                    if (target.transform.Find("SE_shouzhi") != null)
                    {
                        Destroy(target.transform.Find("SE_shouzhi").gameObject);
                    }
                    if (click != null)
                    {
                        click(go);
                    }
                };
                break;
            case 2:
                // done is set from InitData's end callback, right after the animation UI is
                // destroyed.
                UI_GameCourseAnim.Create(delegate()
                {
                    UI_GameCourseAnim ui = UIFactory.FindUI<UI_GameCourseAnim>();
                    ui.InitData(action.Index, 0, delegate()
                    {
                        UIFactory.DestroyUI<UI_GameCourseAnim>();
                        done = true;
                    }, ui.gameObject);
                });
                break;
            case 3:
                GameCourseUIAnimDB anim = GameLocalData.FindGameCourseUIAnim(action.Index);
                GameObject animObj = GameObject.Find(anim.targetPath);
                // Snaps the object to Pos1 and then moves it to Pos2 over anim.time seconds; the
                // wait below matches that duration.
                animObj.transform.localPosition = ToPos(anim.Pos1);
                iAction.AddAction(animObj, new ActionMoveTo(anim.time, ToPos(anim.Pos2)));
                yield return new WaitForSeconds(anim.time);
                done = true;
                break;
            default:
                // Any other type waits Index seconds, so Index 2 pauses for two seconds.
                yield return new WaitForSeconds(action.Index);
                done = true;
                break;
        }
        // Cases 1 and 2 finish from callbacks in later frames, so this loop holds the coroutine
        // until then.
        while (!done)
        {
            yield return null;
        }
    }

    /// <summary>
    /// Parses 'x|y' into a Vector3 with z 0, so '120|-40' gives (120, -40, 0); float.Parse uses the
    /// current culture.
    /// </summary>
    static Vector3 ToPos(string pos)
    {
        string[] arr = pos.Split('|');
        return new Vector3(float.Parse(arr[0]), float.Parse(arr[1]), 0f);
    }
}
