using System;
using System.Collections.Generic;
using Core.Localisation;
using Core.Utils;
using Evrario.Market;
using EvrarioObjects;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    /// <summary>
    /// A prize box holding one item of the customise categories that is still locked:
    /// the item is granted, equipped when asked, and shown. Closing calls onClose and sends
    /// XPRewardClosed.
    /// </summary>
    public class XPRewardScreen : Screen
    {
        public enum BoxColours
        {
            PINK,
            YELLOW
        }

        [SerializeField] private GameObject[] m_boxes;
        [SerializeField] private Image m_itemImage;
        [SerializeField] private Text m_itemName;

        private Action m_onClose;

        public void SetBoxColour(BoxColours colour)
        {
            for (int i = 0; i < m_boxes.Length; i++)
            {
                m_boxes[i].SetActive(i == (int)colour);
            }
        }

        public void Config(Action onClose, Action onOpen = null, bool watchVideoToEquip = false, bool equip = false)
        {
            m_onClose = onClose;
            List<InventoryItem> locked = new List<InventoryItem>();
            foreach (InventoryItem item in MonoSingleton<InventoryItemManager>.Instance.GetInventoryItemsByCategory(
                PlankGameSettingsManager.Instance.GetGameSettings().xpSystemSettings.customiseSettings[0].customiseCategories))
            {
                if (!InventoryItemThemeManager.Instance.IsUnlocked(item))
                {
                    locked.Add(item);
                }
            }
            if (locked.Count > 0)
            {
                InventoryItem prize = locked[UnityEngine.Random.Range(0, locked.Count)];
                MonoSingleton<MutationHistoryManager>.Instance.DoInventoryTransaction(prize.code, 1);
                if (equip)
                {
                    InventoryItemThemeManager.Instance.Equip(prize);
                }
                InventoryItemAccessor accessor = InventoryItemThemeManager.Instance.GetItemInformation(prize.clientID);
                m_itemImage.sprite = accessor.displayImage;
                m_itemName.text = TextManager.Get(accessor.localisationKey);
            }
            if (onOpen != null)
            {
                onOpen();
            }
        }

        public void OnClosePressed()
        {
            m_onClose();
            UIEvents.SendXPRewardClosed();
        }
    }
}
