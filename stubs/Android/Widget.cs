// Stand-in for Android.Widget: text, buttons, check boxes, images, layouts and toasts. Text and
// state are kept so the device can show them and type into them; toasts print on the console.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Util;
using Android.Views;
using StandIn;

namespace Android.Widget
{
    public enum ToastLength { Short = 0, Long = 1 }
    public enum Orientation { Horizontal = 0, Vertical = 1 }

    public partial class Toast : Java.Lang.Object
    {
        readonly string text;
        Toast(string text) { this.text = text; }
        public static Toast MakeText(Context context, string text, ToastLength duration) { return new Toast(text); }
        public static Toast MakeText(Context context, int resId, ToastLength duration) { return new Toast(context.GetString(resId)); }
        public static Toast MakeText(Context context, Java.Lang.ICharSequence text, ToastLength duration) { return new Toast(text?.ToString()); }
        public void Show() { Host.Print("toast: " + text); }
        public void SetGravity(GravityFlags gravity, int x, int y) { }
        public void Cancel() { }
        public View View { get; set; }
        public ToastLength Duration { get; set; }
    }

    public partial class TextView : View
    {
        string text = "";
        public TextView(Context context) : base(context) { }
        public TextView(Context context, IAttributeSet attrs) : base(context) { }

        public virtual string Text
        {
            get => text;
            set
            {
                string old = text;
                text = value ?? "";
                if (old != text) TextChanged?.Invoke(this, new TextChangedEventArgs(new Java.Lang.String(text), 0, old.Length, text.Length));
                AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs(null));
            }
        }

        public Java.Lang.ICharSequence TextFormatted { get => new Java.Lang.String(text); set => Text = value?.ToString(); }
        public string Hint { get; set; }
        public float TextSize { get; set; } = 14;
        public Typeface Typeface { get; set; }
        public GravityFlags Gravity { get; set; }
        public InputTypes InputType { get; set; }
        public int MaxLines { get; set; }
        public string Error { get; set; }
        public int LineCount => text.Split('\n').Length;
        public Android.Text.Method.IMovementMethod MovementMethod { get; set; }
        public Android.Views.InputMethods.ImeAction ImeOptions { get; set; }
        public event EventHandler<TextChangedEventArgs> TextChanged;
        public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;
        public event EventHandler<EditorActionEventArgs> EditorAction;

        public void SetText(string s, BufferType type) { Text = s; }
        public void SetText(int resId) { Text = Context.GetString(resId); }
        public void SetText(Java.Lang.ICharSequence s, BufferType type) { Text = s?.ToString(); }
        public void SetTextColor(Color color) { }
        public void SetTextColor(int color) { }
        public void SetTextColor(Android.Content.Res.ColorStateList colors) { TextColors = colors; }
        public Android.Content.Res.ColorStateList TextColors { get; private set; } = new Android.Content.Res.ColorStateList();
        public void SetTextSize(ComplexUnitType unit, float size) { TextSize = size; }
        public void SetTypeface(Typeface tf, TypefaceStyle style) { Typeface = tf; }
        public void SetTypeface(Typeface tf) { Typeface = tf; }
        public void SetHintTextColor(Color color) { }
        public void SetLines(int lines) { }
        public void SetMaxLines(int lines) { MaxLines = lines; }
        public void SetSingleLine(bool single) { SingleLine = single; }
        public void SetEllipsize(TextUtils.TruncateAt where) { }
        public void SetCompoundDrawablesWithIntrinsicBounds(int l, int t, int r, int b) { }
        public void SetError(string error, Android.Graphics.Drawables.Drawable icon) { Error = error; }
        public void Append(string s) { Text += s; }
        public void SetTextIsSelectable(bool b) { }
        public void SetAllCaps(bool b) { }
        public void SetPaintFlags(PaintFlags flags) { }
        public PaintFlags PaintFlags { get; set; }
        public void SetSelection(int index) { }
        public void SelectAll() { }

        public void RaiseEditorAction(Android.Views.InputMethods.ImeAction action)
        {
            EditorAction?.Invoke(this, new EditorActionEventArgs(false, action, null));
        }

        public partial class EditorActionEventArgs : EventArgs
        {
            public bool Handled { get; set; }
            public Android.Views.InputMethods.ImeAction ActionId { get; }
            public KeyEvent Event { get; }
            public EditorActionEventArgs(bool handled, Android.Views.InputMethods.ImeAction actionId, KeyEvent e) { Handled = handled; ActionId = actionId; Event = e; }
        }

