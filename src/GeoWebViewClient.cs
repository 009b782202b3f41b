/*
 * Keeps every link navigation inside the same WebView by loading the requested URL there and
 * reporting it handled, and cancels any load that hits an SSL error.
 */
using Android.Content;
using Android.Graphics;
using Android.Webkit;

namespace CyviMex
{
    public class GeoWebViewClient : WebViewClient
    {

        public override bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request)
        {
            var uri = request.Url;
            view.LoadUrl(uri.ToString());
            return true;
        }

        public override void OnReceivedSslError(WebView view, SslErrorHandler handler, Android.Net.Http.SslError er)
        {
            handler.Cancel();
        }
    }
}
