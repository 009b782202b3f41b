/*
 * Same row binding as PIMListViewAdapter but with ModifiedDeviceLayoutInit, the txtListPimT tag
 * view and no amount text. The list passed in is stored by reference and each position maps
 * straight to its entry.
 */
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;

namespace CyviMex
{
    public class PIMListViewAdapterInit : BaseAdapter<ModelPimMy>
    {
        Activity mContext;

        List<ModelPimMy> alertDialogitemListInit;
        public PIMListViewAdapterInit(Activity context, List<ModelPimMy> alertDialogitemList)
        {
            mContext = context;
            this.alertDialogitemListInit = alertDialogitemList;
        }
        /// <summary>
        /// Ids are the positions themselves, so they carry no identity of the item.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }
        public override ModelPimMy this[int position]
        {
            get { return alertDialogitemListInit[position]; }
        }
        public override int Count
        {
            get { return alertDialogitemListInit.Count; }
        }
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            ModelPimMy item = alertDialogitemListInit[position];
            // A new row is inflated on every call with a null parent, ignoring the recycled view,
            // so each row shows only this item's tag, description and name.
            convertView = mContext.LayoutInflater.Inflate(Resource.Layout.ModifiedDeviceLayoutInit, null);
            convertView.FindViewById<TextView>(Resource.Id.txtListPimT).Text = item.itemTag.ToString();
            convertView.FindViewById<TextView>(Resource.Id.itemDescription).Text = item.itemDescription.ToString();
            convertView.FindViewById<TextView>(Resource.Id.itemName).Text = item.itemName.ToString();

            convertView.FindViewById<EditText>(Resource.Id.qty);
            return convertView;
        }

    }
}