        public enum BufferType { Normal, Spannable, Editable }
    }

    public partial class EditText : TextView
    {
        public EditText(Context context) : base(context) { }
        public EditText(Context context, IAttributeSet attrs) : base(context) { }
        public IEditable EditableText => new Editable(Text);
    }

    public partial class AutoCompleteTextView : EditText
    {
        public AutoCompleteTextView(Context context) : base(context) { }
        public AutoCompleteTextView(Context context, IAttributeSet attrs) : base(context) { }
        public IListAdapter Adapter { get; set; }
        public int Threshold { get; set; }
        public event EventHandler<AdapterView.ItemClickEventArgs> ItemClick;
    }

    public partial class Button : TextView
    {
        public Button(Context context) : base(context) { }
        public Button(Context context, IAttributeSet attrs) : base(context) { }
    }

    public partial class CompoundButton : Button
    {
        bool isChecked;
        public CompoundButton(Context context) : base(context) { }
        public CompoundButton(Context context, IAttributeSet attrs) : base(context) { }

        public virtual bool Checked
        {
            get => isChecked;
            set
            {
                if (isChecked == value) return;
                isChecked = value;
                CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
                (Parent as RadioGroup)?.ChildChecked(this);
            }
        }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;
        public void Toggle() { Checked = !Checked; }
        public void SetOnCheckedChangeListener(IOnCheckedChangeListener l) { CheckedChange += (s, e) => l?.OnCheckedChanged(this, e.IsChecked); }

        public override bool PerformClick()
        {
            if (!(this is RadioButton) || !Checked) Toggle();
            base.PerformClick();
            return true;
        }

        public partial class CheckedChangeEventArgs : EventArgs
        {
            public bool IsChecked { get; }
            public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; }
        }

        public interface IOnCheckedChangeListener { void OnCheckedChanged(CompoundButton b, bool isChecked); }
    }

    public partial class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context) { }
        public CheckBox(Context context, IAttributeSet attrs) : base(context) { }
    }

    public partial class RadioButton : CompoundButton
    {
        public RadioButton(Context context) : base(context) { }
        public RadioButton(Context context, IAttributeSet attrs) : base(context) { }
    }

    public partial class Switch : CompoundButton
    {
        public Switch(Context context) : base(context) { }
        public Switch(Context context, IAttributeSet attrs) : base(context) { }
        public string TextOn { get; set; }
        public string TextOff { get; set; }
    }

    public partial class ToggleButton : CompoundButton
    {
        public ToggleButton(Context context) : base(context) { }
    }

    public interface ICheckableGroupFromXml
    {
        void SetInitialCheck(string id);
    }

    public partial class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }
        public LinearLayout(Context context, IAttributeSet attrs) : base(context) { }
        public Orientation Orientation { get; set; }
        public int WeightSum { get; set; }
        public void SetGravity(GravityFlags g) { }

        public new class LayoutParams : ViewGroup.MarginLayoutParams
        {
            public float Weight { get; set; }
            public GravityFlags Gravity { get; set; }
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(int width, int height, float weight) : base(width, height) { Weight = weight; }
        }
    }

    public partial class RadioGroup : LinearLayout, ICheckableGroupFromXml
    {
        public RadioGroup(Context context) : base(context) { }
        public RadioGroup(Context context, IAttributeSet attrs) : base(context) { }
        public int CheckedRadioButtonId { get; private set; } = -1;
        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        internal void ChildChecked(CompoundButton b)
        {
            if (!b.Checked) return;
            foreach (var c in Children.OfType<RadioButton>()) if (c != b) c.Checked = false;
            CheckedRadioButtonId = b.Id;
            CheckedChange?.Invoke(this, new CheckedChangeEventArgs(b.Id));
        }

        public void Check(int id) { if (FindViewById(id) is RadioButton r) r.Checked = true; }
        public void ClearCheck() { foreach (var c in Children.OfType<RadioButton>()) c.Checked = false; CheckedRadioButtonId = -1; }
        public void SetInitialCheck(string id) { }

        public partial class CheckedChangeEventArgs : EventArgs
        {
            public int CheckedId { get; }
            public CheckedChangeEventArgs(int id) { CheckedId = id; }
        }
    }

    public partial class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context) { }
        public RelativeLayout(Context context, IAttributeSet attrs) : base(context) { }

        public new class LayoutParams : ViewGroup.MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public void AddRule(LayoutRules rule) { }
            public void AddRule(LayoutRules rule, int subject) { }
        }
    }

    public enum LayoutRules { CenterInParent = 13, AlignParentBottom = 12, AlignParentTop = 10, Below = 3, Above = 2, AlignParentRight = 11, AlignParentLeft = 9, CenterHorizontal = 14 }

    public partial class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }
        public FrameLayout(Context context, IAttributeSet attrs) : base(context) { }

        public new class LayoutParams : ViewGroup.MarginLayoutParams
        {
            public GravityFlags Gravity { get; set; }
            public LayoutParams(int width, int height) : base(width, height) { }
        }
    }

    public partial class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : base(context) { }
        public ScrollView(Context context, IAttributeSet attrs) : base(context) { }
        public void FullScroll(FocusSearchDirection d) { }
        public void ScrollTo(int x, int y) { }
        public void SmoothScrollTo(int x, int y) { }
    }

    public enum FocusSearchDirection { Down = 130, Up = 33 }

    public partial class HorizontalScrollView : FrameLayout
    {
        public HorizontalScrollView(Context context) : base(context) { }
        public HorizontalScrollView(Context context, IAttributeSet attrs) : base(context) { }
    }

    public partial class TableLayout : LinearLayout
    {
        public TableLayout(Context context) : base(context) { }
        public TableLayout(Context context, IAttributeSet attrs) : base(context) { }
    }

    public partial class TableRow : LinearLayout
    {
        public TableRow(Context context) : base(context) { }
        public TableRow(Context context, IAttributeSet attrs) : base(context) { }
    }

    public partial class ImageView : View
    {
        public ImageView(Context context) : base(context) { }
        public ImageView(Context context, IAttributeSet attrs) : base(context) { }
        public ImageView(Context context, IAttributeSet attrs, int defStyle) : base(context) { }

        /// <summary>What the view shows now: a bitmap, a drawable id or a URL (Picasso).</summary>
        public Bitmap Bitmap { get; private set; }
        public int ImageResource { get; private set; }
        public string ImageUrl { get; set; }
        public Android.Graphics.Drawables.Drawable Drawable { get; private set; }

        public virtual void SetImageBitmap(Bitmap bm)
        {
            if (bm == null || bm.IsRecycled) throw new Java.Lang.RuntimeException("Canvas: trying to use a recycled or null bitmap");
            Bitmap = bm;
            Drawable = new Android.Graphics.Drawables.BitmapDrawable(bm);
        }

        public void SetImageResource(int resId) { ImageResource = resId; Bitmap = null; }
        public void SetImageDrawable(Android.Graphics.Drawables.Drawable d) { Drawable = d; Bitmap = (d as Android.Graphics.Drawables.BitmapDrawable)?.Bitmap; }
        public void SetImageURI(Android.Net.Uri uri) { ImageUrl = uri?.ToString(); }
        public void SetColorFilter(Color color) { }
        public void SetColorFilter(Color color, PorterDuff.Mode mode) { }
        public void ClearColorFilter() { }
        public void SetScaleType(ScaleType t) { }
        public void SetAdjustViewBounds(bool b) { }

        public enum ScaleType { CenterCrop, FitCenter, FitXy, Center, CenterInside, Matrix, FitStart, FitEnd }
    }

    public partial class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context) { }
        public ImageButton(Context context, IAttributeSet attrs) : base(context) { }
    }

    public partial class ProgressBar : View
    {
        public ProgressBar(Context context) : base(context) { }
        public ProgressBar(Context context, IAttributeSet attrs) : base(context) { }
        public int Progress { get; set; }
        public int Max { get; set; } = 100;
        public bool Indeterminate { get; set; }
    }

    public partial class SeekBar : ProgressBar
    {
        public SeekBar(Context context) : base(context) { }
    }

    public partial class Space : View
    {
        public Space(Context context) : base(context) { }
        public Space(Context context, IAttributeSet attrs) : base(context) { }
    }

    public partial class DatePicker : FrameLayout
    {
        public DatePicker(Context context) : base(context) { }
        public DatePicker(Context context, IAttributeSet attrs) : base(context) { }
        public int Year { get; private set; } = DateTime.Now.Year;
        public int Month { get; private set; } = DateTime.Now.Month - 1;
        public int DayOfMonth { get; private set; } = DateTime.Now.Day;
        public long MaxDate { get; set; }
        public long MinDate { get; set; }
        public DateTime DateTime { get => new DateTime(Year, Month + 1, DayOfMonth); set { Year = value.Year; Month = value.Month - 1; DayOfMonth = value.Day; } }
        public void UpdateDate(int y, int m, int d) { Year = y; Month = m; DayOfMonth = d; }
        public void Init(int y, int m, int d, Java.Lang.Object listener) { UpdateDate(y, m, d); }
    }

    public partial class TimePicker : FrameLayout
    {
        public TimePicker(Context context) : base(context) { }
        public TimePicker(Context context, IAttributeSet attrs) : base(context) { }
        public int Hour { get; set; } = DateTime.Now.Hour;
        public int Minute { get; set; } = DateTime.Now.Minute;
        public Java.Lang.Integer CurrentHour { get => new Java.Lang.Integer(Hour); set => Hour = value.IntValue(); }
        public Java.Lang.Integer CurrentMinute { get => new Java.Lang.Integer(Minute); set => Minute = value.IntValue(); }
        public void SetIs24HourView(Java.Lang.Boolean b) { }
    }
}

