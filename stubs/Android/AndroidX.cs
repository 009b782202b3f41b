// Stand-in for AndroidX AppCompat / Fragment / Core: AppCompatActivity with its support action bar
// and toolbar, AndroidX fragments and dialog fragments (sharing StandIn's fragment runtime), and
// the AppCompat alert dialog.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using StandIn;
using Android.Graphics;

namespace AndroidX.Activity
{
    public partial class ComponentActivity : Android.App.Activity
    {
    }
}

namespace AndroidX.Fragment.App
{
    public partial class FragmentActivity : AndroidX.Activity.ComponentActivity
    {
        FragmentManager supportFragmentManager;
        public FragmentManager SupportFragmentManager => supportFragmentManager ??= new FragmentManager(this);
    }

    public partial class Fragment : FragmentCore
    {
        public FragmentActivity Activity => (FragmentActivity)HostActivity;
        public FragmentManager FragmentManager => (FragmentManager)Manager ?? Activity?.SupportFragmentManager;
        public FragmentManager ParentFragmentManager => FragmentManager;
        public FragmentManager ChildFragmentManager => Activity?.SupportFragmentManager;
        public FragmentActivity RequireActivity() { return (FragmentActivity)RequireActivityCore(); }
        public Context RequireContext() { return RequireActivityCore(); }
        public virtual void OnActivityResult(int requestCode, int resultCode, Intent data) { }
        internal override void DeliverResult(int requestCode, Result resultCode, Intent data) { OnActivityResult(requestCode, (int)resultCode, data); }
        public LayoutInflater LayoutInflater => LayoutInflater.From(HostActivity);
    }

    public partial class FragmentManager : FragmentManagerCore
    {
        public FragmentManager(Android.App.Activity activity) : base(activity) { }
        public FragmentTransaction BeginTransaction() { return new FragmentTransaction(this); }
        public Fragment FindFragmentById(int id) { return FindCoreById(id) as Fragment; }
        public Fragment FindFragmentByTag(string tag) { return FindCoreByTag(tag) as Fragment; }
        public void PopBackStack() { PopBackStackCore(); }
        public bool PopBackStackImmediate() { return PopBackStackCore(); }
        public bool ExecutePendingTransactions() { return RunPending(); }
        public IList<Fragment> Fragments_ => Fragments.ConvertAll(f => f as Fragment);
    }

    public partial class FragmentTransaction : FragmentTransactionCore
    {
        public FragmentTransaction(FragmentManager m) : base(m) { }
        public FragmentTransaction Add(int containerViewId, Fragment f) { DoAdd(containerViewId, f, null); return this; }
        public FragmentTransaction Add(int containerViewId, Fragment f, string tag) { DoAdd(containerViewId, f, tag); return this; }
        public FragmentTransaction Add(Fragment f, string tag) { DoAdd(0, f, tag); return this; }
        public FragmentTransaction Replace(int containerViewId, Fragment f) { DoReplace(containerViewId, f, null); return this; }
        public FragmentTransaction Replace(int containerViewId, Fragment f, string tag) { DoReplace(containerViewId, f, tag); return this; }
        public FragmentTransaction Remove(Fragment f) { DoRemove(f); return this; }
        public FragmentTransaction AddToBackStack(string name) { DoAddToBackStack(); return this; }
        public FragmentTransaction SetTransition(int t) { return this; }
        public FragmentTransaction SetCustomAnimations(int enter, int exit) { return this; }
        public FragmentTransaction Show(Fragment f) { return this; }
        public FragmentTransaction Hide(Fragment f) { return this; }
        public FragmentTransaction Detach(Fragment f) { return this; }
        public FragmentTransaction Attach(Fragment f) { return this; }
    }

    public partial class DialogFragment : Fragment
    {
        internal readonly DialogFragmentCore Core;
        public DialogFragment() { Core = new DialogFragmentCore(this); }
        public Dialog Dialog => Core.Dialog;
        public bool Cancelable { get => Core.Cancelable; set => Core.Cancelable = value; }
        public virtual Dialog OnCreateDialog(Bundle savedInstanceState) { return new Dialog(Activity); }
        public void Show(FragmentManager manager, string tag) { Core.Show(manager, tag, () => OnCreateDialog(null)); }
        public void Show(FragmentTransaction transaction, string tag) { Show(Activity?.SupportFragmentManager ?? (FragmentManager)Host.Top?.GetType().GetProperty("SupportFragmentManager")?.GetValue(Host.Top), tag); }
        public virtual void Dismiss() { Core.Dismiss(); }
        public void DismissAllowingStateLoss() { Dismiss(); }
        public virtual void OnDismiss(IDialogInterface dialog) { }
        public virtual void OnCancel(IDialogInterface dialog) { }
        public void SetStyle(int style, int theme) { }
        public const int StyleNormal = 0, StyleNoTitle = 1, StyleNoFrame = 2;
    }
}

