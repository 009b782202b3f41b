// Stand-in for the AndroidX and Material widgets: RecyclerView (every item bound, so the device can
// list and tap rows), ViewPager with its pager adapters, TabLayout, SwipeRefreshLayout, CardView,
// CoordinatorLayout, FloatingActionButton, BottomNavigationView, Snackbar, the AppCompat SearchView
// and NotificationCompat.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using StandIn;

namespace AndroidX.RecyclerView.Widget
{
    public partial class RecyclerView : ViewGroup
    {
        Adapter adapter;
        public readonly List<ViewHolder> Holders = new List<ViewHolder>();
        readonly List<OnScrollListener> scrollListeners = new List<OnScrollListener>();
        public RecyclerView(Context context) : base(context) { }
        public RecyclerView(Context context, IAttributeSet attrs) : base(context) { }

        public LayoutManager GetLayoutManager() { return layoutManager; }
        LayoutManager layoutManager;
        public void SetLayoutManager(LayoutManager lm) { layoutManager = lm; lm.Recycler = this; }
        public bool HasFixedSize { get; set; }
        public void SetHasFixedSize(bool b) { }
        public void SetItemAnimator(ItemAnimator a) { }
        public void AddItemDecoration(ItemDecoration d) { }
        public bool NestedScrollingEnabled { get; set; }
        public void AddOnScrollListener(OnScrollListener l) { scrollListeners.Add(l); }
        public void RemoveOnScrollListener(OnScrollListener l) { scrollListeners.Remove(l); }
        public void ClearOnScrollListeners() { scrollListeners.Clear(); }
        public void ScrollToPosition(int p) { }
        public void SmoothScrollToPosition(int p) { }
        public event EventHandler<ScrollChangeEventArgs> ScrollChange;
        public Adapter GetAdapter() { return adapter; }

        public void SetAdapter(Adapter a)
        {
            adapter?.Detach(this);
            adapter = a;
            a?.Attach(this);
            a?.OnAttachedToRecyclerView(this);
            Rebind();
        }

        public void SwapAdapter(Adapter a, bool remove) { SetAdapter(a); }

        /// <summary>Creates and binds a holder for every position, as if all were on screen.</summary>
        readonly List<IOnChildAttachStateChangeListener> attachListeners = new List<IOnChildAttachStateChangeListener>();
        public void AddOnChildAttachStateChangeListener(IOnChildAttachStateChangeListener l) { attachListeners.Add(l); foreach (var h in Holders) l.OnChildViewAttachedToWindow(h.ItemView); }

        public interface IOnChildAttachStateChangeListener
        {
            void OnChildViewAttachedToWindow(View view);
            void OnChildViewDetachedFromWindow(View view);
        }

        internal void Rebind()
        {
            foreach (var h in Holders) foreach (var l in attachListeners) l.OnChildViewDetachedFromWindow(h.ItemView);
            RemoveAllViews();
            Holders.Clear();
            if (adapter == null) return;
            int n = adapter.ItemCount;
            for (int i = 0; i < n; i++)
            {
                var h = adapter.OnCreateViewHolder(this, adapter.GetItemViewType(i));
                h.Position_ = i;
                h.Owner = this;
                adapter.OnBindViewHolder(h, i, new List<Java.Lang.Object>());
                Holders.Add(h);
                AddView(h.ItemView);
                foreach (var l in attachListeners) l.OnChildViewAttachedToWindow(h.ItemView);
            }
        }

        /// <summary>The device scrolled to the end: the scroll listeners hear it.</summary>
        public void ScrollToEnd()
        {
            foreach (var l in scrollListeners.ToList()) { l.OnScrolled(this, 0, 100); l.OnScrollStateChanged(this, 0); }
        }

        public ViewHolder FindViewHolderForAdapterPosition(int p) { return p >= 0 && p < Holders.Count ? Holders[p] : null; }
        public ViewHolder FindViewHolderForLayoutPosition(int p) { return FindViewHolderForAdapterPosition(p); }
        public int GetChildAdapterPosition(View v) { return Holders.FindIndex(h => h.ItemView == v); }
        public ViewHolder GetChildViewHolder(View v) { return Holders.FirstOrDefault(h => h.ItemView == v); }