namespace Java.Lang
{
    public sealed partial class Integer : Object
    {
        public Integer(int v) : base(v) { }
        public int IntValue() { return (int)Value; }
        public static int ParseInt(string s) { return int.Parse(s); }
        public static Integer ValueOf(int v) { return new Integer(v); }
    }

    public sealed partial class Boolean : Object
    {
        public Boolean(bool v) : base(v) { }
        public static readonly Boolean True = new Boolean(true), False = new Boolean(false);
    }
}

namespace Android.Text
{
    public interface IEditable : Java.Lang.ICharSequence
    {
        int Length();
        void Clear();
    }

    class Editable : Java.Lang.Object, IEditable
    {
        readonly string text;
        public Editable(string s) { text = s ?? ""; Value = text; }
        public int Length() { return text.Length; }
        public void Clear() { }
        public override string ToString() { return text; }
    }

    [Flags]
    public enum InputTypes { ClassText = 1, ClassNumber = 2, ClassPhone = 3, TextVariationPassword = 128, NumberVariationPassword = 16, TextFlagMultiLine = 131072, TextVariationEmailAddress = 32, NumberFlagDecimal = 8192, Null = 0 }

    public partial class TextChangedEventArgs : EventArgs
    {
        public IEnumerable<char> Text { get; }
        public int Start { get; }
        public int BeforeCount { get; }
        public int AfterCount { get; }
        public TextChangedEventArgs(Java.Lang.ICharSequence text, int start, int before, int after) { Text = text?.ToString() ?? ""; Start = start; BeforeCount = before; AfterCount = after; }
    }

