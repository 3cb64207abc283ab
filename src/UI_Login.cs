/*
 * Drives the login loading screen: a progress bar with percentage and tip labels, a fade-out, and
 * the startup version check. The static helpers reach the single UI_Login instance through
 * UIFactory: CreateLogin or CreateLogin1 loads and builds it, WaitEnd starts the fade, and IsEnd
 * reports when progress and fade are both complete. CheckUpdate is a coroutine that compares
 * client and server versions, sends the player to a full package when major.minor is behind, or
 * otherwise downloads changed resources, reporting each stage through SetAllProc. Update advances
 * the fade once per frame and destroys the window when alpha reaches zero.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;


public class UI_Login : MonoBehaviour {

 
	GameObject m_ProcessObj;
	GameObject m_ProcessLbl;
    GameObject m_ProcessLbl1;
    GameObject m_SprBg;
	bool m_WaitEnd = false;

	int m_ProcCount = 1;
	int m_Limit = 100;

	/// <summary>
	/// Frames of fade elapsed, clamped to m_FadeFrameMax; with a max of 50 the fade lasts 50
	/// frames.
	/// </summary>
	int m_FadeFrameCur = 0;
	int m_FadeFrameMax = 50;

	/// <summary>
	/// Same as CreateLogin, but also moves the window and its children to layer 8 and passes false
	/// as LoadResBundle's third argument.
	/// </summary>
	static public void CreateLogin1(Action callback)
    {
        CoroutineHost host = CoroutineHost.GetCoroutineHost();
        List<string> resNames = new List<string>();
        resNames.Add(UIFactory.GetResPath<UI_Login>());
        host.StartCoroutine(ResourceMgr.LoadResBundle(resNames, delegate()
        {
            UI_Login login = UIFactory.CreateGetUI<UI_Login>();
            UICommon.SetLayerWithChild(login.gameObject, 8);
            callback();
        }, false));
    }

	static public void CreateLogin(Action callback)
	{
		CoroutineHost host = CoroutineHost.GetCoroutineHost();
		List<string> resNames = new List<string>();
		resNames.Add(UIFactory.GetResPath<UI_Login>());
		host.StartCoroutine(ResourceMgr.LoadResBundle(resNames, delegate()
		{
			UI_Login login = UIFactory.CreateGetUI<UI_Login>();
			callback();
		}));
	}

	static public void WaitEnd()
	{
		UI_Login login = UIFactory.FindUI<UI_Login>() as UI_Login;
		if (login != null)
		{
			login.m_WaitEnd = true;
		}
	}

	/// <summary>
	/// Returns true, destroying the window, only when progress is complete (m_ProcCount at m_Limit
	/// or m_CurProc exactly 100) and the fade has run all its frames; false otherwise, including
	/// when no window is found.
	/// </summary>
	static public bool IsEnd()
	{
		UI_Login login = UIFactory.FindUI<UI_Login>() as UI_Login;
		if (login != null)
		{
			if (login.m_ProcCount >= login.m_Limit || login.m_CurProc == 100)
			{
				if (login.m_FadeFrameCur >= login.m_FadeFrameMax)
				{
					UIFactory.DestroyUI<UI_Login>();
					return true;
				}
            }
		}
		return false;
	}

	//-------------------------------------------------------------------
	void Awake(){
		m_ProcessObj = transform.Find("jindu/jindu1").gameObject;
        // A left pivot makes the x-scale grow the bar from its left edge; scale 0 starts it empty.
        m_ProcessObj.GetComponent<UISprite>().pivot = UIWidget.Pivot.Left;
        m_ProcessObj.transform.localScale = new Vector3(0, 1, 1);
		m_ProcessLbl = transform.Find("wenzi").gameObject;
        m_ProcessLbl1 = transform.Find("wenzi1").gameObject;
		m_SprBg = transform.Find("bg").gameObject;

        m_ProcessLbl1.gameObject.SetActive(false);
		m_ProcessObj.gameObject.SetActive(false);
	}

	// Use this for initialization
	void Start () {

	}
	public bool m_IsNetUpdate = false;
	// Update is called once per frame
	void Update () {
		if (m_IsNetUpdate == false)
		{
			if (m_WaitEnd == true)
			{
				// Alpha falls linearly: after 25 of 50 frames it is 1 - 25/50 = 0.5, and at 50 it
				// is 0.
				m_FadeFrameCur = Mathf.Min(m_FadeFrameCur + 1, m_FadeFrameMax);

				SetAlpha(1.0f - (float)m_FadeFrameCur / (float)m_FadeFrameMax);
			}

		}
		else
		{
			if (m_WaitEnd == true)
			{
				m_FadeFrameCur = Mathf.Min(m_FadeFrameCur + 1, m_FadeFrameMax);
					
				SetAlpha(1.0f - (float)m_FadeFrameCur / (float)m_FadeFrameMax);
			}
			
		}
		
		
		// Once fully transparent the window removes itself, whether or not IsEnd is called.
		if (m_FadeFrameCur == m_FadeFrameMax)
        {
			UIFactory.DestroyUI<UI_Login>();
        }
	}

	void UpdateProc()
	{
		m_ProcessLbl.SetActive(true);
        m_ProcessLbl.GetComponent<UILabel>().text = m_ProcCount.ToString()+"%";
        // Percent maps to x-scale as a fraction: 37 gives a scale of 0.37.
        m_ProcessObj.transform.localScale = new Vector3((float)m_ProcCount / 100.0f , 1, 1);
	}

	void SetAlpha(float alpha)
	{
		GetComponent<UIPanel>().alpha = alpha;
	}

    public string GetTips()
    {
        return m_ProcessLbl1.GetComponent<UILabel>().text;
    }

	private float m_CurProc = 0.0f;
	private bool m_IsAnim = false;
	/// <summary>
	/// proc is a percentage from 0 to 100; the label shows two decimals, so 50 reads 50.00%.
	/// </summary>
	public void SetAllProc(float proc, string tips, bool anim = false)
	{
        m_ProcessLbl1.gameObject.SetActive(true);
        m_ProcessLbl1.GetComponent<UILabel>().text = tips;

		m_ProcessLbl.GetComponent<UILabel>().text = proc.ToString("F2") + "%";

		m_ProcessObj.SetActive(true);

        if (anim)
        {
			m_IsAnim = true;
			// Only a rise is tweened, over 0.2 seconds; a drop or no change snaps the bar, so it
			// never animates backwards.
			float value = proc - m_CurProc;
			if(value>0)
			{
				iAction.AddAction( m_ProcessObj, new ActionScaleTo(0.2f, new Vector3((proc) / 100.0f, 1f, 1f)));
			}
			else
			{
				m_ProcessObj.transform.localScale = new Vector3((proc) / 100.0f, 1, 1);
			}
            
        }
		else
		{
			m_IsAnim = false;
			m_ProcessObj.transform.localScale = new Vector3((proc) / 100.0f, 1, 1);
		}

		// Remembered for the next call's rise check and for IsEnd's completion test.
		m_CurProc = proc;
	}

	public void SetNetUpdate(bool isUpdate)
	{
		m_IsNetUpdate = isUpdate;
	}
	
	
	
	/// <summary>
	/// 网络更新
	/// </summary>
	/// <param name="ServerVer">服务器版本</param>
	/// <param name="fullPackagePath">地址</param>
	public IEnumerator CheckUpdate(float delay ,string ServerVer, string rootfile, string fullPackagePath)
	{
		if (delay > 0.0f)
			yield return new WaitForSeconds(delay);
		
		
        Debug.LogError("ServerVer:" + ServerVer + "rootfile:" + rootfile +  "fullPackagePath:" + fullPackagePath);
        bool updateUrlOK = false;
        SetAllProc(0.0f, GameLocalData.GetLocalText("CheckingUpdate"),false);
        string[] _ver = VerCtrl.Version.Split('.');
        float localBigVer = 0;
        m_IsNetUpdate = true;

		//版本高低比较。
		//1 判断大版本 10.11.0   10.13.25  只要大版本有变化就需要提示整包更新
		//2 在大版本相同的时候就直接进行小版本更新。不需要弹出提示框。


        string[] _sver = ServerVer.Split('.');
        float serverBigVer = 0;

        // Both versions need numeric first two parts; if either fails to parse, the update check
        // is skipped and the coroutine just finishes.
        if (float.TryParse(_ver[0]+"."+_ver[1],out localBigVer) )
        {
            if (float.TryParse(_sver[0]+"."+_sver[1],out serverBigVer))
            {
                // A lower major.minor needs a full package: confirm opens fullPackagePath and
                // quits, cancel quits, and the endless wait below keeps login from continuing
                // meanwhile.
                if (IsBigVerLower(_ver, _sver))
                {
                    UI_CommonPopup.CreateCurtainCommonPopup(CommonPopup.CreateData(1, GameLocalData.GetLocalText("updateInfo1"), string.Empty, 
                    delegate()
                    {
                        MoblieInterFace.PluginOpenUrl(fullPackagePath);
                        Application.Quit();

                    },
                    delegate()
                    {
                        Application.Quit();
                    }));
                    while (true)
                    {
                        yield return new WaitForSeconds(100f);
                    }
                }

                VersionUpdate.RootFile = rootfile;

                if (VersionUpdate.RootFile != string.Empty)
                {
                    // The update URL is the root file path up to its last slash, so
                    // res/v2/list.txt gives res/v2; an empty root file leaves the URL empty and
                    // skips downloading.
                    int _pos = VersionUpdate.RootFile.LastIndexOf("/");
                    string updateUrl = VersionUpdate.RootFile.Substring(0, _pos);
                    VersionUpdate.UpdateUrl = updateUrl;

                    Debug.LogError("UpdateUrl:"+updateUrl);
                }
                else
                {
                    VersionUpdate.UpdateUrl = string.Empty;
                }

                    SetAllProc(50.0f, GameLocalData.GetLocalText("CheckingUpdate"), false);

                    VersionUpdate m_VersionUp = new VersionUpdate();
                    if (VersionUpdate.UpdateUrl != string.Empty)
                    {
                        yield return CoroutineHost.GetCoroutineHost().StartCoroutine(m_VersionUp.GetUpdateList());
                        Debug.Log("UpdateDicCount: " + m_VersionUp.UpdateDicCount);
                        SetAllProc(100.0f, GameLocalData.GetLocalText("UpdateOver"), false);
                        // A download happens only when the update list reports changed entries;
                        // otherwise the check ends at 100%.
                        if (m_VersionUp.UpdateDicCount > 0)
                        {
                            yield return new WaitForSeconds(0.2f);
                            SetAllProc(0.0f, GameLocalData.GetLocalText("BeginUpdate"), false);

                            bool isDownLoad = false;
                            // Unless updates are silent, the player must confirm a popup showing
                            // the size divided by 1024, with an extra warning when not on Wi-Fi;
                            // the loop waits a frame at a time for confirmation, and cancelling
                            // quits.
                            if (VersionUpdate.s_IsSilence == false)
                            {
                                string str = string.Format(GameLocalData.GetLocalText("updateInfo2"), m_VersionUp.UpdateResCapacity / 1024);

                                if (!MoblieInterFace.PluginIsWifi())
                                {
                                    str += GameLocalData.GetLocalText("updateInfo3");
                                }
                                bool isComfirm = false;
                                UI_CommonPopup.CreateCurtainCommonPopup(CommonPopup.CreateData(1, str, GameLocalData.GetLocalText("updateInfo4"),
                                delegate()
                                {
                                    isComfirm = true;
                                    isDownLoad = true;
                                },
                                delegate()
                                {
                                    Application.Quit();
                                }));
                                while (isComfirm == false)
                                {
                                    yield return null;
                                }
                            }
                            else
                            {
                                isDownLoad = true;
                            }
                            if (isDownLoad == true)
                            {
                                yield return CoroutineHost.GetCoroutineHost().StartCoroutine(m_VersionUp.GetResFromNet());
                                m_VersionUp.UpdateEnd();
                                SetAllProc(100.0f, GameLocalData.GetLocalText("updateInfo6"), false);
                                
                            }
                        }
                    }

            }
        }
		// Cleared on each path that reaches here, including a skipped check.
		m_IsNetUpdate = false;
		yield return new WaitForSeconds(0.1f);
	}

	/// <summary>
	/// Compares major, then minor, as integers, so 10.9 is lower than 10.13 (9 &lt; 13), where
	/// reading them as floats would give 10.9 &gt; 10.13; 10.11.0 against 10.13.25 returns true.
	/// Unparsable parts count as 0.
	/// </summary>
	private static bool IsBigVerLower(string[] local, string[] server)
	{
		int lMajor, lMinor, sMajor, sMinor;
		int.TryParse(local[0], out lMajor);
		int.TryParse(local[1], out lMinor);
		int.TryParse(server[0], out sMajor);
		int.TryParse(server[1], out sMinor);
		return lMajor < sMajor || (lMajor == sMajor && lMinor < sMinor);
	}
}
