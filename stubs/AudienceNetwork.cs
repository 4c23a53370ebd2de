// Stand-in for Audience Network (ad service): ads carry no creative; the console shows what a user would see.
using System;
using System.Threading.Tasks;
using Android.Content;

namespace Xamarin.Facebook.Ads
{
    public interface IAd { }
    public class AdError { }
    public enum AdSize { BannerHeight50 }

    public interface IInterstitialAdListener
    {
        void OnAdLoaded(IAd p0);
        void OnInterstitialDismissed(IAd p0);
    }

    public static class AudienceNetworkAds
    {
        public static void Initialize(Context context) { }
    }

    public class AdView : Android.Views.View
    {
        readonly string placementId;
        internal bool loaded;

        public AdView(Context context, string placementId, AdSize adSize) => this.placementId = placementId;

        public void LoadAd()
        {
            loaded = true;
            Console.WriteLine($"Banner {placementId} loaded");
        }
    }

    public class InterstitialAd : IAd
    {
        internal static InterstitialAd onScreen;
        readonly string placementId;
        IInterstitialAdListener listener;

        public InterstitialAd(Context context, string placementId) => this.placementId = placementId;

        public void SetAdListener(IInterstitialAdListener listener) => this.listener = listener;

        /// <summary>
        /// Here loading always succeeds after 200 ms, and the callback comes on a thread-pool
        /// thread rather than the UI thread.
        /// </summary>
        public void LoadAd() => Task.Delay(200).ContinueWith(_ => listener.OnAdLoaded(this));

        public void Show()
        {
            onScreen = this;
            Console.WriteLine($"Interstitial {placementId} shown");
        }

        internal static void Close()
        {
            InterstitialAd ad = onScreen;
            onScreen = null;
            ad?.listener.OnInterstitialDismissed(ad);
        }
    }
}
