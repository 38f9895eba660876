/// <summary>
/// Names of the game's sound clips.
/// </summary>
public static class AudioClips
{
    /// <summary>
    /// Clip names as passed to AudioManager, which loads each one from Resources under Audio/, for
    /// example Audio/button_positive.
    /// </summary>
    public const string BUTTON_POSITIVE = "button_positive";
    public const string BUTTON_BACK = "button_back";
    public const string MENU_TOGGLE_ON = "menu_toggle_on";
    public const string MENU_TOGGLE_OFF = "menu_toggle_off";
    public const string MENU_START = "menu_start";
    public const string INVENTORY_ITEM_SELECTED = "inventory_item_selected";
    /// <summary>
    /// Loop clip; once played as a loop it keeps sounding until Stop is called for its channel or
    /// audio is muted.
    /// </summary>
    public const string WING_FLAP_LOOP = "wing_flap_loop";
    public const string INGAME_ANIMAL_WALKS = "ingame_animal_walks";
    public const string BONUS_GIFT_COLLECTED = "bonus_gift_collected";
}
