/*
 * Holds the settings for one popup: message text, confirm label, one or two callbacks, a display
 * type and a seconds count for hint popups. The two static CreateData overloads fill it, and
 * callers hand the result to UI_CommonPopup.CreateCommonPopup.
 */
using UnityEngine;

public class CommonPopup
{
	public static class BUTTON_TYPE { public const int CONFIRM = 1, BUTTON = 2; }
	public static class PopupType { public const int QUERY = 1, Type1 = 1; }
	public string content;
	public string confirm;
	public System.Action callback1;
	public System.Action callback2;
	//弹出方式： 0弹出 1强制弹出 2提示弹出 3等待弹出 4全弹出
	public int type;
	//提示弹出的秒数
	public int sec;

	/// <summary>
	/// A call ending in a lambda and 0 binds to this overload, since 0 cannot convert to
	/// System.Action.
	/// </summary>
	public static CommonPopup CreateData(int type, string content, string confirm = "", System.Action callback = null,int sec = 0)
	{
		CommonPopup data = new CommonPopup();
		data.type = type;
		data.content = content;
		data.confirm = confirm;
		data.callback1 = callback;
		data.sec = sec;
		return data;
	}

	public static CommonPopup CreateData(int type, string content, string confirm, System.Action callback1,System.Action callback2)
	{
		CommonPopup data = new CommonPopup();
		data.type = type;
		data.content = content;
		data.confirm = confirm;
		data.callback1 = callback1;
		data.callback2 = callback2;
		return data;
	}
	
}
