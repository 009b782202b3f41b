// Stand-in for Android.Views: the view tree, its events, layout inflation from the app's
// src/Resources/layout XML (ids resolved through Resource.Id by name), menus and key events.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.OS;
using Android.Util;
using StandIn;
using Android.Views;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

    [Flags]
    public enum GravityFlags { NoGravity = 0, Center = 17, CenterVertical = 16, CenterHorizontal = 1, Top = 48, Bottom = 80, Left = 3, Right = 5, Start = 8388611, End = 8388613, FillHorizontal = 7, Fill = 119 }

    public enum Keycode { Back = 4, Enter = 66, Del = 67, Menu = 82, Search = 84 }
    public enum KeyEventActions { Down = 0, Up = 1 }
    public enum MotionEventActions { Down = 0, Up = 1, Move = 2, Cancel = 3 }
    public enum ShowAsAction { Never = 0, IfRoom = 1, Always = 2, WithText = 4, CollapseActionView = 8 }
    [Flags]
    public enum WindowManagerFlags { Fullscreen = 1024, KeepScreenOn = 128, Secure = 8192, NotTouchable = 16, ShowWhenLocked = 524288, TurnScreenOn = 2097152, DismissKeyguard = 4194304, LayoutNoLimits = 512 }
    public enum SoftInput { AdjustResize = 16, AdjustPan = 32, AdjustNothing = 48, StateHidden = 2, StateAlwaysHidden = 3, StateVisible = 4, AdjustUnspecified = 0 }
    public enum SystemUiFlags { Visible = 0, LightStatusBar = 8192, Fullscreen = 4, HideNavigation = 2 }

    public partial class KeyEvent : Java.Lang.Object
    {
        public Keycode KeyCode { get; }
        public KeyEventActions Action { get; }
        public KeyEvent(KeyEventActions action, Keycode code) { Action = action; KeyCode = code; }
    }

    public partial class MotionEvent : Java.Lang.Object
    {
        public MotionEventActions Action { get; set; }
        public float GetX() { return 0; }
        public float GetY() { return 0; }
        public float RawX => 0;
        public float RawY => 0;
    }

    public partial class ContextThemeWrapper : ContextWrapper
    {
    }

    public partial class View : Java.Lang.Object
    {
        public Context Context { get; }
        public int Id { get; set; } = -1;
        public ViewGroup Parent { get; internal set; }
        public virtual ViewStates Visibility { get; set; } = ViewStates.Visible;
        public virtual bool Enabled { get; set; } = true;
        public Java.Lang.Object Tag { get; set; }
        public bool Clickable { get; set; } = true;
        public bool LongClickable { get; set; }
        public bool Focusable { get; set; } = true;
        public bool FocusableInTouchMode { get; set; }
        public bool Selected { get; set; }
        public bool Activated { get; set; }
        public float Alpha { get; set; } = 1;
        public float Elevation { get; set; }
        public float Rotation { get; set; }
        public float TranslationX { get; set; }
        public float TranslationY { get; set; }
        public float ScaleX { get; set; } = 1;
        public float ScaleY { get; set; } = 1;
        public int Width => 1080;
        public int Height => 100;
        public int MeasuredWidth => Width;
        public int MeasuredHeight => Height;
        public int Left => 0;
        public int Top => 0;
        public int PaddingLeft => 0;
        public int PaddingTop => 0;
        public bool IsShown => Visibility == ViewStates.Visible && (Parent == null || Parent.IsShown);
        public bool HasFocus => false;
        public Android.Graphics.Drawables.Drawable Background { get; set; }
        public ViewGroup.LayoutParams LayoutParameters { get; set; } = new ViewGroup.LayoutParams(-1, -2);
        public View RootView => Parent == null ? this : Parent.RootView;
        public SystemUiFlags SystemUiVisibility { get; set; }
        public IOnClickListener ClickListener { get; private set; }
        public IOnLongClickListener LongClickListener { get; private set; }
        public ViewTreeObserver ViewTreeObserver { get; } = new ViewTreeObserver();

        public event EventHandler Click;
        public event EventHandler<LongClickEventArgs> LongClick;
        public event EventHandler<TouchEventArgs> Touch;
        public event EventHandler<KeyEventArgs> KeyPress;
        public event EventHandler<FocusChangeEventArgs> FocusChange;

        public View(Context context) { Context = context; }
        public View(Context context, IAttributeSet attrs) : this(context) { }

        public T FindViewById<T>(int id) where T : View { return (T)FindViewById(id); }
        public View FindViewById(int id) { return Find(v => v.Id == id); }
        public View FindViewWithTag(Java.Lang.Object tag) { return Find(v => Equals(v.Tag, tag)); }
        public virtual View Find(Func<View, bool> match) { return match(this) ? this : null; }

        public bool HasClickHandlers => Click != null || ClickListener != null;
        public bool HasLongClickHandlers => LongClick != null || LongClickListener != null;

        public virtual bool PerformClick()
        {
            OnTouched();
            if (ClickListener != null) ClickListener.OnClick(this);
            Click?.Invoke(this, EventArgs.Empty);
            return Click != null || ClickListener != null;
        }

        public virtual bool PerformLongClick()
        {
            bool handled = false;
            if (LongClickListener != null) handled = LongClickListener.OnLongClick(this);
            if (LongClick != null)
            {
                var e = new LongClickEventArgs(true);
                LongClick(this, e);
                handled = e.Handled;
            }
            return handled;
        }

        protected virtual void OnTouched()
        {
            Touch?.Invoke(this, new TouchEventArgs(true, new MotionEvent { Action = MotionEventActions.Down }));
            Touch?.Invoke(this, new TouchEventArgs(true, new MotionEvent { Action = MotionEventActions.Up }));
        }

        public void RaiseKey(Keycode code) { KeyPress?.Invoke(this, new KeyEventArgs(true, code, new KeyEvent(KeyEventActions.Down, code))); KeyPress?.Invoke(this, new KeyEventArgs(true, code, new KeyEvent(KeyEventActions.Up, code))); }
        public void RaiseFocus(bool hasFocus) { FocusChange?.Invoke(this, new FocusChangeEventArgs(true, hasFocus)); }

        public void SetOnClickListener(IOnClickListener l) { ClickListener = l; }
        public void SetOnLongClickListener(IOnLongClickListener l) { LongClickListener = l; }
        public void SetBackgroundColor(Android.Graphics.Color color) { }
        public void SetBackgroundResource(int resId) { }
        public void SetBackgroundDrawable(Android.Graphics.Drawables.Drawable d) { Background = d; }
        public void SetBackground(Android.Graphics.Drawables.Drawable d) { Background = d; }
        public void SetPadding(int l, int t, int r, int b) { }
        public void SetMinimumHeight(int h) { }
        public void SetMinimumWidth(int w) { }
        public bool RequestFocus() { return true; }
        public void ClearFocus() { }
        public void Invalidate() { }
        public void RequestLayout() { }
        public void BringToFront() { }
        public bool Post(Action action) { Host.Ui.Post(_ => action(), null); return true; }
        public bool PostDelayed(Action action, long ms) { return new Handler().PostDelayed(action, ms); }
        public void SetLayerType(LayerType type, Android.Graphics.Paint paint) { }
        public void Measure(int w, int h) { OnMeasure(w, h); }
        protected virtual void OnMeasure(int widthMeasureSpec, int heightMeasureSpec) { }
        protected void SetMeasuredDimension(int w, int h) { }
        public View(Context context, IAttributeSet attrs, int defStyle) : this(context) { }
        public void Layout(int l, int t, int r, int b) { }
        public void Draw(Android.Graphics.Canvas canvas) { }
        public ViewPropertyAnimator Animate() { return new ViewPropertyAnimator(); }
        public void StartAnimation(Android.Views.Animations.Animation a) { }
        public void ClearAnimation() { }
        public Android.Graphics.Bitmap DrawingCache => Android.Graphics.Bitmap.CreateBitmap(10, 10, Android.Graphics.Bitmap.Config.Argb8888);
        public bool DrawingCacheEnabled { get; set; }
        public void BuildDrawingCache() { }
        public void GetLocationOnScreen(int[] loc) { }

        public static int GenerateViewId() { return ++lastId; }
        static int lastId = 0x10000;

        public interface IOnClickListener { void OnClick(View v); }
        public interface IOnLongClickListener { bool OnLongClick(View v); }
        public interface IOnTouchListener { bool OnTouch(View v, MotionEvent e); }

        public partial class LongClickEventArgs : EventArgs
        {
            public bool Handled { get; set; }
            public LongClickEventArgs(bool handled) { Handled = handled; }
        }

        public partial class TouchEventArgs : EventArgs
        {
            public bool Handled { get; set; }
            public MotionEvent Event { get; }
            public TouchEventArgs(bool handled, MotionEvent e) { Handled = handled; Event = e; }
        }

        public partial class KeyEventArgs : EventArgs
        {
            public bool Handled { get; set; }
            public Keycode KeyCode { get; }
            public KeyEvent Event { get; }
            public KeyEventArgs(bool handled, Keycode code, KeyEvent e) { Handled = handled; KeyCode = code; Event = e; }
        }

        public partial class FocusChangeEventArgs : EventArgs
        {
            public bool Handled { get; set; }
            public bool HasFocus { get; }
            public FocusChangeEventArgs(bool handled, bool hasFocus) { Handled = handled; HasFocus = hasFocus; }
        }

        public static partial class MeasureSpec
        {
            public static int MakeMeasureSpec(int size, MeasureSpecMode mode) { return size; }
        }
    }

    public enum MeasureSpecMode { Unspecified = 0, Exactly = 1073741824, AtMost = -2147483648 }
    public enum LayerType { None = 0, Software = 1, Hardware = 2 }

    public partial class ViewTreeObserver : Java.Lang.Object
    {
        public event EventHandler GlobalLayout;
    }

    public partial class ViewPropertyAnimator : Java.Lang.Object
    {
        public ViewPropertyAnimator Alpha(float v) { return this; }
        public ViewPropertyAnimator TranslationY(float v) { return this; }
        public ViewPropertyAnimator TranslationX(float v) { return this; }
        public ViewPropertyAnimator Rotation(float v) { return this; }
        public ViewPropertyAnimator ScaleX(float v) { return this; }
        public ViewPropertyAnimator ScaleY(float v) { return this; }
        public ViewPropertyAnimator SetDuration(long ms) { return this; }
        public ViewPropertyAnimator SetStartDelay(long ms) { return this; }
        public ViewPropertyAnimator SetListener(Java.Lang.Object l) { return this; }
        public void Start() { }
    }

    public partial class ViewGroup : View
    {
        readonly List<View> children = new List<View>();

        public ViewGroup(Context context) : base(context) { }
        public ViewGroup(Context context, IAttributeSet attrs) : base(context) { }

        public int ChildCount => children.Count;
        public IReadOnlyList<View> Children => children;
        public View GetChildAt(int index) { return index >= 0 && index < children.Count ? children[index] : null; }
        public int IndexOfChild(View v) { return children.IndexOf(v); }

        public virtual void AddView(View child) { AddView(child, -1); }
        public virtual void AddView(View child, int index)
        {
            child.Parent?.RemoveView(child);
            child.Parent = this;
            if (index < 0 || index > children.Count) children.Add(child); else children.Insert(index, child);
        }
        public virtual void AddView(View child, LayoutParams p) { child.LayoutParameters = p; AddView(child); }
        public virtual void AddView(View child, int index, LayoutParams p) { child.LayoutParameters = p; AddView(child, index); }
        public virtual void AddView(View child, int width, int height) { AddView(child); }
        public virtual void RemoveView(View child) { if (children.Remove(child)) child.Parent = null; }
        public virtual void RemoveViewAt(int index) { RemoveView(children[index]); }
        public virtual void RemoveAllViews() { foreach (var c in children) c.Parent = null; children.Clear(); }
        public void RemoveAllViewsInLayout() { RemoveAllViews(); }

        public override View Find(Func<View, bool> match)
        {
            if (match(this)) return this;
            foreach (var c in children.ToList())
            {
                var f = c.Find(match);
                if (f != null) return f;
            }
            return null;
        }

        public partial class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1, WrapContent = -2, FillParent = -1;
            public int Width { get; set; }
            public int Height { get; set; }
            public LayoutParams(int width, int height) { Width = width; Height = height; }
        }

        public partial class MarginLayoutParams : LayoutParams
        {
            public int LeftMargin, TopMargin, RightMargin, BottomMargin;
            public MarginLayoutParams(int width, int height) : base(width, height) { }
            public void SetMargins(int l, int t, int r, int b) { LeftMargin = l; TopMargin = t; RightMargin = r; BottomMargin = b; }
        }
    }

    /// <summary>Builds views from src/Resources/layout/NAME.xml: each tag names a view class, looked
    /// up by its simple name (its Java package picks between two of the same name).</summary>
    public partial class LayoutInflater : Java.Lang.Object
    {
        readonly Context context;
        LayoutInflater(Context context) { this.context = context; }

        public static LayoutInflater From(Context context) { return new LayoutInflater(context); }
        public Context Context => context;

        public View Inflate(int resource, ViewGroup root) { return Inflate(resource, root, root != null); }

        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            string name = Host.ResName("Layout", resource) ?? throw new InvalidOperationException("no layout with id " + resource);
            string file = Path.Combine(Host.ResDir, "layout", name + ".xml");
            if (!File.Exists(file)) throw new Android.Views.InflateException("Binary XML file: layout " + name + " not found (" + file + ")");
            View v = Build(XDocument.Load(file).Root, null);
            if (root != null && attachToRoot)
            {
                root.AddView(v);
                return root;
            }
            return v;
        }

        static readonly XNamespace A = "http://schemas.android.com/apk/res/android";
        static readonly XNamespace App = "http://schemas.android.com/apk/res-auto";
        static Dictionary<string, List<Type>> viewTypes;

        public static Type ViewType(string tag)
        {
            if (viewTypes == null)
            {
                viewTypes = new Dictionary<string, List<Type>>(StringComparer.OrdinalIgnoreCase);
                foreach (var asm in new[] { typeof(View).Assembly, Host.AppAssembly })
                {
                    foreach (var t in asm.GetTypes())
                    {
                        if (typeof(View).IsAssignableFrom(t) && !t.IsAbstract)
                        {
                            if (!viewTypes.TryGetValue(t.Name, out var l)) viewTypes[t.Name] = l = new List<Type>();
                            l.Add(t);
                        }
                    }
                }
            }
            string simple = tag.Substring(tag.LastIndexOf('.') + 1);
            if (!viewTypes.TryGetValue(simple, out var list)) throw new InflateException("Error inflating class " + tag);
            if (list.Count == 1) return list[0];
            string ns = tag.Contains('.') ? tag.Substring(0, tag.LastIndexOf('.')).Replace(".", "") : "androidwidget";
            return list.FirstOrDefault(t => string.Equals(t.Namespace.Replace(".", ""), ns, StringComparison.OrdinalIgnoreCase))
                ?? list.FirstOrDefault(t => ns.EndsWith(t.Namespace.Replace(".", "").ToLowerInvariant().Replace("androidx", "")))
                ?? list[0];
        }

        View Build(XElement e, ViewGroup parent)
        {
            string tag = e.Name.LocalName;
            if (tag == "include")
            {
                string layout = ((string)e.Attribute("layout")).Split('/')[1];
                View inc = Inflate(Host.ResValue("Layout", layout), null, false);
                string incId = (string)e.Attribute(A + "id");
                if (incId != null) inc.Id = Host.ResValue("Id", incId.Split('/')[1]);
                return inc;
            }
            if (tag == "merge") tag = "FrameLayout";
            View v;
            if (tag == "fragment")
            {
                v = new Android.Widget.FrameLayout(context);
            }
            else
            {
                Type t = ViewType(tag);
                var ctor2 = t.GetConstructor(new[] { typeof(Context), typeof(IAttributeSet) });
                v = ctor2 != null ? (View)ctor2.Invoke(new object[] { context, null }) : (View)Activator.CreateInstance(t, context);
            }
            string id = (string)e.Attribute(A + "id");
            if (id != null) v.Id = Host.ResValue("Id", id.Split('/')[1]);
            string vis = (string)e.Attribute(A + "visibility");
            if (vis == "gone") v.Visibility = ViewStates.Gone;
            else if (vis == "invisible") v.Visibility = ViewStates.Invisible;
            if ((string)e.Attribute(A + "enabled") == "false") v.Enabled = false;
            if (v is Android.Widget.TextView tv)
            {
                string text = (string)e.Attribute(A + "text");
                if (text != null) tv.Text = ResolveString(text);
                string hint = (string)e.Attribute(A + "hint");
                if (hint != null) tv.Hint = ResolveString(hint);
                if (v is Android.Widget.CompoundButton cb && (string)e.Attribute(A + "checked") == "true") cb.Checked = true;
            }
            if (v is Android.Widget.ICheckableGroupFromXml g) g.SetInitialCheck((string)e.Attribute(A + "checkedButton"));
            if (v is IXmlConfigured xc) xc.Configure(e, s => ResolveString(s));
            if (tag == "fragment")
            {
                string cls = (string)e.Attribute(A + "name") ?? (string)e.Attribute("class");
                Host.AttachXmlFragment(context, cls, v.Id, (ViewGroup)v);
            }
            if (v is ViewGroup vg)
            {
                foreach (var c in e.Elements()) vg.AddView(Build(c, vg));
            }
            return v;
        }

        static string ResolveString(string s)
        {
            if (s.StartsWith("@string/")) return Android.Content.Res.Resources.Instance.GetString(Host.ResValue("String", s.Substring(8)));
            return s;
        }
    }

    /// <summary>A view that reads more of its XML element when inflated (menus, entries, ...).</summary>
    public interface IXmlConfigured
    {
        void Configure(XElement element, Func<string, string> resolve);
    }

    public partial class InflateException : Java.Lang.RuntimeException
    {
        public InflateException(string message) : base(message) { }
    }

    public interface IMenuItem
    {
        int ItemId { get; }
        string TitleFormatted { get; }
        bool IsChecked { get; }
        bool IsVisible { get; }
        View ActionView { get; }
        IMenuItem SetVisible(bool visible);
        IMenuItem SetEnabled(bool enabled);
        IMenuItem SetChecked(bool check);
        IMenuItem SetTitle(string title);
        IMenuItem SetIcon(int resId);
        IMenuItem SetShowAsAction(ShowAsAction action);
        IMenuItem SetActionView(View view);
        bool ExpandActionView();
        bool CollapseActionView();
        ISubMenu SubMenu { get; }
    }

    public interface ISubMenu : IMenu { }

    public interface IMenu
    {
        IMenuItem FindItem(int id);
        IMenuItem Add(string title);
        IMenuItem Add(int groupId, int itemId, int order, string title);
        int Size();
        IMenuItem GetItem(int index);
        void Clear();
        void RemoveItem(int id);
    }

    public partial class MenuItemImpl : Java.Lang.Object, IMenuItem
    {
        public int ItemId { get; set; }
        public string TitleFormatted { get; set; }
        public bool IsChecked { get; set; }
        public bool IsVisible { get; set; } = true;
        public bool IsEnabled { get; set; } = true;
        public View ActionView { get; set; }
        public string ActionViewClass { get; set; }
        public ISubMenu SubMenu { get; set; }
        public IMenuItem SetVisible(bool visible) { IsVisible = visible; return this; }
        public IMenuItem SetEnabled(bool enabled) { IsEnabled = enabled; return this; }
        public IMenuItem SetChecked(bool check) { IsChecked = check; return this; }
        public IMenuItem SetTitle(string title) { TitleFormatted = title; return this; }
        public IMenuItem SetIcon(int resId) { return this; }
        public IMenuItem SetShowAsAction(ShowAsAction action) { return this; }
        public IMenuItem SetActionView(View view) { ActionView = view; return this; }
        public bool ExpandActionView() { return true; }
        public bool CollapseActionView() { return true; }
        public override string ToString() { return TitleFormatted; }
    }

    public partial class MenuImpl : Java.Lang.Object, ISubMenu
    {
        public readonly List<MenuItemImpl> Items = new List<MenuItemImpl>();
        public IMenuItem FindItem(int id)
        {
            foreach (var i in Items)
            {
                if (i.ItemId == id) return i;
                if (i.SubMenu?.FindItem(id) is IMenuItem s) return s;
            }
            return null;
        }
        public IMenuItem Add(string title) { return Add(0, 0, 0, title); }
        public IMenuItem Add(int groupId, int itemId, int order, string title) { var i = new MenuItemImpl { ItemId = itemId, TitleFormatted = title }; Items.Add(i); return i; }
        public int Size() { return Items.Count; }
        public IMenuItem GetItem(int index) { return Items[index]; }
        public void Clear() { Items.Clear(); }
        public void RemoveItem(int id) { Items.RemoveAll(i => i.ItemId == id); }
    }

    /// <summary>Reads src/Resources/menu/NAME.xml into a menu.</summary>
    public partial class MenuInflater : Java.Lang.Object
    {
        readonly Context context;
        public MenuInflater(Context context) { this.context = context; }

        public void Inflate(int menuRes, IMenu menu)
        {
            string name = Host.ResName("Menu", menuRes), dir = "menu";
            if (name == null) { name = Host.ResName("Layout", menuRes); dir = "layout"; }
            string file = Path.Combine(Host.ResDir, dir, name + ".xml");
            if (!File.Exists(file)) throw new InflateException("menu " + name + " not found");
            Read(XDocument.Load(file).Root, (MenuImpl)menu);
        }

        void Read(XElement root, MenuImpl menu)
        {
            XNamespace a = "http://schemas.android.com/apk/res/android", app = "http://schemas.android.com/apk/res-auto";
            foreach (var e in root.Descendants().Where(x => x.Name.LocalName == "item" && x.Parent.Parent?.Name.LocalName != "item"))
            {
                var item = new MenuItemImpl
                {
                    ItemId = Host.ResValue("Id", ((string)e.Attribute(a + "id") ?? "/").Split('/')[1]),
                    TitleFormatted = (string)e.Attribute(a + "title") ?? "",
                    IsVisible = (string)e.Attribute(a + "visible") != "false",
                    ActionViewClass = (string)e.Attribute(app + "actionViewClass") ?? (string)e.Attribute(a + "actionViewClass")
                };
                if (item.ActionViewClass != null) item.ActionView = (View)Activator.CreateInstance(LayoutInflater.ViewType(item.ActionViewClass), context);
                if (item.ActionView != null && item.ActionView.Id <= 0) item.ActionView.Id = item.ItemId;
                var sub = e.Elements().FirstOrDefault(x => x.Name.LocalName == "menu");
                if (sub != null)
                {
                    var sm = new MenuImpl();
                    Read(sub, sm);
                    item.SubMenu = sm;
                }
                menu.Items.Add(item);
            }
        }
    }

    public partial class ActionMode : Java.Lang.Object
    {
        public ICallback Callback { get; internal set; }
        internal Context Owner;
        public string Title { get; set; }
        public string Subtitle { get; set; }
        public View CustomView { get; set; }
        public MenuImpl Menu { get; } = new MenuImpl();
        public MenuInflater MenuInflater => new MenuInflater(Owner);
        public bool Finished { get; private set; }
        public void SetTitle(string title) { Title = title; }
        public void Invalidate() { }

        public void Finish()
        {
            if (Finished) return;
            Finished = true;
            Host.ActionModes.Remove(this);
            Callback?.OnDestroyActionMode(this);
        }

        public interface ICallback
        {
            bool OnActionItemClicked(ActionMode mode, IMenuItem item);
            bool OnCreateActionMode(ActionMode mode, IMenu menu);
            void OnDestroyActionMode(ActionMode mode);
            bool OnPrepareActionMode(ActionMode mode, IMenu menu);
        }
    }

    public partial class Window : Java.Lang.Object
    {
        public WindowManagerLayoutParams Attributes { get; set; } = new WindowManagerLayoutParams();
        public View DecorView { get; internal set; }
        public void AddFlags(WindowManagerFlags flags) { }
        public void ClearFlags(WindowManagerFlags flags) { }
        public void SetFlags(WindowManagerFlags flags, WindowManagerFlags mask) { }
        public void SetSoftInputMode(SoftInput mode) { }
        public void SetStatusBarColor(Android.Graphics.Color color) { }
        public void SetNavigationBarColor(Android.Graphics.Color color) { }
        public void SetLayout(int w, int h) { }
        public void SetBackgroundDrawable(Android.Graphics.Drawables.Drawable d) { }
        public void SetBackgroundDrawableResource(int id) { }
        public void SetGravity(GravityFlags g) { }
        public void SetDimAmount(float f) { }
        public void RequestFeature(WindowFeatures f) { }
    }

    public enum WindowFeatures { NoTitle = 1, ActionBar = 8 }

    public partial class WindowManagerLayoutParams : ViewGroup.LayoutParams
    {
        public WindowManagerLayoutParams() : base(-1, -1) { }
        public int WindowAnimations { get; set; }
        public GravityFlags Gravity { get; set; }
        public float DimAmount { get; set; }
        public WindowManagerFlags Flags { get; set; }
    }
}

