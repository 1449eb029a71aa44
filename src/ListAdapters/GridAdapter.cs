/*
 * Feeds dashboard tiles to a grid: GridAdapter maps each DashboardItem to a view inflated from
 * dashboard_grid_single and fills two text fields and one image. DashboardItem is a plain holder.
 * Its Id becomes the item id, and its ImageId is a drawable resource id that is passed to
 * SetImageResource.
 */
using Android.App;
using Android.Views;
using Android.Widget;
using Android.Content;
using System.Collections.Generic;
using Android.Graphics;

namespace com.ralrira.calrarex.manager.ListAdapters
{
    public class GridAdapter : BaseAdapter<DashboardItem>
    {
        private readonly List<DashboardItem> _dashItems;
        private readonly Activity _activity;

        public GridAdapter(Activity activity, List<DashboardItem> items)
        {
            _dashItems = items;
            _activity = activity;
        }
        public override long GetItemId(int position)
        {
            return _dashItems[position].Id;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            DashboardItem item = _dashItems[position];
            // A recycled view is reused as it is, and only its contents are overwritten below, so
            // every field must be set on each call.
            if (convertView == null)
            {
                convertView = _activity.LayoutInflater.Inflate(Resource.Layout.dashboard_grid_single, null);
            }
            convertView.FindViewById<TextView>(Resource.Id.text).Text = item.Title;
            convertView.FindViewById<TextView>(Resource.Id.text2).Text = item.InnerText;
            convertView.FindViewById<ImageView>(Resource.Id.image).SetImageResource(item.ImageId);
            // The scale type and the 8-pixel padding on every side are applied on each call to the
            // same image view, which is looked up again each time.
            convertView.FindViewById<ImageView>(Resource.Id.image).SetScaleType(ImageView.ScaleType.CenterCrop);
            convertView.FindViewById<ImageView>(Resource.Id.image).SetPadding(8, 8, 8, 8);
            return convertView;
        }

        public override int Count
        {
            get
            {
                return _dashItems.Count;
            }
        }

        public override DashboardItem this[int position]
        {
            get
            {
                return _dashItems[position];
            }
        }

    }

    public class DashboardItem
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string InnerText { get; set; }
        /// <summary>
        /// A drawable resource id, passed directly to SetImageResource; it is not a position in the
        /// list.
        /// </summary>
        public int ImageId { get; set; }
    }
}
