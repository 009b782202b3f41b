/*
 * Shows accident car records, deserialized from JSON, in an Android RecyclerView, where a null
 * entry stands for a loading row, and offers a text filter over the records. The adapter holds two
 * list references: _originalData is the full list and _items is what the RecyclerView shows. Both
 * point to the same list until the nested filter publishes matches, after which _items is a
 * separate filtered list. addItem appends pages of JSON rows or a null placeholder, and the view
 * type of each position picks either a record row or a loading row layout. A handler for an
 * upload's completion shows result dialogs on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Net;

using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

using AndroidX.RecyclerView.Widget;
using AndroidX.AppCompat.App;
using AndroidX.SwipeRefreshLayout.Widget;

using Newtonsoft.Json;

using ZXing;
using ZXing.Mobile;


using CyviMex.Models;
using CyviMex.Helpers;
using static Android.Provider.MediaStore;
using static Android.Icu.Text.ListFormatter;
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;


namespace CyviMex
{
    public class AccidentCarRecyclerViewAdapter : RecyclerView.Adapter, IFilterable
    {
        /*ค้นหา*/
        public Filter Filter { get; private set; }
        private AndroidX.RecyclerView.Widget.RecyclerView recyclerView;

        /// <summary>
        /// Scratch value filled once in the constructor to look up the theme's selectable
        /// background.
        /// </summary>
        private readonly TypedValue mTypedValue = new TypedValue();
        /// <summary>
        /// Drawable resource id taken from the resolved theme attribute and set as the background
        /// of every record row.
        /// </summary>
        private int mBackground;
        /// <summary>
        /// Full unfiltered list, searched by the filter; it is the same object as _items until a
        /// filter result replaces _items.
        /// </summary>
        private List<ModelCarList> _originalData;
        private List<ModelCarList> _items;
        private Resources mResource;
        private readonly Activity ctx;

        /// <summary>
        /// GetItemViewType returns 0 for a real record and 1 for a null placeholder;
        /// OnCreateViewHolder treats any value other than 0 as loading.
        /// </summary>
        private readonly int VIEW_TYPE_ITEM = 0;
        private readonly int VIEW_TYPE_LOADING = 1;

        SwipeRefreshLayout swrl;
        ProgressDialog progressDialogLoading;
        public override int ItemCount => _items.Count;

        /// <summary>
        /// items must be a JSON array of ModelCarList objects. Because _originalData is assigned
        /// the same list, any change through either field shows in both until the filter publishes.
        /// </summary>
        public AccidentCarRecyclerViewAdapter(Activity context, string items, Resources res, RecyclerView recyclerView)
        {
            // Passing true resolves references, so ResourceId holds the drawable id behind the
            // theme attribute.
            context.Theme.ResolveAttribute(Resource.Attribute.selectableItemBackground, mTypedValue, true);
            mBackground = mTypedValue.ResourceId;
            _items = JsonConvert.DeserializeObject<List<ModelCarList>>(items);
            _originalData = _items;
            mResource = res;
            ctx = context;

            Filter = new AccidentCarFilter(this);

            swrl = context.FindViewById<SwipeRefreshLayout>(Resource.Id.swipeRefreshLayout);

            this.recyclerView = recyclerView;
        }

        /// <summary>
        /// Unlike ItemCount, this returns 0 rather than reading Count when _items is null.
        /// </summary>
        public int getItemCount()
        {
            return _items != null ? _items.Count : 0;
        }

        /// <summary>
        /// A null argument appends one null entry, which later binds as a loading row. Before any
        /// filter, _items and _originalData are one list, so that null also lands in the full list.
        /// This method calls no Notify method, so the RecyclerView sees the new rows only after a
        /// notification.
        /// </summary>
        public void addItem(string items)
        {
            if (items == null)
            {
                _items.Add(null);
            }
            else
            {
                var newItems = JsonConvert.DeserializeObject<List<ModelCarList>>(items);
                // An empty JSON array, such as the last page, adds nothing.
                if (newItems.Count != 0)
                {
                    // New rows go into _originalData, and into _items too once a filter has made
                    // it a list of its own.
                    _originalData.AddRange(newItems);
                    if (_items != _originalData) _items.AddRange(newItems);
                }

            }
        }

        /// <summary>
        /// Removes by position in the shown list, for example the trailing null loading row. Before
        /// any filter this also removes it from _originalData, because both fields are the same
        /// list.
        /// </summary>
        public void removeItem(int pos)
        {
            _items.RemoveAt(pos);
        }


        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // Record and loading rows get different holder types from OnCreateViewHolder, so the
            // holder's runtime type picks the bind path.
            var normalHolder = holder as CarAccidentViewHolder;

            try
            {
                if (normalHolder != null)
                {
                    itemItemRows((CarAccidentViewHolder)holder, position);
                }
                else if (holder is LoadingViewHolder)
                {
                    showLoadingView((LoadingViewHolder)holder, position);
                }
            }
            catch { }

        }

        /// <summary>
        /// The id equals the position, so it describes the current order only and changes when rows
        /// are inserted or removed above it.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        /// <summary>
        /// Counts the full list, including any null placeholders added while the two lists were
        /// shared.
        /// </summary>
        public int getItemOriginaCount()
        {
            return _originalData != null ? _originalData.Count : 0;
        }

        public override int GetItemViewType(int position)
        {
            // A null entry becomes the loading type; for example, after addItem(null) the last
            // position returns 1.
            return _items[position] != null ? VIEW_TYPE_ITEM : VIEW_TYPE_LOADING;
        }

        public int getItemViewType(int position)
        {
            return _items[position] != null ? VIEW_TYPE_ITEM : VIEW_TYPE_LOADING;
        }

        public override void OnAttachedToRecyclerView(RecyclerView recyclerView)
        {
            base.OnAttachedToRecyclerView(recyclerView);
        }

        private void itemItemRows(RecyclerView.ViewHolder viewHolder, int position)
        {

            CarAccidentViewHolder DataHolder = viewHolder as CarAccidentViewHolder;

            DataHolder.Province.Text = _items[position].Province;
            DataHolder.Whitelabel.Text = _items[position].Whitelabel;


            DataHolder.Company.Text = _items[position].Company;

            DataHolder.Name1.Text = _items[position].Name1;
            DataHolder.Name2.Text = _items[position].Name2;

            DataHolder.InsuranceKind.Text = _items[position].InsuranceKind;

            DataHolder.InsuranceCompany.Text = _items[position].InsuranceCompany;
            DataHolder.InsuranceID.Text = _items[position].InsuranceID;

            DataHolder.InsuranceDate.Text = _items[position].InsuranceDate;

            // With InsuranceTel "1234" and InsuranceCallCenter "5678" the text becomes "1234 ,
            // 5678"; with "-" it stays "1234". A null call center also passes the test and yields
            // "1234 , ".
            string mCallCenter = "";
            if (_items[position].InsuranceCallCenter != "-")
            {
                mCallCenter = " , " + _items[position].InsuranceCallCenter;
            }

            // Only the phone number is stored for dialing; the call-center suffix is for display.
            DataHolder.mBoundString = _items[position].InsuranceTel;
            DataHolder.InsuranceTel.Text = _items[position].InsuranceTel + mCallCenter;
            // The holder is recycled across positions, so the click handler is attached once and
            // reads mBoundString at click time. Without this guard each bind would add another
            // handler and one tap would start several calls.
            if (DataHolder.mClickBound)
                return;
            DataHolder.mClickBound = true;
            DataHolder.mBtnPhone.Click += (o, e) => {
                try
                {
                    var uri = Android.Net.Uri.Parse("tel:" + DataHolder.mBoundString);
                    var intent = new Intent();
                    // ActionCall dials straight away and needs the CALL_PHONE permission; a
                    // refused or failed start lands in the catch and shows a toast.
                    intent.SetAction(Intent.ActionCall);
                    intent.SetData(uri);
                    ctx.StartActivity(intent);
                }
                catch
                {
                    Toast.MakeText(ctx, "ไม่สามารถโทรออกได้ !!!", ToastLength.Short).Show();
                }
            };

        }



        /// <summary>
        /// The body runs on the UI thread because it dismisses a dialog and shows new ones. Reading
        /// e.Result throws when the upload failed or was cancelled, and the empty catch then ends
        /// the handler with no dialog shown.
        /// </summary>
        private void Client_delete_UploadValuesCompleted(object sender, UploadValuesCompletedEventArgs e)
        {
            ((AppCompatActivity)ctx).RunOnUiThread(() => {
                try
                {
                    var getSText = Encoding.UTF8.GetString(e.Result);
                    progressDialogLoading.Dismiss();

                    // Any reply text other than "unsuccess" counts as success. That shows a dialog
                    // that can't be cancelled, and its button finishes the activity; the failure
                    // dialog's button only closes it.
                    if (getSText != "unsuccess")
                    {

                        AlertDialog.Builder builder = new AlertDialog.Builder(ctx);
                        builder.SetMessage("การบันทึกเสร็จสิ้น");
                        builder.SetCancelable(false);
                        builder.SetPositiveButton("ตกลง", (senderAlert, args) => {
                            ctx.Finish();
                        });

                        builder.Create().Show();

                    }
                    else
                    {
                        AlertDialog.Builder builder = new AlertDialog.Builder(ctx);
                        builder.SetMessage("การบันทึกไม่สำเร็จ");
                        builder.SetPositiveButton("ลองใหม่", (senderAlert, args) => {

                        });

                        builder.Create().Show();
                    }
                }
                catch (Exception ex)
                {

                }
            });
        }


        private void showLoadingView(LoadingViewHolder viewHolder, int position)
        {

        }



        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            try
            {

                // Type 0 gets the record row layout with the theme background; every other type
                // gets the loading layout.
                if (viewType == VIEW_TYPE_ITEM)
                {
                    View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.row_car_accident_list, parent, false);
                    itemView.SetBackgroundResource(mBackground);
                    return new CarAccidentViewHolder(itemView);

                }
                else
                    return new LoadingViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.row_loading, parent, false));
            }
            catch
            {
                View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.row_car_accident_list, parent, false);
                itemView.SetBackgroundResource(mBackground);


                return new CarAccidentViewHolder(itemView);
            }


        }

        public class CarAccidentViewHolder : RecyclerView.ViewHolder
        {
            /// <summary>
            /// Phone number of the row bound last; the click handler reads it when tapped.
            /// </summary>
            public string mBoundString;
            /// <summary>
            /// Set after the first bind attaches the phone click handler, so later binds skip
            /// attaching it.
            /// </summary>
            public bool mClickBound;
            public readonly View mView;
            public readonly TextView Province;
            public readonly TextView Whitelabel;
            public readonly TextView Company;

            public readonly TextView Name1;
            public readonly TextView Code1;

            public readonly TextView Name2;
            public readonly TextView Code2;

            public readonly TextView InsuranceKind;

            public readonly TextView InsuranceCompany;
            public readonly TextView InsuranceID;

            public readonly TextView InsuranceDate;

            public readonly TextView InsuranceTel;

            public readonly ImageButton mBtnPhone;

            /// <summary>
            /// Views are found by id once per holder so that binds need no lookups. If a lookup
            /// throws, the empty catch leaves the remaining fields null.
            /// </summary>
            public CarAccidentViewHolder(View view) : base(view)
            {
                try
                {
                    mView = view;
                    Province = view.FindViewById<TextView>(Resource.Id.textName);
                    Whitelabel = view.FindViewById<TextView>(Resource.Id.textWhitelabel);
                    Company = view.FindViewById<TextView>(Resource.Id.textCompany);
                    Name1 = view.FindViewById<TextView>(Resource.Id.textmDiver);
                    Name2 = view.FindViewById<TextView>(Resource.Id.textmDiver2);

                    mBtnPhone = view.FindViewById<ImageButton>(Resource.Id.btnPhone);

                    InsuranceKind = view.FindViewById<TextView>(Resource.Id.textInsuranceKind);
                    InsuranceCompany = view.FindViewById<TextView>(Resource.Id.textInsuranceCompany);
                    InsuranceID = view.FindViewById<TextView>(Resource.Id.textInsuranceID);

                    InsuranceDate = view.FindViewById<TextView>(Resource.Id.textInsuranceDate);

                    InsuranceTel = view.FindViewById<TextView>(Resource.Id.textInsuranceTel);
                }
                catch
                {

                }

            }

        }

        private class LoadingViewHolder : RecyclerView.ViewHolder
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

        class AccidentCarFilter : Filter
        {
            private readonly AccidentCarRecyclerViewAdapter _adapter;

            public AccidentCarFilter(AccidentCarRecyclerViewAdapter adapter)
            {
                _adapter = adapter;
            }

            /// <summary>
            /// Runs off the UI thread. The match is a case-insensitive substring test against
            /// province, label, insurer or first driver. Null items and null fields never match.
            /// </summary>
            protected override FilterResults PerformFiltering(Java.Lang.ICharSequence constraint)
            {
                var returnObj = new FilterResults();
                var searchs = new List<ModelCarList>();

                // Falls back to the shown list if the full list was never set.
                if (_adapter._originalData == null)
                {
                    _adapter._originalData = _adapter._items;
                }

                // A null constraint returns results with null Values, which PublishResults treats
                // as a request to restore the full list.
                if (constraint == null)
                    return returnObj;

                if (_adapter._originalData != null && _adapter._originalData.Any())
                {

                    try
                    {
                        // The constraint is lowercased for each comparison; for example "bkk"
                        // matches a Province of "BKK North". An empty constraint matches every
                        // non-null record, so null loading rows drop out of the result.
                        searchs
                            .AddRange(_adapter._originalData
                            .Where(item => item != null
                            && ((item.Province?.ToLower().Contains(constraint.ToString().ToLower()) ?? false)
                            || (item.Whitelabel?.ToLower().Contains(constraint.ToString().ToLower()) ?? false)
                            || (item.InsuranceCompany?.ToLower().Contains(constraint.ToString().ToLower()) ?? false)
                            || (item.Name1?.ToLower().Contains(constraint.ToString().ToLower()) ?? false))));
                    }
                    catch { }

                }

                // Records are wrapped as Java objects because FilterResults carries Java values
                // across to PublishResults.
                returnObj.Values = FromArray(searchs
                                .Select(r => r.ToJavaObject())
                                .ToArray());
                returnObj.Count = searchs.Count;

                constraint.Dispose();

                return returnObj;
            }

            protected override void PublishResults(Java.Lang.ICharSequence constraint, FilterResults results)
            {
                // Replaces _items with a new list, which detaches it from _originalData. Later
                // removeItem calls and null loading rows then affect only the filtered view.
                // Results with no Values restore the full list.
                if (results.Values == null)
                    _adapter._items = _adapter._originalData;
                else
                using (var values = results.Values)
                    _adapter._items = values.ToArray<Java.Lang.Object>()
                        .Select(r => r.ToNetObject<ModelCarList>()).ToList();

                // Filtered contents may differ from the old list at any position, so the whole
                // data set is reported as changed.
                _adapter.NotifyDataSetChanged();

                constraint?.Dispose();
                // The results object is disposed only after its values have been copied into the
                // new .NET list.
                results.Dispose();
            }
        }
    }
}
