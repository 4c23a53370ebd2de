/*
 * Application subclass that starts Adjust tracking for the whole process. OnCreate attaches the
 * Android ID as a session callback parameter and configures Adjust for production, with verbose
 * logging and background sending. It registers itself as the deeplink listener, starts the SDK,
 * then registers lifecycle callbacks that pass each activity pause and resume on to Adjust. The
 * attribution and tracking listener methods are empty, and the only deeplink handling stores the
 * link in Preferences.
 */
using System;
using Android.App;
using Android.Runtime;
using Com.Adjust.Sdk;
using Android.Content;
using Android.Provider;
using Android.OS;
using Android.Net;
using Xamarin.Essentials;
using System.Net;

namespace smasheo
{
    [Application(AllowBackup = true)]
    public class smasheoapp : Application, IOnAttributionChangedListener, IOnSessionTrackingFailedListener, IOnSessionTrackingSucceededListener, IOnEventTrackingFailedListener, IOnEventTrackingSucceededListener, IOnDeeplinkResponseListener
    {
        public smasheoapp(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
        public override void OnCreate()
        {
            base.OnCreate();
            string myandid = Settings.Secure.GetString(ContentResolver, Settings.Secure.AndroidId);

            // Set before Adjust.OnCreate, so the parameter is already in place when the SDK
            // starts.
            Adjust.AddSessionCallbackParameter("App_To_Adjust_DeviceId", myandid);

            string environment = AdjustConfig.EnvironmentProduction;
            AdjustConfig config = new AdjustConfig(this, "YOUR_ADJUST_APP_TOKEN", environment);
            config.SetLogLevel(LogLevel.Verbose);
            config.SetSendInBackground(true);
            config.SetOnDeeplinkResponseListener(this);
            Adjust.OnCreate(config);
            this.RegisterActivityLifecycleCallbacks(new ActivityLifecycleCallbacks());
        }

        /// <summary>
        /// Adjust tracks sessions through these OnResume and OnPause calls, which cover every
        /// activity in the app; the other lifecycle events are left empty.
        /// </summary>
        private class ActivityLifecycleCallbacks : Java.Lang.Object, IActivityLifecycleCallbacks
        {
            public void OnActivityPaused(Android.App.Activity activity)
            {
                Adjust.OnPause();
            }

            public void OnActivityResumed(Android.App.Activity activity)
            {
                Adjust.OnResume();
            }

            public void OnActivityCreated(Android.App.Activity activity, Android.OS.Bundle savedInstanceState)
            {
            }
            public void OnActivityDestroyed(Android.App.Activity activity)
            {
            }
            public void OnActivitySaveInstanceState(Android.App.Activity activity, Android.OS.Bundle outState)
            {
            }
            public void OnActivityStarted(Android.App.Activity activity)
            {
            }
            public void OnActivityStopped(Android.App.Activity activity)
            {
            }
        }

        public void OnAttributionChanged(AdjustAttribution attribution)
        {
        }

        public void OnFinishedSessionTrackingFailed(AdjustSessionFailure sessionFailure) { }

        public void OnFinishedSessionTrackingSucceeded(AdjustSessionSuccess sessionSuccess) { }

        public void OnFinishedEventTrackingFailed(AdjustEventFailure eventFailure) { }

        public void OnFinishedEventTrackingSucceeded(AdjustEventSuccess eventSuccess) { }

        public bool LaunchReceivedDeeplink(Android.Net.Uri deeplink)
        {
            Preferences.Set("dlink", WebUtility.UrlEncode(deeplink.ToString()));
            return false;
        }
    }
}
