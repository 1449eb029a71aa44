/*
 * Binds a list of TrainingModel items to rows of the trainingscore_item layout, showing each
 * training's title, question count and attempt count. The caller's list is held directly, and row
 * ids come from each item's Id.
 */
using System.Collections.Generic;
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;

namespace com.ralrira.calrarex.manager.ListAdapters
{
    public class TrainingAdapter : BaseAdapter<TrainingModel>
    {
        private readonly List<TrainingModel> _events;
        private readonly Activity _activity;

        public TrainingAdapter(Activity activity, List<TrainingModel> items)
        {
            _events = items;
            _activity = activity;
        }

        public override long GetItemId(int position)
        {
            return _events[position].Id;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var item = _events[position];
            // Only a null convertView triggers inflation; a recycled row keeps its views and just
            // gets new text.
            if (convertView == null)
            {
                convertView = _activity.LayoutInflater.Inflate(Resource.Layout.trainingscore_item, null);
            }
            var lblTitle = convertView.FindViewById<TextView>(Resource.Id.trainingquestion_title);
            lblTitle.Text = item.Title;

            var lblNoofQuestion = convertView.FindViewById<TextView>(Resource.Id.trainingquestion_question);
            // A QuestionCount of 20 shows as "20 Questions"; Attempt is formatted the same way
            // below.
            lblNoofQuestion.Text = string.Format("{0} Questions", item.QuestionCount);

            var lblAttempt = convertView.FindViewById<TextView>(Resource.Id.trainingquestion_AttemptCount);
            lblAttempt.Text = string.Format("{0} Attempts", item.Attempt);

            return convertView;
        }

       
        /// <summary>
        /// Count and the indexer read the held list, so a position out of range throws.
        /// </summary>
        public override int Count => _events.Count;



        public override TrainingModel this[int position] => _events[position];

        
    }
}
