/*
 * Binds a list of NotificationMessage items to list rows, each showing the message text, its
 * stored date and a fixed detail icon. The adapter keeps the caller's list itself rather than a
 * copy, and Count, the indexer and GetItemId all read it by position.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Views;
using Android.Widget;

namespace com.ralrira.calrarex.manager.ListAdapters
{
    public class MessageAdapter : BaseAdapter<NotificationMessage>
    {
        private readonly List<NotificationMessage> _events;
        private readonly Activity _activity;

        public MessageAdapter(Activity activity, List<NotificationMessage> items)
        {
            _events = items;
            _activity = activity;
        }

        public override long GetItemId(int position)
        {
            // The row id is the message's Id widened to long.
            return _events[position].Id;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var item = _events[position];
            // A recycled row is reused as it is; only a missing one is inflated, with no parent
            // root.
            if (convertView == null)
            {
                convertView = _activity.LayoutInflater.Inflate(Resource.Layout.message_item, null);
            }
            var lblMessage = convertView.FindViewById<TextView>(Resource.Id.message_item_message);
            lblMessage.Text = item.Message;

            // The date shown is the one stored with the message.
            var lblDate = convertView.FindViewById<TextView>(Resource.Id.message_item_date);
            // Two-digit day, abbreviated month name, four-digit year and a 24-hour time with
            // seconds.
            lblDate.Text = item.Date.ToString("dd MMM yyyy HH:mm:ss");

            var imgMessage = convertView.FindViewById<ImageView>(Resource.Id.message_item_image);
            imgMessage.SetImageResource(Resource.Drawable.messagedetail);
            return convertView;
        }

       
        public override int Count => _events.Count;



        public override NotificationMessage this[int position] => _events[position];
    }
}
