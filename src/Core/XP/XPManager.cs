using System;
using Core.Utils;
using EvrarioObjects;
using PlankServerObjects;

namespace Core.XP
{
    /// <summary>
    /// The player's level and the XP earned toward the next one, both saved. Each level's threshold
    /// comes from the settings; levelling up spends it.
    /// </summary>
    public class XPManager : MonoSingleton<XPManager>
    {
        private const string XP_KEY = "xp";
        private const string LEVEL_KEY = "xp_level";

        public int GetXP()
        {
            return (int)SaveDataManager.GetLong(XP_KEY);
        }

        public int GetLevel()
        {
            return (int)SaveDataManager.GetLong(LEVEL_KEY);
        }

        public void GiveXP(int amount)
        {
            SaveDataManager.SetLong(XP_KEY, GetXP() + amount);
            SaveDataManager.Instance.Save(false);
        }

        /// <summary>
        /// The threshold of the current level; past the last listed level the last one repeats.
        /// </summary>
        public int GetNextLevelXPForLevel()
        {
            int[] levelXP = PlankGameSettingsManager.Instance.GetGameSettings().xpSystemSettings.levelXP;
            return levelXP[Math.Min(GetLevel(), levelXP.Length - 1)];
        }

        public bool CanLevelUp()
        {
            return GetXP() >= GetNextLevelXPForLevel();
        }

        public void LevelUp()
        {
            SaveDataManager.SetLong(XP_KEY, GetXP() - GetNextLevelXPForLevel());
            SaveDataManager.SetLong(LEVEL_KEY, GetLevel() + 1);
            SaveDataManager.Instance.Save(false);
        }

        /// <summary>
        /// True once every item of the customise categories is unlocked, by the shop's rule.
        /// </summary>
        public bool HasUnlockedAllItems()
        {
            foreach (PlankGameSettings.XPSystemSettings.CustomiseSettings customise in PlankGameSettingsManager.Instance.GetGameSettings().xpSystemSettings.customiseSettings)
            {
                foreach (InventoryItem item in MonoSingleton<InventoryItemManager>.Instance.GetInventoryItemsByCategory(customise.customiseCategories))
                {
                    if (!InventoryItemThemeManager.Instance.IsUnlocked(item))
                    {
                        return false;
                    }
                }
            }
            return true;
        }
    }
}
