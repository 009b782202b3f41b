// Stand-in for fragments (Android.App and AndroidX.Fragment): a fragment added to a container runs
// OnAttach..OnResume on the UI thread and puts its view into the container; dialog fragments show
// as dialogs. One shared implementation serves both libraries' classes.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using StandIn;

namespace StandIn
{
    public abstract partial class FragmentCore : Java.Lang.Object
    {
        internal Activity HostActivity;
        internal FragmentManagerCore Manager;
        internal int ContainerId;
        internal bool Started;
        public string Tag { get; internal set; }
        public View View { get; internal set; }
        public Bundle Arguments { get; set; }
        public bool IsAdded => HostActivity != null;
        public bool IsVisible => View != null && View.IsShown;
        public bool IsDetached => HostActivity == null;
        public bool IsRemoving { get; internal set; }
        public bool IsResumed => Started;
        public bool UserVisibleHint { get; set; } = true;
        public bool RetainInstance { get; set; }
        public Context Context => HostActivity;
        public Android.Content.Res.Resources Resources => Android.Content.Res.Resources.Instance;
        internal bool HasOptionsMenu;

        public virtual void OnAttach(Context context) { }
        public virtual void OnAttach(Activity activity) { }
        public virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) { return null; }
        public virtual void OnViewCreated(View view, Bundle savedInstanceState) { }
        public virtual void OnActivityCreated(Bundle savedInstanceState) { }
        public virtual void OnStart() { }
        public virtual void OnResume() { }
        public virtual void OnPause() { }
        public virtual void OnStop() { }
        public virtual void OnDestroyView() { }
        public virtual void OnDestroy() { }
        public virtual void OnDetach() { }
        public virtual void OnHiddenChanged(bool hidden) { }
        public virtual void OnSaveInstanceState(Bundle outState) { }
        public virtual void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater) { }
        public virtual bool OnOptionsItemSelected(IMenuItem item) { return false; }
        public virtual void OnPrepareOptionsMenu(IMenu menu) { }
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults) { }
        public virtual void SetUserVisibleHint(bool isVisibleToUser) { UserVisibleHint = isVisibleToUser; }
        public void SetHasOptionsMenu(bool has) { HasOptionsMenu = has; }
        public string GetString(int id) { return Resources.GetString(id); }
        public void StartActivity(Intent intent) { HostActivity.StartActivity(intent); }
        public void StartActivityForResult(Intent intent, int requestCode) { Host.Start(HostActivity, intent, requestCode, this); }
        public void RequestPermissions(string[] permissions, int requestCode) { }
        public Activity RequireActivityCore() { return HostActivity ?? throw new Java.Lang.RuntimeException("Fragment not attached"); }
        internal virtual void DeliverResult(int requestCode, Result resultCode, Intent data) { }

        /// <summary>Runs the fragment's start up to resumed, placing its view in the container.</summary>
        internal void Attach(Activity activity, ViewGroup container)
        {
            HostActivity = activity;
            OnAttach((Context)activity);
            OnAttach(activity);
            OnCreate(null);
            View = OnCreateView(LayoutInflater.From(activity), container, null);
            if (View != null)
            {
                container?.AddView(View);
                OnViewCreated(View, null);
            }
            OnActivityCreated(null);
            if (HasOptionsMenu) Host.BuildOptionsMenu(activity);
            Started = true;
            OnStart();
            OnResume();
        }

        internal void Detach()
        {
            if (Started) { OnPause(); OnStop(); Started = false; }
            if (View != null) { View.Parent?.RemoveView(View); OnDestroyView(); }
            OnDestroy();
            OnDetach();
            HostActivity = null;
        }
    }

    public abstract partial class FragmentManagerCore : Java.Lang.Object
    {
        internal readonly Activity Activity;
        internal readonly List<FragmentCore> Fragments = new List<FragmentCore>();
        internal readonly Stack<List<(FragmentCore added, FragmentCore removed)>> BackStack = new Stack<List<(FragmentCore, FragmentCore)>>();
        protected FragmentManagerCore(Activity activity) { Activity = activity; }

        internal void Add(FragmentCore f, int containerId, string tag)
        {
            f.Manager = this;
            f.ContainerId = containerId;
            f.Tag = tag;
            Fragments.Add(f);
            ViewGroup container = containerId == 0 ? null : Activity.FindViewById(containerId) as ViewGroup;
            f.Attach(Activity, container);
        }

        internal void Remove(FragmentCore f)
        {
            if (!Fragments.Remove(f)) return;
            f.IsRemoving = true;
            f.Detach();
        }

        public FragmentCore FindCoreById(int id) { return Fragments.LastOrDefault(f => f.ContainerId == id); }
        public FragmentCore FindCoreByTag(string tag) { return Fragments.LastOrDefault(f => f.Tag == tag); }
        public int BackStackEntryCount => BackStack.Count;
        internal readonly List<Action> Pending = new List<Action>();

        /// <summary>Runs the committed transactions not yet run (in commit order).</summary>
        public bool RunPending()
        {
            var run = Pending.ToList();
            Pending.Clear();
            foreach (var a in run) a();
            return run.Count > 0;
        }

        public bool PopBackStackCore()
        {
            if (BackStack.Count == 0) return false;
            foreach (var (added, removed) in BackStack.Pop())
            {
                if (added != null) Remove(added);
                if (removed != null) Add(removed, removed.ContainerId, removed.Tag);
            }
            return true;
        }
    }

    public abstract partial class FragmentTransactionCore : Java.Lang.Object
    {
        readonly FragmentManagerCore manager;
        readonly List<Action> ops = new List<Action>();
        readonly List<(FragmentCore, FragmentCore)> record = new List<(FragmentCore, FragmentCore)>();
        bool addToBackStack;
        protected FragmentTransactionCore(FragmentManagerCore manager) { this.manager = manager; }

        protected void DoAdd(int containerId, FragmentCore f, string tag) { ops.Add(() => { manager.Add(f, containerId, tag); record.Add((f, null)); }); }
        protected void DoReplace(int containerId, FragmentCore f, string tag)
        {
            ops.Add(() =>
            {
                foreach (var old in manager.Fragments.Where(x => x.ContainerId == containerId).ToList())
                {
                    manager.Remove(old);
                    record.Add((null, old));
                }
                if (containerId != 0 && manager.Activity.FindViewById(containerId) is ViewGroup g) g.RemoveAllViews();
                manager.Add(f, containerId, tag);
                record.Add((f, null));
            });
        }
        protected void DoRemove(FragmentCore f) { ops.Add(() => { manager.Remove(f); record.Add((null, f)); }); }
        protected void DoAddToBackStack() { addToBackStack = true; }

        void Run()
        {
            foreach (var op in ops) op();
            if (addToBackStack) manager.BackStack.Push(record.ToList());
        }

        public int Commit() { manager.Pending.Add(Run); Host.Ui.Post(_ => manager.RunPending(), null); return 0; }
        public int CommitAllowingStateLoss() { return Commit(); }
        public void CommitNow() { Run(); }
        public void CommitNowAllowingStateLoss() { Run(); }
    }
}

