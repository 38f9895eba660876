/*
 * Each cell stores its item and shows the sprite looked up by its clientID. A press writes that
 * item into one static field shared by all cells, which InventoryItemThemeManager reads when an
 * equip event arrives.
 */
using Core.Utils;
using EvrarioObjects;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    /// <summary>
    /// A shop cell showing one item. A pressed cell becomes the selected one.
    /// </summary>
    public class InventoryItemCellBase : BaseBehaviour
    {
        private static InventoryItem s_selectedItem;

        [SerializeField] protected Image m_image;

        private InventoryItem m_item;

        public virtual void Config(InventoryItem item, bool watchVideoToEquip = false)
        {
            m_item = item;
            // GetItemInformation returns null for a clientID with no accessor, so every item shown
            // here needs one.
            m_image.sprite = MonoSingleton<InventoryItemThemeManager>.Instance.GetItemInformation(item.clientID).displayImage;
        }

        protected void OnCellPressed()
        {
            s_selectedItem = m_item;
        }

        public static InventoryItem GetSelectedItem()
        {
            return s_selectedItem;
        }
    }
}