        public partial class ScrollChangeEventArgs : EventArgs { }

        public abstract partial class Adapter : Java.Lang.Object
        {
            readonly List<RecyclerView> views = new List<RecyclerView>();
            internal void Attach(RecyclerView r) { views.Add(r); }
            internal void Detach(RecyclerView r) { views.Remove(r); }
            public abstract int ItemCount { get; }
            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);
            public abstract void OnBindViewHolder(ViewHolder holder, int position);
            public virtual void OnBindViewHolder(ViewHolder holder, int position, IList<Java.Lang.Object> payloads) { OnBindViewHolder(holder, position); }
            public virtual int GetItemViewType(int position) { return 0; }
            public virtual long GetItemId(int position) { return position; }
            public virtual void OnAttachedToRecyclerView(RecyclerView recyclerView) { }
            public virtual void OnViewRecycled(Java.Lang.Object holder) { }
            public bool HasStableIds { get; set; }
            void Changed() { foreach (var r in views.ToList()) r.Post(r.Rebind); }
            public void NotifyDataSetChanged() { foreach (var r in views.ToList()) r.Rebind(); }
            public void NotifyItemChanged(int p) { NotifyDataSetChanged(); }
            public void NotifyItemChanged(int p, Java.Lang.Object payload) { NotifyDataSetChanged(); }
            public void NotifyItemInserted(int p) { NotifyDataSetChanged(); }
            public void NotifyItemRemoved(int p) { NotifyDataSetChanged(); }
            public void NotifyItemRangeChanged(int s, int c) { NotifyDataSetChanged(); }
            public void NotifyItemRangeInserted(int s, int c) { NotifyDataSetChanged(); }
            public void NotifyItemRangeRemoved(int s, int c) { NotifyDataSetChanged(); }
            public void NotifyItemMoved(int a, int b) { NotifyDataSetChanged(); }
        }

        public abstract partial class ViewHolder : Java.Lang.Object
        {
            internal int Position_ = -1;
            internal RecyclerView Owner;
            public View ItemView { get; }
            protected ViewHolder(View itemView) { ItemView = itemView; }
            public int AdapterPosition => Position_;
            public int LayoutPosition => Position_;
            public int BindingAdapterPosition => Position_;
            public int AbsoluteAdapterPosition => Position_;
            public int Position => Position_;
            public long ItemId => Position_;
            public int ItemViewType => 0;
            public bool IsRecyclable { get; set; } = true;
            public void SetIsRecyclable(bool b) { }
        }

        public abstract partial class LayoutManager : Java.Lang.Object
        {
            internal RecyclerView Recycler;
            public int ItemCount => Recycler?.GetAdapter()?.ItemCount ?? 0;
            public int ChildCount => Recycler?.ChildCount ?? 0;
            public View FindViewByPosition(int p) { return Recycler?.FindViewHolderForAdapterPosition(p)?.ItemView; }
            public virtual void ScrollToPosition(int p) { }
            public bool AutoMeasureEnabled { get; set; }
        }

        public abstract partial class OnScrollListener : Java.Lang.Object
        {
            public virtual void OnScrolled(RecyclerView recyclerView, int dx, int dy) { }
            public virtual void OnScrollStateChanged(RecyclerView recyclerView, int newState) { }
        }