namespace Android.Views.Animations
{
    public partial class Animation : Java.Lang.Object
    {
        public long Duration { get; set; }
    }

    public static partial class AnimationUtils
    {
        public static Animation LoadAnimation(Android.Content.Context context, int id) { return new Animation(); }
    }
}

namespace Android.Views.InputMethods
{
    public enum HideSoftInputFlags { None = 0, ImplicitOnly = 1, NotAlways = 2 }
    public enum ShowFlags { Implicit = 1, Forced = 2 }
    public enum ImeAction { Done = 6, Search = 3, Go = 2, Next = 5, Send = 4 }

    public partial class InputMethodManager : Java.Lang.Object
    {
        public bool HideSoftInputFromWindow(IBinder token, HideSoftInputFlags flags) { return true; }
        public bool ShowSoftInput(View view, ShowFlags flags) { return true; }
        public void ToggleSoftInput(ShowFlags show, HideSoftInputFlags hide) { }
    }
}

namespace Android.Util
{
    public interface IAttributeSet { }

    public partial class DisplayMetrics : Java.Lang.Object
    {
        public int WidthPixels { get; set; } = 1080;
        public int HeightPixels { get; set; } = 1920;
        public float Density { get; set; } = 3;
        public int DensityDpi { get; set; } = 480;
        public float ScaledDensity { get; set; } = 3;
    }

