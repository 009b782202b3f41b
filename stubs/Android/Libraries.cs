// Stand-in for the small Android libraries the app calls: ZXing.Net.Mobile (the scanner reads what
// the device's "scan TEXT" gives), MPAndroidChart (charts keep the entries they are given and list
// them on the screen), Picasso (records the URL on the ImageView), Xam.Plugin.Media (camera and
// gallery answer the device's "photo FILE"), Xam.Plugin.Geolocator, Android-Image-Cropper and
// SearchableSpinner.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using StandIn;

namespace StandIn
{
    /// <summary>Waits for what the device sends (a scan, a photo) while showing that it waits.</summary>
    public partial class WaitingDialog : Dialog
    {
        readonly string what;
        readonly Queue<string> source;
        readonly TaskCompletionSource<string> done = new TaskCompletionSource<string>();

        public WaitingDialog(string what, Queue<string> source) : base(Host.Top) { this.what = what; this.source = source; }

        public Task<string> Wait()
        {
            if (source.Count > 0) return Task.FromResult(source.Dequeue());
            Show();
            return done.Task;
        }

        internal void Arrived()
        {
            if (source.Count == 0 || done.Task.IsCompleted) return;
            Dismiss();
            done.TrySetResult(source.Dequeue());
        }

        public override void Cancel() { base.Cancel(); done.TrySetResult(null); }
        public override IEnumerable<string> Describe() { yield return what; }

        public static Task<string> For(string what, Queue<string> source, Action<Action> subscribe)
        {
            var d = new WaitingDialog(what, source);
            subscribe(d.Arrived);
            return d.Wait();
        }
    }
}

namespace ZXing.Mobile
{
    public partial class CameraResolution
    {
        public int Width { get; set; }
        public int Height { get; set; }
    }

    public partial class MobileBarcodeScanningOptions
    {
        public List<ZXing.BarcodeFormat> PossibleFormats { get; set; }
        public Func<List<CameraResolution>, CameraResolution> CameraResolutionSelector { get; set; }
        public bool TryHarder { get; set; }
        public bool AutoRotate { get; set; }
    }

    public partial class MobileBarcodeScanner
    {
        public string TopText { get; set; }
        public string BottomText { get; set; }
        public static void Initialize(Application application) { }
        public void AutoFocus() { }

        /// <summary>Opens the scanner: the device's "scan TEXT" reads a code, "back" cancels (null).</summary>
        public async Task<ZXing.Result> Scan()
        {
            string text = await WaitingDialog.For("scanner: " + TopText + " (scan TEXT, or back)", Host.Scans, a => Host.ScanArrived = a);
            return text == null ? null : new ZXing.Result(text, null, null, ZXing.BarcodeFormat.QR_CODE);
        }

        public Task<ZXing.Result> Scan(MobileBarcodeScanningOptions options) { return Scan(); }
    }

    public partial class ZxingActivity : Activity
    {
        public static bool ScanContinuously { get; set; }
    }

    /// <summary>A live scanner on the screen: each "scan TEXT" goes to its callback while it scans.</summary>
    public partial class ZXingScannerFragment : AndroidX.Fragment.App.Fragment
    {
        Action<ZXing.Result> callback;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            return new ScannerView(Activity, this);
        }

        public void StartScanning(Action<ZXing.Result> scanResultCallback, MobileBarcodeScanningOptions options = null)
        {
            callback = scanResultCallback;
            Host.ScanArrived = Deliver;
            Deliver();
        }

        void Deliver()
        {
            while (callback != null && Host.Scans.Count > 0) callback(new ZXing.Result(Host.Scans.Dequeue(), null, null, ZXing.BarcodeFormat.QR_CODE));
        }

        public void StopScanning() { callback = null; }
        public void PauseAnalysis() { }
        public void ResumeAnalysis() { }
        public bool IsScanning => callback != null;

        partial class ScannerView : FrameLayout, IScreenText
        {
            readonly ZXingScannerFragment f;
            public ScannerView(Context c, ZXingScannerFragment f) : base(c) { this.f = f; }
            public IEnumerable<string> ScreenLines() { yield return f.IsScanning ? "[Scanner] scanning (scan TEXT)" : "[Scanner] stopped"; }
        }
    }
}

