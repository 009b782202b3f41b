// Stand-in for Android.Webkit: a WebView that fetches pages over HTTP and calls its WebViewClient
// as Android does (OnPageStarted, ShouldOverrideUrlLoading for links and redirects, OnPageFinished).
// The screen shows the page's text, links and form fields; the device follows links and submits forms.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using StandIn;

namespace Android.Webkit
{
    public partial class WebSettings : Java.Lang.Object
    {
        public bool JavaScriptEnabled { get; set; }
        public bool DomStorageEnabled { get; set; }
        public bool BuiltInZoomControls { get; set; }
        public bool DisplayZoomControls { get; set; }
        public bool LoadWithOverviewMode { get; set; }
        public bool UseWideViewPort { get; set; }
        public bool AllowFileAccess { get; set; }
        public bool AllowContentAccess { get; set; }
        public bool JavaScriptCanOpenWindowsAutomatically { get; set; }
        public bool SetGeolocationEnabled_ { get; set; }
        public string UserAgentString { get; set; } = "StandIn WebView";
        public CacheModes CacheMode { get; set; }
        public MixedContentHandling MixedContentMode { get; set; }
        public void SetGeolocationEnabled(bool b) { }
        public void SetSupportZoom(bool b) { }
        public void SetAppCacheEnabled(bool b) { }
        public void SetRenderPriority(RenderPriority p) { }
        public void SetSupportMultipleWindows(bool b) { }
    }

    public enum CacheModes { Default = -1, NoCache = 2, CacheElseNetwork = 1 }
    public enum MixedContentHandling { AlwaysAllow = 0, NeverAllow = 1, CompatibilityMode = 2 }
    public enum RenderPriority { High, Normal, Low }