        public abstract partial class ItemDecoration : Java.Lang.Object { }
        public abstract partial class ItemAnimator : Java.Lang.Object { }
        public const int ScrollStateIdle = 0, ScrollStateDragging = 1, ScrollStateSettling = 2;
    }

    public partial class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public const int Vertical = 1, Horizontal = 0;
        public LinearLayoutManager(Context context) { }
        public LinearLayoutManager(Context context, int orientation, bool reverse) { Orientation = orientation; ReverseLayout = reverse; }
        public int Orientation { get; set; } = Vertical;
        public bool ReverseLayout { get; set; }
        public bool StackFromEnd { get; set; }
        public int FindFirstVisibleItemPosition() { return ItemCount > 0 ? 0 : -1; }
        public int FindFirstCompletelyVisibleItemPosition() { return FindFirstVisibleItemPosition(); }
        public int FindLastVisibleItemPosition() { return ItemCount - 1; }
        public int FindLastCompletelyVisibleItemPosition() { return ItemCount - 1; }
        public void ScrollToPositionWithOffset(int p, int o) { }
    }

    public partial class GridLayoutManager : LinearLayoutManager
    {
        public GridLayoutManager(Context context, int spanCount) : base(context) { SpanCount = spanCount; }
        public GridLayoutManager(Context context, int spanCount, int orientation, bool reverse) : base(context, orientation, reverse) { SpanCount = spanCount; }
        public int SpanCount { get; set; }
        public SpanSizeLookup SpanSizeLookup_ { get; set; }
        public void SetSpanSizeLookup(SpanSizeLookup l) { SpanSizeLookup_ = l; }
        public abstract partial class SpanSizeLookup : Java.Lang.Object { public abstract int GetSpanSize(int position); }
    }

    public partial class StaggeredGridLayoutManager : RecyclerView.LayoutManager
    {
        public StaggeredGridLayoutManager(int spanCount, int orientation) { }
    }

    public partial class DefaultItemAnimator : RecyclerView.ItemAnimator { }

    public partial class DividerItemDecoration : RecyclerView.ItemDecoration
    {
        public const int Vertical = 1, Horizontal = 0;
        public DividerItemDecoration(Context context, int orientation) { }
    }
}

namespace AndroidX.ViewPager.Widget
{
    public abstract partial class PagerAdapter : Java.Lang.Object
    {
        internal event Action Changed;
        public abstract int Count { get; }
        public virtual Java.Lang.Object InstantiateItem(ViewGroup container, int position) { throw new NotSupportedException(); }
        public virtual void DestroyItem(ViewGroup container, int position, Java.Lang.Object obj) { }
        public virtual bool IsViewFromObject(View view, Java.Lang.Object obj) { return view == obj; }
        public virtual Java.Lang.ICharSequence GetPageTitleFormatted(int position) { return null; }
        public virtual int GetItemPosition(Java.Lang.Object obj) { return -1; }
        public virtual void SetPrimaryItem(ViewGroup container, int position, Java.Lang.Object obj) { }
        public virtual void StartUpdate(ViewGroup container) { }
        public virtual void FinishUpdate(ViewGroup container) { }
        public void NotifyDataSetChanged() { Changed?.Invoke(); }
        public string PageTitle(int position) { return GetPageTitleFormatted(position)?.ToString() ?? ("Page " + (position + 1)); }
    }

    public partial class ViewPager : ViewGroup
    {
        PagerAdapter adapter;
        int current;
        readonly List<View> pages = new List<View>();
        public ViewPager(Context context) : base(context) { }
        public ViewPager(Context context, IAttributeSet attrs) : base(context) { }
        public event EventHandler<PageSelectedEventArgs> PageSelected;
        public event EventHandler<PageScrolledEventArgs> PageScrolled;
        public event EventHandler<PageScrollStateChangedEventArgs> PageScrollStateChanged;
        internal event Action AdapterChanged;
        public int OffscreenPageLimit { get; set; } = 1;
        public IReadOnlyList<View> Pages => pages;

        public PagerAdapter Adapter
        {
            get => adapter;
            set
            {
                adapter = value;
                if (value != null) value.Changed += Populate;
                Populate();
            }
        }

        /// <summary>Every page is made at once; the screen shows the current one.</summary>
        void Populate()
        {
            foreach (var p in pages) RemoveView(p);
            pages.Clear();
            if (adapter == null) return;
            for (int i = 0; i < adapter.Count; i++)
            {
                var o = adapter.InstantiateItem(this, i);
                View v = o as View ?? (o as FragmentCore)?.View;
                if (v != null && v.Parent != this) AddView(v);
                pages.Add(v);
            }
            if (current >= adapter.Count) current = 0;
            ShowCurrent();
            AdapterChanged?.Invoke();
        }

        void ShowCurrent()
        {
            for (int i = 0; i < pages.Count; i++) if (pages[i] != null) pages[i].Visibility = i == current ? ViewStates.Visible : ViewStates.Gone;
        }

        public int CurrentItem
        {
            get => current;
            set => SetCurrentItem(value, false);
        }

