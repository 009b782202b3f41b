/*
 * Adapts ModelSubscribe rows, parsed from JSON, to a RecyclerView for CMChanelList. It keeps two
 * lists: _originalData holds every loaded row, and _items holds what is displayed. Both start as
 * the same list, and the nested filter later replaces _items with a filtered copy. A null entry in
 * _items is a loading placeholder with its own view type and view holder. Tapping a row opens
 * CMSent for that channel with request code 201, which CMChanelList checks in OnActivityResult.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Newtonsoft.Json;
using CyviMex.Helpers;
using CyviMex.Models;

namespace CyviMex
{
    public class CMChanelListRecyclerViewAdapter : AndroidX.RecyclerView.Widget.RecyclerView.Adapter, IFilterable
    {
        /// <summary>
        /// Used to resolve the theme's selectableItemBackground; the resulting resource id is
        /// stored in mBackground and set on every item row for touch feedback.
        /// </summary>
        private readonly Android.Util.TypedValue mTypedValue = new Android.Util.TypedValue();
        private int mBackground;
        /// <summary>
        /// The full row set. It is the same list object as _items until the filter first publishes
        /// a result.
        /// </summary>
        private List<ModelSubscribe> _originalData;
        /// <summary>
        /// Displayed rows, possibly filtered, and possibly ending with a null loading placeholder.
        /// </summary>
        private List<ModelSubscribe> _items;
        private Android.Content.Res.Resources mResource;
        private readonly Activity ctx;
        private RecyclerView recyclerView;
        public Android.Widget.Filter Filter { get; private set; }
        private readonly int VIEW_TYPE_ITEM = 0;
        private readonly int VIEW_TYPE_LOADING = 1;
        AndroidX.SwipeRefreshLayout.Widget.SwipeRefreshLayout swrl;
        ProgressDialog progressDialogLoading;

        /// <summary>
        /// Reads _items directly, so it throws when _items is null, whereas getItemCount returns 0
        /// in that case.
        /// </summary>
        public override int ItemCount
        {
            get { return this._items.Count; }
        }

        public int getItemCount()
        {
            if (_items != null)
            {
                return _items.Count;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// null adds the placeholder to the displayed list. JSON rows are appended to
        /// _originalData. Until the first filter result is published, _items and _originalData are
        /// the same list; after that, the rows are appended to _items too, so they show at once
        /// either way.
        /// </summary>
        public void addItem(string items)
        {
            if (items == null)
            {
                _items.Add(null);
            }
            else
            {
                List<ModelSubscribe> data = JsonConvert.DeserializeObject<List<ModelSubscribe>>(items);
                if (data.Count != 0)
                {
                    _originalData.AddRange(data);
                    if (_items != _originalData) _items.AddRange(data);
                }
            }
        }

        /// <summary>
        /// Removes only from the displayed list. While _items is still the same object as
        /// _originalData, the entry leaves both. Callers must send the matching notify themselves.
        /// </summary>
        public void removeItem(int pos)
        {
            _items.RemoveAt(pos);
        }

        /// <summary>
        /// Dispatches on the holder's runtime type: item holders get their text bound, and loading
        /// holders go to showLoadingView. Any exception while binding is swallowed.
        /// </summary>
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            CarAccidentViewHolder vItem = holder as CarAccidentViewHolder;

            try
            {
                if (vItem != null)
                {
                    itemItemRows((CarAccidentViewHolder)holder, position);
                }
                else if (holder is LoadingViewHolder)
                {
                    showLoadingView((LoadingViewHolder)holder, position);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Filters on a worker thread, then publishes the match list on the UI thread as the
        /// adapter's new _items.
        /// </summary>
        class CMChanelListFilter : Android.Widget.Filter
        {
            private readonly CMChanelListRecyclerViewAdapter _adapter;

            public CMChanelListFilter(CMChanelListRecyclerViewAdapter adapter)
            {
                _adapter = adapter;
            }

            /// <summary>
            /// Runs on a worker thread. The match is a case-insensitive substring test on four
            /// fields, so an empty constraint matches every row. Null entries (loading rows) are
            /// skipped, and a null field does not match.
            /// </summary>
            protected override FilterResults PerformFiltering(Java.Lang.ICharSequence constraint)
            {
                var returnObj = new FilterResults();
                var filteredData = new List<ModelSubscribe>();

                // Ties _originalData back to the displayed list when it is missing, so the filter
                // always has a source.
                if (_adapter._originalData == null)
                    _adapter._originalData = _adapter._items;

                // A null constraint returns results with no Values, and PublishResults then shows
                // _originalData unchanged.
                if (constraint == null) return returnObj;

                if (_adapter._originalData != null && _adapter._originalData.Any())
                {
                    // Compare constraint to all values coerced to lower case
                    try
                    {
                        filteredData.AddRange(_adapter._originalData.Where(item => item != null && ((item.channelName?.ToLower().Contains(constraint.ToString().ToLower()) ?? false) || (item.SystemDescription?.ToLower().Contains(constraint.ToString().ToLower()) ?? false) || (item.sender?.ToLower().Contains(constraint.ToString().ToLower()) ?? false) || (item.sentTime?.ToLower().Contains(constraint.ToString().ToLower()) ?? false))));

                    }
                    catch { }
                }
                // Set the Java Object values
                returnObj.Values = FromArray(filteredData.Select(r => r.ToJavaObject()).ToArray());
                // The count of matching rows. For example, with 40 loaded rows and an empty
                // constraint, every non-null row matches, so the count is 40.
                returnObj.Count = filteredData.Count;

                constraint.Dispose();

                return returnObj;
            }

            /// <summary>
            /// Runs on the UI thread. With no Values the full list is shown again. Otherwise the
            /// Java objects are converted back into a new ModelSubscribe list, which is why addItem
            /// must append to both lists once they have split.
            /// </summary>
            protected override void PublishResults(Java.Lang.ICharSequence constraint, FilterResults results)
            {
                if (results.Values == null)
                    _adapter._items = _adapter._originalData;
                else
                    using (var values = results.Values)
                        _adapter._items = values.ToArray<Java.Lang.Object>().Select(r => r.ToNetObject<ModelSubscribe>()).ToList();

                _adapter.NotifyDataSetChanged();

                // Don't do this and see GREF counts rising
                constraint?.Dispose();
                results.Dispose();
            }
        }

        /// <summary>
        /// Parses the initial JSON into _items and points _originalData at that same list. The
        /// RecyclerView is kept so Item_Click can map a tapped view back to an adapter position.
        /// </summary>
        public CMChanelListRecyclerViewAdapter(Activity context, string items, Android.Content.Res.Resources res, RecyclerView recyclerView)
        {
            context.Theme.ResolveAttribute(Resource.Attribute.selectableItemBackground, mTypedValue, true);
            mBackground = mTypedValue.ResourceId;
            _items = JsonConvert.DeserializeObject<List<ModelSubscribe>>(items);
            _originalData = _items;
            mResource = res;
            this.ctx = context;
            Filter = new CMChanelListFilter(this);
            swrl = (AndroidX.SwipeRefreshLayout.Widget.SwipeRefreshLayout)context.FindViewById(Resource.Id.swrl);
            this.recyclerView = recyclerView;
        }

        /// <summary>
        /// Counts every loaded row, whatever filter is active, and returns 0 when none are held.
        /// </summary>
        public int getItemOriginaCount()
        {
            if (_originalData != null)
            {
                return _originalData.Count;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// A null row marks the loading placeholder. Any other row uses the normal item layout.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            if (_items[position] != null)
            {
                return VIEW_TYPE_ITEM;
            }
            else
            {
                return VIEW_TYPE_LOADING;
            }
        }

        public int getItemViewType(int position)
        {
            if (_items[position] != null)
            {
                return VIEW_TYPE_ITEM;
            }
            else
            {
                return VIEW_TYPE_LOADING;
            }
        }

        /// <summary>
        /// Holds the row view and its four text views for channel, description, sent time and
        /// sender, so binding avoids repeated lookups.
        /// </summary>
        public class CarAccidentViewHolder : AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder
        {
            public string mBoundString;
            public readonly View mView;
            public readonly TextView txtChanel;
            public readonly TextView txtDescription;
            public readonly TextView txtSentTime;
            public readonly TextView txtSender;

            public CarAccidentViewHolder(View view) : base(view)
            {
                try
                {
                    mView = view;
                    txtChanel = view.FindViewById<TextView>(Resource.Id.txtChanel);
                    txtDescription = view.FindViewById<TextView>(Resource.Id.txtDescription);
                    txtSentTime = view.FindViewById<TextView>(Resource.Id.txtSentTime);
                    txtSender = view.FindViewById<TextView>(Resource.Id.txtSender);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Holder for the placeholder row. Its progress bar is found once, when the holder is
        /// created.
        /// </summary>
        class LoadingViewHolder : AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder
        {
            ProgressBar progressBar;

            public LoadingViewHolder(View itemView) : base(itemView)
            {
                try
                {
                    progressBar = itemView.FindViewById<ProgressBar>(Resource.Id.progressBar1);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// The id is just the position, so it changes whenever rows are filtered or inserted above.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        /// <summary>
        /// Copies the row's four text fields into the holder. The click handler is removed before
        /// it is added, so a recycled view keeps exactly one subscription.
        /// </summary>
        void itemItemRows(RecyclerView.ViewHolder viewHolder, int position)
        {
            CarAccidentViewHolder vh = viewHolder as CarAccidentViewHolder;

            vh.txtChanel.Text = _items[position].channelName;
            vh.txtDescription.Text = _items[position].SystemDescription;
            vh.txtSentTime.Text = _items[position].sentTime;
            vh.txtSender.Text = _items[position].sender;

            vh.mView.Click -= Item_Click;
            vh.mView.Click += Item_Click;
        }

        /// <summary>
        /// Maps the clicked view to its adapter position, so the index refers to _items as
        /// currently displayed, filtered or not. Opens CMSent with the channel id as a string, plus
        /// the token and name, under request code 201. Exceptions are swallowed.
        /// </summary>
        void Item_Click(object sender, EventArgs e)
        {
            try
            {
                var currentPosition = recyclerView.GetChildAdapterPosition((View)sender);
                var type = recyclerView.FindViewHolderForAdapterPosition(currentPosition);
                ModelSubscribe accident = _items[currentPosition];

                Intent intent = new Intent(ctx, typeof(CMSent));
                intent.PutExtra("channel", accident.channelID.ToString());
                intent.PutExtra("channelToken", accident.channelToken);
                intent.PutExtra("channelName", accident.channelName);

                ctx.StartActivityForResult(intent, 201);
            } catch(Exception ex)
            {

            }
        }

        /// <summary>
        /// Runs on the UI thread. It dismisses progressDialogLoading, then checks the reply text.
        /// Any reply other than "unsuccess" shows a non-cancelable alert whose button finishes the
        /// activity. "unsuccess" shows an alert whose button does nothing. Exceptions are
        /// swallowed.
        /// </summary>
        private void Client_delete_UploadValuesCompleted(object sender, UploadValuesCompletedEventArgs e)
        {
            ((AndroidX.AppCompat.App.AppCompatActivity)ctx).RunOnUiThread(() =>
            {
                try
                {
                    String dataResult = Encoding.UTF8.GetString(e.Result);

                    progressDialogLoading.Dismiss();
                    if (dataResult != "unsuccess")
                    {
                        AndroidX.AppCompat.App.AlertDialog.Builder builder = new AndroidX.AppCompat.App.AlertDialog.Builder(ctx);
                        builder.SetMessage("การบันทึกเสร็จสิ้น");
                        builder.SetCancelable(false);
                        builder.SetPositiveButton("ตกลง", (senderAlert, args) =>
                        {
                            ((AndroidX.AppCompat.App.AppCompatActivity)ctx).Finish();
                        });
                        builder.Create().Show();
                    }
                    else
                    {
                        AndroidX.AppCompat.App.AlertDialog.Builder builder = new AndroidX.AppCompat.App.AlertDialog.Builder(ctx);
                        builder.SetMessage("การบันทึกไม่สำเร็จ");
                        builder.SetPositiveButton("ลองใหม่", (senderAlert, args) =>
                        {

                        });
                        builder.Create().Show();
                    }
                }
                catch(Exception ex) { }
                
            });
        }

        /// <summary>
        /// Empty: the loading row's look comes only from its layout.
        /// </summary>
        void showLoadingView(LoadingViewHolder viewHolder, int position)
        {
        }

        /// <summary>
        /// Item rows inflate the row layout with the selectable background. Any other view type
        /// inflates the loading layout. If inflation throws, an item row is built instead.
        /// </summary>
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            try
            {
                if (viewType == VIEW_TYPE_ITEM)
                {
                    View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.CarAccident_InboxItemRow, parent, false);
                    itemView.SetBackgroundResource(mBackground);
                    return new CarAccidentViewHolder(itemView);
                }
                else
                {
                    return new LoadingViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.item_loading_ctivityrow, parent, false));
                }
            }
            catch
            {
                View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.CarAccident_InboxItemRow, parent, false);
                itemView.SetBackgroundResource(mBackground);
                return new CarAccidentViewHolder(itemView);
            }
        }

        public override void OnAttachedToRecyclerView(RecyclerView recyclerView)
        {
            base.OnAttachedToRecyclerView(recyclerView);
        }
    }
}
