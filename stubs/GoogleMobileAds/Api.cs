// Stand-in for Google Mobile Ads (not the real library): interstitials load and show as blank placeholders; purchases stay unpaid.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        AdRequest() { }
        public class Builder { public AdRequest Build() { return new AdRequest(); } }
    }

    public interface IInAppPurchaseResult { void FinishPurchase(); }

    public interface IInAppPurchaseHandler
    {
        void OnInAppPurchaseFinished(IInAppPurchaseResult result);
        bool IsValidPurchase(string sku);
    }

    public class InAppPurchaseResult : IInAppPurchaseResult
    {
        public string ProductId;
        public bool Finished;
        public void FinishPurchase() { Finished = true; }
    }

    public class InterstitialAd
    {
        public static InterstitialAd Last;  // the latest one created (tests)
        public readonly string AdUnitId;
        public IInAppPurchaseHandler Handler;
        public int Loads, Shows;
        bool loaded;

        public InterstitialAd(string adUnitId) { AdUnitId = adUnitId; Last = this; }
        public void LoadAd(AdRequest request) { if (request == null) throw new ArgumentNullException("request"); Loads++; loaded = true; }
        public bool IsLoaded() { return loaded; }
        public void Show()
        {
            if (!loaded) return;
            loaded = false;  // an interstitial shows once per load
            Shows++;
            Debug.Log("[ads] interstitial " + AdUnitId + " shown (blank placeholder)");
        }
        public void SetInAppPurchaseHandler(IInAppPurchaseHandler handler) { Handler = handler; }

        // Test hook: a purchase of sku completes on the latest ad; the handler validates it first, as the library does.
        public static InAppPurchaseResult CompletePurchaseForTest(string sku)
        {
            var result = new InAppPurchaseResult { ProductId = sku };
            var h = Last == null ? null : Last.Handler;
            if (h != null && h.IsValidPurchase(sku)) h.OnInAppPurchaseFinished(result);
            return result;
        }
    }
}
