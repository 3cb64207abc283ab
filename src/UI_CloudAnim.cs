/*
 * Plays a cloud transition: two cloud halves slide across the screen, then part and fade, after
 * which the overlay destroys itself. Create closes the clouds, runs the callback, waits for
 * m_StartAnim, then zooms the island or sky map in as the clouds part. Create2 skips the closing
 * move and the callback, only waiting for m_StartAnim before parting the clouds.
 */
using UnityEngine;
using System.Collections;

public class UI_CloudAnim : MonoBehaviour
{
	private System.Action m_Callback;
	/// <summary>
	/// Both coroutines poll this each frame and stay paused until it becomes true; it is only read
	/// in this class.
	/// </summary>
	public bool m_StartAnim;
	
	public static void Create(System.Action callback)
	{
		UI_CloudAnim ui = UIFactory.CreateGetUI<UI_CloudAnim>(null);
		// Layer 8 is applied to the root and all of its children.
		UICommon.SetLayerWithChild(ui.gameObject, 8);
		ui.m_Callback = callback;
		ui.StartCoroutine(ui.anim());
	}
	//跳到梵岭的动画，不用主界面
	public static void Create2()
	{
		UI_CloudAnim ui = UIFactory.CreateGetUI<UI_CloudAnim>(null);
		UICommon.SetLayerWithChild(ui.gameObject, 8);
		ui.StartCoroutine(ui.anim2());
	}

	void Awake()
	{
		UICommon.ScreenAutoFit(gameObject);
		UIFactory.GrayShade2(-1,gameObject,0.01f);
	}
	// Use this for initialization
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
	}
	
	private IEnumerator anim2()
	{
		transform.Find("cloud/you").localPosition += new Vector3(500,0,0);
		transform.Find("cloud/zuo").localPosition -= new Vector3(500,0,0);
		
		while(!m_StartAnim)
		{
			yield return 0;
		}
		yield return new WaitForSeconds(0.3f);
		iAction.AddAction(transform.Find("cloud/you").gameObject, new ActionMoveBy(0.15f,new Vector3(-600,0,0)));
		iAction.AddAction(transform.Find("cloud/zuo").gameObject, new ActionMoveBy(0.15f,new Vector3(600,0,0)));
		iAction.AddAction(transform.Find("cloud").gameObject, new ActionFadeOutNGUI(0.2f,1));
		
		yield return new WaitForSeconds(0.2f);
		
		UIFactory.DestroyUI<UI_CloudAnim>();
	}
	
	private IEnumerator anim()
	{
		transform.Find("cloud/you").localPosition += new Vector3(500,0,0);
		transform.Find("cloud/zuo").localPosition -= new Vector3(500,0,0);
		
		iAction.AddAction(transform.Find("cloud/you").gameObject, new ActionMoveBy(0.15f,new Vector3(-500,0,0)));
		iAction.AddAction(transform.Find("cloud/zuo").gameObject, new ActionMoveBy(0.15f,new Vector3(500,0,0)));
				
		// The 0.2 s wait covers the 0.15 s closing move, so the callback runs with the clouds
		// shut.
		yield return new WaitForSeconds(0.2f);
		if(m_Callback!=null)
		{
			m_Callback();
		}
		while(!m_StartAnim)
		{
			yield return 0;
		}
		yield return new WaitForSeconds(0.2f);
		//暂时放在这里，表现一下放大的动作
		
		if(UIFactory.FindUI<UI_Bottom>().GetCurType2() == 0)
		{
		((UI_Main_New)UIFactory.FindUI<UI_Main_New>()).transform.Find("daoyu").transform.localScale = new Vector3(0.8f,0.8f,0);
		// Zooms daoyu from 0.8 to 1 in 0.15 s while the clouds part; the else branch does the same
		// to the sky map.
		iAction.AddAction(((UI_Main_New)UIFactory.FindUI<UI_Main_New>()).transform.Find("daoyu").gameObject,new ActionScaleTo(0.15f,new Vector3(1,1,1)));
		}
		else
		{
			UIFactory.FindUI<UI_MapSky>().transform.localScale = new Vector3(0.8f,0.8f,0);
			iAction.AddAction(UIFactory.FindUI<UI_MapSky>().gameObject,new ActionScaleTo(0.15f,new Vector3(1,1,1)));
		}
		
		iAction.AddAction(transform.Find("cloud/you").gameObject, new ActionMoveBy(0.15f,new Vector3(500,0,0)));
		iAction.AddAction(transform.Find("cloud/zuo").gameObject, new ActionMoveBy(0.15f,new Vector3(-500,0,0)));
		iAction.AddAction(transform.Find("cloud").gameObject, new ActionFadeOutNGUI(0.15f,1));
		
		// Destroys the overlay once the 0.15 s moves and fade have had time to finish.
		yield return new WaitForSeconds(0.2f);
		
		//播完动画后移除
		UIFactory.DestroyUI<UI_CloudAnim>();
	}
}