    public enum ComplexUnitType { Px = 0, Dip = 1, Sp = 2 }

    public partial class TypedValue : Java.Lang.Object
    {
        public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics) { return value * metrics.Density; }
    }

    public static partial class Log
    {
        public static int Info(string tag, string msg) { return 0; }
        public static int Debug(string tag, string msg) { return 0; }
        public static int Error(string tag, string msg) { return 0; }
        public static int Warn(string tag, string msg) { return 0; }
        public static int Wtf(string tag, string msg) { return 0; }
        public static int Verbose(string tag, string msg) { return 0; }
    }

    public static partial class Base64
    {
        public static byte[] Decode(string s, Base64Flags flags) { return Convert.FromBase64String(s); }
        public static string EncodeToString(byte[] b, Base64Flags flags) { return Convert.ToBase64String(b); }
    }

    [Flags]
    public enum Base64Flags { Default = 0, NoWrap = 2, NoPadding = 1, UrlSafe = 8 }
}

// Stand-in for the view members the asset screens call: a view's window token and right edge, a
// text field's compound drawables (read from its layout's drawableLeft/Top/Right/Bottom), a
// drawable's bounds and alpha, and RecyclerView's child position.
namespace Android.Views
{
    public partial class View
    {
        sealed class WindowBinder : Android.OS.IBinder { }
        static readonly Android.OS.IBinder window = new WindowBinder();
        public Android.OS.IBinder WindowToken => window;
        public int Right => Left + Width;
    }
}

