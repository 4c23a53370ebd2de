// Stand-in for Mono.Android: the members smasheo calls, played on the console.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Java.Lang
{
    public class Object { }
}

namespace Java.Interop { }
namespace Java.Net { }

namespace Android.Runtime
{
    public enum JniHandleOwnership { DoNotTransfer }
}

namespace Android.Content
{
    public class ContentResolver { }

    public class Context : Java.Lang.Object
    {
        public ContentResolver ContentResolver { get; } = new ContentResolver();
    }
}

namespace Android.Provider
{
    public static class Settings
    {
        public static class Secure
        {
            public const string AndroidId = "android_id";
            /// <summary>
            /// Here the ID is a new random value on each run of the process, whereas on Android it
            /// stays the same across runs of the app on one device.
            /// </summary>
            static readonly string androidId = Random.Shared.NextInt64().ToString("x16");

            public static string GetString(ContentResolver resolver, string name) => name == AndroidId ? androidId : null;
        }
    }
}

namespace Android.OS
{
    public class Bundle { }

    public class Handler
    {
        /// <summary>
        /// Here the action runs on a thread-pool thread after the delay, not on the handler's
        /// looper thread as on Android, and nothing is returned where Android returns whether the
        /// action was queued.
        /// </summary>
        public void PostDelayed(Action action, long delayMillis) => Task.Delay((int)delayMillis).ContinueWith(_ => action());
    }
}

namespace Android.Net
{
    public class Uri
    {
        string uriString;

        public static Uri Parse(string uriString) => new Uri { uriString = uriString };

        public override string ToString() => uriString;
    }
}

namespace Android.Views
{
    public class View : Java.Lang.Object { }
}

namespace Android.Widget
{
    public class LinearLayout : View
    {
        internal readonly List<View> children = new();

        public void AddView(View child) => children.Add(child);
    }
}

namespace Android.Webkit
{
    public interface IValueCallback { }

    public class WebViewClient
    {
        public virtual void OnPageFinished(WebView view, string url) { }
    }

    public class WebSettings
    {
        public bool JavaScriptEnabled { get; set; }
    }

    public class WebView : View
    {
        readonly List<string> history = new();
        WebViewClient client;

        public WebSettings Settings { get; } = new WebSettings();
        public string Url => history.LastOrDefault();

        public void SetWebViewClient(WebViewClient client) => this.client = client;

        /// <summary>
        /// Unlike Android, where loading is asynchronous and OnPageFinished arrives later on the UI
        /// thread, this records the URL and calls OnPageFinished before returning.
        /// </summary>
        public void LoadUrl(string url)
        {
            history.Add(url);
            Finish();
        }

        public bool CanGoBack() => history.Count > 1;

        public void GoBack()
        {
            history.RemoveAt(history.Count - 1);
            Finish();
        }

        void Finish()
        {
            Console.WriteLine("WebView: " + Url);
            client?.OnPageFinished(this, Url);
        }
    }
}

namespace Android.App
{
    public class ApplicationAttribute : Attribute
    {
        public bool AllowBackup { get; set; }
    }

    public class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
    }

    public class Application : Context
    {
        internal static Application current;
        internal readonly List<IActivityLifecycleCallbacks> callbacks = new();

        public Application(IntPtr javaReference, JniHandleOwnership transfer) => current = this;

        public virtual void OnCreate() { }

        public void RegisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback) => callbacks.Add(callback);

        public interface IActivityLifecycleCallbacks
        {
            void OnActivityPaused(Activity activity);
            void OnActivityResumed(Activity activity);
        }
    }

    public class Activity : Context
    {
        internal readonly Dictionary<int, View> views = new();
        internal bool finished;

        protected virtual void OnCreate(Bundle savedInstanceState) { }

        public virtual void OnBackPressed()
        {
            finished = true;
            Pause();
            Console.WriteLine("Activity: finished");
        }

        public void SetContentView(int layoutResID)
        {
            string resource = GetType().Namespace + ".Resource+";
            Type layouts = GetType().Assembly.GetType(resource + "Layout"), ids = GetType().Assembly.GetType(resource + "Id");
            string name = layouts.GetFields().First(f => (int)f.GetValue(null) == layoutResID).Name;
            XNamespace android = "http://schemas.android.com/apk/res/android";
            // Unlike Android inflation, only elements carrying an android:id become views here,
            // each made with its parameterless constructor and no Context, and they go into a flat
            // map, so a LinearLayout gets no children from the file.
            foreach (XElement element in XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Resources", "layout", name + ".axml")).Descendants())
            {
                string id = (string)element.Attribute(android + "id");
                if (id != null)
                    views[(int)ids.GetField(id.Split('/')[1]).GetValue(null)] = (View)Activator.CreateInstance(Type.GetType("Android.Widget." + element.Name) ?? Type.GetType("Android.Webkit." + element.Name));
            }
        }

        public View FindViewById(int id) => views[id];

        public T FindViewById<T>(int id) where T : View => (T)views[id];

        internal void Create() => OnCreate(null);

        internal void Resume() => Application.current.callbacks.ForEach(callback => callback.OnActivityResumed(this));

        internal void Pause() => Application.current.callbacks.ForEach(callback => callback.OnActivityPaused(this));
    }

    public enum ProgressDialogStyle { Spinner }

    public class ProgressDialog
    {
        string message;

        public ProgressDialog(Context context) { }

        public int Progress { get; set; }
        public int Max { get; set; }

        public void SetCancelable(bool flag) { }

        public void SetMessage(string message) => this.message = message;

        public void SetProgressStyle(ProgressDialogStyle style) { }

        public void Show() => Console.WriteLine("ProgressDialog: " + message);

        public void Dismiss() { }
    }
}
