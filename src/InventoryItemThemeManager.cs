using Core.Utils;
using EvrarioObjects;
using UI;
using UnityEngine;

/// <summary>
/// Knows every item's assets by clientID, and what the player has equipped in each category.
/// Until the player equips a character, the A/B group's default one is worn.
/// </summary>
public class InventoryItemThemeManager : MonoSingleton<InventoryItemThemeManager>
{
    private const string EQUIPPED_KEY = "equipped_";

    [SerializeField] private InventoryItemAccessor[] m_items;

    protected override void Awake()
    {
        base.Awake();
        UIEvents.ItemEquipped += HandleItemEquipped;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        UIEvents.ItemEquipped -= HandleItemEquipped;
    }

    public InventoryItemAccessor GetItemInformation(string clientID)
    {
        foreach (InventoryItemAccessor item in m_items)
        {
            if (item.clientID == clientID)
            {
                return item;
            }
        }
        return null;
    }

    /// <summary>
    /// The shop's rule: an item is unlocked when the player owns one, or when it is one of the
    /// characters unlocked by default.
    /// </summary>
    public bool IsUnlocked(InventoryItem item)
    {
        return MonoSingleton<InventoryItemManager>.Instance.GetPlayerInventoryQuantityOfInventoryItem(item) >= 1
            || GetItemInformation(item.clientID).isDefault;
    }

    public InventoryItemAccessor GetCurrentlyEquippeditemFromCatagory(string category)
    {
        string clientID = SaveDataManager.GetString(EQUIPPED_KEY + category);
        return GetItemInformation(clientID.Length > 0 ? clientID : ABGameSettings.Instance.GetDefaultPlayerModelID());
    }

    public void Equip(InventoryItem item)
    {
        SaveDataManager.SetString(EQUIPPED_KEY + item.category, item.clientID);
        SaveDataManager.Instance.Save(false);
    }

    private void HandleItemEquipped()
    {
        Equip(InventoryItemCellBase.GetSelectedItem());
    }
}