namespace ZXing.Net.Mobile.Android
{
    public static partial class PermissionsHandler
    {
        public static bool NeedsPermissionRequest(global::Android.App.Activity activity) { return false; }
        public static Task RequestPermissionsAsync(global::Android.App.Activity activity) { return Task.CompletedTask; }
        public static void OnRequestPermissionsResult(int requestCode, string[] permissions, global::Android.Content.PM.Permission[] grantResults) { }
    }
}

namespace MikePhil.Charting.Util
{
    public partial class ViewPortHandler : Java.Lang.Object
    {
        public void SetMaximumScaleX(float x) { }
        public void SetMaximumScaleY(float y) { }
    }
}

namespace MikePhil.Charting.Components
{
    public partial class Description : Java.Lang.Object
    {
        public bool Enabled { get; set; } = true;
        public string Text { get; set; }
    }

    public partial class Legend : Java.Lang.Object
    {
        public bool Enabled { get; set; } = true;
    }
}

namespace MikePhil.Charting.Data
{
    public partial class Entry : Java.Lang.Object
    {
        public float Y { get; set; }
        public Entry(float y) { Y = y; }
    }

    public partial class PieEntry : Entry
    {
        public string Label { get; set; }
        public PieEntry(float value, string label) : base(value) { Label = label; }
        public PieEntry(float value) : base(value) { }
    }

    public partial class BarEntry : Entry
    {
        public float X { get; set; }
        public BarEntry(float x, float y) : base(y) { X = x; }
    }

    public partial class ChartData : Java.Lang.Object
    {
        internal readonly List<DataSet> Sets = new List<DataSet>();
        public void SetDrawValues(bool b) { }
        public void SetValueFormatter(Formatter.IValueFormatter f) { }
        public void SetValueTextSize(float s) { }
        public void SetValueTextColor(int c) { }
    }

    public partial class DataSet : Java.Lang.Object
    {
        public readonly List<Entry> Entries;
        public string Label { get; }
        protected DataSet(IEnumerable<Entry> entries, string label) { Entries = entries.ToList(); Label = label; }
        public void SetColors(params int[] colors) { }
        public void SetDrawValues(bool b) { }
        public void SetDrawIcons(bool b) { }
        public void SetValueFormatter(Formatter.IValueFormatter f) { }
        public bool HighlightEnabled { get; set; }
        public float ValueTextSize { get; set; }
        public void SetValueTextColor(int c) { }
    }

    public partial class PieDataSet : DataSet
    {
        public PieDataSet(IList<PieEntry> entries, string label) : base(entries, label) { }
        public float SelectionShift { get; set; }
        public float SliceSpace { get; set; }
        public ValuePosition YValuePosition { get; set; }
        public ValuePosition XValuePosition { get; set; }

        public partial class ValuePosition : Java.Lang.Object
        {
            public static ValuePosition OutsideSlice { get; } = new ValuePosition();
            public static ValuePosition InsideSlice { get; } = new ValuePosition();
        }
    }

    public partial class PieData : ChartData
    {
        public PieData(PieDataSet set) { Sets.Add(set); }
    }

    public partial class BarDataSet : DataSet
    {
        public BarDataSet(IList<BarEntry> entries, string label) : base(entries, label) { }
    }

    public partial class BarData : ChartData
    {
        public BarData(params BarDataSet[] sets) { Sets.AddRange(sets); }
        public float BarWidth { get; set; }
    }
}

namespace MikePhil.Charting.Formatter
{
    public interface IValueFormatter
    {
        string GetFormattedValue(float value, MikePhil.Charting.Data.Entry entry, int dataSetIndex, MikePhil.Charting.Util.ViewPortHandler viewPortHandler);
    }
}

namespace MikePhil.Charting.Charts
{
    using MikePhil.Charting.Components;
    using MikePhil.Charting.Data;

    /// <summary>A chart: keeps the data it is given and lists its entries on the screen.</summary>
    public partial class Chart : ViewGroup, IScreenText
    {
        public Chart(Context context) : base(context) { }
        public Chart(Context context, IAttributeSet attrs) : base(context) { }
        public ChartData Data { get; set; }
        public Description Description { get; } = new Description();
        public Legend Legend { get; } = new Legend();
        public Util.ViewPortHandler ViewPortHandler { get; } = new Util.ViewPortHandler();
        public void SetNoDataText(string s) { }
        public void SetTouchEnabled(bool b) { }
        public void SetExtraOffsets(float l, float t, float r, float b) { }
        public void AnimateY(int ms) { }
        public void AnimateXY(int x, int y) { }
        public void NotifyDataSetChanged() { }