        public void SetCurrentItem(int item, bool smooth)
        {
            if (adapter == null || item < 0 || item >= adapter.Count) return;
            bool changed = item != current;
            current = item;
            ShowCurrent();
            if (changed) PageSelected?.Invoke(this, new PageSelectedEventArgs(item));
        }

        public void AddOnPageChangeListener(IOnPageChangeListener l) { PageSelected += (s, e) => l.OnPageSelected(e.Position); }
        public void SetPageTransformer(bool reverse, Java.Lang.Object t) { }

        public interface IOnPageChangeListener
        {
            void OnPageScrollStateChanged(int state);
            void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels);
            void OnPageSelected(int position);
        }

        public partial class PageSelectedEventArgs : EventArgs
        {
            public int Position { get; }
            public PageSelectedEventArgs(int position) { Position = position; }
        }

        public partial class PageScrolledEventArgs : EventArgs
        {
            public int Position { get; }
            public float PositionOffset { get; }
            public int PositionOffsetPixels { get; }
        }

        public partial class PageScrollStateChangedEventArgs : EventArgs
        {
            public int State { get; }
        }
    }
}

namespace AndroidX.Fragment.App
{
    /// <summary>Pages are fragments: each is added to the activity and its view becomes the page.</summary>
    public abstract partial class FragmentPagerAdapter : AndroidX.ViewPager.Widget.PagerAdapter
    {
        readonly FragmentManager manager;
        readonly Dictionary<int, Fragment> made = new Dictionary<int, Fragment>();
        protected FragmentPagerAdapter(FragmentManager fm) { manager = fm; }
        protected FragmentPagerAdapter(FragmentManager fm, int behavior) { manager = fm; }
        public abstract Fragment GetItem(int position);
        public const int BehaviorResumeOnlyCurrentFragment = 1, BehaviorSetUserVisibleHint = 0;

        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            if (!made.TryGetValue(position, out var f) || !f.IsAdded)
            {
                f = GetItem(position);
                made[position] = f;
                var holder = new FrameLayout(container.Context);
                container.AddView(holder);
                manager.Add(f, 0, "android:switcher:" + container.Id + ":" + position);
                if (f.View != null) holder.AddView(f.View);
                return holder;
            }
            return f.View?.Parent;
        }

        public override bool IsViewFromObject(View view, Java.Lang.Object obj) { return view == obj; }
    }

    public abstract partial class FragmentStatePagerAdapter : FragmentPagerAdapter
    {
        protected FragmentStatePagerAdapter(FragmentManager fm) : base(fm) { }
        protected FragmentStatePagerAdapter(FragmentManager fm, int behavior) : base(fm) { }
    }
}

namespace AndroidX.SwipeRefreshLayout.Widget
{
    public partial class SwipeRefreshLayout : ViewGroup
    {
        public SwipeRefreshLayout(Context context) : base(context) { }
        public SwipeRefreshLayout(Context context, IAttributeSet attrs) : base(context) { }
        public bool Refreshing { get; set; }
        public event EventHandler Refresh;
        public void SetColorSchemeColors(params int[] colors) { }
        public void SetColorSchemeResources(params int[] ids) { }
        public void SetProgressBackgroundColorSchemeColor(int c) { }
        public void SetOnRefreshListener(IOnRefreshListener l) { Refresh += (s, e) => l.OnRefresh(); }
        public void SetDistanceToTriggerSync(int d) { }

        /// <summary>The device's "refresh ID": a pull, when enabled.</summary>
        public bool Pull()
        {
            if (!Enabled || Refresh == null) return false;
            Refreshing = true;
            Refresh(this, EventArgs.Empty);
            return true;
        }

        public interface IOnRefreshListener { void OnRefresh(); }
    }
}

namespace AndroidX.CardView.Widget
{
    public partial class CardView : FrameLayout
    {
        public CardView(Context context) : base(context) { }
        public CardView(Context context, IAttributeSet attrs) : base(context) { }
        public float CardElevation { get; set; }
        public float Radius { get; set; }
        public void SetCardBackgroundColor(global::Android.Graphics.Color c) { }
        public void SetCardBackgroundColor(int c) { }
    }
}

namespace AndroidX.CoordinatorLayout.Widget
{
    public partial class CoordinatorLayout : ViewGroup
    {
        public CoordinatorLayout(Context context) : base(context) { }
        public CoordinatorLayout(Context context, IAttributeSet attrs) : base(context) { }
    }
}

