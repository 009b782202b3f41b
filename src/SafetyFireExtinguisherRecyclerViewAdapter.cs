/*
 * Turns a JSON list of fire extinguisher records into RecyclerView rows, one row per record and
 * one loading row for each null entry. The constructor parses the JSON into one list that serves
 * as both the full data and the displayed data, until the nested filter replaces the displayed
 * list with its matches. GetItemViewType picks the row type from whether an entry is null,
 * OnCreateViewHolder inflates the matching layout, and OnBindViewHolder fills the text and wires
 * the check and history buttons. Those buttons start other activities for result with request code
 * 102, and a shared global flag stops any launch while it is set. Filtering searches five text
 * fields without regard to case and round-trips the matches through Java objects.
 */
using System;
using System.Linq;
using System.Net;
using System.Collections.Generic;
using CyviMex.Models;
using Android.Widget;
using CyviMex.Helpers;
using Res = Android.Content.Res;
using System.Text;
using Android.Util;
using Android.Views;
using Android.Content;
using Android.App;
using AndroidX.AppCompat.App;
using AndroidX.SwipeRefreshLayout.Widget;
using AndroidX.RecyclerView.Widget;
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;

namespace CyviMex
{
    /// <summary>
    /// Implements IFilterable by exposing, through Filter, the FireFilter instance created in the
    /// constructor.
    /// </summary>
    public class SafetyFireExtinguisherRecyclerViewAdapter : RecyclerView.Adapter, Android.Widget.IFilterable
    {
        // ใช้ในการเปลี่ยนสี พื้นหลัง ItemView
        int mBackground;
        /// <summary>
        /// Filled by the theme lookup in the constructor; its ResourceId becomes mBackground, which
        /// is applied to each item row's background.
        /// </summary>
        private readonly TypedValue mTypedValue = new TypedValue();

        // สำหรับ Linked Data เข้ากับ RecyclerView
        private List<ParamFireExtinguisher> _originalData;        // ข้อมูลตอนแรกทั้งหมด
        /// <summary>
        /// Starts as the very same list instance as _originalData, so changes made through either
        /// field show in both until PublishResults assigns a new list here.
        /// </summary>
        private List<ParamFireExtinguisher> _items;               // ใช้สำหรับ Filter ข้อมูล
        private Res.Resources mResource;
        private readonly Activity ctx;
        private RecyclerView recyclerView;
        /// <summary>
        /// GetItemViewType and OnCreateViewHolder must agree on these values: 0 marks a record row
        /// and 1 marks a null placeholder row.
        /// </summary>
        private readonly int VIEW_TYPE_LOADING = 1;
        private readonly int VIEW_TYPE_ITEM = 0;
        private SwipeRefreshLayout swrl;
        private ProgressDialog progressDialogLoading;

        public Filter Filter { get; private set; }

        // ** สำหรับ set ค่าและแสดงผล ** //

        public class FireListViewHolder : RecyclerView.ViewHolder
        {
            public string mBoundString;
            public readonly View mView;
            public readonly TextView Code;
            public readonly TextView Place;
            public readonly TextView TankPosition;
            public readonly TextView TankSize;
            public readonly TextView TankType;
            public readonly ImageButton btnAdd;
            public readonly ImageButton btnHistory;

            /// <summary>
            /// If any lookup throws, the catch lets the holder be created anyway, and every field
            /// after the failing lookup stays null.
            /// </summary>
            public FireListViewHolder(View view) : base(view)
            {
                try
                {
                    mView = view;
                    Code = view.FindViewById<TextView>(Resource.Id.TankCode);
                    Place = view.FindViewById<TextView>(Resource.Id.Place);
                    TankPosition = view.FindViewById<TextView>(Resource.Id.TankPosition);
                    TankSize = view.FindViewById<TextView>(Resource.Id.TankSize);
                    TankType = view.FindViewById<TextView>(Resource.Id.TankType);
                    btnHistory = view.FindViewById<ImageButton>(Resource.Id.ibtnHistory);
                    btnAdd = view.FindViewById<ImageButton>(Resource.Id.ibtnCheck);
                }
                catch (System.Exception)
                {
                    return;
                }
            }
        }