    public partial class WebViewClient : Java.Lang.Object
    {
        public virtual bool ShouldOverrideUrlLoading(WebView view, string url) { return false; }
        public virtual bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request) { return ShouldOverrideUrlLoading(view, request.Url.ToString()); }
        public virtual void OnPageStarted(WebView view, string url, Bitmap favicon) { }
        public virtual void OnPageFinished(WebView view, string url) { }
        public virtual bool ShouldOverrideKeyEvent(WebView view, KeyEvent e) { return false; }
        public virtual void OnReceivedError(WebView view, IWebResourceRequest request, WebResourceError error) { }
        public virtual void OnReceivedSslError(WebView view, SslErrorHandler handler, Android.Net.Http.SslError error) { }
    }

    public interface IWebResourceRequest
    {
        Android.Net.Uri Url { get; }
        string Method { get; }
    }

    class ResourceRequest : Java.Lang.Object, IWebResourceRequest
    {
        public Android.Net.Uri Url { get; set; }
        public string Method { get; set; } = "GET";
    }

    public partial class WebResourceError : Java.Lang.Object
    {
        public string Description { get; set; }
    }

    public partial class SslErrorHandler : Java.Lang.Object
    {
        public void Proceed() { }
        public void Cancel() { }
    }

    public partial class WebChromeClient : Java.Lang.Object
    {
        public virtual void OnProgressChanged(WebView view, int newProgress) { }
        public virtual void OnGeolocationPermissionsShowPrompt(string origin, GeolocationPermissions.ICallback callback) { }
        public virtual bool OnShowFileChooser(WebView webView, IValueCallback filePathCallback, FileChooserParams fileChooserParams) { return false; }

        public abstract partial class FileChooserParams : Java.Lang.Object
        {
            public abstract Intent CreateIntent();
        }
    }

    public interface IValueCallback
    {
        void OnReceiveValue(Java.Lang.Object value);
    }

    public static partial class GeolocationPermissions
    {
        public interface ICallback
        {
            void Invoke(string origin, bool allow, bool retain);
        }
    }

    public partial class CookieManager : Java.Lang.Object
    {
        public static CookieManager Instance { get; } = new CookieManager();
        internal CookieContainer Cookies = new CookieContainer();
        public void RemoveAllCookie() { Cookies = new CookieContainer(); }
        public void RemoveAllCookies(IValueCallback callback) { RemoveAllCookie(); }
        public void RemoveSessionCookie() { RemoveAllCookie(); }
        public void Flush() { }
        public void SetAcceptCookie(bool accept) { }
        public string GetCookie(string url) { return Cookies.GetCookieHeader(new Uri(url)); }
    }

    public partial class CookieSyncManager : Java.Lang.Object
    {
        public static CookieSyncManager CreateInstance(Context c) { return new CookieSyncManager(); }
        public static CookieSyncManager Instance { get; } = new CookieSyncManager();
        public void Sync() { }
    }

    public partial class WebView : Android.Widget.AbsoluteLayout
    {
        public WebView(Context context) : base(context) { }
        public WebView(Context context, IAttributeSet attrs) : base(context) { }

        public WebSettings Settings { get; } = new WebSettings();
        public WebViewClient Client { get; private set; } = new WebViewClient();
        public WebChromeClient ChromeClient { get; private set; }
        public string Url { get; private set; }
        public string Title { get; private set; }
        public string PageText { get; private set; } = "";
        public List<(string text, string href)> Links { get; } = new List<(string, string)>();
        public List<WebForm> Forms { get; } = new List<WebForm>();
        readonly List<string> history = new List<string>();
        int navigation;

        public void SetWebViewClient(WebViewClient client) { Client = client; }
        public void SetWebChromeClient(WebChromeClient client) { ChromeClient = client; }
        public void AddJavascriptInterface(Java.Lang.Object o, string name) { }
        public void EvaluateJavascript(string script, IValueCallback callback) { }
        public bool CanGoBack() { return history.Count > 1; }
        public void ClearCache(bool b) { }
        public void ClearHistory() { history.Clear(); }
        public void StopLoading() { navigation++; }
        public void Reload() { if (Url != null) LoadUrl(Url); }
        public void SetLayerType(LayerType t, Paint p) { }
        public void LoadData(string data, string mime, string encoding) { Show("about:blank", data); }
        public void LoadDataWithBaseURL(string baseUrl, string data, string mime, string encoding, string historyUrl) { Show(baseUrl, data); }

        public void GoBack()
        {
            if (history.Count < 2) return;
            history.RemoveAt(history.Count - 1);
            string url = history[history.Count - 1];
            history.RemoveAt(history.Count - 1);
            LoadUrl(url);
        }

        /// <summary>An app-initiated load: not offered to ShouldOverrideUrlLoading.</summary>
        public void LoadUrl(string url) { Navigate(url, null, false); }

        /// <summary>A user navigation (link or form): offered to the client first, as Android does for GETs.</summary>
        public void FollowLink(int n) { Navigate(Links[n].href, null, true); }

        public void Submit(WebForm form, IDictionary<string, string> values)
        {
            var fields = new Dictionary<string, string>(form.Fields);
            foreach (var kv in values) fields[kv.Key] = kv.Value;
            if (form.Method == "post") Navigate(form.Action, fields, false);
            else Navigate(form.Action + (form.Action.Contains('?') ? "&" : "?") + string.Join("&", fields.Select(kv => Uri.EscapeDataString(kv.Key) + "=" + Uri.EscapeDataString(kv.Value))), null, true);
        }

        void Navigate(string url, Dictionary<string, string> post, bool userGesture)
        {
            int nav = ++navigation;
            if (userGesture && Client.ShouldOverrideUrlLoading(this, new ResourceRequest { Url = Android.Net.Uri.Parse(url) }))
            {
                return;
            }
            if (nav != navigation) return;
            Client.OnPageStarted(this, url, null);
            var cookies = CookieManager.Instance.Cookies;
            var ui = Host.Ui;
            ui.OperationStarted();
            System.Threading.Tasks.Task.Run(async () =>
            {
                using var handler = new HttpClientHandler { AllowAutoRedirect = false, CookieContainer = cookies };
                using var http = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(30) };
                var resp = post == null ? await http.GetAsync(url) : await http.PostAsync(url, new FormUrlEncodedContent(post));
                return (resp, await resp.Content.ReadAsStringAsync());
            }).ContinueWith(t => ui.Post(_ =>
            {
                ui.OperationCompleted();
                if (nav != navigation) return;
                if (t.IsFaulted)
                {
                    Show(url, "Webpage not available: " + t.Exception.InnerException?.Message);
                    Client.OnReceivedError(this, new ResourceRequest { Url = Android.Net.Uri.Parse(url) }, new WebResourceError { Description = t.Exception.InnerException?.Message });
                    return;
                }
                var (resp, body) = t.Result;
                int code = (int)resp.StatusCode;
                if (code >= 300 && code < 400 && resp.Headers.Location != null)
                {
                    string next = new Uri(new Uri(url), resp.Headers.Location).ToString();
                    Navigate(next, null, true);
                    return;
                }
                Show(url, body);
                Client.OnPageFinished(this, url);
            }, null));
        }

        void Show(string url, string html)
        {
            Url = url;
            history.Add(url);
            Links.Clear();
            Forms.Clear();
            Title = Regex.Match(html, "<title>(.*?)</title>", RegexOptions.Singleline | RegexOptions.IgnoreCase).Groups[1].Value;
            foreach (Match m in Regex.Matches(html, "<a\\s[^>]*href=[\"']([^\"']*)[\"'][^>]*>(.*?)</a>", RegexOptions.Singleline | RegexOptions.IgnoreCase))
            {
                Links.Add((Strip(m.Groups[2].Value), Absolute(url, WebUtility.HtmlDecode(m.Groups[1].Value))));
            }
            foreach (Match f in Regex.Matches(html, "<form([^>]*)>(.*?)</form>", RegexOptions.Singleline | RegexOptions.IgnoreCase))
            {
                var form = new WebForm
                {
                    Action = Absolute(url, WebUtility.HtmlDecode(Attr(f.Groups[1].Value, "action") ?? url)),
                    Method = (Attr(f.Groups[1].Value, "method") ?? "get").ToLowerInvariant()
                };
                foreach (Match i in Regex.Matches(f.Groups[2].Value, "<(input|select|textarea)([^>]*)>", RegexOptions.IgnoreCase))
                {
                    string name = Attr(i.Groups[2].Value, "name");
                    string type = (Attr(i.Groups[2].Value, "type") ?? "text").ToLowerInvariant();
                    if (name == null || type == "submit") continue;
                    form.Fields[name] = WebUtility.HtmlDecode(Attr(i.Groups[2].Value, "value") ?? "");
                    if (type != "hidden") form.Visible.Add(name);
                }
                Forms.Add(form);
            }
            string text = Regex.Replace(html, "<(script|style)[^>]*>.*?</\\1>", "", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            PageText = Regex.Replace(Strip(Regex.Replace(text, "<(br|p|div|h\\d|li|tr|form)[^>]*>", "\n", RegexOptions.IgnoreCase)), "\n\\s*\n+", "\n").Trim();
        }

        static string Strip(string s) { return WebUtility.HtmlDecode(Regex.Replace(s, "<[^>]+>", "")).Trim(); }
        static string Attr(string tag, string name) { var m = Regex.Match(tag, name + "\\s*=\\s*[\"']([^\"']*)[\"']", RegexOptions.IgnoreCase); return m.Success ? m.Groups[1].Value : null; }
        static string Absolute(string baseUrl, string href) { return Uri.TryCreate(new Uri(baseUrl), href, out var u) ? u.ToString() : href; }

        public partial class WebForm
        {
            public string Action;
            public string Method;
            public Dictionary<string, string> Fields = new Dictionary<string, string>();
            public List<string> Visible = new List<string>();
        }
    }
}

namespace Android.Widget
{
    public partial class AbsoluteLayout : Android.Views.ViewGroup
    {
        public AbsoluteLayout(Context context) : base(context) { }
        public AbsoluteLayout(Context context, IAttributeSet attrs) : base(context) { }
    }
}

namespace Android.Net.Http
{
    public partial class SslError : Java.Lang.Object { }
}

namespace Android.Webkit
{
    public partial class PermissionRequest : Java.Lang.Object
    {
        public const string ResourceAudioCapture = "android.webkit.resource.AUDIO_CAPTURE", ResourceVideoCapture = "android.webkit.resource.VIDEO_CAPTURE";
        public void Grant(string[] resources) { }
        public void Deny() { }
    }

    public partial class WebChromeClient
    {
        public virtual void OnPermissionRequest(PermissionRequest request) { }
    }
}
