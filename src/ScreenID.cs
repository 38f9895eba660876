/// <summary>
/// Screens ID used in teh navigation stack to identify the current screen.
/// </summary>
public enum ScreenID
{
	/// <summary>
	/// Zero is the default, so an unset ScreenID reads as NONE.
	/// </summary>
	NONE = 0,

	/// <summary>
	/// The start screen main panel
	/// </summary>
	START_SCREEN	= 1,

	/// <summary>
	/// Screen panel related with the gameplay stuff (level, HUD, etc...)
	/// </summary>
	GAMEPLAY_SCREEN	= 2,

	/// <summary>
	/// Screen panel related to the shop functionality (coins, etc...)
	/// </summary>
	SHOP_SCREEN		= 3,

	/// <summary>
	/// Screen panel related to the developer challenges functionality
	/// </summary>
	CHALLENGES_SCREEN = 4,

    ENDLESS_CUP_SELECTION_SCREEN = 5,

    CHALLENGES_MAP_SCREEN = 6,

    XP_REWARD_SCREEN = 7,

	RESULT_SCREEN = 8,

	/// <summary>
	/// Not a screen; equals 9, one past RESULT_SCREEN, so it counts the values.
	/// </summary>
	NUM
}