        private class LoadingViewHolder : RecyclerView.ViewHolder
        {
            private ProgressBar progressBar;
            public LoadingViewHolder(View itemView) : base(itemView)
            {
                try
                {
                    progressBar = itemView.FindViewById<ProgressBar>(Resource.Id.progressBar1);
                }
                catch (Exception)
                {
                    return;
                }
            }
        }

        // ** ใช้ Linked Data กับ recyclerview ** //
        public SafetyFireExtinguisherRecyclerViewAdapter(Activity context, string items, Res.Resources res, RecyclerView recyclerView)
        {
            // Passing true resolves attribute references, so ResourceId ends up pointing at the
            // theme's touch-feedback drawable.
            context.Theme.ResolveAttribute(Resource.Attribute.selectableItemBackground, mTypedValue, true);
            mBackground = mTypedValue.ResourceId;
            // The text must be a JSON array of ParamFireExtinguisher objects; the JSON literal
            // null yields a null list.
            _items = Newtonsoft.Json.JsonConvert.DeserializeObject<List<ParamFireExtinguisher>>(items);
            // Both fields share one list here; no copy is made.
            _originalData = _items;
            mResource = res;
            ctx = context;
            Filter = new FireFilter(this);
            // Looked up by id in the activity's layout, not in the RecyclerView.
            swrl = ctx.FindViewById<SwipeRefreshLayout>(Resource.Id.swrl);
            this.recyclerView = recyclerView;
        }

        public override int ItemCount
        {
            get
            {
                return _items.Count;
            }
        }

        public int getItemCount()
        {
            // Unlike ItemCount, this returns 0 instead of reading Count when the displayed list is
            // null.
            if (_items != null)
            {
                return _items.Count;
            }
            return 0;
        }

        // เพิ่ม item เพิ่มเติม
        public void addItem(string items)
        {
            // Appending null adds a placeholder that GetItemViewType reports as a loading row;
            // with 10 records, position 10 becomes type 1.
            if (items == null)
            {
                _items.Add(null);
                return;
            }
            // Neither branch notifies the RecyclerView, so the caller must raise the change
            // notification itself.
            List<ParamFireExtinguisher> list = Newtonsoft.Json.JsonConvert.DeserializeObject<List<ParamFireExtinguisher>>(items);
            if (list.Count > 0)
            {
                // The records go into the full data; they appear on screen only while _items is
                // still the same list, and after a filter has run they stay hidden until the next
                // filter.
                _originalData.AddRange(list);
            }
        }

        public void removeItem(int pos)
        {
            // Removes only from the displayed list, which is the full data too while both fields
            // share one list; a position out of range throws ArgumentOutOfRangeException.
            _items.RemoveAt(pos);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            FireListViewHolder viewHolder = holder as FireListViewHolder;
            // Any exception while binding is swallowed, so a row that fails keeps whatever content
            // its recycled view had before.
            try
            {
                if (viewHolder != null)
                {
                    itemItemRows((FireListViewHolder)holder, position);
                }
                else if (holder is LoadingViewHolder)
                {
                    showLoadingView((LoadingViewHolder)holder, position);
                }
            }
            catch (System.Exception)
            {
                return;
            }
        }

        public override long GetItemId(int position)
        {
            // Ids are plain positions, so they change when filtering reorders or drops rows.
            return position;
        }

        public int getItemOriginaCount()
        {
            // Counts the full data, whatever filter is applied.
            if (_originalData != null)
            {
                return _originalData.Count;
            }
            return 0;
        }

        public override int GetItemViewType(int position)
        {
            // Null entries become loading rows; every other entry is a record row.
            if (_items[position] != null)
            {
                return VIEW_TYPE_ITEM;
            }
            return VIEW_TYPE_LOADING;

        }

        public int getItemViewType(int position)
        {
            if (_items[position] != null) { return VIEW_TYPE_ITEM; }
            return VIEW_TYPE_LOADING;
        }