namespace Android.Widget
{
    public partial class TextView : Android.Views.IXmlConfigured
    {
        readonly Android.Graphics.Drawables.Drawable[] compound = new Android.Graphics.Drawables.Drawable[4];
        public Android.Graphics.Drawables.Drawable[] GetCompoundDrawables() { return compound; }

        void Android.Views.IXmlConfigured.Configure(XElement e, Func<string, string> resolve)
        {
            XNamespace a = "http://schemas.android.com/apk/res/android";
            string[][] sides = { new[] { "drawableLeft", "drawableStart" }, new[] { "drawableTop" }, new[] { "drawableRight", "drawableEnd" }, new[] { "drawableBottom" } };
            for (int i = 0; i < 4; i++)
            {
                string d = sides[i].Select(n => (string)e.Attribute(a + n)).FirstOrDefault(s => s != null);
                if (d != null) compound[i] = Android.Content.Res.Resources.Instance.GetDrawable(Host.ResValue("Drawable", d.Split('/')[1]));
            }
        }
    }
}

namespace Android.Graphics.Drawables
{
    public partial class Drawable
    {
        public Rect Bounds => new Rect(0, 0, IntrinsicWidth, IntrinsicHeight);
        public void SetAlpha(int alpha) { Alpha = alpha; }
    }
}

