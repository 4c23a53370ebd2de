/*
 * Hosts one WebView page and Facebook Audience Network ads for the launcher activity. OnCreate
 * initialises the ad SDK and adds a banner view to the layout. gotortAsync then stores the Adjust
 * id, shows a spinner, waits one second and passes loadurl a URL that sclass builds from the
 * package name, Android ID and path. CustomWebClient dismisses the spinner when any page finishes.
 * The first time a finished page's URL contains vertical plus ".html", it schedules loadads.
 * AdListener shows the interstitial once it loads and requests the banner only after the
 * interstitial is dismissed, so both kinds of ad depend on reaching that one page.
 */
using System;
using Android.App;
using Android.OS;
using Android.Webkit;
using Java.Interop;
using Java.Lang;
using Android.Provider;
using Xamarin.Essentials;
using Xamarin.Facebook.Ads;
using System.Threading.Tasks;
using Com.Adjust.Sdk;
using Java.Net;

namespace smasheo
{
    [Activity(Label = "smasheoactiv", MainLauncher = true)]
    public partial class smasheoactiv : Android.App.Activity
    {

        public partial class JavascriptResult : Java.Lang.Object, IValueCallback
        {
            public string Result;
        }
        private string pkgn = AppInfo.PackageName;
        private string path = "d0example00000";
        private string endp = "";
        /// <summary>
        /// Combined with ".html" to form the trigger substring, so a URL such as
        /// host/site/m.html?x=1 matches and starts the ads, while host/site/index.html does not.
        /// </summary>
        private string vertical = "/m";
        /// <summary>
        /// Cleared on the first matching page in OnPageFinished, so the interstitial is requested
        /// at most once per activity instance, however often that page reloads.
        /// </summary>
        private bool canloadads = true;
        private string ban = "YOUR_BANNER_PLACEMENT_ID";
        private string inte = "YOUR_INTERSTITIAL_PLACEMENT_ID";

        mypclXam.MyClass sclass = new mypclXam.MyClass();

        private ProgressDialog Progressbar;
        private bool isad = false;
        private WebView mywebview;
        private Xamarin.Facebook.Ads.InterstitialAd mInterstitialAd;
        private Xamarin.Facebook.Ads.AdView adView;


        public class CustomWebClient : WebViewClient
        {
            private readonly smasheoactiv mainactivity;
            public CustomWebClient(smasheoactiv mainactivity)
            {
                this.mainactivity = mainactivity;
            }

            public override void OnPageFinished(WebView view, string url)
            {
                base.OnPageFinished(view, url);

                // Exceptions from Dismiss are ignored so that the ad check below still runs for
                // every finished page.
                try
                {
                    mainactivity.Progressbar.Dismiss();
                }
                catch
                {


                }
                if (url.Contains(mainactivity.vertical + ".html") && mainactivity.canloadads)
                {
                    mainactivity.canloadads = false;
                    // The one-second delay is posted to the calling thread's handler. The flag is
                    // already false, so further page finishes during that second cannot queue a
                    // second load.
                    new Android.OS.Handler().PostDelayed(() =>
                    {
                        mainactivity.loadads();
                    }, 1000);
                }
            }
        }

        public class AdListener : Activity, IInterstitialAdListener
        {
            private readonly smasheoactiv mainactivity;
            public AdListener(smasheoactiv mainactivity)
            {
                this.mainactivity = mainactivity;
            }

            public void OnAdClicked(IAd p0)
            {

            }

            public void OnAdLoaded(IAd p0)
            {
                // The interstitial is shown as soon as it loads, with no user action needed.
                mainactivity.mInterstitialAd.Show();
            }

            public void OnError(IAd p0, AdError p1)
            {

            }

            public void OnInterstitialDismissed(IAd p0)
            {
                // The banner joins the layout in OnCreate but is only requested here, after an
                // interstitial closes. OnError does nothing, so if the interstitial fails, no
                // banner request is made.
                mainactivity.adView.LoadAd();
            }

            public void OnInterstitialDisplayed(IAd p0)
            {

            }

            public void OnLoggingImpression(IAd p0)
            {

            }
        }
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.MainActivity);
            Xamarin.Facebook.Ads.AudienceNetworkAds.Initialize(this);
            adView = new Xamarin.Facebook.Ads.AdView(this, ban, Xamarin.Facebook.Ads.AdSize.BannerHeight50);
            Android.Widget.LinearLayout adContainer = (Android.Widget.LinearLayout)FindViewById(Resource.Id.banner_container);
            adContainer.AddView(adView);
            // Not awaited, so OnCreate returns while gotortAsync runs on, and the page load
            // happens only after its one-second delay.
            gotortAsync();
        }

        public void showdialog()
        {
            Progressbar = new ProgressDialog(this);
            Progressbar.SetCancelable(false);
            Progressbar.SetMessage("Loading");
            Progressbar.SetProgressStyle(ProgressDialogStyle.Spinner);
            Progressbar.Progress = 0;
            Progressbar.Max = 100;
            Progressbar.Show();
        }

        public override void OnBackPressed()
        {
            // Back steps through the WebView's history first. It closes the activity only when
            // there is no earlier page or no WebView has been set up yet.
            if (mywebview != null && mywebview.CanGoBack())
                mywebview.GoBack();
            else
                base.OnBackPressed();
        }

        public async System.Threading.Tasks.Task gotortAsync()
        {
            string mydevid = Settings.Secure.GetString(ContentResolver, Settings.Secure.AndroidId);
            try
            {
                // Only the first non-empty read is kept: once adjid holds a value, later launches
                // leave it unchanged.
                if (Preferences.Get("adjid", "") == "")
                    Preferences.Set("adjid", Adjust.Adid);
            }
            catch
            {
            }
            // The spinner is created before the delay and load, so Progressbar exists by the time
            // OnPageFinished dismisses it.
            showdialog();
            await System.Threading.Tasks.Task.Delay(1000);
            string myurl = sclass.buildurl(pkgn, mydevid, path);
            loadurl(myurl);
        }

        public void loadads()
        {
            // Each call creates a new interstitial and replaces the field, and AdListener reaches
            // it through mainactivity when it loads.
            mInterstitialAd = new Xamarin.Facebook.Ads.InterstitialAd(this, inte);
            mInterstitialAd.LoadAd();
            mInterstitialAd.SetAdListener(new AdListener(this));
        }

        public void loadurl(string myurl)
        {
            mywebview = FindViewById<WebView>(Resource.Id.webView);
            mywebview.Settings.JavaScriptEnabled = true;
            mywebview.SetWebViewClient(new CustomWebClient(this));
            mywebview.LoadUrl(myurl);
        }
    }
}