namespace AndroidX.AppCompat.Widget
{
    public partial class LinearLayoutCompat : LinearLayout
    {
        public LinearLayoutCompat(Context context) : base(context) { }
        public LinearLayoutCompat(Context context, IAttributeSet attrs) : base(context) { }
    }

    /// <summary>The AppCompat search box: the framework one (queries, listener, event arguments) with its own close event.</summary>
    public partial class SearchView : global::Android.Widget.SearchView
    {
        public SearchView(Context context) : base(context) { }
        public SearchView(Context context, IAttributeSet attrs) : base(context) { }
        public int MaxWidth { get; set; }
        public new event EventHandler<CloseEventArgs> Close;
        public void SetSearchableInfo(global::Android.App.SearchableInfo info) { }
        public void OnActionViewExpanded() { }
        public void OnActionViewCollapsed() { }
        public void ClearFocus_() { }

        public partial class CloseEventArgs : EventArgs { public bool Handled { get; set; } }
    }
}

namespace Android.App
{
    public partial class SearchableInfo : Java.Lang.Object { }

    public partial class SearchManager : Java.Lang.Object
    {
        public SearchableInfo GetSearchableInfo(ComponentName name) { return new SearchableInfo(); }
    }
}

namespace Google.Android.Material.FloatingActionButton
{
    public partial class FloatingActionButton : ImageButton
    {
        public FloatingActionButton(Context context) : base(context) { }
        public FloatingActionButton(Context context, IAttributeSet attrs) : base(context) { }
        public void Show() { Visibility = ViewStates.Visible; }
        public void Hide() { Visibility = ViewStates.Gone; }
        public global::Android.Content.Res.ColorStateList BackgroundTintList { get; set; }
    }
}

namespace Google.Android.Material.Tabs
{
    /// <summary>Tabs: from a ViewPager's page titles, or added by the app; "tab N" selects one.</summary>
    public partial class TabLayout : HorizontalScrollView
    {
        readonly List<Tab> tabs = new List<Tab>();
        AndroidX.ViewPager.Widget.ViewPager pager;
        public TabLayout(Context context) : base(context) { }
        public TabLayout(Context context, IAttributeSet attrs) : base(context) { }
        public event EventHandler<TabSelectedEventArgs> TabSelected;
        public event EventHandler<TabUnselectedEventArgs> TabUnselected;
        public event EventHandler<TabReselectedEventArgs> TabReselected;
        public int TabCount => tabs.Count;
        public int SelectedTabPosition { get; private set; }
        public int TabMode { get; set; }
        public int TabGravity { get; set; }
        public const int ModeScrollable = 0, ModeFixed = 1, GravityFill = 0, GravityCenter = 1;
        public IReadOnlyList<Tab> Tabs => tabs;

        public Tab NewTab() { return new Tab { Parent = this }; }
        public void AddTab(Tab tab) { tab.Parent = this; tab.Position = tabs.Count; tabs.Add(tab); }
        public void AddTab(Tab tab, bool selected) { AddTab(tab); if (selected) Select(tab.Position); }
        public Tab GetTabAt(int index) { return index >= 0 && index < tabs.Count ? tabs[index] : null; }
        public void RemoveAllTabs() { tabs.Clear(); }
        public void SetTabTextColors(int normal, int selected) { }
        public void SetSelectedTabIndicatorColor(int c) { }
        public void SetOnTabSelectedListener(IOnTabSelectedListener l) { TabSelected += (s, e) => l.OnTabSelected(e.Tab); }
        public void AddOnTabSelectedListener(IOnTabSelectedListener l) { SetOnTabSelectedListener(l); }

        public void SetupWithViewPager(AndroidX.ViewPager.Widget.ViewPager viewPager)
        {
            pager = viewPager;
            void Fill()
            {
                tabs.Clear();
                if (viewPager.Adapter == null) return;
                for (int i = 0; i < viewPager.Adapter.Count; i++) AddTab(NewTab().SetText(viewPager.Adapter.PageTitle(i)));
                SelectedTabPosition = viewPager.CurrentItem;
            }
            viewPager.AdapterChanged += Fill;
            viewPager.PageSelected += (s, e) => { if (SelectedTabPosition != e.Position) { SelectedTabPosition = e.Position; TabSelected?.Invoke(this, new TabSelectedEventArgs(GetTabAt(e.Position))); } };
            Fill();
        }

