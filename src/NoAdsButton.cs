/*
 * Shows a button that buys the no-ads product and hides itself while that product is owned. Awake
 * sets its visibility from the product manager. The market's products-fetched event sets it again,
 * so ownership learned after startup also hides it. A press first checks connectivity and then
 * starts the purchase. When the purchase succeeds, ads are turned off, the button hides and a game
 * event reports the purchase.
 */
using Core;
using Core.Analytics;
using Core.Audio;
using Core.Ads;
using Core.Events;
using Core.Localisation;
using Core.Utils;
using EvrarioObjects;
using Evrario.Market;
using Stores;
using UI.Popups;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class NoAdsButton : BaseBehaviour
{
    protected override void Awake()
    {
        gameObject.SetActive(!MonoSingleton<ProductManager>.Instance.HasPurchasedNoAds());
        MarketEvents.ProductsFetched += HandleProductsFetched;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Unsubscribing stops the static market event from calling this button after it has been
        // destroyed.
        MarketEvents.ProductsFetched -= HandleProductsFetched;
    }

    // Methods
    public void OnNoAdsPressed()
    {
        MonoSingleton<AudioManager>.Instance.PlayOneShot(AudioClips.BUTTON_POSITIVE, (int)AudioBus.VO);

        // check if they're online
        bool online = Application.internetReachability != NetworkReachability.NotReachable;
        // With no network, only the no-connection popup is shown, and no analytics event or
        // purchase is sent.
        if (!online)
        {
            PopupBase.ShowPopup<PopupNoConnection>("Prefabs/PopUps/PopUpNoConnection");
            return;
        }

        Dispatcher.SendEvent("no_ads_pressed", "location", "home");
        MonoSingleton<ProductManager>.Instance.BuyNoAds((product, result) => NoAdsFinished(product, result));
    }

    /// <summary>
    /// Only a SUCCESS result changes anything. Any other result leaves the button visible, so the
    /// player can try again.
    /// </summary>
    private void NoAdsFinished(Product product, ProductManager.PurchaseResult result)
    {
        // check if the buy was a success
        if (result == ProductManager.PurchaseResult.SUCCESS)
        {
            // also turn off adverts
            MonoSingleton<AdsManager>.Instance.OnPurchasedNoAds();
            gameObject.SetActive(false);
            GameEvents.SendNoAdsBoughtEvent();
        }
        else
        {
            //not a success, do nothing
        }
    }

    private void HandleProductsFetched()
    {
        gameObject.SetActive(!MonoSingleton<ProductManager>.Instance.HasPurchasedNoAds());
    }
}