namespace AndroidX.RecyclerView.Widget
{
    public partial class RecyclerView
    {
        public int GetChildPosition(Android.Views.View child) { return GetChildAdapterPosition(child); }
    }
}

namespace AndroidX.AppCompat.Widget
{
    public partial class SearchView
    {
        Android.Widget.EditText srcText;

        /// <summary>The search box's own text field (search_src_text), as the pickers look it up.</summary>
        public override Android.Views.View Find(Func<Android.Views.View, bool> match)
        {
            srcText ??= new Android.Widget.EditText(Context) { Id = Host.ResValue("Id", "search_src_text") };
            return base.Find(match) ?? (match(srcText) ? srcText : null);
        }
    }
}

// Stand-in for Android.Util.TypedValue, theme attribute lookup, and the view members the inbox rows use (minimum height, posted runnables, image state, the search box IME action).
namespace Android.Util
{
    public partial class TypedValue
    {
        public int ResourceId { get; set; }
    }
}

namespace Android.Content.Res
{
    public partial class Resources
    {
        public partial class Theme
        {
            public bool ResolveAttribute(int resid, Android.Util.TypedValue outValue, bool resolveRefs)
            {
                outValue.ResourceId = resid;
                return true;
            }
        }
    }
}

namespace Android.Views
{
    public partial class View
    {
        public int MinimumHeight { get; set; }
        public bool Post(Java.Lang.Runnable r) { return Post(r.Run); }
    }
}