        /// <summary>The device's "tab N".</summary>
        public void Select(int index)
        {
            if (index < 0 || index >= tabs.Count) return;
            int old = SelectedTabPosition;
            SelectedTabPosition = index;
            if (old != index) TabUnselected?.Invoke(this, new TabUnselectedEventArgs(GetTabAt(old)));
            TabSelected?.Invoke(this, new TabSelectedEventArgs(tabs[index]));
            if (old == index) TabReselected?.Invoke(this, new TabReselectedEventArgs(tabs[index]));
            if (pager != null) pager.SetCurrentItem(index, true);
        }

        public partial class Tab : Java.Lang.Object
        {
            internal TabLayout Parent;
            public int Position { get; internal set; }
            public string Text { get; private set; }
            public Java.Lang.Object Tag { get; set; }
            public View CustomView { get; set; }
            public Tab SetText(string text) { Text = text; return this; }
            public Tab SetText(int id) { Text = global::Android.Content.Res.Resources.Instance.GetString(id); return this; }
            public Tab SetIcon(int id) { return this; }
            public Tab SetCustomView(View v) { CustomView = v; return this; }
            public Tab SetTag(Java.Lang.Object t) { Tag = t; return this; }
            public void Select() { Parent?.Select(Position); }
            public bool IsSelected => Parent != null && Parent.SelectedTabPosition == Position;
            TabView view;
            public TabView View => view ??= new TabView(Parent?.Context);
        }

        public partial class TabView : LinearLayout
        {
            public TabView(Context context) : base(context) { }
        }

        public interface IOnTabSelectedListener
        {
            void OnTabReselected(Tab tab);
            void OnTabSelected(Tab tab);
            void OnTabUnselected(Tab tab);
        }

        public partial class TabSelectedEventArgs : EventArgs
        {
            public Tab Tab { get; }
            public TabSelectedEventArgs(Tab tab) { Tab = tab; }
        }

        public partial class TabUnselectedEventArgs : EventArgs
        {
            public Tab Tab { get; }
            public TabUnselectedEventArgs(Tab tab) { Tab = tab; }
        }

        public partial class TabReselectedEventArgs : EventArgs
        {
            public Tab Tab { get; }
            public TabReselectedEventArgs(Tab tab) { Tab = tab; }
        }
    }
}

namespace Google.Android.Material.BottomNavigation
{
    public partial class BottomNavigationView : FrameLayout, IXmlConfigured
    {
        public BottomNavigationView(Context context) : base(context) { }
        public BottomNavigationView(Context context, IAttributeSet attrs) : base(context) { }
        public MenuImpl Menu { get; } = new MenuImpl();
        public int SelectedItemId { get; set; }
        public event EventHandler<NavigationItemSelectedEventArgs> NavigationItemSelected;
        public void InflateMenu(int resId) { new MenuInflater(Context).Inflate(resId, Menu); }

        public void Configure(System.Xml.Linq.XElement e, Func<string, string> resolve)
        {
            string menu = (string)e.Attribute((System.Xml.Linq.XNamespace)"http://schemas.android.com/apk/res-auto" + "menu");
            if (menu != null) InflateMenu(Host.ResValue("Menu", menu.Split('/')[1]));
        }

        /// <summary>The device's "tap ID" on one of its items.</summary>
        public bool SelectItem(IMenuItem item)
        {
            if (NavigationItemSelected == null) return false;
            SelectedItemId = item.ItemId;
            NavigationItemSelected(this, new NavigationItemSelectedEventArgs(true, item));
            return true;
        }

        public partial class NavigationItemSelectedEventArgs : EventArgs
        {
            public bool Handled { get; set; }
            public IMenuItem Item { get; }
            public NavigationItemSelectedEventArgs(bool handled, IMenuItem item) { Handled = handled; Item = item; }
        }
    }
}

