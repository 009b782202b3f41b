/*
 * Binds a JSON list of oil bill records to rows of a RecyclerView, one DataViewHolder per inflated
 * row. The constructor deserializes the list once, and each bind copies the record's fields into
 * the holder's TextViews. It also replaces the holder's two click handlers, which later read those
 * TextViews back. The view button opens the bill image in a dialog fragment. The delete button
 * asks for confirmation, posts the record's id to the service, and removes the record from mValues
 * when the reply allows it.
 */
using Android.Content;
using Android.Content.Res;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.RecyclerView.Widget;
using Newtonsoft.Json;
using CyviMex.Models;
using CyviMex.Panel;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Net;
using System.Text;

namespace CyviMex.Fragments
{
	public class OilBillListRecyclerViewAdapter : AndroidX.RecyclerView.Widget.RecyclerView.Adapter
	{
		/// <summary>
		/// Resource id of the theme's selectableItemBackground, resolved once here and applied to
		/// every row in OnCreateViewHolder.
		/// </summary>
		int mBackground;
		List<OilBillItem> mValues;
		Resources mResource;
		Context ctx;
		string vwhitelabel, vmonth;

		readonly TypedValue mTypedValue = new TypedValue();

		public OilBillListRecyclerViewAdapter(Context context, string items, Resources res, string whitelabel, string month)
		{
			context.Theme.ResolveAttribute(Resource.Attribute.selectableItemBackground, mTypedValue, true);
			mBackground = mTypedValue.ResourceId;
			// The items string must hold a JSON array of OilBillItem, because ItemCount and every
			// bind index straight into this list.
			mValues = JsonConvert.DeserializeObject<List<OilBillItem>>(items);
			mResource = res;
			ctx = context;
			vwhitelabel = whitelabel;
			vmonth = month;
		}
		public override int ItemCount => mValues.Count;
		public override void OnBindViewHolder(AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder holder, int position)
		{
			// The cast holds because OnCreateViewHolder only ever returns DataViewHolder
			// instances.
			DataViewHolder DataHolder = holder as DataViewHolder;

			DataHolder.WhiteLabel.Text = mValues[position].WhiteLabel;
			DataHolder.DateOilFill.Text = mValues[position].DateOilFill;
			DataHolder.Mile.Text = mValues[position].Mile;
			DataHolder.DateInsert.Text = mValues[position].DateInsert;
			DataHolder.UserInsert.Text = mValues[position].UserInsertName;
			// ID, TempBill and TempUserInsert copy record values into the row's views. The click
			// handlers read them at click time, so a recycled holder always acts on the record it
			// currently shows.
			DataHolder.ID.Text = mValues[position].ID.ToString();
			DataHolder.TempBill.Text = mValues[position].Bill;
			DataHolder.TempUserInsert.Text = mValues[position].UserInsert;
			if (mValues[position].Bill == "")
			{
				DataHolder.btnView.Visibility = ViewStates.Visible;
			}
			else
			{
				DataHolder.btnView.Visibility = ViewStates.Visible;
			}
			 
			DataHolder.CheckStatus.Text = mValues[position].CheckStatusText;

			// Holders are reused across positions, so the old handler is detached before a new one
			// is attached. Otherwise one tap would also fire the handlers of every record the
			// holder showed before.
			if (DataHolder.ViewClick != null) DataHolder.btnView.Click -= DataHolder.ViewClick;
			DataHolder.ViewClick = (o, e) => {
				try
				{

					// A non-empty bill value opens PanelOilBillImage. ctx must be an
					// AppCompatActivity; if the cast fails, the catch below shows a toast instead.
					if(DataHolder.TempBill.Text != "")
					{
						var f = new PanelOilBillImage(DataHolder.TempBill.Text);
						var ft = ((AppCompatActivity)ctx).FragmentManager.BeginTransaction();
						f.Show(ft, "");
					}
					else
					{
						Toast.MakeText(ctx, "ไม่มีรูปอยู่ในระบบ !!!", ToastLength.Long).Show();
					}
	
				}
				catch
				{
					Toast.MakeText(ctx, "ไม่สามารถดูรูปได้ !!!", ToastLength.Long).Show();
				}
			};
			DataHolder.btnView.Click += DataHolder.ViewClick;

			// The delete button shows only when the signed-in employee number matches the record's
			// inserter and the status text equals one fixed status string.
			if (GlobalVariable.UserEmployeeNo == DataHolder.TempUserInsert.Text && DataHolder.CheckStatus.Text == "รอตรวจสอบ")
			{
				DataHolder.btnDelete.Visibility = ViewStates.Visible;
			}
			else
			{
				DataHolder.btnDelete.Visibility = ViewStates.Gone;
			}
			if (DataHolder.DeleteClick != null) DataHolder.btnDelete.Click -= DataHolder.DeleteClick;
			DataHolder.DeleteClick = (o, e) => {
				try
				{
					// The handler checks ownership and the checked status again before it opens
					// the confirmation dialog.
					if (GlobalVariable.UserEmployeeNo == DataHolder.TempUserInsert.Text)
					{

						if (DataHolder.CheckStatus.Text == "ตรวจสอบแล้ว")
						{
							Toast.MakeText(ctx, "รายการนี้ Admin ตรวจสอบแล้วไม่สามารถลบได้", ToastLength.Long).Show();
						}
						else
						{
							// The global flag stays true while the confirmation dialog is open,
							// and either dialog button sets it back to false.
							GlobalVariable.DialogIEventOnRecycleView = true;
							AlertDialog.Builder alert = new AlertDialog.Builder(ctx);
							alert.SetTitle("ยืนยัน");
							alert.SetMessage("ยืนยันการลบอีกครั้ง !!");
							alert.SetCancelable(false);
							alert.SetPositiveButton("ตกลง", delegate (object senderAlert, DialogClickEventArgs args)
							{
								GlobalVariable.DialogIEventOnRecycleView = false;
								var client_delete = new WebClient();
								var uri = new Uri(GlobalVariable.ServicePath + "deleteOilBill.php");
								var parameters = new NameValueCollection();
								parameters.Add("id", DataHolder.ID.Text);
								client_delete.UploadValuesAsync(uri, parameters);
								// The reply arrives through this event and is moved onto the UI
								// thread before mValues is touched. If the request fails, reading
								// e1.Result throws, the empty catch swallows it, and the list
								// stays as it is.
								client_delete.UploadValuesCompleted += (s, e1) => {
									((Android.App.Activity)ctx).RunOnUiThread(() =>
									{
										try {
											if (Encoding.UTF8.GetString(e1.Result) != "unsuccess")
											{
												// Rows are matched by ID text rather than by
												// position, because the list may have shifted while
												// the request ran. For example, ID 42 gives "42",
												// which matches parameters["id"] of "42". If no row
												// matches, index is -1, nothing is removed, and the
												// list just refreshes.
												int index = mValues.FindIndex(x => x.ID.ToString() == parameters["id"]);
												if (index >= 0) mValues.RemoveAt(index);
												NotifyDataSetChanged();
											}
										}
										catch (Exception)
										{

										}
									});
								};
							});
							alert.SetNegativeButton("ยกเลิก", delegate (object senderAlert, DialogClickEventArgs args)
							{
								GlobalVariable.DialogIEventOnRecycleView = false;
							});
							Android.App.Dialog dialog = alert.Create();
							dialog.Show();
						}
		
					}
					else
					{
						Toast.MakeText(ctx, "คุณไม่มีสิทธิ์ลบข้อมูลนี้ !!!", ToastLength.Long).Show();
						
					}
				}
				catch(Exception)
				{

				}
			};
			DataHolder.btnDelete.Click += DataHolder.DeleteClick;

		}
		/// <summary>
		/// When the reply text is exactly "unsuccess", this shows an alert whose single button only
		/// closes it; any other reply does nothing.
		/// </summary>
		void Client_delete_UploadValuesCompleted(object sender, UploadValuesCompletedEventArgs e)
		{
			((Android.App.Activity)ctx).RunOnUiThread(() =>
			{
				try
				{
					if (Encoding.UTF8.GetString(e.Result) == "unsuccess")
					{
						AlertDialog.Builder alert = new AlertDialog.Builder(ctx);
						alert.SetMessage("การบันทึกไม่สำเร็จ");
						alert.SetPositiveButton("ลองใหม่", delegate (object senderAlert, DialogClickEventArgs args)
						{

						});

						Android.App.Dialog dialog = alert.Create();
						dialog.Show();
					}
				}
				catch (Exception)
				{

				}
			});
		}
		public override AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			// attachToRoot is false because RecyclerView attaches each row itself.
			View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.OilBillList_row, parent, false);
			itemView.SetBackgroundResource(mBackground);
			return new DataViewHolder(itemView);

		}

	}
	/// <summary>
	/// Holds the view lookups made once per inflated row. ViewClick and DeleteClick keep the
	/// currently attached handlers so that the next bind can detach them.
	/// </summary>
	public class DataViewHolder : AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder
	{
		public string mBoundString;
		public readonly View mView;
		public readonly TextView WhiteLabel;
		public readonly TextView DateOilFill;
		public readonly TextView Mile;
		public readonly TextView DateInsert;
		public readonly TextView UserInsert;
		public readonly TextView CheckStatus;
		public readonly TextView ID;
		public readonly TextView TempUserInsert;
		public readonly TextView TempBill;
		public readonly ImageButton btnDelete;
		public readonly ImageButton btnView;
		public EventHandler ViewClick, DeleteClick;

		public DataViewHolder(View view) : base(view)
		{
			mView = view;
			WhiteLabel = view.FindViewById<TextView>(Resource.Id.txtWhiteLabel_OBT);
			ID = view.FindViewById<TextView>(Resource.Id.txtID_OBT);
			TempUserInsert = view.FindViewById<TextView>(Resource.Id.txtTempUserInsert_OBT);
			TempBill = view.FindViewById<TextView>(Resource.Id.txtTempOBBill_OBT);
			DateOilFill = view.FindViewById<TextView>(Resource.Id.txtDateoilfill_OBT);
			Mile = view.FindViewById<TextView>(Resource.Id.txtMile_OBT);
			DateInsert = view.FindViewById<TextView>(Resource.Id.txtDateinsert_OBT);
			UserInsert = view.FindViewById<TextView>(Resource.Id.txtUserinsertname_OBT);
			CheckStatus = view.FindViewById<TextView>(Resource.Id.txtCheckStatus_OBT);
			btnDelete = view.FindViewById<ImageButton>(Resource.Id.btndelete_OBT);
			btnView = view.FindViewById<ImageButton>(Resource.Id.btnView_OBT);


		}
	}
}
