/// <summary>
/// NGUI渐显
/// </summary>
public class ActionFadeInNGUI : ActionFadeNGUI
{
    /// <summary>
    /// End alpha comes before start alpha here, the reverse of the base constructor.
    /// </summary>
    public ActionFadeInNGUI(float duration, float endAlpha = 1, float startAlpha = -1)
        : base(duration, startAlpha, endAlpha)
    {

    }
}
