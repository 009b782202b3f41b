/*
 * Binds a list of inbox items, parsed from a JSON array string, to a RecyclerView with two row
 * kinds: message rows that show message text, sent time and sender, and loading rows for null
 * entries. Two lists are kept: _originalData holds every item loaded, and _items holds what is
 * shown. They start as the same list object and become separate lists only when the nested filter
 * publishes results. addItem appends further pages or a null placeholder, and removeItem removes a
 * shown entry; neither notifies the RecyclerView. The filter searches _originalData on a worker
 * thread and hands results back as Java objects that PublishResults converts again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Text.Method;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Newtonsoft.Json;
using CyviMex.Helpers;
using Android.Content.Res;
using CyviMex.Models;
using System.Timers;
using Android.Media;

using ModelInbox = CyviMex.Models.InboxItems;
using AndroidX.AppCompat.App;
using AndroidX.SwipeRefreshLayout.Widget;
using AndroidX.Fragment.App;
using AndroidX.Core.Content;
using Android.Net;

namespace CyviMex
{
    public class CMSentRecyclerViewAdapter : AndroidX.RecyclerView.Widget.RecyclerView.Adapter, IFilterable
    {
        /// <summary>
        /// Resource id of the theme's selectableItemBackground, resolved in the constructor and set
        /// on each message row in OnCreateViewHolder.
        /// </summary>
        int mBackground;
        /// <summary>
        /// Every item loaded so far, whatever filter is applied; the filter always searches this
        /// list.
        /// </summary>
        private List<ModelInbox> _originalData;
        /// <summary>
        /// The entries currently displayed, possibly filtered, possibly ending in a null loading
        /// placeholder; every count, view type and bind reads this list.
        /// </summary>
        private List<ModelInbox> _items;
        Android.Content.Res.Resources mResource;
        private readonly TypedValue mTypedValue = new TypedValue();
        readonly Android.App.Activity ctx;
        readonly RecyclerView recyclerView;
        /// <summary>
        /// GetItemViewType returns these two values, and OnCreateViewHolder treats any value other
        /// than VIEW_TYPE_ITEM as a loading row.
        /// </summary>
        readonly int VIEW_TYPE_LOADING = 1;
        readonly int VIEW_TYPE_ITEM = 0;
        SwipeRefreshLayout swrl;
        ProgressDialog progressDialogLoading;
        public Filter Filter { get; private set; }
        /// <summary>
        /// items must be a JSON array of inbox items; recyclerView is kept so row positions can be
        /// resolved from views.
        /// </summary>
        public CMSentRecyclerViewAdapter(Activity context, string items, Android.Content.Res.Resources res, RecyclerView recyclerView)
        {
            // resolveRefs is true, so ResourceId holds the final drawable resource rather than an
            // attribute reference.
            context.Theme.ResolveAttribute(Resource.Attribute.selectableItemBackground, mTypedValue, true);
            mBackground = mTypedValue.ResourceId;
            _items = JsonConvert.DeserializeObject<List<ModelInbox>>(items); ;
            // Both fields now refer to one list, so an addition through either shows in both;
            // addItem's reference check relies on this until the filter assigns a new list to
            // _items.
            _originalData = _items;
            mResource = res;
            ctx = context;
            Filter = new CMSentFilter(this);
            swrl = context.FindViewById<SwipeRefreshLayout>(Resource.Id.swrlrefresh);
            this.recyclerView = recyclerView;

        }

        /// <summary>
        /// Reads _items directly, while getItemCount below returns 0 when _items is null.
        /// </summary>
        public override int ItemCount
        {
            get
            {
                return _items.Count;
            }
        }
        public int getItemCount()
        {
            if (_items != null)
                return _items.Count;
            return 0;
        }
        /// <summary>
        /// A null argument adds a null entry, which GetItemViewType turns into a loading row. Real
        /// items go into _originalData, and into _items too once a filter has made it a list of
        /// its own.
        /// </summary>
        public void addItem(string items)
        {
            if (items == null)
            {
                _items.Add(null);
                return;
            }
            // Example: with no filter applied, both fields hold one list, so the AddRange at 88
            // appends the page once and the check at 89 skips a second copy. After filtering, the
            // page is appended as is to both lists.
            List<ModelInbox> ListItems = JsonConvert.DeserializeObject<List<ModelInbox>>(items);
            // An empty array leaves both lists unchanged.
            if (ListItems.Count > 0)
            {
                _originalData.AddRange(ListItems);
                if (_items != _originalData) _items.AddRange(ListItems);
            }
        }

        /// <summary>
        /// Only _items changes, so once the lists are separate the removed item stays in
        /// _originalData and the next filter run can show it again.
        /// </summary>
        public void removeItem(int pos)
        {
            _items.RemoveAt(pos);
        }

        /// <summary>
        /// Chooses the binding by holder type. Any exception raised while binding is caught and
        /// ignored, so the row keeps whatever its views already showed.
        /// </summary>
        public override void OnBindViewHolder(AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder holder, int position)
        {
            var item = holder as CarAccidentViewHolder;

            try
            {
                if (item != null)
                {
                    itemItemRows((CarAccidentViewHolder)holder, position);
                }
                else if (holder is LoadingViewHolder)
                {
                    showLoadingView((LoadingViewHolder)holder, position);
                }
            }
            catch (Exception e)
            {
            }

        }

        /// <summary>
        /// Ids are row positions, so an item's id changes whenever rows are inserted or removed
        /// before it.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        /// <summary>
        /// Counts every loaded item, unaffected by any filter applied to _items.
        /// </summary>
        public int getItemOriginaCount()
        {
            if (_originalData != null)
                return _originalData.Count;
            else
                return 0;
        }

        /// <summary>
        /// A null entry, as added by addItem(null), is drawn as a loading row.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            if (_items[position] != null)
                return VIEW_TYPE_ITEM;
            else
                return VIEW_TYPE_LOADING;
        }

        public int getItemViewType(int position)
        {
            if (_items[position] != null)
                return VIEW_TYPE_ITEM;
            else
                return VIEW_TYPE_LOADING;
        }

        public override void OnAttachedToRecyclerView(AndroidX.RecyclerView.Widget.RecyclerView recyclerView)
        {
            base.OnAttachedToRecyclerView(recyclerView);
        }



        /// <summary>
        /// Copies the item's message, sent time and sender into the holder's cached TextViews.
        /// </summary>
        void itemItemRows(AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder viewHolder, int position)
        {
            var carItem = viewHolder as CarAccidentViewHolder;
            
            carItem.txtMessage.Text = _items[position].messageValue;
            carItem.txtSentTime.Text = _items[position].sentTime;
            carItem.txtSender.Text = _items[position].sender;

        }
        
        void Item_Click(object sender, EventArgs e)
        {
            int row = recyclerView.GetChildAdapterPosition((View)sender);
            var viewHolder = recyclerView.FindViewHolderForAdapterPosition(row);
            ModelInbox item = _items[row];

        }

        /// <summary>
        /// The dialogs are built inside RunOnUiThread because they must be created on the UI
        /// thread. Any reply body other than exactly "unsuccess", including an empty one, takes the
        /// first branch. Reading e.Result throws when the request failed, and that exception is
        /// caught below.
        /// </summary>
        void Client_delete_UploadValuesCompleted(object sender, UploadValuesCompletedEventArgs e)
        {
            ctx.RunOnUiThread(() =>
            {
                try
                {
                    string Result = System.Text.Encoding.UTF8.GetString(e.Result);
                    progressDialogLoading.Dismiss();

                    if (Result != "unsuccess")
                    {
                        var alert = new AndroidX.AppCompat.App.AlertDialog.Builder(ctx);
                        alert.SetMessage("การบันทึกเสร็จสิ้น");
                        // Not cancelable, so the dialog closes only through its button, which
                        // finishes the activity.
                        alert.SetCancelable(false);
                        alert.SetPositiveButton("ตกลง", (senderAlert, args) =>
                        {
                            ctx.Finish(); 
                        });

                        alert.Show();
                    }
                    else
                    {
                        var alert = new AndroidX.AppCompat.App.AlertDialog.Builder(ctx);
                        alert.SetMessage("การบันทึกไม่สำเร็จ");
                        alert.SetPositiveButton("ลองใหม่", (senderAlert, args) =>
                        {
                        });

                        alert.Show();
                    }
                }
                catch (Exception ex)
                {
                }
            });
        }

        void showLoadingView(LoadingViewHolder viewHolder, int position)
        {

        }

        /// <summary>
        /// Inflation failures are caught, and the catch block returns a message row instead.
        /// </summary>
        public override AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            try
            {
                if (viewType == VIEW_TYPE_ITEM)
                {
                    View itemView = LayoutInflater.From(parent.Context).
                        Inflate(Resource.Layout.repair_item_list, parent, false);
                    itemView.SetBackgroundResource(mBackground);
                    CarAccidentViewHolder vh = new CarAccidentViewHolder(itemView);
                    return vh;
                }
                else
                {
                    ViewGroup loadingView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.loading_view, parent, false) as ViewGroup;
                    LoadingViewHolder vh = new LoadingViewHolder(loadingView);
                    return vh;
                }
            }catch(Exception e)
            {
                View itemView = LayoutInflater.From(parent.Context).
                       Inflate(Resource.Layout.repair_item_list, parent, false);
                itemView.SetBackgroundResource(mBackground);
                CarAccidentViewHolder vh = new CarAccidentViewHolder(itemView);
                return vh;
            }
            
        }


        /// <summary>
        /// Looks up the three TextViews once per row view so that binding does not repeat
        /// FindViewById.
        /// </summary>
        public class CarAccidentViewHolder : AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder
        {
            public string mBoundString;
            public readonly View mView;
            public readonly TextView txtMessage, txtSentTime, txtSender;
  

            public CarAccidentViewHolder(View view) : base(view)
            {
                try
                {
                    mView = view;
                    txtMessage = view.FindViewById<TextView>(Resource.Id.txtMessage);
                    txtSentTime = view.FindViewById<TextView>(Resource.Id.txtSentTime);
                    txtSender = view.FindViewById<TextView>(Resource.Id.txtSender);

                }
                catch (Exception e)
                {
                }

            }

        }

        private class LoadingViewHolder : AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder
        {
            ProgressBar progressBar;

            public LoadingViewHolder(View itemView) : base(itemView)
            {
                try
                {
                    progressBar = itemView.FindViewById<ProgressBar>(Resource.Id.progressBar);
                }
                catch (Exception e)
                {

                }
            }
        }

        /// <summary>
        /// Android's Filter runs PerformFiltering on a worker thread and PublishResults on the UI
        /// thread, so only PublishResults changes _items.
        /// </summary>
        private class CMSentFilter : Android.Widget.Filter
        {
            private readonly CMSentRecyclerViewAdapter _adapter;

            public CMSentFilter(CMSentRecyclerViewAdapter adapter)
            {
                _adapter = adapter;
            }

            protected override Android.Widget.Filter.FilterResults PerformFiltering(Java.Lang.ICharSequence constraint)
            {
                var returnObj = new Android.Widget.Filter.FilterResults();
                var resultData = new List<ModelInbox>();
                // Falls back to the displayed list when nothing has been recorded as original
                // data.
                if (_adapter._originalData == null)
                    _adapter._originalData = _adapter._items;

                // A null constraint returns results with neither Values nor Count set.
                if (constraint == null)
                    return returnObj;

                // When the source is empty, resultData stays empty and the published list has no
                // rows. Example: constraint "ABC" matches an item whose sender is "xabcx", since
                // each of the three fields is lowercased and tested as a substring.
                if (_adapter._originalData != null && _adapter._originalData.Any())
                {
                    // Compare constraint to all names lowercased. 
                    // It they are contained they are added to results.
                    try
                    {
                        // The whole match runs in a single try. Null entries (loading rows) are
                        // skipped, and a null messageValue, sender or sentTime simply does not
                        // match, so one such item does not empty the whole search.
                        resultData.AddRange(
                            _adapter._originalData.Where(item => item != null && ((item.messageValue?.ToLower().Contains(constraint.ToString().ToLower()) ?? false)
                            || (item.sender?.ToLower().Contains(constraint.ToString().ToLower()) ?? false)
                            || (item.sentTime?.ToLower().Contains(constraint.ToString().ToLower()) ?? false))));
                    }
                    catch (Exception e)
                    {
                    }
                }

                // Nasty piece of .NET to Java wrapping, be careful with this!
                returnObj.Values = FromArray(resultData.Select(r => r.ToJavaObject()).ToArray());
                // Count matches the number of converted values stored in Values above.
                returnObj.Count = resultData.Count;

                constraint.Dispose();

                return returnObj;
            }

            protected override void PublishResults(Java.Lang.ICharSequence constraint, Android.Widget.Filter.FilterResults results)
            {
                // Converts each Java object back to an inbox item and assigns a new list to
                // _items, which separates it from _originalData. The using block disposes the Java
                // wrapper for the values.
                using (var values = results.Values)
                    _adapter._items = values.ToArray<Java.Lang.Object>()
                        .Select(r => r.ToNetObject<ModelInbox>()).ToList();

                // The whole list is replaced, so a full data-set refresh is used.
                _adapter.NotifyDataSetChanged();

                // Don't do this and see GREF counts rising
                constraint.Dispose();
                results.Dispose();
            }
        }
    }

}