namespace Android.App
{
    public partial class Fragment : FragmentCore
    {
        public Activity Activity => HostActivity;
        public FragmentManager FragmentManager => (FragmentManager)Manager ?? HostActivity?.FragmentManager;
        public FragmentManager ChildFragmentManager => HostActivity?.FragmentManager;
        public virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }
        internal override void DeliverResult(int requestCode, Result resultCode, Intent data) { OnActivityResult(requestCode, resultCode, data); }
    }

    public partial class FragmentManager : FragmentManagerCore
    {
        public FragmentManager(Activity activity) : base(activity) { }
        public FragmentTransaction BeginTransaction() { return new FragmentTransaction(this); }
        public Fragment FindFragmentById(int id) { return FindCoreById(id) as Fragment; }
        public Fragment FindFragmentByTag(string tag) { return FindCoreByTag(tag) as Fragment; }
        public void PopBackStack() { PopBackStackCore(); }
        public bool ExecutePendingTransactions() { return RunPending(); }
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
        public FragmentTransaction SetTransition(FragmentTransit t) { return this; }
        public FragmentTransaction Show(Fragment f) { return this; }
        public FragmentTransaction Hide(Fragment f) { return this; }
    }

    public enum FragmentTransit { FragmentOpen = 4097, FragmentClose = 8194, None = 0, FragmentFade = 4099 }

    public partial class DialogFragment : Fragment
    {
        internal readonly DialogFragmentCore Core;
        public DialogFragment() { Core = new DialogFragmentCore(this); }
        public Dialog Dialog => Core.Dialog;
        public bool Cancelable { get => Core.Cancelable; set => Core.Cancelable = value; }
        public virtual Dialog OnCreateDialog(Bundle savedInstanceState) { return new Dialog(Activity); }
        public void Show(FragmentManager manager, string tag) { Core.Show(manager, tag, () => OnCreateDialog(null)); }
        public virtual void Dismiss() { Core.Dismiss(); }
        public void DismissAllowingStateLoss() { Dismiss(); }
        public virtual void OnDismiss(IDialogInterface dialog) { }
        public virtual void OnCancel(IDialogInterface dialog) { }
        public void SetStyle(DialogFragmentStyle style, int theme) { }
    }

    public enum DialogFragmentStyle { Normal = 0, NoTitle = 1, NoFrame = 2, NoInput = 3 }
}

namespace StandIn
{
    /// <summary>What both libraries' DialogFragment do: the fragment runs with no container and its
    /// view (or the dialog it makes) is shown as a dialog.</summary>
    public partial class DialogFragmentCore
    {
        readonly FragmentCore fragment;
        public Dialog Dialog;
        public bool Cancelable = true;
        public DialogFragmentCore(FragmentCore f) { fragment = f; }

        public void Show(FragmentManagerCore manager, string tag, Func<Dialog> create)
        {
            Host.Ui.Post(_ =>
            {
                fragment.Manager = manager;
                fragment.Tag = tag;
                manager.Fragments.Add(fragment);
                fragment.HostActivity = manager.Activity;
                fragment.OnAttach((Context)manager.Activity);
                fragment.OnCreate(null);
                Dialog = create();
                var view = fragment.OnCreateView(LayoutInflater.From(manager.Activity), null, null);
                if (view != null)
                {
                    fragment.View = view;
                    Dialog.SetContentView(view);
                    fragment.OnViewCreated(view, null);
                }
                fragment.OnActivityCreated(null);
                Dialog.SetCancelable(Cancelable);
                Dialog.DismissEvent += (s, e) => Finish(manager);
                fragment.Started = true;
                fragment.OnStart();
                Dialog.Show();
                fragment.OnResume();
            }, null);
        }

        void Finish(FragmentManagerCore manager)
        {
            if (!manager.Fragments.Remove(fragment)) return;
            if (fragment is Android.App.DialogFragment a) a.OnDismiss(Dialog);
            if (fragment is AndroidX.Fragment.App.DialogFragment x) x.OnDismiss(Dialog);
            fragment.Detach();
        }

        public void Dismiss()
        {
            if (Dialog != null && Dialog.IsShowing) Dialog.Dismiss();
        }
    }
}
