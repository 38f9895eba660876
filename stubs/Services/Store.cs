// Stand-in for the app store behind ProductManager, MarketEvents, SpecialOfferManager and
// Stores.Product. It answers unpaid: buying no-ads fails, restore restores nothing and there is
// no special offer. The products "arrive" on the first frame. Only a test may call AnswerPaid.
using System;
using Core.Utils;

namespace Stores
{
    public class Product
    {
    }
}

namespace Evrario.Market
{
    public class MarketEvents
    {
        public delegate void EventDelegate();

        public static event EventDelegate ProductsFetched;
        public static void SendProductsFetchedEvent()
        {
            if (ProductsFetched != null)
            {
                ProductsFetched();
            }
        }
    }

    public class ProductManager : MonoSingleton<ProductManager>
    {
        public enum PurchaseResult
        {
            SUCCESS,
            FAILED
        }

        private bool m_answerPaid;
        private bool m_noAdsPurchased;

        protected override void Start()
        {
            base.Start();
            ServiceLog.Record("Store: products fetched");
            MarketEvents.SendProductsFetchedEvent();
        }

        public bool HasPurchasedNoAds()
        {
            return m_noAdsPurchased;
        }

        public void BuyNoAds(Action<Stores.Product, PurchaseResult> callback)
        {
            m_noAdsPurchased |= m_answerPaid;
            PurchaseResult result = m_answerPaid ? PurchaseResult.SUCCESS : PurchaseResult.FAILED;
            ServiceLog.Record("Store: buy no ads " + result);
            callback(new Stores.Product(), result);
        }

        public void RestorePurchases()
        {
            ServiceLog.Record("Store: restore purchases, nothing to restore");
        }

        /// <summary>
        /// For tests only: from now on a purchase is paid.
        /// </summary>
        public void AnswerPaid()
        {
            m_answerPaid = true;
        }
    }

    public class SpecialOfferManager : MonoSingleton<SpecialOfferManager>
    {
        public void TryShowSpecialOfferAtLocation(string location, bool force)
        {
            ServiceLog.Record("Store: no special offer at " + location);
        }
    }
}