    public partial class AfterTextChangedEventArgs : EventArgs
    {
        public IEditable Editable { get; }
        public AfterTextChangedEventArgs(IEditable e) { Editable = e; }
    }

    public static partial class TextUtils
    {
        public static bool IsEmpty(string s) { return string.IsNullOrEmpty(s); }
        public static bool IsEmpty(Java.Lang.ICharSequence s) { return s == null || s.ToString().Length == 0; }
        public enum TruncateAt { End, Middle, Start, Marquee }
    }

    public static partial class Html
    {
        public static Java.Lang.ICharSequence FromHtml(string s) { return new Java.Lang.String(System.Text.RegularExpressions.Regex.Replace(s ?? "", "<[^>]+>", "")); }
        public static Java.Lang.ICharSequence FromHtml(string s, FromHtmlOptions o) { return FromHtml(s); }
    }

    public enum FromHtmlOptions { ModeLegacy = 0, ModeCompact = 63 }
}

namespace Android.Text.Method
{
    public interface IMovementMethod { }

    public partial class ScrollingMovementMethod : Java.Lang.Object, IMovementMethod
    {
    }

    public partial class LinkMovementMethod : Java.Lang.Object, IMovementMethod
    {
        public static IMovementMethod Instance { get; } = new LinkMovementMethod();
    }

    public partial class PasswordTransformationMethod : Java.Lang.Object
    {
        public static PasswordTransformationMethod Instance { get; } = new PasswordTransformationMethod();
    }
}

// Stand-in for ProgressBar.SetProgress, as the network-info SP/DP list calls it.
namespace Android.Widget
{
    public partial class ProgressBar
    {
        public void SetProgress(int progress, bool animate) { Progress = progress; }
    }
}

// Stand-in for the view members the fault, repair-team and installation screens call: text
// alignment and ellipsis, image size limits, and clearing a RecyclerView's child-attach listeners.
namespace Android.Views
{
    public enum TextAlignment { Inherit = 0, Gravity = 1, TextStart = 2, TextEnd = 3, Center = 4, ViewStart = 5, ViewEnd = 6 }

    public partial class View
    {
        public TextAlignment TextAlignment { get; set; }
    }
}

namespace Android.Widget
{
    public partial class TextView
    {
        public int LineHeight { get; set; }
        public Android.Text.TextUtils.TruncateAt Ellipsize { get; set; }
    }

    public partial class ImageView
    {
        public int MaxWidth { get; private set; }
        public int MaxHeight { get; private set; }
        public void SetMaxWidth(int w) { MaxWidth = w; }
        public void SetMaxHeight(int h) { MaxHeight = h; }
    }
}

namespace AndroidX.RecyclerView.Widget
{
    public partial class RecyclerView
    {
        public void ClearOnChildAttachStateChangeListeners() { attachListeners.Clear(); }
    }
}

// Stand-in for Android.Widget.TextView's single-line mode (the inbox rows collapse and expand their text).
namespace Android.Widget
{
    public partial class TextView
    {
        public bool SingleLine { get; private set; }
    }
}
