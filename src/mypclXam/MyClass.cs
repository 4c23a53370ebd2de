using System.Net;
using Xamarin.Essentials;

namespace mypclXam
{
    public class MyClass
    {
        /// <summary>
        /// Returns the landing page for path. The Adjust ID and the deep link come from
        /// Preferences; "dlink" is stored URL-encoded already.
        /// </summary>
        public string buildurl(string pkgn, string devid, string path)
        {
            return "https://YOUR_DOMAIN/" + path + "?pkgn=" + WebUtility.UrlEncode(pkgn) + "&devid=" + WebUtility.UrlEncode(devid)
                + "&adjid=" + WebUtility.UrlEncode(Preferences.Get("adjid", "")) + "&dlink=" + Preferences.Get("dlink", "");
        }
    }
}
