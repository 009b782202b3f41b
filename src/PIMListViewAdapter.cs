/*
 * Shows a list of ModelPimMy entries in a list view, inflating ModifiedDeviceLayout for each row
 * and filling its tag, description, name and amount texts. Positions index straight into the list
 * given to the constructor, which is kept by reference.
 */
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;

namespace CyviMex
{
    public class PIMListViewAdapter : BaseAdapter<ModelPimMy>
    {
        Activity mContext;

        List<ModelPimMy> alertDialogitemList;
        public PIMListViewAdapter(Activity context, List<ModelPimMy> alertDialogitemList)
        {
            mContext = context;
            this.alertDialogitemList = alertDialogitemList;
        }
        public override long GetItemId(int position)
        {
            return position;
        }
        public override ModelPimMy this[int position]
        {
            get { return alertDialogitemList[position]; }
        }
        public override int Count
        {
            get { return alertDialogitemList.Count; }
        }
        /// <summary>
        /// convertView is replaced by a fresh inflation on every call, so rows are never recycled
        /// and no earlier row's values carry over.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            ModelPimMy item = alertDialogitemList[position];
            convertView = mContext.LayoutInflater.Inflate(Resource.Layout.ModifiedDeviceLayout, null);
            // Each field goes through ToString, so a null field throws here.
            convertView.FindViewById<TextView>(Resource.Id.txtListPimTag).Text = item.itemTag.ToString();
            convertView.FindViewById<TextView>(Resource.Id.itemDescription).Text = item.itemDescription.ToString();
            convertView.FindViewById<TextView>(Resource.Id.itemName).Text = item.itemName.ToString();

            convertView.FindViewById<TextView>(Resource.Id.txtListPimAmount).Text = item.amount.ToString();
            convertView.FindViewById<EditText>(Resource.Id.qty);
                return convertView;
        }

    }
}
