/*
 * Wraps static calls to an Android Java class for a native text keyboard. Open passes the initial
 * text and an IME type, and the read-only properties poll whether input is done, canceled or
 * visible and fetch the current text. Each access creates and disposes its own AndroidJavaClass,
 * so nothing is cached between calls and every property read is a separate call into Java.
 */
using UnityEngine;

/// <summary>
/// AndroidKeyboard
/// </summary>
public class AndroidKeyboard
{
    /// <summary>
    /// All calls go to static methods on this Java class, and the method-name fields below must
    /// match those methods.
    /// </summary>
    static private string _className = "com.QUAMEREX.AndroidKeyboard";
    static private string _methodOpen = "open";
    static private string _methodClose = "close";
    static private string _methodIsDone = "isDone";
    static private string _methodIsCanceled = "isCanceled";
    static private string _methodIsVisible = "isVisible";
    static private string _methodGetText = "getText";

    static public bool IsDone
    {
        get { return _IsDone(); }
    }

    static public bool IsCanceled
    {
        get { return _IsCanceled(); }
    }

    static public bool IsVisible
    {
        get { return _IsVisible(); }
    }

    static public string Text
    {
        get { return _GetText(); }
    }

    static public void Open(string text, int imeType)
    {
        using (var pluginClass = new AndroidJavaClass(_className))
        {
            // The text and imeType are forwarded unchanged as a Java string and int.
            pluginClass.CallStatic(_methodOpen, text, imeType);
        }
    }

    static public void Close()
    {

    }

    static private bool _IsDone()
    {
        bool rs;

        using (var pluginClass = new AndroidJavaClass(_className))
        {
            rs = pluginClass.CallStatic<bool>(_methodIsDone);
        }

        return rs;
    }

    static private bool _IsCanceled()
    {
        bool rs;

        using (var pluginClass = new AndroidJavaClass(_className))
        {
            rs = pluginClass.CallStatic<bool>(_methodIsCanceled);
        }

        return rs;
    }

    static private bool _IsVisible()
    {
        bool rs;

        using (var pluginClass = new AndroidJavaClass(_className))
        {
            rs = pluginClass.CallStatic<bool>(_methodIsVisible);
        }

        return rs;
    }

    static private string _GetText()
    {
        string rs;

        using (var pluginClass = new AndroidJavaClass(_className))
        {
            rs = pluginClass.CallStatic<string>(_methodGetText);

            // Non-empty text has its length written to the error log, and the text itself is
            // returned unchanged, even when it is null.
            if (rs != null && rs != string.Empty)
                Debug.LogError("_GetText : length " + rs.Length);
        }

        return rs;
    }
}
