using Core.Utils;
using EvrarioObjects;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// The shop: a cell for each item of the customise categories. Presses wait while it opens or
    /// closes; closing puts the equipped character back on the player and returns to the start
    /// screen.
    /// </summary>
    public class MonoCategoryCustomiseScreen : Screen
    {
        private const string ANIM_OPEN = "ShopOpen";
        private const string ANIM_CLOSE = "ShopClose";

        public static bool s_isTransitioning;

        [SerializeField] private InventoryItemCellBase m_cellPrefab;
        [SerializeField] private Transform m_cellContainer;
        [SerializeField] private UIAnimator m_anim;

        protected override void Start()
        {
            base.Start();
            string[] categories = PlankGameSettingsManager.Instance.GetGameSettings().xpSystemSettings.customiseSettings[0].customiseCategories;
            foreach (InventoryItem item in MonoSingleton<InventoryItemManager>.Instance.GetInventoryItemsByCategory(categories))
            {
                Instantiate(m_cellPrefab, m_cellContainer).Config(item);
            }
            s_isTransitioning = true;
            m_anim.PlayAnimation(ANIM_OPEN, () => s_isTransitioning = false);
            // The start screen's collection hint has done its job once the collection is seen.
            SaveDataManager.SetBool("showed_collection", true);
        }

        public void OnClosePressed()
        {
            s_isTransitioning = true;
            m_anim.PlayAnimation(ANIM_CLOSE, () =>
            {
                s_isTransitioning = false;
                GameEvents.SendSelectedItemEvent((PlayerModelAccessor)InventoryItemThemeManager.Instance.GetCurrentlyEquippeditemFromCatagory(PlayerPawn.INVENTORY_CATEGORY), false);
                PlankScreenManager.ReplaceScreen(ScreenID.START_SCREEN);
            });
        }
    }
}
