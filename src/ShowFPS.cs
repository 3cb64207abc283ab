/*
 * Debug overlay switched on and off by a touch gesture. EasyTouch events record which of seven
 * screen regions one touch passes through, and the right set of regions flips the static s_ShowFPS
 * switch. While the switch is on, Update measures the frame rate over half-second windows. OnGUI
 * then draws buttons for a back-key action, a GM command panel and appending a character pair to a
 * UI input named "inputBox". Start adds its own camera with a very high depth so the overlay draws
 * above the scene.
 */
using UnityEngine;
//显示画面GAMEFPS值的工具类

public class ShowFPS : MonoBehaviour {
	public static int s_MemoryWarningCount = 0;
	public static bool s_CloseLesson;//屏蔽课程推送
	public static bool s_ShowGMCommand;//是否显示GM指令界面

	public static bool s_ShowFPS = false;
	/// <summary>
	/// Four corner cells, a centre cell and left- and right-middle cells, each one eighth of the
	/// screen per side. Their sizes come from the Screen dimensions when the class is first
	/// initialised and are not recomputed afterwards.
	/// </summary>
	static Rect[] s_Corners = new Rect[7]
	{   new Rect(0, 0, Screen.width / 8, Screen.height / 8),
		new Rect(Screen.width * 7 / 8, 0, Screen.width / 8, Screen.height / 8),
		new Rect(0, Screen.height * 7 / 8, Screen.width / 8, Screen.height / 8),
		new Rect(Screen.width * 7 / 8, Screen.height * 7 / 8, Screen.width / 8, Screen.height / 8),
		new Rect(Screen.width * 7 / 16, Screen.height * 7 / 16, Screen.width / 8, Screen.height / 8),
		new Rect(Screen.width * 3 / 16, Screen.height * 7 / 16, Screen.width / 8, Screen.height / 8),
		new Rect(Screen.width * 11 / 16, Screen.height * 7 / 16, Screen.width / 8, Screen.height / 8),
	};

	private float m_LastTime;
	private int m_FrameCount = 0;
	private float m_Fps = 0;
	private float m_UpdateInterval = 0.5f;
	private int m_TouchFlag;

	private float m_WarningFps = 28;

    // GM指令
    private string gmstr = string.Empty;
    private string m_StrIP = string.Empty;

	int m_TotalMemory;
	int m_UsedMemory;
	int m_FreeMemory;

	void Awake()
	{
		EasyTouch.On_TouchStart += OnTouchStart;
		EasyTouch.On_TouchDown += OnTouchDown;
		EasyTouch.On_TouchUp += OnTouchUp;
	}
	void OnDestroy()
	{
		EasyTouch.On_TouchStart -= OnTouchStart;
		EasyTouch.On_TouchDown -= OnTouchDown;
		EasyTouch.On_TouchUp -= OnTouchUp;
	}

	/// <summary>
	/// Sets bit i for the first region that contains the point. A point outside every region
	/// changes nothing.
	/// </summary>
	void AddTouchPoint(Vector2 point)
	{
		for(int i = 0; i < s_Corners.Length; ++i)
		{
			if(s_Corners[i].Contains(point))
			{
				m_TouchFlag |= (1 << i);
				break;
			}
		}
	}
	void OnTouchStart(Gesture gesture)
	{
		m_TouchFlag = 0;
		AddTouchPoint(gesture.position);
	}

	void OnTouchDown(Gesture gesture)
	{
		AddTouchPoint(gesture.position);
	}

	void OnTouchUp(Gesture gesture)
	{
		// 0x6F is bits 0, 1, 2, 3, 5 and 6: all four corners plus the left and right middle cells,
		// reached within one touch. Also passing the centre cell (bit 4) gives 0x7F, so the toggle
		// does not fire.
		if(m_TouchFlag == 0x6F)
		{
			s_ShowFPS = !s_ShowFPS;
		}
		m_TouchFlag = 0;
	}

	void Start()
	{
		// This camera draws only this object's layer, clears nothing and sits at depth 9999, so it
		// paints over the output of every camera with a lower depth.
		Camera cam = gameObject.AddComponent<Camera>();
		cam.cullingMask = 1 << gameObject.layer;
		cam.clearFlags = CameraClearFlags.Nothing;
		cam.depth = 9999f;
		gameObject.AddComponent<GUILayer>();
		
		m_LastTime = Time.realtimeSinceStartup;
		m_FrameCount = 0;
		
		transform.localPosition = new Vector3(0.01f, 0.83f, 0f);
		transform.localEulerAngles = Vector3.zero;
		transform.localScale = Vector3.one;
	}
	
	void OnGUI() 
	{
		if (s_ShowFPS)
		{
			if (GUI.Button(new Rect(150, 0, 100, 20), "backKey"))
			{
				CoroutineHost.AndroidEscapeClick();
			}
			if (GUI.Button(new Rect(10, 0, 100, 20), "gm"))
			{
				if (s_ShowGMCommand)
				{
					s_ShowGMCommand = false;
				}
				else
				{
					s_ShowGMCommand = true;
				}
			}
			if (GUI.Button(new Rect(250, 0, 100, 20), "inputEmoji"))
			{
				GameObject inputBox = GameObject.Find("inputBox");
				if (inputBox != null)
				{
					// A UTF-16 surrogate pair, so the input gains one character made of two chars.
					char[] chars = new char[] { '\ud83d', '\ude03' };
					inputBox.GetComponent<UIInput>().value += new string(chars);
				}
			}
			if (s_ShowGMCommand)
			{
				gmstr = GUI.TextField(new Rect(10, 150, 200, 20), gmstr);
				if (GUI.Button(new Rect(250, 150, 100, 20), "send"))
				{
					StartCoroutine(NetCmd.GMCOMMAND(gmstr));
                    s_ShowGMCommand = false;
				}
			}
		}
	}
	
	void Update()
	{
		if (s_ShowFPS)
		{
			++m_FrameCount;

			if( Time.realtimeSinceStartup > m_LastTime + m_UpdateInterval )
			{
				// Average rate over the window: for example, 30 frames in 0.52 s gives about 57.7.
				// The counter and start time then reset.
				m_Fps = m_FrameCount / (Time.realtimeSinceStartup - m_LastTime);
				
				m_FrameCount = 0;
				m_LastTime = Time.realtimeSinceStartup;
			}
		}
    }
}