namespace Google.Android.Material.Snackbar
{
    public partial class Snackbar : Java.Lang.Object
    {
        public const int LengthShort = -1, LengthLong = 0, LengthIndefinite = -2;
        readonly string text;
        public string ActionText { get; private set; }
        public Action<View> ActionHandler { get; private set; }
        public View View { get; }
        Snackbar(View v, string text) { View = v; this.text = text; }
        public static Snackbar Make(View view, string text, int duration) { return new Snackbar(view, text); }
        public static Snackbar Make(View view, int resId, int duration) { return new Snackbar(view, view.Context.GetString(resId)); }
        public Snackbar SetAction(string text, Action<View> action) { ActionText = text; ActionHandler = action; return this; }
        public Snackbar SetAction(string text, View.IOnClickListener l) { return SetAction(text, v => l.OnClick(v)); }
        public Snackbar SetActionTextColor(global::Android.Graphics.Color c) { return this; }
        public Snackbar SetDuration(int d) { return this; }
        public void Dismiss() { Host.Snackbars.Remove(this); }

        public void Show()
        {
            Host.Snackbars.Add(this);
            Host.Print("snackbar: " + text + (ActionText != null ? " [" + ActionText + "]" : ""));
        }

        public override string ToString() { return text; }
    }
}

namespace StandIn
{
    public static partial class Host
    {
        public static readonly List<Google.Android.Material.Snackbar.Snackbar> Snackbars = new List<Google.Android.Material.Snackbar.Snackbar>();
    }
}

namespace AndroidX.Core.App
{
    public partial class NotificationCompat : Java.Lang.Object
    {
        public const int PriorityDefault = 0, PriorityHigh = 1, PriorityMax = 2, PriorityLow = -1, DefaultAll = -1, VisibilityPublic = 1;

        public partial class Builder : Java.Lang.Object
        {
            readonly Notification n = new Notification();
            public Builder(Context context) { }
            public Builder(Context context, string channelId) { }
            public Builder SetContentTitle(string s) { n.ContentTitle = s; return this; }
            public Builder SetContentText(string s) { n.ContentText = s; return this; }
            public Builder SetSmallIcon(int id) { return this; }
            public Builder SetLargeIcon(global::Android.Graphics.Bitmap b) { return this; }
            public Builder SetContentIntent(PendingIntent p) { n.ContentIntent = p; return this; }
            public Builder SetAutoCancel(bool b) { return this; }
            public Builder SetOngoing(bool b) { return this; }
            public Builder SetPriority(int p) { return this; }
            public Builder SetStyle(Style s) { return this; }
            public Builder SetChannelId(string id) { return this; }
            public Builder SetDefaults(int d) { return this; }
            public Builder SetSound(global::Android.Net.Uri uri) { return this; }
            public Builder SetVibrate(long[] p) { return this; }
            public Builder SetVisibility(int v) { return this; }
            public Builder SetCategory(string c) { return this; }
            public Builder SetNumber(int c) { return this; }
            public Builder SetColor(int c) { return this; }
            public Builder SetWhen(long w) { return this; }
            public Builder AddAction(Action a) { return this; }
            public Builder AddAction(int icon, string title, PendingIntent p) { return this; }
            public Notification Build() { return n; }
        }

        public partial class Style : Java.Lang.Object { }

        public partial class BigTextStyle : Style
        {
            public BigTextStyle BigText(string s) { return this; }
            public BigTextStyle SetBigContentTitle(string s) { return this; }
        }

        public partial class Action : Java.Lang.Object
        {
            public partial class Builder : Java.Lang.Object
            {
                public Builder(int icon, Java.Lang.ICharSequence title, PendingIntent intent) { }
                public Builder(int icon, string title, PendingIntent intent) { }
                public Action Build() { return new Action(); }
            }
        }
    }

    public partial class NotificationManagerCompat : Java.Lang.Object
    {
        public static NotificationManagerCompat From(Context c) { return new NotificationManagerCompat(); }
        public void Notify(int id, Notification n) { Host.Notify(id, n); }
    }
}

// Stand-in for Material's bottom sheet state (the network map collapses its search sheet).
namespace Google.Android.Material.BottomSheet
{
    public partial class BottomSheetBehavior
    {
        public const int StateExpanded = 3, StateCollapsed = 4, StateHidden = 5;
        public int State { get; set; } = StateCollapsed;
    }
}
