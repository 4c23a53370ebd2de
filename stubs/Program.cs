// The start: plays Android's part for smasheo on the console, and the user's through typed commands.
using System;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Runtime;
using Android.Webkit;
using Com.Adjust.Sdk;
using Xamarin.Facebook.Ads;

static class Program
{
    static readonly Type[] types = typeof(Program).Assembly.GetTypes();
    internal static Activity activity;

    static void Main()
    {
        Start();
        for (string line; (line = Console.ReadLine()) != null && line != "quit";)
        {
            string[] words = line.Split(' ', 2);
            switch (words[0])
            {
                case "launch":
                    Launch();
                    break;
                case "open" when words.Length > 1:
                    activity.views.Values.OfType<WebView>().First().LoadUrl(words[1]);
                    break;
                case "back":
                    activity.OnBackPressed();
                    break;
                case "close":
                    InterstitialAd.Close();
                    break;
                case "deeplink" when words.Length > 1:
                    Adjust.ReceiveDeeplink(words[1]);
                    break;
                default:
                    Console.WriteLine("Unknown command: " + line);
                    break;
            }
        }
    }

    internal static void Start()
    {
        // Here the application is made by reflection with a zero handle and OnCreate is called
        // directly, where Android makes it once per process; each call to Start makes another.
        var application = (Application)Activator.CreateInstance(types.First(t => t.IsDefined(typeof(ApplicationAttribute))), IntPtr.Zero, JniHandleOwnership.DoNotTransfer);
        application.OnCreate();
        Launch();
    }

    internal static void Launch()
    {
        if (activity?.finished == false)
            activity.Pause();
        activity = (Activity)Activator.CreateInstance(types.First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true));
        activity.Create();
        activity.Resume();
    }
}
