/*
 * Binds a list of TrainingAttemptAnswerModel items to rows that review one attempt question by
 * question: number, question text, the user's answer, the correct answer, a tick or cross, and an
 * optional question image. The image is read from a local folder when the file exists there;
 * otherwise it is fetched from the site's uploads path, with a placeholder shown meanwhile. Rows
 * are recycled, so every branch sets both the image and its visibility.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using Android.App;
using Android.Graphics;
using Android.Net;
using Android.Views;
using Android.Widget;

namespace com.ralrira.calrarex.manager.ListAdapters
{
    public class TrainingAttemptAnswerAdapter : BaseAdapter<TrainingAttemptAnswerModel>
    {
        private readonly List<TrainingAttemptAnswerModel> _events;
        private readonly Activity _activity;

        public TrainingAttemptAnswerAdapter(Activity activity, List<TrainingAttemptAnswerModel> items)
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
                convertView = _activity.LayoutInflater.Inflate(Resource.Layout.trainingattemptanswer_item, null);
            }
            var lblTitle = convertView.FindViewById<TextView>(Resource.Id.trainingattemptanswer_questionnumber);
            // The number comes from the list position, not the item: position 0 gives "Question
            // 1".
            lblTitle.Text = string.Format("Question {0}", position + 1);

            var lblQuestion = convertView.FindViewById<TextView>(Resource.Id.trainingquestion_question);
            lblQuestion.Text = item.Question;

            var lblMyAnswer = convertView.FindViewById<TextView>(Resource.Id.trainingattemptanswer_MyAnswer);
            lblMyAnswer.Text = string.Format("MY ANSWER :\n{0}", item.MyAnswer);

            var lblCorrectAnswer = convertView.FindViewById<TextView>(Resource.Id.trainingattemptanswer_CorrectnAnswer);
            lblCorrectAnswer.Text = string.Format("CORRECT :\n{0}", item.CorrectAnswer);


            var imgStatus = convertView.FindViewById<ImageView>(Resource.Id.trainingattemptanswer_Status);

            // Correct picks the tick icon; anything else gets the cross.
            if (item.Correct)
            {
                imgStatus.SetImageResource(Resource.Drawable.icontickblack);
            }
            else {
                imgStatus.SetImageResource(Resource.Drawable.iconcrossblack);
            }
            var imgQuestion = convertView.FindViewById<ImageView>(Resource.Id.trainingattemptanswer_image);

            // A null or empty QuestionImage hides the image view; because rows are reused, the
            // visible state must be restored here when an image is present.
            if (!string.IsNullOrEmpty(item.QuestionImage))
            {
                imgQuestion.Visibility = ViewStates.Visible;

                string folder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
                // Local copies are looked up under K53_Images in the app's Personal folder, by the
                // file name stored in QuestionImage.
                string photolocation = System.IO.Path.Combine(folder, "K53_Images");
                string pathToImage = System.IO.Path.Combine(photolocation, item.QuestionImage);
                if (System.IO.File.Exists(pathToImage))
                {
                    BitmapFactory.Options bOptions = new BitmapFactory.Options { InPreferredConfig = Bitmap.Config.Argb8888 };
                    // The file is decoded on the calling thread at full ARGB 8888 quality before
                    // being shown.
                    Bitmap bitmap = BitmapFactory.DecodeFile(pathToImage, bOptions);
                    imgQuestion.SetImageBitmap(bitmap);
                }
                else {
                    // With no local file, the image is loaded from SiteURL()/uploads/<name>,
                    // showing imageplaholder until it arrives.
                    Koush.UrlImageViewHelper.SetUrlDrawable(imgQuestion, string.Format("{0}/uploads/{1}", UILogic.SiteURL(), item.QuestionImage), Resource.Drawable.imageplaholder);
                }
            }
            else {
                imgQuestion.Visibility = ViewStates.Gone;
            }
           

            return convertView;
        }

        /// <summary>
        /// Downloads the whole URL synchronously and decodes it; returns null when no bytes come
        /// back, and WebClient errors propagate to the caller.
        /// </summary>
        private Bitmap GetImageBitmapFromUrl(string url)
        {
            Bitmap imageBitmap = null;

            using (var webClient = new WebClient())
            {
                var imageBytes = webClient.DownloadData(url);
                if (imageBytes != null && imageBytes.Length > 0)
                {
                    imageBitmap = BitmapFactory.DecodeByteArray(imageBytes, 0, imageBytes.Length);
                }
            }

            return imageBitmap;
        }

        public override int Count => _events.Count;



        public override TrainingAttemptAnswerModel this[int position] => _events[position];
    }
}
