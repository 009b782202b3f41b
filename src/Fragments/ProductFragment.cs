/*
 * Shows a two-column grid of package or promotion items fetched from a web service, and lets the
 * user open or share each item's link. The fragment picks an endpoint from its product type, posts
 * an empty form and, back on the UI thread, hands the raw JSON to ProductRecyclerViewAdapter,
 * which parses it again for its own item list. The nested SpanSizeLookup reads the adapter's view
 * type as a span count, so items take a half or full row. ProductFilter narrows the adapter's
 * items by text, and ProductListViewHolder sends image taps back to the adapter. Failures are sent
 * through SendMobileDeviceErrorLog or shown as toasts.
 */
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Net;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using Java.Lang;
using Newtonsoft.Json;
using Square.Picasso;
using CyviMex.Helpers;
using CyviMex.Models;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Text;

namespace CyviMex.Fragments
{

	public class ProductFragment : Fragment
	{
		public ProductRecyclerViewAdapter _adapter;
		RecyclerView my_recyclerView;
		string jsonData;
		List<Package3BB> lstData;
		string productType = "";
		string pageCode = "M105-1";
		newMyloading my_progressDialogMain = new newMyloading();
		public ProductFragment()
		{
		}

		/// <summary>
		/// Puts the type into Arguments as well as the field, so OnCreate can restore it when the
		/// fragment is re-created through the parameterless constructor.
		/// </summary>
		public ProductFragment(string pType)
		{
			productType = pType;
			Arguments = new Bundle();
			Arguments.PutString("productType", pType);
		}
		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			// Falls back to the current field when Arguments is null or has no "productType" key.
			productType = Arguments?.GetString("productType", productType) ?? productType;
		}
	
		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			// The layout root must itself be a RecyclerView; otherwise the cast yields null and
			// my_recyclerView stays null.
			RecyclerView view = inflater.Inflate(Resource.Layout.fragment_product_list, container, false) as RecyclerView;
			my_recyclerView = view;
			loadData();
			return view;
		}
		public void loadData()
		{
			try
			{

				my_progressDialogMain.showProgress(Activity, "Loading Data...", false);


				var client = new WebClient();
				// Any type other than "promotion" uses the package endpoint; for example,
				// "promotion" posts to GlobalVariable.ServicePath + "getPromotion3BB.php".
				string url = "getPackage3BB.php";
				if (productType == "package")
				{
					url = "getPackage3BB.php";
				}
				else if (productType == "promotion")
				{
					url = "getPromotion3BB.php";
				}
				var uri = new System.Uri(GlobalVariable.ServicePath + url);
				
				// The request sends an empty form body.
				var parameters = new NameValueCollection();
				client.UploadValuesAsync(uri, parameters);
				// The handler runs only while the fragment has an Activity, and it runs on the UI
				// thread because it touches views and toasts.
				client.UploadValuesCompleted += (o, e) => Activity?.RunOnUiThread(() =>
				{
					try
					{
						// Reading e.Result throws when the request failed, which sends control to
						// the catch block below and its failure toast.
						jsonData = Encoding.UTF8.GetString(e.Result);
						lstData = JsonConvert.DeserializeObject<List<Package3BB>>(jsonData);

						// Both branches attach an adapter, so an empty result still replaces any
						// earlier grid; an empty list also shows a short toast.
						if (lstData.Count != 0)
						{
							SetUpRecyclerView(my_recyclerView);
						}
						else
						{
							SetUpRecyclerView(my_recyclerView);
							Toast.MakeText(Activity, "ไม่พบข้อมูล", ToastLength.Short).Show();
						}

						my_progressDialogMain.hideProgress();

					}
					catch (System.Exception)
					{
						my_progressDialogMain.hideProgress();
						Toast.MakeText(Activity, "ไม่สามารถดึงข้อมูลได้", ToastLength.Short).Show();
					}
				});
			}
			catch (System.Exception ex)
			{
				my_progressDialogMain.hideProgress();
				SendErrorException(ex);
			}

		}
		
		void SetUpRecyclerView(RecyclerView recyclerView)
		{
			try
			{
				// The adapter gets the raw JSON string rather than lstData and deserializes it
				// again.
				_adapter = new ProductRecyclerViewAdapter(recyclerView.Context, jsonData, Activity.Resources, recyclerView);

				// Setup Span Size 
				var manager = new GridLayoutManager(recyclerView.Context, 2); // 2 columns 
				// Each item's span is 1 or 2 out of the 2 columns.
				manager.SetSpanSizeLookup(new SpanSizeLookup(_adapter));

				recyclerView.SetLayoutManager(manager);
				recyclerView.SetAdapter(_adapter);


			}
			catch (System.Exception ex)
			{
				SendErrorException(ex);
			}
		}

		/// <summary>
		/// Reports the line number of the exception's top stack frame, which is 0 when no debug
		/// symbols are present. Any error raised while reporting is swallowed.
		/// </summary>
		void SendErrorException(System.Exception ex)
		{
			try
			{
				StackTrace st = new StackTrace(ex, true);
				StackFrame frame = st.GetFrame(0);
				int line = frame.GetFileLineNumber();

				new SendMobileDeviceErrorLog(Activity, pageCode, ex, line).Execute();
			}
			catch (System.Exception)
			{

			}
		}


		// Create a simple class that returns SpanSize 
		internal class SpanSizeLookup : GridLayoutManager.SpanSizeLookup
		{
			ProductRecyclerViewAdapter _adapter;

			public SpanSizeLookup(ProductRecyclerViewAdapter adapter)
			{
				_adapter = adapter;
			}

			/// <summary>
			/// The view type doubles as the span size: 1 for half-width items and 2 for full-width
			/// items.
			/// </summary>
			public override int GetSpanSize(int position)
			{
				return _adapter.GetItemViewType(position);
			}
		}

		
		/// <summary>
		/// Binds Package3BB items to grid cells and handles their click and long-click actions.
		/// _items is what is shown. _originalData holds the full list once filtering has begun.
		/// </summary>
		public class ProductRecyclerViewAdapter : AndroidX.RecyclerView.Widget.RecyclerView.Adapter, IItemClickListenerner
		{

			public Filter Filter { get; private set; }

			public static readonly string PACKAGE_NAME = "jp.naver.line.android";
			public static readonly string CLASS_NAME = "jp.naver.line.android.activity.selectchat.SelectChatActivity";

			/// <summary>
			/// Resource id of the theme's selectableItemBackground, resolved once in the
			/// constructor.
			/// </summary>
			int mBackground;

			List<Package3BB> _originalData;
			List<Package3BB> _items;

			Resources mResource;
			Context mcontext;

			readonly TypedValue mTypedValue = new TypedValue();

			public ProductRecyclerViewAdapter(Context context, string items, Resources res, RecyclerView recyclerView)
			{
				context.Theme.ResolveAttribute(Resource.Attribute.selectableItemBackground, mTypedValue, true);
				mBackground = mTypedValue.ResourceId;
				_items = JsonConvert.DeserializeObject<List<Package3BB>>(items);

				mResource = res;
				mcontext = context;
				Filter = new ProductFilter(this);
			}

			public override int ItemCount => _items.Count();

			public override long GetItemId(int position)
			{
				return position;
			}

			/// <summary>
			/// An imgType of 0 gives 1, and any other value gives 2. OnCreateViewHolder ignores
			/// this value and inflates the same layout for both.
			/// </summary>
			public override int GetItemViewType(int position)
			{
				if (_items[position].imgType == 0)
				{
					return 1;
				}
				else
				{
					return 2;
				}
			}

			public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
			{
				try
				{
					ProductListViewHolder itemHolder = holder as ProductListViewHolder;


					


					var uri = Android.Net.Uri.Parse(_items[position].ImageURL.ToString());
					Picasso.With(mcontext)
						  .Load(uri)
						  .Into(itemHolder.mImgView);

					// A price that is not empty shows the price views. If there is no price,
					// vsType chooses Invisible, which keeps the space, or Gone, which collapses
					// it. Any other vsType leaves the visibility from the holder's previous
					// binding.
					if (_items[position].price != "" && _items[position].price != null)
					{
						itemHolder.mlblViewshow_price.Visibility = ViewStates.Visible;
						itemHolder.mTxtViewPrice.Visibility = ViewStates.Visible;
						itemHolder.mlblViewshow_price.Visibility = ViewStates.Visible;
						itemHolder.mTxtViewPrice.Text = _items[position].price;
					}
					else if(_items[position].vsType == "invisible")
					{
						itemHolder.mTxtViewPrice.Visibility = ViewStates.Invisible;
						itemHolder.mlblViewshow_price.Visibility = ViewStates.Invisible;
						itemHolder.mlblViewshow_bath.Visibility = ViewStates.Invisible;
					}
					else if (_items[position].vsType == "gone")
					{
						itemHolder.mTxtViewPrice.Visibility = ViewStates.Gone;
						itemHolder.mlblViewshow_price.Visibility = ViewStates.Gone;
						itemHolder.mlblViewshow_bath.Visibility = ViewStates.Gone;
					}


					itemHolder.mTxtViewPackage.Text = _items[position].pName;
					

					itemHolder.SetItemClickListener(this);
					// Holders are recycled, so the previous item's share handler is removed before
					// a new one is added. Without this, one tap would share every item this holder
					// has shown.
					if (itemHolder.shareHandler != null) itemHolder.imgShare.Click -= itemHolder.shareHandler;
					// The handler captures the position at bind time, not the holder's current
					// adapter position.
					itemHolder.shareHandler = (s, e) => {

						string t = _items[position].target.ToString();
						shareToOtherApp.shareText(mcontext,t, _items[position].pName, _items[position].pName, "แชร์ไปยัง");
						

					};
					itemHolder.imgShare.Click += itemHolder.shareHandler;

				}
				catch (System.Exception)
				{
					
				}
			}

			private void MView_Click(object sender, EventArgs e)
			{
			}

			public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
			{
				View view;
				view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.package_big_fragment, parent, false);
				return new ProductListViewHolder(view);
			}



			/// <summary>
			/// Scans the installed applications for PACKAGE_NAME and stops at the first match. It
			/// returns false when there is none.
			/// </summary>
			private bool checkLineInstalled()
			{
				IList<ApplicationInfo> packages;

				PackageManager pm = Android.App.Application.Context.PackageManager;
				packages = pm.GetInstalledApplications(PackageInfoFlags.MetaData);

				bool ret = false;

				foreach (ApplicationInfo packageInfo in packages)
				{
					if (packageInfo.PackageName.Equals(PACKAGE_NAME))
					{
						ret = true;
						break;
					}
				}

				return ret;

			}

			


			/// <summary>
			/// A long click shares the item's target. A short click opens the target as a URI with
			/// ACTION_VIEW, but only when it is non-empty.
			/// </summary>
			public void OnClick(View intemView, int position, bool isLongClick)
			{
				try
				{
					if (isLongClick)
					{
						
						string t  = _items[position].target.ToString() ;
						shareToOtherApp.shareText(mcontext,t, _items[position].pName, _items[position].pName, "แชร์ไปยัง");
					}
					else
					{
						if ((_items[position].target != "")  && (_items[position].target != null))
						{
							 
							Android.Net.Uri webpage = Android.Net.Uri.Parse(_items[position].target.ToString());
							Intent intent = new Intent(Intent.ActionView, webpage);
							
							mcontext.StartActivity(intent);
						}
						

					}
				}
				catch (System.Exception e)
				{
					SendErrorException(e);
				}
			
			}

			void SendErrorException(System.Exception ex)
			{
				try
				{
					StackTrace st = new StackTrace(ex, true);
					StackFrame frame = st.GetFrame(0);
					int line = frame.GetFileLineNumber();

					// Same reporting as the fragment's SendErrorException, but it uses the
					// adapter's context and the page code "M101-1".
					new SendMobileDeviceErrorLog(mcontext, "M101-1", ex, line).Execute();
				}
				catch (System.Exception)
				{

				}
			}


			private class ProductFilter : Filter
			{
				private readonly ProductRecyclerViewAdapter _adapter;

				public ProductFilter(ProductRecyclerViewAdapter adapter)
				{
					_adapter = adapter;
				}

				/// <summary>
				/// Runs on a background thread. The first call snapshots _items into _originalData,
				/// so later filters search the full list rather than an earlier filtered result.
				/// </summary>
				protected override FilterResults PerformFiltering(ICharSequence constraint)
				{
					var returnObj = new FilterResults();
					var _results = new List<Package3BB>();

					if (_adapter._originalData == null)
						_adapter._originalData = _adapter._items;

					// A null constraint returns a FilterResults with no values and a count of 0.
					if (constraint == null) return returnObj;

					// The match is a case-insensitive substring test on price or pName, with null
					// fields treated as empty. For example, "50" matches a price of "500" or
					// "1,250".
					if (_adapter._originalData != null && _adapter._originalData.Any())
					{
						// Compare constraint to all prices and names lowercased. 
						// It they are contained they are added to results.
						_results.AddRange(
							_adapter._originalData.Where(
								 ProductItems => ((ProductItems.price == null) ? "" :  ProductItems.price).ToLower().Contains(constraint.ToString().ToLower()) || ((ProductItems.pName == null) ? "" : ProductItems.pName).ToLower().Contains(constraint.ToString().ToLower())));

					}


					// Set wrapper class Java.Lang.Object result
					returnObj.Values = Java.Lang.Object.FromArray(_results.Select(r => r.ToJavaObject()).ToArray());
					returnObj.Count = _results.Count;

					constraint.Dispose();

					return returnObj;
				}

				/// <summary>
				/// Runs on the UI thread and replaces _items with the converted results, then
				/// redraws the list. _originalData is left unchanged.
				/// </summary>
				protected override void PublishResults(ICharSequence constraint, FilterResults results)
				{
					using (var values = results.Values)
						_adapter._items = values.ToArray<Java.Lang.Object>()
							.Select(r => r.ToNetObject<Package3BB>()).ToList();

					_adapter.NotifyDataSetChanged();

					// Don't do this and see GREF counts rising
					constraint.Dispose();
					results.Dispose();
				}
			}

			/// <summary>
			/// Holds the views of one grid cell. Clicks and long clicks on the image are forwarded
			/// with the holder's current AdapterPosition.
			/// </summary>
			public class ProductListViewHolder : AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder, View.IOnClickListener, View.IOnLongClickListener
			{
				public string mBoundString;
				public readonly View mView;
				public readonly ImageView mImgView;
				public readonly TextView mTxtViewPrice;
				public readonly TextView mTxtViewPackage;
				public readonly TextView mlblViewshow_price;
				public readonly TextView mlblViewshow_bath;
				public readonly ImageView imgShare;
				public EventHandler shareHandler;
				IItemClickListenerner itemClickListenerner;

				public ProductListViewHolder(View view) : base(view)
				{

					mImgView = view.FindViewById<ImageView>(Resource.Id.imgItem_P);
					

					mTxtViewPackage = view.FindViewById<TextView>(Resource.Id.txtPackage);
					mTxtViewPrice = view.FindViewById<TextView>(Resource.Id.txtPriceP);

					mlblViewshow_price = view.FindViewById<TextView>(Resource.Id.lblViewshow_price);
					mlblViewshow_bath = view.FindViewById<TextView>(Resource.Id.lblViewshow_bath);

					imgShare = view.FindViewById<ImageView>(Resource.Id.imgShare_P);

					// Only the image reacts to taps. The share icon gets its handler from
					// OnBindViewHolder.
					mImgView.SetOnClickListener(this);
					mImgView.SetOnLongClickListener(this);
				}

				public void SetItemClickListener(IItemClickListenerner itemCLickListener)
				{
					itemClickListenerner = itemCLickListener;
				}

				public void OnClick(View v)
				{
					// SetItemClickListener must have been called first. OnBindViewHolder does this
					// on every bind.
					itemClickListenerner.OnClick(v,AdapterPosition,false);
				}

				public bool OnLongClick(View v)
				{
					itemClickListenerner.OnClick(v, AdapterPosition, true);
					// Returning true consumes the long press, so it does not also count as a
					// normal click.
					return true;
				}
			}
		}
	}
}
