/*
 * Removes every cookie held by the Android WebView cookie manager.
 */
using Android.Content;
using Android.Webkit;

namespace CyviMex
{
    public class ClearCookies
    {
        public void ClearAllCookies()
        {
            /////clear webview cookies
            CookieManager.Instance.RemoveAllCookie();
        }
    }
}