        public virtual IEnumerable<string> ScreenLines()
        {
            string id = Id > 0 ? " " + Host.IdName(Id) : "";
            if (Data == null) { yield return "[" + GetType().Name + id + "] no data"; yield break; }
            yield return "[" + GetType().Name + id + "]" + Center();
            foreach (var set in Data.Sets)
            {
                yield return "  " + (set.Label ?? "") + ": " + string.Join(", ", set.Entries.Select(e => ((e as PieEntry)?.Label ?? (e as BarEntry)?.X.ToString(CultureInfo.InvariantCulture)) + "=" + e.Y.ToString(CultureInfo.InvariantCulture)));
            }
        }

        protected virtual string Center() { return ""; }
    }

    public partial class PieChart : Chart
    {
        public PieChart(Context context) : base(context) { }
        public PieChart(Context context, IAttributeSet attrs) : base(context) { }
        public string CenterText { get; set; }
        public bool DrawHoleEnabled { get; set; }
        public float HoleRadius { get; set; }
        public float TransparentCircleRadius { get; set; }
        public void SetCenterTextColor(int c) { }
        public void SetCenterTextSize(float s) { }
        public void SetDrawCenterText(bool b) { }
        public void SetDrawSlicesUnderHole(bool b) { }
        public void SetDrawSliceText(bool b) { }
        public void SetDrawEntryLabels(bool b) { }
        public void SetHoleColor(int c) { }
        public void SetTransparentCircleColor(int c) { }
        public void SetUsePercentValues(bool b) { }
        protected override string Center() { return string.IsNullOrEmpty(CenterText) ? "" : " \"" + CenterText.Replace("\n", " ") + "\""; }
    }

    public partial class BarChart : Chart
    {
        public BarChart(Context context) : base(context) { }
        public BarChart(Context context, IAttributeSet attrs) : base(context) { }
    }

    public partial class HorizontalBarChart : BarChart
    {
        public HorizontalBarChart(Context context) : base(context) { }
        public HorizontalBarChart(Context context, IAttributeSet attrs) : base(context) { }
    }
}

namespace Java.Text
{
    public partial class DecimalFormat : Java.Lang.Object
    {
        readonly string pattern;
        public DecimalFormat(string pattern) { this.pattern = pattern; }
        public string Format(double value) { return value.ToString(pattern, CultureInfo.InvariantCulture); }
    }

    public partial class SimpleDateFormat : Java.Lang.Object
    {
        readonly string pattern;
        public SimpleDateFormat(string pattern) { this.pattern = pattern; }
        public SimpleDateFormat(string pattern, Java.Util.Locale locale) { this.pattern = pattern; }
        public string Format(Java.Util.Date d) { return d.Value.ToString(pattern.Replace("mm", "mm").Replace("a", "tt"), CultureInfo.InvariantCulture); }
    }
}

namespace Java.Util
{
    public partial class Date : Java.Lang.Object
    {
        public new DateTime Value { get; }
        public Date() { Value = DateTime.Now; }
        public Date(long ms) { Value = DateTimeOffset.FromUnixTimeMilliseconds(ms).LocalDateTime; }
        public long Time => new DateTimeOffset(Value).ToUnixTimeMilliseconds();
    }
}

namespace Square.Picasso
{
    public partial class Picasso : Java.Lang.Object
    {
        public static Picasso With(Context context) { return new Picasso(); }
        public static Picasso Get() { return new Picasso(); }
        public RequestCreator Load(Android.Net.Uri uri) { return new RequestCreator(uri?.ToString()); }
        public RequestCreator Load(string url) { return new RequestCreator(url); }
        public RequestCreator Load(int resId) { return new RequestCreator(null); }
    }