        public override void OnAttachedToRecyclerView(RecyclerView recyclerView)
        {
            base.OnAttachedToRecyclerView(recyclerView);
        }

        // ใช้สำหรับ ระบุวา ข้อมูลไหนลงใน layout ส่วนไหน
        private void itemItemRows(RecyclerView.ViewHolder viewHolder, int position)
        {
            FireListViewHolder DataHolder = viewHolder as FireListViewHolder;

            // Text comes from the displayed list, so after filtering a position refers to the
            // filtered match, not to the full data.
            DataHolder.Code.Text = _items[position].Code;
            DataHolder.Place.Text = _items[position].Place;
            DataHolder.TankPosition.Text = _items[position].TankPosition;
            DataHolder.TankSize.Text = _items[position].TankSize;
            DataHolder.TankType.Text = _items[position].TankType;

            // เรียกหน้าตรวจเช็คถังดับเพลิง
            DataHolder.btnAdd.Click += (o, e) =>
            {
                try
                {
                    // The flag is set before the launch, so rapid repeated taps on either button
                    // start at most one activity until code elsewhere clears it.
                    if (!GlobalVariable.IntentIEventOnRecycleView)
                    {
                        GlobalVariable.IntentIEventOnRecycleView = true;
                        Intent i = new Intent(ctx, typeof(SafetyFireExtinguisherCheck));
                        // Sends the code text currently shown in this holder, which is what was
                        // last bound to it.
                        i.PutExtra("tankCode", DataHolder.Code.Text);
                        ((AppCompatActivity)ctx).StartActivityForResult(i, 102);
                    }
                }
                catch
                {
                    Toast.MakeText(ctx, "ไม่สามารถดึงข้อมุลได้ !!!", ToastLength.Short).Show();
                }
            };

            // เรียกหน้าประวัติการเช็ค
            DataHolder.btnHistory.Click += (o, e) =>
            {
                try
                {
                    if (!GlobalVariable.IntentIEventOnRecycleView)
                    {
                        GlobalVariable.IntentIEventOnRecycleView = true;
                        Intent i = new Intent(ctx, typeof(SafetyFireExtinguisherHistory));
                        // The history screen gets the tank code under the key "dataType".
                        i.PutExtra("dataType", DataHolder.Code.Text);
                        ((AppCompatActivity)ctx).StartActivityForResult(i, 102);
                    }
                }
                catch
                {
                    Toast.MakeText(ctx, "ไม่สามารถดึงข้อมุลได้ !!!", ToastLength.Short).Show();
                }
            };
        }

        private void Client_delete_UploadValuesCompleted(object sender, UploadValuesCompletedEventArgs e)
        {
            ((AppCompatActivity)ctx).RunOnUiThread(() =>
            {
                try
                {
                    // Reading e.Result throws when the upload failed or was cancelled; the empty
                    // catch swallows that, and no dialog appears.
                    string mResGain = Encoding.UTF8.GetString(e.Result);
                    progressDialogLoading.Dismiss();
                    // Only the exact reply "unsuccess" counts as failure; any other text, an empty
                    // reply included, is treated as success.
                    if (mResGain != "unsuccess")
                    {
                        AlertDialog.Builder alert = new AlertDialog.Builder(ctx);
                        alert.SetMessage("การบันทึกเสร็จสิ้น");
                        // Not cancelable, so the only way out is OK, which closes the activity.
                        alert.SetCancelable(false);
                        alert.SetPositiveButton("ตกลง", (senderAlert, args) =>
                        {
                            ((AppCompatActivity)ctx).Finish();
                        });
                        alert.Create().Show();
                    }
                    else
                    {
                        AlertDialog.Builder alert = new AlertDialog.Builder(ctx);
                        alert.SetMessage("การบันทึกไม่สำเร็จ");
                        alert.SetPositiveButton("ลองใหม่", (senderAlert, args) =>
                        {
                            // Retry just closes the dialog; nothing is sent again from here.
                            return;
                        });
                        alert.Create().Show();
                    }
                }
                catch (System.Exception)
                {
                }
            });
        }