namespace Android.Widget
{
    public partial class ImageView
    {
        public void SetImageState(int[] state, bool merge) { }
    }
}

namespace AndroidX.AppCompat.Widget
{
    public partial class SearchView
    {
        public int ImeOptions { get; set; }
    }
}

// Stand-in for the Android.Views, AndroidX.Core.View, Material (tabs, bottom sheet), Locations and
// ProgressDialog members the vehicle, accident, safety and HR screens call: the touch hooks of the
// swipe-locked inspection pager, tab icons, the map picker's bottom sheet; and namespaces those
// screens name only in using lines.
namespace Android.Views
{
    public partial class View
    {
        public virtual bool OnTouchEvent(MotionEvent e) { return false; }
    }

    public partial class ViewGroup
    {
        public virtual bool OnInterceptTouchEvent(MotionEvent ev) { return false; }
    }
}

namespace AndroidX.ViewPager.Widget
{
    public partial class ViewPager
    {
        public const int ScrollStateIdle = 0, ScrollStateDragging = 1, ScrollStateSettling = 2;
    }
}

namespace Google.Android.Material.Tabs
{
    public partial class TabLayout
    {
        public partial class Tab
        {
            public Tab SetIcon(global::Android.Graphics.Drawables.Drawable icon) { return this; }
        }
    }
}

