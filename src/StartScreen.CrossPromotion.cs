using Core.Utils;
using UnityEngine;

public partial class StartScreen
{
    /// <summary>
    /// Shows each cross-promotion container, holding a copy of its model, when there is a promotion
    /// for its location, and hides it otherwise.
    /// </summary>
    private void GenerateCrossPromotion()
    {
        ShowCrossPromotion(m_crossPromotionFeaturedContainer, m_crossPromotionFeaturedModel, CROSS_PROMOLOCATION_FEATURE);
        ShowCrossPromotion(m_crossPromotionAmbientContainer, m_crossPromotionAmbientModel, CROSS_PROMOLOCATION_AMBIENT);
    }

    private void ShowCrossPromotion(GameObject container, GameObject model, string location)
    {
        bool hasPromotion = MonoSingleton<CrossPromotionManager>.Instance.HasPromotion(location);
        container.SetActive(hasPromotion);
        if (hasPromotion)
        {
            Instantiate(model, container.transform, false);
        }
    }
}