        // ใช้สำหรับแสดง loading bar
        private void showLoadingView(LoadingViewHolder viewHolder, int position)
        {
        }

        // ใช้สำหรับ สร้าง instance ของ layout
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            try
            {
                if (viewType == VIEW_TYPE_ITEM)
                {
                    // attachToRoot is false because the RecyclerView attaches the row itself.
                    View view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.SafetyFireExtinguisherLayout, parent, false);
                    view.SetBackgroundResource(mBackground);
                    return new FireListViewHolder(view);
                }
                else
                {
                    View view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.Loading_Indicator, parent, false);
                    return new LoadingViewHolder(view);
                }
            }
            catch
            {
                // If creation throws for any view type, an item row is returned instead.
                View view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.SafetyFireExtinguisherLayout, parent, false);
                view.SetBackgroundResource(mBackground);
                return new FireListViewHolder(view);
            }
        }

        // ** สำหรับ Filter ** //
        private class FireFilter : Filter
        {
            private readonly SafetyFireExtinguisherRecyclerViewAdapter _adapter;

            public FireFilter(SafetyFireExtinguisherRecyclerViewAdapter adapter)
            {
                _adapter = adapter;
            }

            /// <summary>
            /// Android runs this on a worker thread, so it only reads the adapter's lists and
            /// builds a new result.
            /// </summary>
            protected override FilterResults PerformFiltering(Java.Lang.ICharSequence constraint)
            {
                var returnObj = new FilterResults();
                var results = new List<ParamFireExtinguisher>();
                // If the full data is null, the current displayed list is taken as the full data.
                if (_adapter._originalData == null)
                    _adapter._originalData = _adapter._items;

                // A null constraint returns results whose Values is null, and PublishResults then
                // leaves the displayed list unchanged.
                if (constraint == null) return returnObj;

                // Empty full data skips matching, so zero matches are published and the displayed
                // list becomes empty.
                if (_adapter._originalData != null && _adapter._originalData.Any())
                {
                    // Compare constraint to all names lowercased. 
                    // It they are contained they are added to results.
                    try
                    {
                        // Null entries are skipped and null Code, Place, TankType, TankSize or
                        // TankPosition fields are compared as empty text.
                        results.AddRange(
                        _adapter._originalData.Where(
                            FireItems => FireItems != null && ((FireItems.Code ?? "").ToLower().Contains(constraint.ToString().ToLower())
                            || (FireItems.Place ?? "").ToLower().Contains(constraint.ToString().ToLower())
                            || (FireItems.TankType ?? "").ToLower().Contains(constraint.ToString().ToLower())
                            || (FireItems.TankSize ?? "").ToLower().Contains(constraint.ToString().ToLower())
                            || (FireItems.TankPosition ?? "").ToLower().Contains(constraint.ToString().ToLower())))
                    );
                    }
                    catch { }

                }

                // Nominate the data as the results
                returnObj.Values = Java.Lang.Object.FromArray(results.Select(r => r.ToJavaObject()).ToArray());
                // Text matching is lowercase on both sides, so the constraint "AB" matches a Code
                // of "xab-1" and the record is kept once, even when several fields match.
                returnObj.Count = results.Count;
                constraint.Dispose();

                return returnObj;
            }

            protected override void PublishResults(Java.Lang.ICharSequence constraint, FilterResults results)
            {
                if (results.Values == null) return;
                // The matches come back as new .NET objects in a new list; _originalData is left
                // untouched, so the next filter searches the full set again.
                using (var values = results.Values)
                    _adapter._items = values.ToArray<Java.Lang.Object>().Select(r => r.ToNetObject<ParamFireExtinguisher>()).ToList();

                // Rebinds every row, since the displayed list was replaced as a whole.
                _adapter.NotifyDataSetChanged();

                // Release the java array
                constraint.Dispose();
                results.Dispose();
            }
        }
    }
}
