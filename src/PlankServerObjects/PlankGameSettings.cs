/*
 * Mirrors the settings JSON that PlankGameSettingsManager parses with Unity's JsonUtility, so
 * every nested class is Serializable and every setting is a public field whose name must match its
 * JSON key. The settings are grouped for gameplay, no-ads purchases, customisation, inventory and
 * XP, and only the inventory group has behaviour: the lookup of a retention unlock's wait.
 */
using System;
using EvrarioObjects;

namespace PlankServerObjects
{
    /// <summary>
    /// The game's settings. Times are in milliseconds.
    /// </summary>
    [Serializable]
    public class PlankGameSettings : GameSettings
    {
        [Serializable]
        public class GameplaySettings
        {
            [Serializable]
            public class PlatformPrizeSettings
            {
                public float spawnChance;
                public long minTimeSinceLastReward;
                public long minTimePlaying;
            }

            [Serializable]
            public class PlatformAnimalSettings
            {
                [Serializable]
                public class PlatformAnimalLocation
                {
                    public int platformNumber;
                    public string animalID;
                }

                public float spacing;
                public PlatformAnimalLocation[] locations;
            }

            public bool plankWaitsForPlayerToTurn;
            public bool showFreePrizeButton;
            public bool usePlatformAnimals;
            public long freePrizeTimer;
            public PlatformPrizeSettings platformPrizeSettings;
            public PlatformAnimalSettings platformAnimalSettings;
        }

        [Serializable]
        public class NoAdsSettings
        {
            public bool openSpecialPrize;
            public bool openTimedPrize;
        }

        [Serializable]
        public class CustomisationSettings
        {
            public string retentionGiveAwayGroupName;
        }

        [Serializable]
        public class InventorySettings
        {
            [Serializable]
            public class RetentionUnlock
            {
                public string itemCode;
                public long timeToWait;
            }

            public RetentionUnlock[] retentionUnlocks;

            /// <summary>
            /// False when the item is not a retention giveaway.
            /// </summary>
            public bool GetTimeForRetentionUnlockInventoryItem(string itemCode, ref long timeToWait)
            {
                // A linear scan in which the first entry with the code wins, so a later entry with
                // the same code is never read.
                foreach (RetentionUnlock unlock in retentionUnlocks)
                {
                    if (unlock.itemCode == itemCode)
                    {
                        // When no entry matches, timeToWait keeps whatever the caller passed in.
                        // For example, with entries A:5000 and A:9000, looking up A sets 5000 and
                        // returns true.
                        timeToWait = unlock.timeToWait;
                        return true;
                    }
                }
                return false;
            }
        }

        [Serializable]
        public class XPSystemSettings
        {
            [Serializable]
            public class CustomiseSettings
            {
                public string[] customiseCategories;
            }

            /// <summary>
            /// The shop screen reads only the first entry's categories, so the array needs at least
            /// one entry.
            /// </summary>
            public CustomiseSettings[] customiseSettings;
            public int[] levelXP;
        }

        public GameplaySettings gameplaySettings;
        public NoAdsSettings noAdsSettings;
        public CustomisationSettings customisationSettings;
        public InventorySettings inventorySettings;
        public XPSystemSettings xpSystemSettings;
    }
}
