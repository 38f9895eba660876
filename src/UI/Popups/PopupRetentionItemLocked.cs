using Core.Localisation;
using Core.Utils;
using EvrarioObjects;
using UnityEngine;
using UnityEngine.UI;

namespace UI.Popups
{
    /// <summary>
    /// Shows a retention giveaway item that the player will be given later.
    /// </summary>
    public class PopupRetentionItemLocked : PopupBase
    {
        [SerializeField] private Image m_image;
        [SerializeField] private Text m_name;

        public void Init(InventoryItem item)
        {
            InventoryItemAccessor accessor = InventoryItemThemeManager.Instance.GetItemInformation(item.clientID);
            m_image.sprite = accessor.displayImage;
            m_name.text = TextManager.Get(accessor.localisationKey);
        }
    }
}
