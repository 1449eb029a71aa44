/*
 * Binds a list of TrainingAttemptModel items to trainingattempt_item rows, one per recorded
 * attempt, showing its title, creation date, question count, correct answers and score. Each value
 * is written after a ": " prefix. The caller's list is used directly for Count, the indexer and
 * the Id-based row ids.
 */
using System.Collections.Generic;
using Android.App;
using Android.Views;
using Android.Widget;

namespace com.ralrira.calrarex.manager.ListAdapters
{
    public class TrainingAttemptAdapter : BaseAdapter<TrainingAttemptModel>
    {
        private readonly List<TrainingAttemptModel> _events;
        private readonly Activity _activity;

        public TrainingAttemptAdapter(Activity activity, List<TrainingAttemptModel> items)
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
            // Rows are inflated only when none is recycled; otherwise the existing views are
            // refilled.
            if (convertView == null)
            {
                convertView = _activity.LayoutInflater.Inflate(Resource.Layout.trainingattempt_item, null);
            }
            var lblTitle = convertView.FindViewById<TextView>(Resource.Id.trainingquestion_title);
            lblTitle.Text = item.Title;

            var lblDate = convertView.FindViewById<TextView>(Resource.Id.trainingattempt_createdate);
            // The creation date is shown to the minute, with a 24-hour clock and an abbreviated
            // month name.
            lblDate.Text = string.Format(": {0}", item.DateCreated.ToString("dd MMM yyyy HH:mm"));

            var lblNOQuestion = convertView.FindViewById<TextView>(Resource.Id.tainingattempt_NOQuestions);
            lblNOQuestion.Text = string.Format(": {0}", item.QuestionCount);

            var lblCorrectAnswer = convertView.FindViewById<TextView>(Resource.Id.tainingattempt_CorrectnAnswer);
            lblCorrectAnswer.Text = string.Format(": {0}", item.CorrectAnswer);

            var lblScore = convertView.FindViewById<TextView>(Resource.Id.tainingattempt_Score);
            // A Score of 75 is shown as ": 75 %"; the value is printed as stored, not computed
            // here.
            lblScore.Text = string.Format(": {0} %", item.Score);

            

            return convertView;
        }

       
        public override int Count => _events.Count;
        


        public override TrainingAttemptModel this[int position] => _events[position];

        
    }
}
