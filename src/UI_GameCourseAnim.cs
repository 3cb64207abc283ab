/*
 * Shows a tutorial NPC speech popup. Once its resource bundle has loaded, the UI is created;
 * InitData then takes a dialogue record, splits its text on '|' into pages and starts PlayAnim.
 * PlayAnim swings the portrait in, pops the speech box, then types each page at one character
 * every 0.05 s. A click on the given object either completes the current page at once or, if it is
 * already complete, moves to the next page and resets the length to 1. When the page index passes
 * the last page, the typing coroutine ends and the callback given to InitData runs. InitData
 * relies on m_Group, which Awake finds under child "g1".
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class UI_GameCourseAnim : MonoBehaviour
{
    string m_Text;
    System.Action m_ActionCallback;
    GameObject m_Group;
    GameObject m_ClickObj;
    string[] m_TextAll;
    int m_TextIndex;
    /// <summary>
    /// m_Length is the number of characters shown from page m_TextIndex; a value above that page's
    /// length marks the page as finished and waiting for a click.
    /// </summary>
    int m_Length = 1;
    public static void Create(System.Action callback)
    {
        CoroutineHost coroutineHost = CoroutineHost.GetCoroutineHost();
        List<string> resList = new List<string>()
        {
            UIFactory.GetResPath<UI_GameCourseAnim>(),
        };
        // The UI is created only after the bundle has loaded, and callback runs right after
        // creation, so no instance is handed back here.
        coroutineHost.StartCoroutine(ResourceMgr.LoadResBundle(resList, ()=> 
        {
            UIFactory.CreateGetUI<UI_GameCourseAnim>(null);
            callback();
        }));
    }
    void OnDestroy()
    {
    }

    void Awake()
    {
        UICommon.ScreenAutoFit(gameObject,true);
        m_Group = transform.Find("g1").gameObject;
    }
    void Start()
    {
    }
    // Update is called once per frame
    void Update()
    {
    }
    public void SetText(int index,int textIndex)
    {
        m_Length = m_TextAll[m_TextIndex].Length;
    }
    public void InitData(int index, int  textIndex, System.Action callback, GameObject clickobj)
    {
        m_ActionCallback = callback;
        GameCourseNpcDB LineDB = GameLocalData.FindGameCourseNpc(index);
        string npctext = LineDB.text;
        string[] textAll = npctext.Split('|');
        int npcPosition = LineDB.position;
        // Position 0 moves the group under "pos" and mirrors it on x; the extra x flip on
        // "captain" and "kuang" cancels the parent's, so those two keep their original facing.
        if (npcPosition == 0)
        {
            m_Group.transform.parent = transform.Find("pos");
            m_Group.transform.localScale = new Vector3(-1f, 1f, 1f);
            m_Group.transform.localPosition = new Vector3(0f, 0f, 0f);
            m_Group.transform.Find("captain").localScale = new Vector3(-1f, 1f, 1f);
            m_Group.transform.Find("kuang").localScale = new Vector3(-1f, 1f, 1f);
        }
        m_TextAll = textAll;
        m_TextIndex = 0;
        m_Text = textAll[textIndex];
        m_Group.transform.Find("captain").GetComponent<UISprite>().pivot = UIWidget.Pivot.Bottom;
        m_ClickObj = clickobj;
        StartCoroutine(PlayAnim());
    }
    IEnumerator ShowText()
    {

        // m_TextIndex is never advanced here; after a page is fully typed, this loop keeps polling
        // every 0.05 s until a click increments it.
        while (m_TextIndex < m_TextAll.Length)
        {
            // A 20-character page is revealed in about 1 s: lengths 1 through 20 are shown, then
            // m_Length becomes 21 and the loop exits.
            while (m_Length <= m_TextAll[m_TextIndex].Length)
            {
                m_Group.transform.Find("text").GetComponent<UILabel>().text = m_TextAll[m_TextIndex].Substring(0, m_Length);
                yield return new WaitForSeconds(0.05f);
                m_Length++;
            }
            yield return new WaitForSeconds(0.05f);
        }
    }

    IEnumerator PlayAnim()
    {
        m_Group.transform.Find("captain").localRotation = Quaternion.Euler(new Vector3(0f, 0f, 90f));
        m_Group.transform.Find("kuang").gameObject.SetActive(false);
        m_Group.transform.Find("text").gameObject.SetActive(false);
        // The portrait starts turned 90 degrees and rotates upright over 0.5 s, then the box grows
        // from zero over 0.3 s, so typing begins about 1.1 s after the call.
        yield return new WaitForSeconds(0.3f);
        iAction.AddAction(m_Group.transform.Find("captain").gameObject, new ActionRotateTo(0.5f, new Vector3(0f, 0f, 0f)));
        yield return new WaitForSeconds(0.5f);
        m_Group.transform.Find("kuang").gameObject.SetActive(true);
        m_Group.transform.Find("kuang").localScale = new Vector3(0f, 0f, 0f);
        iAction.AddAction(m_Group.transform.Find("kuang").gameObject, new ActionBezierScaleTo(0.3f, new Vector3(1.1f, 1.1f, 1.1f), new Vector3(1f, 1f, 1f)));
        yield return new WaitForSeconds(0.3f);
        m_Group.transform.Find("text").gameObject.SetActive(true);
        m_Group.transform.Find("text").GetComponent<UILabel>().overflowMethod = UILabel.Overflow.ResizeHeight;
        m_Group.transform.Find("text").GetComponent<UILabel>().text = string.Empty;
        UIEventListener.Get(m_ClickObj).onClick = (GameObject _obj) => 
        {
            if (m_TextIndex < m_TextAll.Length)
            {
                // When clicked mid-typing, setting m_Length to the full length lets the typing
                // loop write the whole page once more and then step past it.
                if(m_Length <= m_TextAll[m_TextIndex].Length)
                {
                    m_Length = m_TextAll[m_TextIndex].Length;
                    m_Group.transform.Find("text").GetComponent<UILabel>().text = m_TextAll[m_TextIndex];
                }
                else
                {
                    m_TextIndex++;
                    m_Length = 1;
                }
            }
            
        };

        yield return StartCoroutine(ShowText());
        m_ActionCallback();
    }
}
