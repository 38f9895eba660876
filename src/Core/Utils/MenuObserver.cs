namespace Core.Utils
{
    /// <summary>
    /// Made at boot so that it exists; the game gives it nothing to watch.
    /// </summary>
    public class MenuObserver : MonoSingleton<MenuObserver>
    {
    }
}
