// Stand-in for the Adjust SDK (attribution service): keeps what the app hands it and plays its server's part on the console.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;

namespace Com.Adjust.Sdk
{
    public enum LogLevel { Verbose }
    public class AdjustAttribution { }
    public class AdjustSessionFailure { }
    public class AdjustSessionSuccess { }
    public class AdjustEventFailure { }
    public class AdjustEventSuccess { }
    public interface IOnAttributionChangedListener { }
    public interface IOnSessionTrackingFailedListener { }
    public interface IOnSessionTrackingSucceededListener { }
    public interface IOnEventTrackingFailedListener { }
    public interface IOnEventTrackingSucceededListener { }

    public interface IOnDeeplinkResponseListener
    {
        bool LaunchReceivedDeeplink(Android.Net.Uri deeplink);
    }

    public class AdjustConfig
    {
        public const string EnvironmentProduction = "production";
        internal readonly string appToken, environment;
        internal LogLevel logLevel;
        internal bool sendInBackground;
        internal IOnDeeplinkResponseListener deeplinkListener;

        public AdjustConfig(Context context, string appToken, string environment)
        {
            this.appToken = appToken;
            this.environment = environment;
        }

        public void SetLogLevel(LogLevel logLevel) => this.logLevel = logLevel;

        public void SetSendInBackground(bool sendInBackground) => this.sendInBackground = sendInBackground;

        public void SetOnDeeplinkResponseListener(IOnDeeplinkResponseListener listener) => deeplinkListener = listener;
    }

    public static class Adjust
    {
        internal static AdjustConfig config;
        internal static readonly Dictionary<string, string> sessionParameters = new();
        internal static bool paused = true;

        public static string Adid { get; private set; }

        public static void AddSessionCallbackParameter(string key, string value) => sessionParameters[key] = value;

        public static void OnCreate(AdjustConfig adjustConfig) => config = adjustConfig;

        public static void OnResume()
        {
            paused = false;
            if (Adid != null)
                return;
            // The adid is made locally on the first resume here. The real SDK gets it from the
            // Adjust server, so it can still be null after resume.
            Adid = Guid.NewGuid().ToString("N");
            Console.WriteLine($"Adjust: session for {config.appToken} ({config.environment}), adid {Adid}, " + string.Join(", ", sessionParameters.Select(p => p.Key + "=" + p.Value)));
        }

        public static void OnPause() => paused = true;

        internal static bool ReceiveDeeplink(string deeplink) => config.deeplinkListener.LaunchReceivedDeeplink(Android.Net.Uri.Parse(deeplink));
    }
}
