/*
 * Shows a list of TableItem records as contact rows, one row per item, in an Android list or
 * autocomplete view. The adapter keeps the list it is given, without copying it, and reads from it
 * on every call. Count, the indexer and GetItemId all work by list position. GetView fills one
 * inflated row layout with the item's text fields and its picture.
 */
using System.Collections.Generic;
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Com.Github.Siyamed.Shapeimageview;

namespace CyviMex
{
    public class EmployeeListViewAdapter : BaseAdapter<TableItem>
    {
        List<TableItem> items;
        Activity context;
        public EmployeeListViewAdapter(Activity context, List<TableItem> items)
        {
            this.context = context;
            this.items = items;
        }
        /// <summary>
        /// The id is just the position, so an id names a different item once the list is reordered
        /// or changed.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }
        public override TableItem this[int position]
        {
            get { return items[position]; }
        }
        public override int Count
        {
            get { return items.Count; }
        }
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            TableItem item = items[position];
            View view = convertView;
            // A recycled row still holds the previous item's data; every field below is
            // overwritten, so nothing from the old item stays visible.
            if (view == null) // no view to re-use, create new
                view = context.LayoutInflater.Inflate(Resource.Layout.CustomView_autoComp_ContactDetail, null);
            view.FindViewById<TextView>(Resource.Id.contact_atuocompleteView_name).Text = item.Heading;
            view.FindViewById<TextView>(Resource.Id.contact_atuocompleteView_position).Text = item.SubHeading;
            view.FindViewById<TextView>(Resource.Id.contact_atuocompleteView_dept).Text = item.SubHeading2;
            view.FindViewById<TextView>(Resource.Id.contact_atuocompleteView_ro).Text = item.SubHeading4;
            view.FindViewById<TextView>(Resource.Id.contact_atuocompleteView_city).Text = item.SubHeading5;
            // The image bytes are decoded again each time the row is shown; a null Image throws at
            // .Length.
            view.FindViewById<RoundedImageView>(Resource.Id.contact_atuocompleteView_profile_picture).SetImageBitmap(BitmapFactory.DecodeByteArray(item.Image, 0, item.Image.Length));
            return view;
        }
    }
}
