namespace Core.Utils
{
    /// <summary>
    /// Tells the player there is no connection; its close button dismisses it.
    /// </summary>
    public class PopupNoConnection : PopupBase
    {
    }
}
