/*
 * Static helpers that route actions to the ActionHandler component on a GameObject. The Add
 * methods create the handler when it is missing, while Clear, Find and Remove return early without
 * creating one. Callbacks are attached by chaining them in an ActionSequence after either an
 * action or a plain ActionInterval used as a delay. Every method needs a non-null obj.
 */
using UnityEngine;

/// <summary>
/// action模块相关接口
/// </summary>
public class iAction
{

    public static void ClearAction(GameObject obj, bool destroyHandler = false)
    {
        ActionHandler handler = obj.GetComponent<ActionHandler>();
        if (handler == null)
            return;

        handler.Clear();
        if (destroyHandler)
        {
            // Unity destroys the component at the end of the frame, after Clear has already run.
            GameObject.Destroy(handler);
        }
    }

    public static void AddAction( GameObject obj, ActionBase action)
    {
        ActionHandler handler = obj.GetComponent<ActionHandler>();
        if( handler == null )
        {
            handler = obj.AddComponent<ActionHandler>();
        }

        handler.AddAction(action);
    }

    public static void AddActionWithCallback(GameObject obj, ActionBase action, Action_Callback callback)
    {
        ActionHandler handler = obj.GetComponent<ActionHandler>();
        if (handler == null)
        {
            handler = obj.AddComponent<ActionHandler>();
        }

        ActionCallback cb = new ActionCallback(callback);
        // The sequence is built with the action first and the callback second, and is added as one
        // action.
        ActionSequence seq = new ActionSequence( action, cb);
        handler.AddAction(seq);
    }

    public static void AddActionCallbackDelay(GameObject obj, float delay, Action_Callback callback)
    {
        ActionHandler handler = obj.GetComponent<ActionHandler>();
        if (handler == null)
        {
            handler = obj.AddComponent<ActionHandler>();
        }

        ActionCallback cb = new ActionCallback(callback);
        // A delay of 0 or less adds the callback alone, without a wrapping interval.
        if (delay <= 0)
        {
            handler.AddAction(cb);
        }
        else
        {
            ActionInterval ai = new ActionInterval(delay);
            handler.AddAction(new ActionSequence(ai, cb));
        }
    }

    public static ActionBase FindAction( GameObject obj, string name)
    {
        ActionHandler handler = obj.GetComponent<ActionHandler>();
        if (handler == null)
        {
            // Null here means the object has no handler; otherwise the lookup by name is left to
            // the handler.
            return null;
        }

        return handler.Find(name);
    }

    public static void RemoveAction(GameObject obj, ActionBase action)
    {
        ActionHandler handler = obj.GetComponent<ActionHandler>();
        if (handler == null)
        {
            return;
        }

        handler.RemoveAction(action);
    }
}
