/*
 * Loads its bundle, creates the frame, fits it to the screen, moves it and its children to layer
 * 8, and then repeats forever: fade out over 0.5 s, pause 0.3 s, fade in over 0.5 s, pause 0.3 s.
 * WarningData holds two parties' icons, names and guild names, a type, ids, two begin and end time
 * pairs, and two coordinate pairs.
 */
using System.Collections.Generic;
using UnityEngine;

public class UI_WaringFrame : MonoBehaviour
{
	public static void Create()
	{
		CoroutineHost cor = CoroutineHost.GetCoroutineHost();
		List<string> bundlePaths = new List<string>();
		bundlePaths.Add(UIFactory.GetResPath<UI_WaringFrame>());
		cor.StartCoroutine(ResourceMgr.LoadResBundle(bundlePaths, () =>
		{
			UI_WaringFrame ui = UIFactory.CreateGetUI<UI_WaringFrame>();
		}));
	}

	private void Awake()
	{
		UICommon.ScreenAutoFit(gameObject);
	}

	private void Start()
	{
		UICommon.SetLayerWithChild(gameObject, 8);

		iAction.AddAction(gameObject, new ActionForever(new ActionSequence(
			new ActionFadeOutNGUI(0.5f, 1.0f),
			new ActionInterval(0.3f),
			new ActionFadeInNGUI(0.5f, 1.0f, 0.0f),
			new ActionInterval(0.3f))));
	}

	// Update is called once per frame
	void Update()
	{

	}
}

public class WarningData
{
	public int icon1;
	public string name1;
	public string guildName1;
	public int icon2;
	public string name2;
	public string guildName2;
	public int type;
	public long id;
	public long islandid;
	public long beginTime;
	public long endTime;
	public long beginTime2;
	public long endTime2;
	public int secsAll2;
	public int x1;
	public int y1;
	public int x2;
	public int y2;
}
