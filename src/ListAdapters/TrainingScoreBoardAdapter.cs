/*
 * Binds a list of TrainingScoreBoardModel items to trainingscore_item rows, one per training,
 * showing its title, score and number of attempts. It shares that layout with TrainingAdapter, so
 * the question-count view here carries the score text instead. Row ids come from each item's Id in
 * the caller's list.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Views;
using Android.Widget;

namespace com.ralrira.calrarex.manager.ListAdapters
{
    public class TrainingScoreBoardAdapter : BaseAdapter<TrainingScoreBoardModel>
    {
        private readonly List<TrainingScoreBoardModel> _events;
        private readonly Activity _activity;

        public TrainingScoreBoardAdapter(Activity activity, List<TrainingScoreBoardModel> items)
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
            if (convertView == null)
            {
                convertView = _activity.LayoutInflater.Inflate(Resource.Layout.trainingscore_item, null);
            }
            var lblTitle = convertView.FindViewById<TextView>(Resource.Id.trainingquestion_title);
            lblTitle.Text = item.Title;

            var lblScore = convertView.FindViewById<TextView>(Resource.Id.trainingquestion_question);
            // With no attempts the score reads "Score :N/A" rather than a percentage, whatever
            // Score holds.
            if (item.Attempt.Equals(0))
            {
                lblScore.Text = "Score :N/A";
            }
            else {
                lblScore.Text = string.Format("Score : {0} %", item.Score);
            }
             

            var lblAttempt = convertView.FindViewById<TextView>(Resource.Id.trainingquestion_AttemptCount);
            // Three attempts with a score of 80 show "Score : 80 %" and "Attempts : 3".
            lblAttempt.Text = string.Format("Attempts : {0}", item.Attempt);

            return convertView;
        }

       
        public override int Count => _events.Count;



        public override TrainingScoreBoardModel this[int position] => _events[position];

        
    }
}
