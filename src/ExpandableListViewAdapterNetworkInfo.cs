using System.Collections.Generic;
using Android.App;
using Android.Views;
using Android.Widget;

namespace CyviMex
{
    /// <summary>
    /// DSLAM/OLT nodes of a site as groups, with their GPON ports as children. A node without an
    /// Item list has no children.
    /// </summary>
    public class ExpandableListViewAdapterNetworkInfo : BaseExpandableListAdapter
    {
        private readonly Activity context;
        private readonly List<NetworkDslam> data;

        public ExpandableListViewAdapterNetworkInfo(Activity context, List<NetworkDslam> data)
        {
            this.context = context;
            this.data = data;
        }

        public string GetDSLAM(int group)
        {
            return data[group].Dslam;
        }

        public string GetIsFTTX(int group)
        {
            return data[group].IsFTTX;
        }

        public string GetGPON(int group, int child)
        {
            return data[group].Item[child].GPON;
        }

        public override int GroupCount => data.Count;

        public override int GetChildrenCount(int groupPosition)
        {
            return data[groupPosition].Item == null ? 0 : data[groupPosition].Item.Count;
        }

        public override Java.Lang.Object GetGroup(int groupPosition)
        {
            return null;
        }

        public override Java.Lang.Object GetChild(int groupPosition, int childPosition)
        {
            return null;
        }

        public override long GetGroupId(int groupPosition)
        {
            return groupPosition;
        }

        public override long GetChildId(int groupPosition, int childPosition)
        {
            return childPosition;
        }

        public override bool HasStableIds => false;

        public override View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent)
        {
            View view = convertView ?? context.LayoutInflater.Inflate(Resource.Layout.ItemNetworkInfoDSLAMParent, null);
            var item = data[groupPosition];
            view.FindViewById<TextView>(Resource.Id.dslam).Text = item.Dslam + " (" + item.IP + ")";
            view.FindViewById<TextView>(Resource.Id.detail).Text = item.Detail;
            view.FindViewById<TextView>(Resource.Id.txtInservice).Text = "ใช้งาน " + item.Inservice;
            view.FindViewById<TextView>(Resource.Id.txtStatus).Text = item.Status;
            return view;
        }

        public override View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent)
        {
            View view = convertView ?? context.LayoutInflater.Inflate(Resource.Layout.ItemNetworkInfoDSLAMChild, null);
            var item = data[groupPosition].Item[childPosition];
            view.FindViewById<TextView>(Resource.Id.txtItemNetworkInfoDSLAMChildGPONName).Text = "GPON " + item.GPON;
            view.FindViewById<TextView>(Resource.Id.txtItemNetworkInfoDSLAMChildSPCount).Text = item.CountItem + " SP";
            view.FindViewById<TextView>(Resource.Id.txtDetail).Text = item.Detail;
            return view;
        }

        public override bool IsChildSelectable(int groupPosition, int childPosition)
        {
            return true;
        }
    }
}
