namespace UI
{
    /// <summary>
    /// A screen that ScreenManager shows from its prefab.
    /// </summary>
    public class Screen : BaseBehaviour
    {
    }
}
