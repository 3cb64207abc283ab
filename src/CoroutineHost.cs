/*
 * Two lazily created MonoBehaviour hosts give plain classes somewhere to run coroutines. The
 * general host also owns AudioSources for BGM and SE, and a separate host runs network coroutines.
 * DestroyCoroutineHost stops and destroys both, so the next Get call builds fresh ones.
 * AndroidEscapeClick decides in a fixed priority order what the back key does.
 */
using UnityEngine;

public class CoroutineHost : MonoBehaviour
{
    static CoroutineHost s_Host;
    static CoroutineHost s_NetHost;

    public AudioSource AudioSourceBGM;
    public AudioSource AudioSourceSE;

    public Vector3 TouchPosDown
    {
        get { return UICamera.lastWorldPosition; }
    }

    public static CoroutineHost GetCoroutineHost()
    {
        // Unity's overloaded null check also reports a destroyed host as null, so a host destroyed
        // elsewhere is rebuilt here.
        if (s_Host == null)
        {
            s_Host = new GameObject("CoroutineHost").AddComponent<CoroutineHost>();
            s_Host.AudioSourceBGM = s_Host.gameObject.AddComponent<AudioSource>();
            s_Host.AudioSourceSE = s_Host.gameObject.AddComponent<AudioSource>();
        }
        return s_Host;
    }

    public static CoroutineHost GetNetCoroutineHost()
    {
        if (s_NetHost == null)
        {
            s_NetHost = new GameObject("NetCoroutineHost").AddComponent<CoroutineHost>();
        }
        return s_NetHost;
    }

    public static void DestroyCoroutineHost()
    {
        if (s_Host != null)
        {
            s_Host.StopAllCoroutines();
            Destroy(s_Host.gameObject);
        }
        if (s_NetHost != null)
        {
            s_NetHost.StopAllCoroutines();
            Destroy(s_NetHost.gameObject);
        }
        // Destroy only takes effect at the end of the frame, so clearing the fields here makes a
        // Get call in the same frame build a new host instead of returning the dying one.
        s_Host = null;
        s_NetHost = null;
    }

    /// <summary>
    /// Priority order: a registered back-key callback first, then popping the UI stack, then an
    /// exit popup whose confirm quits and whose cancel does nothing.
    /// </summary>
    public static void AndroidEscapeClick()
    {
        if (UIFactory.BackKeyCallback != null)
        {
            UIFactory.BackKeyCallback();
        }
        else if (PlayerData.uiStack.Count > 0)
        {
            UITool.ReturnLastUI();
        }
        else
        {
            UI_CommonPopup.CreateCommonPopup(CommonPopup.CreateData(1, GameLocalData.GetLocalText("ExitGame"), string.Empty, delegate()
            {
                Application.Quit();
            }, delegate()
            {
            }));
        }
    }
}
