/*
 * Shows the score of one finished training attempt and reports it to a server. OnCreate reads the
 * id passed in the Intent, loads the matching person-training record, its training and its
 * per-question attempt rows from local repositories, counts correct answers and fills the result
 * labels. It then builds a PersonTrainingDTO, posts it on a background task through
 * UploadResultToServer, and opens TrainingAttemptResultActivity with the record's id. A slide-out
 * menu list is sized and bound at startup, and touches routed through DispatchTouchEvent open or
 * close it, sharing the isSingleTapFired flag with the menu icon's click handler.
 */
using System;
using System.Linq;
using System.Text;

using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using System.Net.Http;
using Newtonsoft.Json;

namespace com.ralrira.calrarex.manager
{
    [Activity(Label = "Provisional Learners Guide")]
    public class TrainingResultActivity : Activity
    {

        #region Properties and Objects

        
        GestureDetector gestureDetector;
        GestureListener gestureListener;
        ListView menuListView;
        MenuListAdapterClass objAdapterMenu;
        /// <summary>
        /// Built without arguments and used only to toggle the menu list and the description panel;
        /// menu selection goes through a separate instance created in FnBindMenu.
        /// </summary>
        MenuHandler menu = new MenuHandler();

        ImageView menuIconImageView;
        /// <summary>
        /// Width in pixels given to the menu list, two thirds of the screen width as computed in
        /// FnInitialization.
        /// </summary>
        int intDisplayWidth;
        /// <summary>
        /// Set by the gesture callbacks and read by the menu icon's click handler, so a tap that
        /// already closed the menu is not taken as a second toggle.
        /// </summary>
        bool isSingleTapFired;
        TextView txtActionBarText;
        TextView txtDescription;
        ImageView btnDescExpander;

        int trainingId;

        #endregion

        #region Event Handlers

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // Window features must be requested before SetContentView; Android rejects them once
            // content is set.
            RequestWindowFeature(WindowFeatures.NoTitle);
            SetContentView(Resource.Layout.TrainingResultLayout);

            // Must run before TapEvent and FnBindMenu, since both use the views and the listener
            // it looks up.
            FnInitialization();
            TapEvent();
            FnBindMenu();

            // Convert.ToInt32 turns a null extra into 0 and throws FormatException on non-numeric
            // text.
            var _trainingId = Intent.GetStringExtra("trainingId");
            trainingId = Convert.ToInt32(_trainingId);

            TextView page_title = FindViewById<TextView>(Resource.Id.page_title);
            TextView lbltotalqstn = FindViewById<TextView>(Resource.Id.lbltotalqstn);
            TextView lblpercentage = FindViewById<TextView>(Resource.Id.lblpercentage);
            TextView lblcorrect = FindViewById<TextView>(Resource.Id.lblcorrect);

            IRepository<PersonTraining> repoPersonTraining = new Repository<PersonTraining>();
            IRepository<Training> repoTraining = new Repository<Training>();
            IRepository<PersonTrainingAttempt> repoPersonTrainingAttempt = new Repository<PersonTrainingAttempt>();

            // Compares Id with the string extra, not with the parsed trainingId. A null attempt
            // here makes the next line throw.
            var attempt = repoPersonTraining.Get(x => x.Id.Equals(_trainingId)).FirstOrDefault();
            var item = repoTraining.Get(x => x.Id.Equals(attempt.TrainingId)).FirstOrDefault();

         

            // Attempt rows are keyed by the person-training record's id, so only the answers of
            // this one attempt are counted.
            var listResult = repoPersonTrainingAttempt.Get(x => x.PersonTrainingId.Equals(_trainingId)).ToList();

            var totalCorrectAnswer = listResult.Count(x => x.Correct.Equals(true));

            // With no attempt rows the percentage is 0.
            decimal percentage = listResult.Count > 0 ? Convert.ToDecimal(totalCorrectAnswer) / Convert.ToDecimal(listResult.Count) : 0;
            // Example: 7 correct of 9 rows gives 7 / 9 = 0.777..., which becomes 77.77... here.
            percentage = percentage * 100;

            // Math.Round on a decimal with no mode rounds halves to even; 77.777... becomes 77.78
            // and the label reads ": 77.78 %".
            decimal rounded = Math.Round(percentage, 2);

            lblpercentage.Text = string.Format(": {0} %", rounded);
            lbltotalqstn.Text = string.Format(": {0}", listResult.Count);
            lblcorrect.Text = string.Format(": {0}", totalCorrectAnswer);

            page_title.Text = item.Title;

            var btnResult = FindViewById<Button>(Resource.Id.btnResult);
            var btnNext = FindViewById<Button>(Resource.Id.btnNext);


            try
            {
                using var client = new HttpClient();
                PersonTrainingDTO p = new PersonTrainingDTO();
                p.TrainingId = item.Id;

                // A user who is not logged in is reported with PersonId 0.
                if (UILogic.IsLoggedUser())
                {
                    p.PersonId = UILogic.GetLoggedUser().PersonId;
                }
                else
                {
                    p.PersonId = 0;
                }

                p.AttemptNumber = attempt.AttemptNumber;
                p.Score = rounded;
                p.DateCreated = System.DateTime.Now;
                p.TotalQuestion = listResult.Count;
                p.Correct = totalCorrectAnswer;

                // The upload is started and not awaited, so the activity moves on to the next
                // screen without waiting for the server.
                Task.Factory.StartNew(() => UploadResultToServer(p));

                // The detailed attempt screen opens straight from OnCreate; the Result button
                // opens it again later.
                Intent intent = new Intent(this, typeof(TrainingAttemptResultActivity));
                intent.PutExtra("trainingId", attempt.Id.ToString());
                StartActivity(intent);

            }
            catch
            {
            }


