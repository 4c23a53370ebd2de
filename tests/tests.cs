/*
 * Runs the app through Program.Start and Program.Launch, then checks what it hands to Adjust,
 * which URL the WebView opens, and when the ads appear, by reading internal fields of the stub
 * classes such as Adjust.config, InterstitialAd.onScreen and AdView.loaded. Steps that finish on
 * delayed tasks, like the first page load and the interstitial, are awaited by polling with a
 * five-second limit. Most tests start with Program.Start, which creates a fresh application and
 * activity. Some state carries over from test to test: Adjust.Adid, the Preferences values and the
 * static fields of the stubs.
 */
using System.Threading;
using Android.Provider;
using Android.Webkit;
using Android.Widget;
using Com.Adjust.Sdk;
using smasheo;
using Xamarin.Essentials;
using Xamarin.Facebook.Ads;
using Xunit;

/// <summary>
/// Each test starts the app as stubs/Program.cs does. The stand-ins keep their state per process,
/// so the tests stay in this one class, which runs them one at a time.
/// </summary>
public class smasheotests
{
    static WebView webView => Program.activity.FindViewById<WebView>(Resource.Id.webView);

    /// <summary>
    /// Assert.Single fails unless the container holds exactly one view, so this also fails while no
    /// banner has been added yet.
    /// </summary>
    static AdView banner => (AdView)Assert.Single(Program.activity.FindViewById<LinearLayout>(Resource.Id.banner_container).children);

    static string Loaded()
    {
        WebView view = webView;
        // SpinUntil gives false after 5000 ms, so a page that never loads fails the test here
        // instead of hanging it.
        Assert.True(SpinWait.SpinUntil(() => view.Url != null, 5000));
        return view.Url;
    }

    static void ShowInterstitial()
    {
        webView.LoadUrl("https://YOUR_DOMAIN/m.html");
        Assert.True(SpinWait.SpinUntil(() => InterstitialAd.onScreen != null, 5000));
    }

    static void AssertNoInterstitialAfter(string url)
    {
        webView.LoadUrl(url);
        // A fixed wait is used because absence cannot be polled for; LoadAd alone takes 200 ms in
        // the stub, and an interstitial that appeared later than 1500 ms would go unnoticed.
        Thread.Sleep(1500);
        Assert.Null(InterstitialAd.onScreen);
    }

    [Fact]
    public void app_start()
    {
        Program.Start();
        AdjustConfig config = Adjust.config;
        Assert.Equal(("YOUR_ADJUST_APP_TOKEN", "production", LogLevel.Verbose, true), (config.appToken, config.environment, config.logLevel, config.sendInBackground));
        Assert.IsType<smasheoapp>(config.deeplinkListener);
        Assert.Equal(Settings.Secure.GetString(null, Settings.Secure.AndroidId), Adjust.sessionParameters["App_To_Adjust_DeviceId"]);
        Assert.False(Adjust.paused);
        Program.activity.Pause();
        Assert.True(Adjust.paused);
    }

    [Fact]
    public void deferred_deep_link()
    {
        Program.Start();
        Loaded();
        // Both calls must return false, and the link kept in Preferences must be the later one in
        // URL-encoded form, for example ':' as %3A, '/' as %2F and '?' as %3F.
        Assert.False(Adjust.ReceiveDeeplink("myapp://old"));
        Assert.False(Adjust.ReceiveDeeplink("myapp://promo?id=7"));
        Assert.Equal("myapp%3A%2F%2Fpromo%3Fid%3D7", Preferences.Get("dlink", null));
        // A new launch has to carry the stored link into the landing URL; buildurl appends dlink
        // without encoding it again, so the encoded form shows up unchanged at the end.
        Program.Launch();
        Assert.EndsWith("&dlink=myapp%3A%2F%2Fpromo%3Fid%3D7", Loaded());
    }

    [Fact]
    public void main_screen()
    {
        Program.Start();
        // Right after start the banner view must exist but must not be loaded yet.
        Assert.False(banner.loaded);
    }

    [Fact]
    public void landing_page()
    {
        Program.Start();
        string devid = Settings.Secure.GetString(null, Settings.Secure.AndroidId);
        Assert.StartsWith($"https://YOUR_DOMAIN/d0example00000?pkgn=com.companyname.smasheo&devid={devid}&adjid=", Loaded());
        Assert.True(webView.Settings.JavaScriptEnabled);
    }

    [Fact]
    public void adjid_stored_only_while_empty()
    {
        // Clearing adjid makes the launches store Adjust's adid; after adjid is then set by hand,
        // the next launch must keep that value instead of overwriting it.
        Preferences.Set("adjid", null);
        Program.Start();
        Program.Launch();
        Assert.Contains("&adjid=" + Adjust.Adid + "&", Loaded());
        Preferences.Set("adjid", "kept");
        Program.Launch();
        Assert.Contains("&adjid=kept&", Loaded());
    }

    [Fact]
    public void ads()
    {
        Program.Start();
        Loaded();
        ShowInterstitial();
        // The banner may load only after the interstitial is dismissed: it is not loaded while the
        // interstitial is on screen, and it is loaded right after Close.
        Assert.False(banner.loaded);
        InterstitialAd.Close();
        Assert.True(banner.loaded);
    }

    [Fact]
    public void ads_only_for_the_first_m_page()
    {
        Program.Start();
        Loaded();
        AssertNoInterstitialAfter("https://YOUR_DOMAIN/x.html");
        ShowInterstitial();
        InterstitialAd.Close();
        AssertNoInterstitialAfter("https://YOUR_DOMAIN/m.html");
    }

    [Fact]
    public void back_key()
    {
        Program.Start();
        // Back with no page history finishes the activity; after a second page is opened, back
        // must return to the landing page first, and only the next back finishes.
        Program.activity.OnBackPressed();
        Assert.True(Program.activity.finished);
        Program.Launch();
        string landing = Loaded();
        webView.LoadUrl("https://YOUR_DOMAIN/a.html");
        Program.activity.OnBackPressed();
        Assert.Equal(landing, webView.Url);
        Program.activity.OnBackPressed();
        Assert.True(Program.activity.finished);
    }
}