    /// <summary>Loading is an outside fetch: the view records the URL it shows.</summary>
    public partial class RequestCreator : Java.Lang.Object
    {
        readonly string url;
        internal RequestCreator(string url) { this.url = url; }
        public RequestCreator Placeholder(int id) { return this; }
        public RequestCreator Error(int id) { return this; }
        public RequestCreator Resize(int w, int h) { return this; }
        public RequestCreator CenterCrop() { return this; }
        public RequestCreator CenterInside() { return this; }
        public RequestCreator Fit() { return this; }
        public RequestCreator NoFade() { return this; }
        public RequestCreator Rotate(float d) { return this; }
        public void Into(ImageView view) { view.ImageUrl = url; }
    }
}

namespace Plugin.Media.Abstractions
{
    public enum CameraDevice { Rear, Front }
    public enum PhotoSize { Small, Medium, Large, Full, Custom, MaxWidthHeight }

    public partial class MediaFile : IDisposable
    {
        public string Path { get; }
        public MediaFile(string path) { Path = path; }
        public Stream GetStream() { return File.OpenRead(Path); }
        public void Dispose() { }
    }

    public partial class PickMediaOptions
    {
        public PhotoSize PhotoSize { get; set; }
        public int CompressionQuality { get; set; }
        public int CustomPhotoSize { get; set; }
        public int MaxWidthHeight { get; set; }
        public bool RotateImage { get; set; }
        public bool SaveMetaData { get; set; }
    }

    public partial class StoreCameraMediaOptions : PickMediaOptions
    {
        public string Directory { get; set; }
        public string Name { get; set; }
        public bool SaveToAlbum { get; set; }
        public bool AllowCropping { get; set; }
        public CameraDevice DefaultCamera { get; set; }
    }

    public interface IMedia
    {
        Task<bool> Initialize();
        bool IsCameraAvailable { get; }
        bool IsTakePhotoSupported { get; }
        bool IsPickPhotoSupported { get; }
        Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options);
        Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null);
    }
}

namespace Plugin.Media
{
    using Plugin.Media.Abstractions;

    /// <summary>Camera and gallery: the picture is the device's "photo FILE"; "back" cancels (null).</summary>
    public partial class MediaImplementation : IMedia
    {
        public Task<bool> Initialize() { return Task.FromResult(true); }
        public bool IsCameraAvailable => true;
        public bool IsTakePhotoSupported => true;
        public bool IsPickPhotoSupported => true;
        public Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options) { return Take("camera"); }
        public Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null) { return Take("gallery"); }

        static async Task<MediaFile> Take(string what)
        {
            string file = await WaitingDialog.For(what + ": choose a picture (photo FILE, or back)", Host.Photos, a => Host.PhotoArrived = a);
            return file == null ? null : new MediaFile(file);
        }
    }

    public static partial class CrossMedia
    {
        public static IMedia Current { get; } = new MediaImplementation();
    }
}

namespace Plugin.Geolocator
{
    public partial class GeolocatorImplementation
    {
        public bool IsGeolocationEnabled => true;
        public bool IsGeolocationAvailable => true;
    }

    public static partial class CrossGeolocator
    {
        public static GeolocatorImplementation Current { get; } = new GeolocatorImplementation();
    }
}

namespace Com.Theartofdev.Edmodo.Cropper
{
    /// <summary>The crop view: the crop is the whole picture, scaled as asked (SkiaSharp does the work).</summary>
    public partial class CropImageView : FrameLayout
    {
        Android.Graphics.Bitmap bitmap;
        public CropImageView(Context context) : base(context) { }
        public CropImageView(Context context, IAttributeSet attrs) : base(context) { }
        public void SetImageBitmap(Android.Graphics.Bitmap b) { bitmap = b; }
        public Android.Graphics.Bitmap GetCroppedImage(int reqWidth, int reqHeight) { return bitmap == null ? null : Android.Graphics.Bitmap.CreateScaledBitmap(bitmap, reqWidth, reqHeight, true); }
        public Android.Graphics.Bitmap CroppedImage => bitmap;
        public void SetAspectRatio(int x, int y) { }
        public void SetFixedAspectRatio(bool b) { }
        public void RotateImage(int degrees) { }
    }
}

namespace Com.Toptoche.Searchablespinnerlibrary
{
    public partial class SearchableSpinner : Spinner
    {
        public SearchableSpinner(Context context) : base(context) { }
        public SearchableSpinner(Context context, IAttributeSet attrs) : base(context) { }
        public void SetTitle(string title) { }
        public void SetPositiveButton(string text) { }
    }
}