namespace AndroidX.AppCompat.App
{
    public partial class AppCompatActivity : AndroidX.Fragment.App.FragmentActivity
    {
        public ActionBar SupportActionBar { get; } = new ActionBar();
        public virtual void SetSupportActionBar(AndroidX.AppCompat.Widget.Toolbar toolbar) { SupportActionBar.Toolbar = toolbar; }
        public Android.Views.ActionMode StartSupportActionMode(Android.Views.ActionMode.ICallback callback) { return StartActionMode(callback); }
        public AppCompatDelegate Delegate { get; } = new AppCompatDelegate();
    }

    public partial class AppCompatDelegate : Java.Lang.Object
    {
        public static bool CompatVectorFromResourcesEnabled { get; set; }
        public static int DefaultNightMode { get; set; }
        public const int ModeNightNo = 1, ModeNightYes = 2;
    }

    public partial class ActionBar : Java.Lang.Object
    {
        internal AndroidX.AppCompat.Widget.Toolbar Toolbar;
        string title;
        public string Title { get => title ?? Toolbar?.Title; set { title = value; if (Toolbar != null) Toolbar.Title = value; } }
        public string Subtitle { get; set; }
        public bool IsShowing { get; private set; } = true;
        public float Elevation { get; set; }
        public void SetDisplayHomeAsUpEnabled(bool b) { }
        public void SetHomeButtonEnabled(bool b) { }
        public void SetDisplayShowHomeEnabled(bool b) { }
        public void SetDisplayShowTitleEnabled(bool b) { }
        public void SetDisplayShowCustomEnabled(bool b) { }
        public void SetHomeAsUpIndicator(int resId) { }
        public void SetHomeAsUpIndicator(Android.Graphics.Drawables.Drawable d) { }
        public void SetBackgroundDrawable(Android.Graphics.Drawables.Drawable d) { }
        public void SetIcon(int resId) { }
        public void SetCustomView(View v) { }
        public void Hide() { IsShowing = false; }
        public void Show() { IsShowing = true; }
    }

    public partial class AppCompatDialog : Dialog
    {
        public AppCompatDialog(Context context) : base(context) { }
        public AppCompatDialog(Context context, int theme) : base(context) { }
    }

    public partial class AlertDialog : Android.App.AlertDialog
    {
        public AlertDialog(Context context) : base(context) { }

        public new class Builder : Android.App.AlertDialog.Builder
        {
            public Builder(Context context) : base(context) { }
            public Builder(Context context, int theme) : base(context) { }
            public new AlertDialog Create() { return Wrap(); }
            public new AlertDialog Show() { var d = Wrap(); d.Show(); return d; }
            public new Builder SetTitle(string t) { base.SetTitle(t); return this; }
            public new Builder SetMessage(string m) { base.SetMessage(m); return this; }
            public new Builder SetCancelable(bool c) { base.SetCancelable(c); return this; }
            public new Builder SetView(View v) { base.SetView(v); return this; }
            public new Builder SetView(int layout) { base.SetView(layout); return this; }
            public new Builder SetIcon(int id) { return this; }
            public new Builder SetPositiveButton(string t, EventHandler<DialogClickEventArgs> h) { base.SetPositiveButton(t, h); return this; }
            public new Builder SetNegativeButton(string t, EventHandler<DialogClickEventArgs> h) { base.SetNegativeButton(t, h); return this; }
            public new Builder SetNeutralButton(string t, EventHandler<DialogClickEventArgs> h) { base.SetNeutralButton(t, h); return this; }
            public new Builder SetItems(string[] items, EventHandler<DialogClickEventArgs> h) { base.SetItems(items, h); return this; }
            public new Builder SetSingleChoiceItems(string[] items, int c, EventHandler<DialogClickEventArgs> h) { base.SetSingleChoiceItems(items, c, h); return this; }
            public new Builder SetMultiChoiceItems(string[] items, bool[] c, EventHandler<DialogMultiChoiceClickEventArgs> h) { base.SetMultiChoiceItems(items, c, h); return this; }
            public new Builder SetAdapter(IListAdapter a, EventHandler<DialogClickEventArgs> h) { base.SetAdapter(a, h); return this; }

            AlertDialog wrapped;
            AlertDialog Wrap()
            {
                if (wrapped != null) return wrapped;
                var src = base.Create();
                wrapped = new AlertDialog(src.Context);
                wrapped.Adopt(src);
                return wrapped;
            }
        }

