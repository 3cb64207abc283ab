/// <summary>
/// NGUI渐隐
/// </summary>
public class ActionFadeOutNGUI : ActionFadeNGUI
{
    /// <summary>
    /// End alpha is fixed at 0, and the default -1 fades from the current alpha.
    /// </summary>
    public ActionFadeOutNGUI(float duration, float startAlpha = -1)
        :base(duration, startAlpha, 0)
    {

    }
}
