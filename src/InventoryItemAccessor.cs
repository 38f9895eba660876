using UnityEngine;

/// <summary>
/// The assets of one inventory item, found by its clientID.
/// </summary>
public class InventoryItemAccessor : ScriptableObject
{
    public string clientID;
    public string localisationKey;
    public Sprite displayImage;
    public bool isDefault;
}