namespace AndroidX.Core.View
{
    public static partial class MotionEventCompat
    {
        public static int GetActionMasked(MotionEvent e) { return (int)e.Action; }
    }
}

namespace Google.Android.Material.BottomSheet
{
    public partial class BottomSheetBehavior : Java.Lang.Object
    {
        public int PeekHeight { get; set; }
        public bool Hideable { get; set; }
        public BottomSheetCallback Callback { get; private set; }

        public static BottomSheetBehavior From(View view) { return new BottomSheetBehavior(); }
        public void SetBottomSheetCallback(BottomSheetCallback cb) { Callback = cb; }

        public abstract partial class BottomSheetCallback : Java.Lang.Object
        {
            public abstract void OnSlide(View bottomSheet, float slideOffset);
            public abstract void OnStateChanged(View bottomSheet, int newState);
        }
    }
}

namespace Android.Locations
{
    public partial class Address
    {
        public string SubThoroughfare { get; set; } = "";
    }
}

namespace Android.App
{
    public partial class ProgressDialog
    {
        public static ProgressDialog Show(Context context, Java.Lang.ICharSequence title, Java.Lang.ICharSequence message, bool indeterminate) { return Show(context, title?.ToString(), message?.ToString(), indeterminate, false); }
    }
}

namespace Android.Icu.Text
{
    public partial class ListFormatter : Java.Lang.Object { }
}

namespace Android.Preferences { internal class NamedOnly { } }
namespace Android.Database { internal class NamedOnly { } }
namespace Java.Interop { internal class NamedOnly { } }
namespace MikePhil.Charting.Animation { internal class NamedOnly { } }
namespace MikePhil.Charting.Highlight { internal class NamedOnly { } }

namespace Java.Lang
{
    public static partial class Math { }
}