        internal void Adopt(Android.App.AlertDialog src)
        {
            TitleText = src.TitleText;
            Message = src.Message;
            Items = src.Items;
            CheckedItems = src.CheckedItems;
            SingleChoice = src.SingleChoice;
            ItemHandler = src.ItemHandler;
            MultiHandler = src.MultiHandler;
            ListAdapter = src.ListAdapter;
            ContentView = src.ContentView;
            SetCancelable(src.Cancelable);
            foreach (var kv in src.Buttons) Buttons[kv.Key] = kv.Value;
        }
    }
}

namespace AndroidX.AppCompat.Widget
{
    public partial class Toolbar : Android.Views.ViewGroup
    {
        public Toolbar(Context context) : base(context) { }
        public Toolbar(Context context, IAttributeSet attrs) : base(context) { }
        public string Title { get; set; }
        public string Subtitle { get; set; }
        public event EventHandler<NavigationClickEventArgs> NavigationClick;
        public event EventHandler<MenuItemClickEventArgs> MenuItemClick;
        public MenuImpl Menu { get; } = new MenuImpl();
        public void InflateMenu(int resId) { new MenuInflater(Context).Inflate(resId, Menu); }
        public void SetTitleTextColor(Android.Graphics.Color c) { }
        public void SetNavigationIcon(int resId) { }
        public void SetNavigationOnClickListener(View.IOnClickListener l) { NavigationClick += (s, e) => l.OnClick(this); }
        public void PerformNavigation() { NavigationClick?.Invoke(this, new NavigationClickEventArgs()); }
        public bool PerformMenuItem(IMenuItem item) { if (MenuItemClick == null) return false; MenuItemClick(this, new MenuItemClickEventArgs(item)); return true; }

        public partial class NavigationClickEventArgs : EventArgs { }

        public partial class MenuItemClickEventArgs : EventArgs
        {
            public IMenuItem Item { get; }
            public bool Handled { get; set; }
            public MenuItemClickEventArgs(IMenuItem item) { Item = item; }
        }
    }

    public partial class AppCompatImageView : ImageView
    {
        public AppCompatImageView(Context context) : base(context) { }
        public AppCompatImageView(Context context, IAttributeSet attrs) : base(context) { }
    }

    public partial class AppCompatCheckBox : CheckBox
    {
        public AppCompatCheckBox(Context context) : base(context) { }
    }

    public partial class AppCompatTextView : TextView
    {
        public AppCompatTextView(Context context) : base(context) { }
        public AppCompatTextView(Context context, IAttributeSet attrs) : base(context) { }
    }
}

namespace AndroidX.Core.App
{
    public static partial class ActivityCompat
    {
        public static void RequestPermissions(Android.App.Activity activity, string[] permissions, int requestCode) { activity.RequestPermissions(permissions, requestCode); }
        public static bool ShouldShowRequestPermissionRationale(Android.App.Activity activity, string permission) { return false; }
        public static void FinishAffinity(Android.App.Activity activity) { activity.FinishAffinity(); }
    }
}

namespace AndroidX.Core.Content
{
    public static partial class ContextCompat
    {
        public static Android.Content.PM.Permission CheckSelfPermission(Context context, string permission) { return Android.Content.PM.Permission.Granted; }
        public static int GetColor(Context context, int id) { return context.Resources.GetColor(id); }
        public static Android.Graphics.Drawables.Drawable GetDrawable(Context context, int id) { return context.Resources.GetDrawable(id); }
        public static void StartForegroundService(Context context, Intent intent) { context.StartForegroundService(intent); }
    }

    public static partial class FileProvider
    {
        public static Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file) { return Android.Net.Uri.FromFile(file); }
    }
}

// Stand-in for AndroidX.Core.Content.Resources: fonts from the app's resources (the inbox rows' font).
namespace AndroidX.Core.Content.Resources
{
    public static partial class ResourcesCompat
    {
        public static Typeface GetFont(Context context, int id) { return Typeface.Default; }
    }
}

// Stand-in for the AndroidX/Material pieces the personal-inventory screens use: the application
// of an activity, underlined text, and the AppCompat/Material namespaces they import.
namespace AndroidX.AppCompat.Content.Res
{
    public static partial class AppCompatResources
    {
    }
}

namespace Google.Android.Material.AppBar
{
    public partial class AppBarLayout : global::Android.Widget.LinearLayout
    {
        public AppBarLayout(Context context) : base(context) { }
        public AppBarLayout(Context context, IAttributeSet attrs) : base(context) { }
    }
}

namespace Android.App
{
    public partial class Activity
    {
        public global::Android.App.Application Application => (global::Android.App.Application)global::Android.App.Application.Context;
    }
}

namespace Android.Widget
{
    public partial class TextView
    {
        public Android.Graphics.Paint Paint { get; } = new Android.Graphics.Paint();
    }
}

namespace Android.Graphics
{
    public partial class Paint
    {
        public bool UnderlineText { get; set; }
    }
}
