// Stand-in for Android.App: activities with their lifecycle on the one UI thread, services,
// the application context, dialogs (shown on the console) and the manifest attributes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using StandIn;
using Android.App;

namespace Android.App
{
    public enum Result { Canceled = 0, Ok = -1, FirstUser = 1 }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed partial class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Name { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
        public bool Exported { get; set; }
        public bool ShowWhenLocked { get; set; }
        public bool DirectBootAware { get; set; }
        public bool AlwaysRetainTaskState { get; set; }
        public string ParentActivity { get; set; }
        public Type ParentActivityType { get; set; }
        public int Icon { get; set; }
        public string RoundIcon { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
        public LaunchMode LaunchMode { get; set; }
        public SoftInput WindowSoftInputMode { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed partial class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions) { Actions = actions; }
        public string[] Actions { get; }
        public string[] Categories { get; set; }
        public string DataScheme { get; set; }
        public string DataHost { get; set; }
        public string DataPathPrefix { get; set; }
        public string DataMimeType { get; set; }
        public int Priority { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed partial class ServiceAttribute : Attribute
    {
        public string Name { get; set; }
        public bool Exported { get; set; }
        public bool Enabled { get; set; }
        public string Permission { get; set; }
        public bool DirectBootAware { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed partial class BroadcastReceiverAttribute : Attribute
    {
        public string Name { get; set; }
        public bool Enabled { get; set; }
        public bool Exported { get; set; }
        public string Permission { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed partial class ApplicationAttribute : Attribute
    {
    }

    public partial class Application : ContextWrapper
    {
        public static Context Context { get; internal set; }
    }

    public partial class Activity : ContextThemeWrapper
    {
        internal Activity Caller;
        internal int RequestCode = -1;
        internal Result ResultCode = Result.Canceled;
        internal Intent ResultData;
        internal int State;
        public MenuImpl OptionsMenu { get; internal set; }
        View content;

        public Intent Intent { get; set; }
        public bool IsFinishing { get; internal set; }
        public bool IsDestroyed { get; internal set; }
        public View ContentView => content;
        public ScreenOrientation RequestedOrientation { get; set; }
        public Window Window { get; } = new Window();
        public string Title { get; set; }
        public string LocalClassName => GetType().FullName.Replace("CyviMex.", "");
        public virtual Activity Parent => null;
        public FragmentManager FragmentManager => fragmentManager ??= new FragmentManager(this);
        FragmentManager fragmentManager;
        public virtual LayoutInflater LayoutInflater => LayoutInflater.From(this);
        public virtual MenuInflater MenuInflater => new MenuInflater(this);
        public ActionBar ActionBar { get; } = new ActionBar();
        public View CurrentFocus => null;
        public override Context ApplicationContext => Application.Context;
        public Android.Content.Res.Resources.Theme Theme_ => null;
        public WindowManager WindowManager { get; } = new WindowManager();

        public virtual void SetContentView(int layoutResID)
        {
            content = LayoutInflater.Inflate(layoutResID, null, false);
            Window.DecorView = content;
        }

        public virtual void SetContentView(View view)
        {
            content = view;
            Window.DecorView = content;
        }

        public T FindViewById<T>(int id) where T : View { return (T)FindViewById(id); }
        public View FindViewById(int id) { return content?.FindViewById(id) ?? OptionsMenu?.Items.Select(i => i.ActionView?.FindViewById(id)).FirstOrDefault(v => v != null); }

        protected internal virtual void OnCreate(Bundle savedInstanceState) { }
        protected internal virtual void OnStart() { }
        protected internal virtual void OnResume() { }
        protected internal virtual void OnPause() { }
        protected internal virtual void OnStop() { }
        protected internal virtual void OnRestart() { }
        protected internal virtual void OnDestroy() { }
        protected internal virtual void OnPostCreate(Bundle savedInstanceState) { }
        protected internal virtual void OnNewIntent(Intent intent) { }
        protected internal virtual void OnSaveInstanceState(Bundle outState) { }
        protected internal virtual void OnRestoreInstanceState(Bundle savedInstanceState) { }
        protected internal virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }
        public virtual void OnBackPressed() { Finish(); }
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults) { }
        public virtual bool OnCreateOptionsMenu(IMenu menu) { return true; }
        public virtual bool OnPrepareOptionsMenu(IMenu menu) { return true; }
        public virtual bool OnOptionsItemSelected(IMenuItem item) { return false; }
        public virtual bool OnKeyDown(Keycode keyCode, KeyEvent e) { return false; }
        public virtual bool OnSupportNavigateUp() { OnBackPressed(); return true; }
        public virtual bool OnNavigateUp() { OnBackPressed(); return true; }
        public virtual void OnAttachedToWindow() { }
        public virtual void OnWindowFocusChanged(bool hasFocus) { }
        public virtual void OnConfigurationChanged(Android.Content.Res.Configuration newConfig) { }
        public virtual void OnTrimMemory(TrimMemory level) { }
        public virtual void OnLowMemory() { }
        public virtual void OnUserInteraction() { }

        public void InvalidateOptionsMenu() { Host.BuildOptionsMenu(this); }
        public virtual void SupportInvalidateOptionsMenu() { InvalidateOptionsMenu(); }

        public void RunOnUiThread(Action action) { Host.RunOnUi(action); }
        public void RunOnUiThread(Java.Lang.Runnable action) { Host.RunOnUi(action.Run); }

        public virtual void StartActivityForResult(Intent intent, int requestCode) { Host.Start(this, intent, requestCode); }
        public virtual void StartActivityForResult(Type type, int requestCode) { StartActivityForResult(new Intent(this, type), requestCode); }
        public void SetResult(Result resultCode) { ResultCode = resultCode; }
        public void SetResult(Result resultCode, Intent data) { ResultCode = resultCode; ResultData = data; }
        public virtual void Finish() { Host.Finish(this); }
        public void FinishAffinity() { foreach (var a in Host.Stack.ToList()) Host.Finish(a); }
        public void FinishAndRemoveTask() { FinishAffinity(); }
        public void Recreate() { Host.Recreate(this); }
        public bool MoveTaskToBack(bool nonRoot) { return true; }
        public void RequestPermissions(string[] permissions, int requestCode)
        {
            Host.RunOnUi(() => OnRequestPermissionsResult(requestCode, permissions, permissions.Select(_ => Permission.Granted).ToArray()));
        }
        public bool ShouldShowRequestPermissionRationale(string permission) { return false; }
        public void OverridePendingTransition(int enterAnim, int exitAnim) { }
        public void SetTitle(int titleId) { Title = GetString(titleId); }
        public void SetFinishOnTouchOutside(bool b) { }
        public bool RequestWindowFeature(WindowFeatures f) { return true; }
        public ActionMode StartActionMode(ActionMode.ICallback callback) { return Host.StartActionMode(this, callback); }
        public void RegisterForContextMenu(View v) { }
        public Android.Content.Res.Resources.Theme GetTheme() { return null; }
        public virtual void OnTopResumedActivityChanged(bool b) { }
    }

    public enum TrimMemory { Complete = 80, Moderate = 60, Background = 40, UiHidden = 20, RunningCritical = 15, RunningLow = 10, RunningModerate = 5 }

    public partial class WindowManager : Java.Lang.Object
    {
        public Display DefaultDisplay { get; } = new Display();
    }

    public partial class Display : Java.Lang.Object
    {
        public void GetMetrics(Android.Util.DisplayMetrics m) { }
        public int Width => 1080;
        public int Height => 1920;
    }

    public partial class ActionBar : Java.Lang.Object
    {
        public string Title { get; set; }
        public string Subtitle { get; set; }
        public bool IsShowing { get; private set; } = true;
        public void SetDisplayHomeAsUpEnabled(bool b) { }
        public void SetHomeButtonEnabled(bool b) { }
        public void SetDisplayShowHomeEnabled(bool b) { }
        public void SetDisplayShowTitleEnabled(bool b) { }
        public void SetHomeAsUpIndicator(int resId) { }
        public void SetIcon(int resId) { }
        public void Hide() { IsShowing = false; }
        public void Show() { IsShowing = true; }
    }

    public enum StartCommandResult { NotSticky = 2, Sticky = 1, RedeliverIntent = 3, StickyCompatibility = 0 }
    [Flags]
    public enum StartCommandFlags { Redelivery = 1, Retry = 2 }

    public abstract partial class Service : ContextWrapper
    {
        public abstract IBinder OnBind(Intent intent);
        public virtual void OnCreate() { }
        public virtual StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId) { OnStart(intent, startId); return StartCommandResult.Sticky; }
        [Obsolete]
        public virtual void OnStart(Intent intent, int startId) { }
        public virtual void OnDestroy() { }
        public virtual void OnTaskRemoved(Intent rootIntent) { }
        public void StartForeground(int id, Notification notification) { Host.Print("foreground service: " + notification?.ContentTitle); }
        public void StopForeground(bool removeNotification) { }
        public void StopForeground(StopForegroundFlags flags) { }
        public void StopSelf() { Host.StopService(this); }
        public override Context ApplicationContext => Application.Context;
    }

    public enum StopForegroundFlags { Remove = 1, Detach = 2 }

    /// <summary>A dialog: shown dialogs are listed on the device's screen above the activity.</summary>
    public partial class Dialog : Java.Lang.Object, IDialogInterface
    {
        public Context Context { get; }
        public bool IsShowing { get; private set; }
        public Window Window { get; } = new Window();
        public View ContentView { get; protected set; }
        public bool Cancelable { get; private set; } = true;
        public string TitleText { get; protected set; }
        public event EventHandler DismissEvent;
        public event EventHandler CancelEvent;
        public event EventHandler ShowEvent;

        public Dialog(Context context) { Context = context; }
        public Dialog(Context context, int theme) { Context = context; }

        public virtual void SetContentView(int layoutResID) { ContentView = LayoutInflater.From(Context).Inflate(layoutResID, null, false); }
        public virtual void SetContentView(View view) { ContentView = view; }
        public T FindViewById<T>(int id) where T : View { return (T)FindViewById(id); }
        public View FindViewById(int id) { return ContentView?.FindViewById(id); }
        public virtual void SetTitle(string title) { TitleText = title; }
        public void SetTitle(int id) { TitleText = Context.GetString(id); }
        public void SetCancelable(bool flag) { Cancelable = flag; }
        public void SetCanceledOnTouchOutside(bool flag) { }
        public bool RequestWindowFeature(int f) { return true; }
        public void SetOnDismissListener(IDialogInterfaceOnDismissListener l) { DismissEvent += (s, e) => l.OnDismiss(this); }

        public virtual void Show()
        {
            if (IsShowing) return;
            IsShowing = true;
            Host.Dialogs.Add(this);
            OnCreateDialog();
            ShowEvent?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnCreateDialog() { }

        public virtual void Dismiss()
        {
            if (!IsShowing) return;
            IsShowing = false;
            Host.Dialogs.Remove(this);
            DismissEvent?.Invoke(this, EventArgs.Empty);
        }

        public virtual void Cancel() { CancelEvent?.Invoke(this, EventArgs.Empty); Dismiss(); }
        public void Hide() { Dismiss(); }

        /// <summary>The device's "dialog positive|negative|neutral|N".</summary>
        public virtual bool Press(string which) { return false; }
        public virtual IEnumerable<string> Describe() { yield break; }
    }

    public interface IDialogInterface
    {
        void Dismiss();
        void Cancel();
    }

    public interface IDialogInterfaceOnDismissListener { void OnDismiss(IDialogInterface dialog); }

    /// <summary>An alert: title, message, up to three buttons, a list of items or a custom view.</summary>
    public partial class AlertDialog : Dialog
    {
        internal string Message;
        internal string[] Items;
        internal bool[] CheckedItems;
        internal int SingleChoice = -2;
        internal readonly Dictionary<int, (string, EventHandler<DialogClickEventArgs>)> Buttons = new Dictionary<int, (string, EventHandler<DialogClickEventArgs>)>();
        internal EventHandler<DialogClickEventArgs> ItemHandler;
        internal EventHandler<DialogMultiChoiceClickEventArgs> MultiHandler;
        internal IListAdapter ListAdapter;

        public AlertDialog(Context context) : base(context) { }

        public void SetMessage(string message) { Message = message; }
        public void SetView(View view) { ContentView = view; }
        public void SetButton(int which, string text, EventHandler<DialogClickEventArgs> handler) { Buttons[which] = (text, handler); }
        public void SetButton(string text, EventHandler<DialogClickEventArgs> handler) { Buttons[-1] = (text, handler); }
        public Button GetButton(int which) { return buttonViews.TryGetValue(which, out var b) ? b : (buttonViews[which] = new Button(Context) { Text = Buttons.TryGetValue(which, out var t) ? t.Item1 : "" }); }
        readonly Dictionary<int, Button> buttonViews = new Dictionary<int, Button>();
        public ListView ListView => null;

        public override bool Press(string which)
        {
            int key = which == "positive" ? -1 : which == "negative" ? -2 : which == "neutral" ? -3 : int.MinValue;
            if (key != int.MinValue)
            {
                if (buttonViews.TryGetValue(key, out var bv) && bv.HasClickHandlers) { bv.PerformClick(); return true; }
                if (!Buttons.TryGetValue(key, out var b)) return false;
                Dismiss();
                b.Item2?.Invoke(this, new DialogClickEventArgs(key));
                return true;
            }
            if (int.TryParse(which, out int n))
            {
                if (MultiHandler != null && Items != null)
                {
                    CheckedItems[n] = !CheckedItems[n];
                    MultiHandler(this, new DialogMultiChoiceClickEventArgs(n, CheckedItems[n]));
                    return true;
                }
                if (ItemHandler == null) return false;
                if (SingleChoice == -2) Dismiss(); else SingleChoice = n;
                ItemHandler(this, new DialogClickEventArgs(n));
                return true;
            }
            return false;
        }

        public override IEnumerable<string> Describe()
        {
            if (TitleText != null) yield return "title: " + TitleText;
            if (Message != null) yield return "message: " + Message;
            if (Items != null) for (int i = 0; i < Items.Length; i++) yield return "  " + i + ". " + Items[i] + (CheckedItems != null && CheckedItems[i] ? " [x]" : SingleChoice == i ? " (o)" : "");
            if (ListAdapter != null) for (int i = 0; i < ListAdapter.Count; i++) yield return "  " + i + ". " + ListAdapter.GetItem(i);
            foreach (var kv in Buttons.OrderBy(k => -k.Key)) yield return "[" + (kv.Key == -1 ? "positive" : kv.Key == -2 ? "negative" : "neutral") + "] " + kv.Value.Item1;
        }

        public partial class Builder : Java.Lang.Object
        {
            protected readonly AlertDialog dialog;
            public Builder(Context context) { dialog = new AlertDialog(context); }
            public Builder(Context context, int theme) : this(context) { }
            public Context Context => dialog.Context;
            public Builder SetTitle(string title) { dialog.TitleText = title; return this; }
            public Builder SetTitle(int id) { dialog.TitleText = dialog.Context.GetString(id); return this; }
            public Builder SetMessage(string message) { dialog.Message = message; return this; }
            public Builder SetIcon(int id) { return this; }
            public Builder SetIcon(Android.Graphics.Drawables.Drawable d) { return this; }
            public Builder SetCancelable(bool c) { dialog.SetCancelable(c); return this; }
            public Builder SetView(View v) { dialog.ContentView = v; return this; }
            public Builder SetView(int layout) { dialog.SetContentView(layout); return this; }
            public Builder SetCustomTitle(View v) { return this; }
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> h) { dialog.Buttons[-1] = (text, h); return this; }
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> h) { dialog.Buttons[-2] = (text, h); return this; }
            public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> h) { dialog.Buttons[-3] = (text, h); return this; }
            public Builder SetPositiveButton(string text, IDialogInterfaceOnClickListener l) { return SetPositiveButton(text, (s, e) => l?.OnClick(dialog, e.Which)); }
            public Builder SetNegativeButton(string text, IDialogInterfaceOnClickListener l) { return SetNegativeButton(text, (s, e) => l?.OnClick(dialog, e.Which)); }
            public Builder SetItems(string[] items, EventHandler<DialogClickEventArgs> h) { dialog.Items = items; dialog.ItemHandler = h; return this; }
            public Builder SetItems(int arrayId, EventHandler<DialogClickEventArgs> h) { return SetItems(dialog.Context.Resources.GetStringArray(arrayId), h); }
            public Builder SetSingleChoiceItems(string[] items, int checkedItem, EventHandler<DialogClickEventArgs> h) { dialog.Items = items; dialog.SingleChoice = checkedItem; dialog.ItemHandler = h; return this; }
            public Builder SetMultiChoiceItems(string[] items, bool[] checkedItems, EventHandler<DialogMultiChoiceClickEventArgs> h) { dialog.Items = items; dialog.CheckedItems = checkedItems ?? new bool[items.Length]; dialog.MultiHandler = h; return this; }
            public Builder SetAdapter(IListAdapter adapter, EventHandler<DialogClickEventArgs> h) { dialog.ListAdapter = adapter; dialog.ItemHandler = h; return this; }
            public Builder SetOnDismissListener(IDialogInterfaceOnDismissListener l) { dialog.SetOnDismissListener(l); return this; }
            public Builder SetOnCancelListener(Java.Lang.Object l) { return this; }
            public AlertDialog Create() { return dialog; }
            public AlertDialog Show() { dialog.Show(); return dialog; }
        }
    }

    public interface IDialogInterfaceOnClickListener { void OnClick(IDialogInterface dialog, int which); }

    public partial class DialogMultiChoiceClickEventArgs : EventArgs
    {
        public int Which { get; }
        public bool IsChecked { get; }
        public DialogMultiChoiceClickEventArgs(int which, bool isChecked) { Which = which; IsChecked = isChecked; }
    }

    public enum ProgressDialogStyle { Spinner = 0, Horizontal = 1 }

    public partial class ProgressDialog : AlertDialog
    {
        public ProgressDialog(Context context) : base(context) { }
        public ProgressDialog(Context context, int theme) : base(context) { }
        public bool Indeterminate { get; set; }
        public int Progress { get; set; }
        public int Max { get; set; }
        public void SetProgressStyle(ProgressDialogStyle style) { }
        public void SetMessage(Java.Lang.ICharSequence message) { SetMessage(message?.ToString()); }
        public static ProgressDialog Show(Context context, string title, string message) { var d = new ProgressDialog(context); d.SetTitle(title); d.SetMessage(message); d.Show(); return d; }
        public static ProgressDialog Show(Context context, string title, string message, bool indeterminate, bool cancelable)
        {
            var d = new ProgressDialog(context);
            d.SetTitle(title);
            d.SetMessage(message);
            d.SetCancelable(cancelable);
            d.Show();
            return d;
        }
        public override IEnumerable<string> Describe() { yield return "progress: " + (Message ?? TitleText); }
    }
}

// Stand-in for the Android.App members the asset screens call: the four-argument
// ProgressDialog.Show and DialogFragment.Show on a transaction.
namespace Android.App
{
    public partial class ProgressDialog
    {
        public static ProgressDialog Show(Context context, string title, string message, bool indeterminate) { return Show(context, title, message, indeterminate, false); }
    }

    public partial class DialogFragment
    {
        public int Show(FragmentTransaction transaction, string tag) { Core.Show(transaction.Manager, tag, () => OnCreateDialog(null)); return 0; }
    }
}

namespace StandIn
{
    public abstract partial class FragmentTransactionCore
    {
        internal FragmentManagerCore Manager => manager;
    }
}

// Stand-in for the window stack: a dialog belongs to its activity's window, so an activity started
// over it (as the fault ticket's History and Line-performance buttons do) covers it until it returns.
namespace StandIn
{
    public static partial class Host
    {
        /// <summary>The dialogs on screen: those of the top activity and those of no activity.</summary>
        public static List<Dialog> ShownDialogs => Dialogs.Where(d => !(d.Context is Activity a) || a == Top).ToList();
    }
}