            btnResult.Click += (a, b) =>
            {

                Intent intent = new Intent(this, typeof(TrainingAttemptResultActivity));
                intent.PutExtra("trainingId", attempt.Id.ToString());
                StartActivity(intent);

            };



            btnNext.Click += (a, b) =>
            {
                StartActivity(typeof(MainActivity));
                Finish();
            };

        }


        /// <summary>
        /// Serializes the DTO as indented JSON and posts it to the CreatePersonPersonTraining
        /// endpoint under UILogic.BaseURL(), blocking on .Result inside the task it runs on. The
        /// response is not read and any exception is discarded, so the method returns 1 in every
        /// case.
        /// </summary>
        public async static Task<int> UploadResultToServer(PersonTrainingDTO p)
        {
            try
            {

                using var client = new HttpClient();
                var json = JsonConvert.SerializeObject(p, Formatting.Indented);

                var content = new StringContent(json, Encoding.UTF8, "application/json");
                using var response = client.PostAsync(UILogic.BaseURL() +
                                           "/api/Person/CreatePersonPersonTraining", content).Result;
            }
            catch
            {

            }

            return 1;
        }





        /// <summary>
        /// base.OnBackPressed finishes this activity by default; TrainingActivity is then started,
        /// so back leads there instead of to the screen below.
        /// </summary>
        public override void OnBackPressed()
        {
            base.OnBackPressed();

            Intent intent = new Intent(this, typeof(TrainingActivity));
            StartActivity(intent);

            this.Finish();
        }

        #endregion

        #region Methods

        private void FnInitialization()
        {
            gestureListener = new GestureListener();
            gestureListener.LeftEvent += GestureLeft;
            gestureListener.RightEvent += GestureRight;
            gestureListener.SingleTapEvent += SingleTap;
            gestureDetector = new GestureDetector(this, gestureListener);


            menuListView = FindViewById<ListView>(Resource.Id.menuListView);
            menuIconImageView = FindViewById<ImageView>(Resource.Id.menuIconImageView);
            txtActionBarText = FindViewById<TextView>(Resource.Id.txtActionBarText);
            txtDescription = FindViewById<TextView>(Resource.Id.txtDescription);
            btnDescExpander = FindViewById<ImageView>(Resource.Id.btnDescExpander);

            Display display = WindowManager.DefaultDisplay;
            Android.Graphics.Point size = new Android.Graphics.Point();
            display.GetSize(size);
            intDisplayWidth = size.X;
            // Integer arithmetic keeps two thirds of the width: 1080 becomes 1080 - 360 = 720, and
            // 1000 becomes 1000 - 333 = 667.
            intDisplayWidth -= intDisplayWidth / 3;

            // The cast requires menuListView's parent to be a RelativeLayout; any other parent
            // throws InvalidCastException here.
            using (var menuListLayoutParams = (RelativeLayout.LayoutParams)menuListView.LayoutParameters)
            {
                menuListLayoutParams.Width = intDisplayWidth;
                menuListLayoutParams.Height = ViewGroup.LayoutParams.MatchParent;
                menuListView.LayoutParameters = menuListLayoutParams;
            }
        }

        private void TapEvent()
        {
            menuIconImageView.Click += ((sender, e) =>
            {
                // The icon toggles the menu only while isSingleTapFired is false; once a single
                // tap sets it, a swipe or a tap on a hidden menu clears it again.
                if (!isSingleTapFired)
                {
                    menu.FnToggleMenu(menuListView);
                    isSingleTapFired = false;
                }

            });


            btnDescExpander.Click += ((sender, e) =>
            {
                menu.FnDescriptionWindowToggle(txtDescription, btnDescExpander);
            });
        }

        private void FnBindMenu()
        {
            MenuHandler menuHandler = new MenuHandler(this, this);

            // An earlier adapter is detached and dropped before a new one is built, so a repeated
            // call leaves one adapter on the list.
            if (objAdapterMenu != null)
            {
                objAdapterMenu.actionMenuSelected -= menuHandler.FnMenuSelected;
                objAdapterMenu = null;
            }


            // Menu captions and their targets are passed as two separate UILogic lists.
            objAdapterMenu = new MenuListAdapterClass(this, UILogic.strMnuText(), UILogic.strMnuUrl());
            objAdapterMenu.actionMenuSelected += menuHandler.FnMenuSelected;
            menuListView.Adapter = objAdapterMenu;

        }

        /// <summary>
        /// A left swipe opens a hidden menu and never closes one.
        /// </summary>
        private void GestureLeft()
        {
            if (!menuListView.IsShown)
            {
                menu.FnToggleMenu(menuListView);
            }

            isSingleTapFired = false;

        }

        /// <summary>
        /// A right swipe closes an open menu and leaves a hidden one alone.
        /// </summary>
        private void GestureRight()
        {
            if (menuListView.IsShown)
            {
                menu.FnToggleMenu(menuListView);
            }


            isSingleTapFired = false;
        }

        /// <summary>
        /// A tap that closes an open menu sets the flag, so the icon's Click handler for the same
        /// touch does not reopen it.
        /// </summary>
        private void SingleTap()
        {
            if (menuListView.IsShown)
            {
                menu.FnToggleMenu(menuListView);
                isSingleTapFired = true;
            }
            else
            {
                isSingleTapFired = false;
            }
        }

        /// <summary>
        /// Every touch reaches the gesture detector before normal dispatch, so swipes work anywhere
        /// on screen; the detector's result is ignored and the event still goes on to the views.
        /// </summary>
        public override bool DispatchTouchEvent(MotionEvent ev)
        {
            gestureDetector.OnTouchEvent(ev);
            return base.DispatchTouchEvent(ev);
        }



        #endregion

    }
}
