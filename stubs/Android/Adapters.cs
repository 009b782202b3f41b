// Stand-in for Android.Widget's adapter views: ListView, GridView, Spinner, ExpandableListView and
// AutoComplete lists show every row their adapter makes (GetView for each position), so the device
// can list them and tap one; adapters, filters and the framework SearchView.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Util;
using Android.Views;
using StandIn;

namespace Android.Widget
{
    public interface IAdapter
    {
        int Count { get; }
        Java.Lang.Object GetItem(int position);
        long GetItemId(int position);
        View GetView(int position, View convertView, ViewGroup parent);
    }

    public interface IListAdapter : IAdapter { }
    public interface ISpinnerAdapter : IAdapter { }

    public interface IFilterable
    {
        Filter Filter { get; }
    }

    public abstract partial class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
    {
        internal event Action Changed;
        public abstract int Count { get; }
        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);
        public virtual View GetDropDownView(int position, View convertView, ViewGroup parent) { return GetView(position, convertView, parent); }
        public virtual bool HasStableIds => false;
        public virtual bool IsEmpty => Count == 0;
        public virtual int ViewTypeCount => 1;
        public virtual int GetItemViewType(int position) { return 0; }
        public virtual bool IsEnabled(int position) { return true; }
        public void NotifyDataSetChanged() { Changed?.Invoke(); }
        public void NotifyDataSetInvalidated() { Changed?.Invoke(); }
    }

    public abstract partial class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }
        public override Java.Lang.Object GetItem(int position) { object v = this[position]; return v as Java.Lang.Object ?? new Java.Lang.String(v?.ToString() ?? ""); }
    }

    public partial class ArrayAdapter : BaseAdapter, IFilterable
    {
        protected readonly Context context;
        protected readonly int resource;
        protected readonly List<object> items;
        int dropDownResource;
        public ArrayAdapter(Context context, int resource, System.Collections.IEnumerable items) { this.context = context; this.resource = resource; this.items = items.Cast<object>().ToList(); }
        public override int Count => items.Count;
        public override Java.Lang.Object GetItem(int position) { return new Java.Lang.String(items[position]?.ToString()); }
        public override long GetItemId(int position) { return position; }
        public void SetDropDownViewResource(int resource) { dropDownResource = resource; }
        public Context Context => context;
        public void Add(object o) { items.Add(o); NotifyDataSetChanged(); }
        public void Clear() { items.Clear(); NotifyDataSetChanged(); }
        public Filter Filter => null;

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var tv = new TextView(context) { Text = items[position]?.ToString() };
            return tv;
        }
    }

    public partial class ArrayAdapter<T> : ArrayAdapter
    {
        public ArrayAdapter(Context context, int resource) : base(context, resource, new List<T>()) { }
        public ArrayAdapter(Context context, int resource, IList<T> items) : base(context, resource, items) { }
        public ArrayAdapter(Context context, int resource, T[] items) : base(context, resource, items) { }
        public ArrayAdapter(Context context, int resource, int textViewResourceId, IList<T> items) : base(context, resource, items) { }
        public new T GetItem(int position) { return (T)items[position]; }
        public void Add(T item) { base.Add(item); }
    }

    public abstract partial class Filter : Java.Lang.Object
    {
        protected abstract FilterResults PerformFiltering(Java.Lang.ICharSequence constraint);
        protected abstract void PublishResults(Java.Lang.ICharSequence constraint, FilterResults results);
        public void InvokeFilter(string constraint) { InvokeFilter(new Java.Lang.String(constraint ?? "")); }
        public void InvokeFilter(Java.Lang.ICharSequence constraint)
        {
            var r = PerformFiltering(constraint);
            PublishResults(constraint, r);
        }

        public partial class FilterResults : Java.Lang.Object
        {
            public Java.Lang.Object Values { get; set; }
            public int Count { get; set; }
        }
    }

    public abstract partial class AdapterView : ViewGroup
    {
        protected AdapterView(Context context) : base(context) { }
        public event EventHandler<ItemClickEventArgs> ItemClick;
        public event EventHandler<ItemLongClickEventArgs> ItemLongClick;
        public event EventHandler<ItemSelectedEventArgs> ItemSelected;
        public event EventHandler<NothingSelectedEventArgs> NothingSelected;
        public IOnItemClickListener OnItemClickListener { get; set; }

        public virtual bool PerformItemClick(View view, int position, long id)
        {
            OnItemClickListener?.OnItemClick(this, view, position, id);
            if (ItemClick == null) return OnItemClickListener != null;
            ItemClick(this, new ItemClickEventArgs(this, view, position, id));
            return true;
        }

        public bool PerformItemLongClick(View view, int position, long id)
        {
            if (ItemLongClick == null) return false;
            ItemLongClick(this, new ItemLongClickEventArgs(true, this, view, position, id));
            return true;
        }

        protected void RaiseSelected(View view, int position) { ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, view, position, position)); }
        public bool HasItemClick => ItemClick != null || OnItemClickListener != null;

        public interface IOnItemClickListener { void OnItemClick(AdapterView parent, View view, int position, long id); }

        public partial class ItemClickEventArgs : EventArgs
        {
            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
        }

        public partial class ItemLongClickEventArgs : EventArgs
        {
            public bool Handled { get; set; }
            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
            public ItemLongClickEventArgs(bool handled, AdapterView parent, View view, int position, long id) { Handled = handled; Parent = parent; View = view; Position = position; Id = id; }
        }

        public partial class ItemSelectedEventArgs : EventArgs
        {
            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
            public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
        }

        public partial class NothingSelectedEventArgs : EventArgs { }
    }

    /// <summary>An adapter view whose rows are every view its adapter makes.</summary>
    public abstract partial class AdapterViewBase<TAdapter> : AdapterView where TAdapter : class, IAdapter
    {
        TAdapter adapter;
        protected AdapterViewBase(Context context) : base(context) { }

        public virtual TAdapter Adapter
        {
            get => adapter;
            set
            {
                adapter = value;
                if (value is BaseAdapter b) b.Changed += Refresh;
                Refresh();
            }
        }

        public void Refresh()
        {
            RemoveAllViews();
            if (adapter == null) return;
            for (int i = 0; i < adapter.Count; i++) AddView(adapter.GetView(i, null, this));
        }

        public int Count => adapter?.Count ?? 0;
        public Java.Lang.Object GetItemAtPosition(int position) { return adapter.GetItem(position); }
    }

    public partial class AbsListView : AdapterViewBase<IListAdapter>
    {
        public AbsListView(Context context) : base(context) { }
        public AbsListView(Context context, IAttributeSet attrs) : base(context) { }
        public bool TextFilterEnabled { get; set; }
        public ChoiceMode ChoiceMode { get; set; }
        public bool FastScrollEnabled { get; set; }
        public int FirstVisiblePosition => 0;
        public event EventHandler<ScrollEventArgs> Scroll;
        public void SetItemChecked(int position, bool value) { }
        public void SmoothScrollToPosition(int p) { }

        public partial class ScrollEventArgs : EventArgs
        {
            public int FirstVisibleItem { get; }
            public int VisibleItemCount { get; }
            public int TotalItemCount { get; }
        }
    }

    public enum ChoiceMode { None = 0, Single = 1, Multiple = 2 }

    public partial class ListView : AbsListView
    {
        public ListView(Context context) : base(context) { }
        public ListView(Context context, IAttributeSet attrs) : base(context) { }
        public int DividerHeight { get; set; }
        public void AddHeaderView(View v) { }
        public void AddFooterView(View v) { }
        public void SetSelection(int p) { }
        public void SetSelectionAfterHeaderView() { }
    }

    public partial class GridView : AbsListView
    {
        public GridView(Context context) : base(context) { }
        public GridView(Context context, IAttributeSet attrs) : base(context) { }
        public int NumColumns { get; set; }
    }

    public partial class Spinner : AdapterViewBase<ISpinnerAdapter>
    {
        int selected = -1;
        public Spinner(Context context) : base(context) { }
        public Spinner(Context context, IAttributeSet attrs) : base(context) { }
        public override ISpinnerAdapter Adapter { get => base.Adapter; set { base.Adapter = value; if (value != null && value.Count > 0) SetSelection(0); } }
        public int SelectedItemPosition => selected;
        public Java.Lang.Object SelectedItem => selected >= 0 && Adapter != null && selected < Adapter.Count ? Adapter.GetItem(selected) : null;
        public long SelectedItemId => selected;
        public string Prompt { get; set; }
        public void SetSelection(int position) { SetSelection(position, false); }

        public virtual void SetSelection(int position, bool animate)
        {
            if (position == selected) return;
            selected = position;
            Post(() => RaiseSelected(GetChildAt(position), position));
        }

        /// <summary>The device's "pick ID N".</summary>
        public void Pick(int position)
        {
            selected = position;
            RaiseSelected(GetChildAt(position), position);
        }
    }

    public partial class AutoCompleteList : ListView
    {
        public AutoCompleteList(Context context) : base(context) { }
    }

    public interface IExpandableListAdapter
    {
        int GroupCount { get; }
        int GetChildrenCount(int groupPosition);
        View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent);
        View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent);
    }

    public abstract partial class BaseExpandableListAdapter : Java.Lang.Object, IExpandableListAdapter
    {
        internal event Action Changed;
        public abstract int GroupCount { get; }
        public abstract int GetChildrenCount(int groupPosition);
        public abstract Java.Lang.Object GetGroup(int groupPosition);
        public abstract Java.Lang.Object GetChild(int groupPosition, int childPosition);
        public abstract long GetGroupId(int groupPosition);
        public abstract long GetChildId(int groupPosition, int childPosition);
        public abstract bool HasStableIds { get; }
        public abstract View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent);
        public abstract View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent);
        public abstract bool IsChildSelectable(int groupPosition, int childPosition);
        public void NotifyDataSetChanged() { Changed?.Invoke(); }
    }

    /// <summary>Groups are shown expanded, each followed by its children; "item LIST N" counts groups
    /// and children in that order.</summary>
    public partial class ExpandableListView : ListView
    {
        IExpandableListAdapter adapter;
        public readonly List<(int group, int child)> Rows = new List<(int, int)>();
        public ExpandableListView(Context context) : base(context) { }
        public ExpandableListView(Context context, IAttributeSet attrs) : base(context) { }
        public event EventHandler<ChildClickEventArgs> ChildClick;
        public event EventHandler<GroupClickEventArgs> GroupClick;
        public event EventHandler<GroupExpandEventArgs> GroupExpand;
        public event EventHandler<GroupCollapseEventArgs> GroupCollapse;
        public IExpandableListAdapter ExpandableListAdapter => adapter;

        public void SetAdapter(IExpandableListAdapter a)
        {
            adapter = a;
            if (a is BaseExpandableListAdapter b) b.Changed += Rebuild;
            Rebuild();
        }

        void Rebuild()
        {
            RemoveAllViews();
            Rows.Clear();
            if (adapter == null) return;
            for (int g = 0; g < adapter.GroupCount; g++)
            {
                AddView(adapter.GetGroupView(g, true, null, this));
                Rows.Add((g, -1));
                int n = adapter.GetChildrenCount(g);
                for (int c = 0; c < n; c++)
                {
                    AddView(adapter.GetChildView(g, c, c == n - 1, null, this));
                    Rows.Add((g, c));
                }
            }
        }

        public bool ExpandGroup(int g) { return true; }
        public bool CollapseGroup(int g) { return true; }
        public bool IsGroupExpanded(int g) { return true; }
        public void SetGroupIndicator(Android.Graphics.Drawables.Drawable d) { }

        public override bool PerformItemClick(View view, int position, long id)
        {
            var (g, c) = Rows[position];
            if (c < 0)
            {
                if (GroupClick == null) return false;
                GroupClick(this, new GroupClickEventArgs(false, this, view, g, g));
                return true;
            }
            if (ChildClick == null) return false;
            ChildClick(this, new ChildClickEventArgs(false, this, view, g, c, c));
            return true;
        }

        public partial class ChildClickEventArgs : EventArgs
        {
            public bool Handled { get; set; }
            public ExpandableListView Parent { get; }
            public View ClickedView { get; }
            public int GroupPosition { get; }
            public int ChildPosition { get; }
            public long Id { get; }
            public ChildClickEventArgs(bool handled, ExpandableListView parent, View v, int g, int c, long id) { Handled = handled; Parent = parent; ClickedView = v; GroupPosition = g; ChildPosition = c; Id = id; }
        }

        public partial class GroupClickEventArgs : EventArgs
        {
            public bool Handled { get; set; }
            public ExpandableListView Parent { get; }
            public View ClickedView { get; }
            public int GroupPosition { get; }
            public long Id { get; }
            public GroupClickEventArgs(bool handled, ExpandableListView parent, View v, int g, long id) { Handled = handled; Parent = parent; ClickedView = v; GroupPosition = g; Id = id; }
        }

        public partial class GroupExpandEventArgs : EventArgs { public int GroupPosition { get; set; } }
        public partial class GroupCollapseEventArgs : EventArgs { public int GroupPosition { get; set; } }
    }

    /// <summary>The framework search box: "search TEXT" types into it and submits.</summary>
    public partial class SearchView : LinearLayout
    {
        public SearchView(Context context) : base(context) { }
        public SearchView(Context context, IAttributeSet attrs) : base(context) { }
        public string Query { get; private set; } = "";
        public string QueryHint { get; set; }
        public bool Iconified { get; set; }
        public bool SubmitButtonEnabled { get; set; }
        public event EventHandler<QueryTextChangeEventArgs> QueryTextChange;
        public event EventHandler<QueryTextSubmitEventArgs> QueryTextSubmit;
        public event EventHandler Close;
        public void SetIconifiedByDefault(bool b) { }
        public void SetQuery(string q, bool submit) { Query = q ?? ""; QueryTextChange?.Invoke(this, new QueryTextChangeEventArgs(true, Query)); if (submit) QueryTextSubmit?.Invoke(this, new QueryTextSubmitEventArgs(true, Query)); }
        public void SetOnQueryTextListener(IOnQueryTextListener l) { QueryTextChange += (s, e) => l.OnQueryTextChange(e.NewText); QueryTextSubmit += (s, e) => l.OnQueryTextSubmit(e.Query); }

        public interface IOnQueryTextListener
        {
            bool OnQueryTextChange(string newText);
            bool OnQueryTextSubmit(string query);
        }

        public partial class QueryTextChangeEventArgs : EventArgs
        {
            public bool Handled { get; set; }
            public string NewText { get; }
            public QueryTextChangeEventArgs(bool handled, string text) { Handled = handled; NewText = text; }
        }

        public partial class QueryTextSubmitEventArgs : EventArgs
        {
            public bool Handled { get; set; }
            public string Query { get; }
            public QueryTextSubmitEventArgs(bool handled, string query) { Handled = handled; Query = query; }
        }
    }
}
