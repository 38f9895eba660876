public static class SpecialOfferLocations
{
    #region Public Variables

    /// <summary>
    /// Sale pack displayed in home screen view.
    /// </summary>
    public const string LOCATION_HOME_SCREEN = "home";
    /// <summary>
    /// Sale pack displayed at game over. Consts are compiled into callers.
    /// </summary>
    public const string LOCATION_GAME_OVER = "game_over";
    #endregion
}
