/*
 * Init parses the shipped JSON catalogue once and keeps it in memory. Callers can filter it by
 * category. Each item's owned count lives in save data under a key made from a fixed prefix plus
 * the item's code, so counts survive restarts while the catalogue is reloaded every run.
 */
using System;
using System.Collections.Generic;
using EvrarioObjects;
using UnityEngine;

namespace Core.Utils
{
    /// <summary>
    /// The item catalogue the game ships, and how many of each item the player owns.
    /// </summary>
    public class InventoryItemManager : MonoSingleton<InventoryItemManager>
    {
        private const string CATALOGUE_PATH = "Data/Inventory";
        private const string QUANTITY_KEY = "inventory_quantity_";

        [Serializable]
        public class Catalogue
        {
            public InventoryItem[] items;
        }

        private List<InventoryItem> m_items;

        protected override void Init()
        {
            m_items = new List<InventoryItem>(JsonUtility.FromJson<Catalogue>(Resources.Load<TextAsset>(CATALOGUE_PATH).text).items);
        }

        public List<InventoryItem> GetInventoryItemsByCategory(string[] categories)
        {
            // An item matches when its category equals any entry of the array; results keep
            // catalogue order, and an empty array gives an empty list.
            return m_items.FindAll(item => Array.IndexOf(categories, item.category) != -1);
        }

        public int GetPlayerInventoryQuantityOfInventoryItem(InventoryItem item)
        {
            return SaveDataManager.GetInt(QUANTITY_KEY, item.code, 0);
        }

        public void ChangeQuantity(string itemCode, int amount)
        {
            // Reads the stored count, 0 when none, adds amount and stores the sum before saving;
            // for example 3 owned plus -1 leaves 2.
            SaveDataManager.SetInt(QUANTITY_KEY, itemCode, SaveDataManager.GetInt(QUANTITY_KEY, itemCode, 0) + amount);
            SaveDataManager.Instance.Save(false);
        }
    }
}
