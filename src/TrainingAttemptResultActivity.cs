/*
 * Shows one training attempt in detail: the training title, the attempt date, a colour-coded score
 * line and a list of every answered question with the chosen and the correct answer. The
 * PersonTraining id arrives as the "trainingId" string extra. OnCreate loads that attempt, its
 * Training, the per-question PersonTrainingAttempt records, the training's questions and their
 * answer options, then joins them into TrainingAttemptAnswerModel rows for
 * TrainingAttemptAnswerAdapter. Menu, gesture and description-toggle setup matches the attempts
 * list, with isSingleTapFired shared between the gesture handlers and the menu icon click. Back
 * starts TrainingAttemptActivity.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using com.ralrira.calrarex.manager.ListAdapters;

using Android.Graphics;

namespace com.ralrira.calrarex.manager
{
    [Activity(Label = "Provisional Learners Guide")]
    public class TrainingAttemptResultActivity : Activity
    {
        private GestureDetector gestureDetector;
        private GestureListener gestureListener;
        private ListView menuListView;
        private MenuListAdapterClass objAdapterMenu;
        private ImageView menuIconImageView;
        private int intDisplayWidth;
        private bool isSingleTapFired = false;
        private TextView txtActionBarText;

        private TextView txtDescription;
        private ImageView btnDescExpander;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // Has to come before SetContentView, because Android throws if window features are
            // requested after content is added.
            Window.RequestFeature(WindowFeatures.NoTitle); // hide Action Bar
            SetContentView(Resource.Layout.TrainingAttemptResult);

            // FnInitialization has to run first, since TapEvent and FnBindMenu use the views and
            // detector it sets up.
            FnInitialization();
            TapEvent();
            FnBindMenu();
            
            var TrainingAttemptsTitle = FindViewById<TextView>(Resource.Id.TrainingAttempts_Title);
            var TrainingAttemptsDate = FindViewById<TextView>(Resource.Id.TrainingAttempts_Date);
            var TrainingAttemptsScore = FindViewById<TextView>(Resource.Id.TrainingAttempts_Score);
            // The value is matched against PersonTraining.Id below, not against Training.Id; a
            // missing extra converts to 0.
            string _trainingId = Intent.GetStringExtra("trainingId");
            int trainingId = Convert.ToInt32(_trainingId);

            // These locals hide the fields of the same names for the rest of OnCreate.
            IRepository<PersonTraining> _repo2 = new Repository<PersonTraining>();
            PersonTraining attempt = _repo2.Get(x => x.Id.Equals(trainingId)).FirstOrDefault();

            IRepository<Training> _repo = new Repository<Training>();
            // The attempt's TrainingId links to the Training whose title is shown.
            Training trainingItem = _repo.Get(x => x.Id.Equals(attempt.TrainingId)).FirstOrDefault();

            TrainingAttemptsTitle.Text = trainingItem.Title;
            // Format is two-digit day, abbreviated month name, four-digit year and 24-hour hours
            // and minutes.
            TrainingAttemptsDate.Text = attempt.DateCreated.ToString("dd MMM yyyy HH:mm");
            // Example: Score 80, Correct 16 and TotalQuestion 20 give "80 % (16/20)".
            TrainingAttemptsScore.Text = string.Format("{0} % ({1}/{2})", attempt.Score, attempt.Correct, attempt.TotalQuestion);
            




            // Bands: below 50 is red, 50 through 75 inclusive is blue and anything above 75 is
            // dark green, so 75 shows blue and 76 shows green.
            if (attempt.Score < 50)
            {
                TrainingAttemptsScore.SetTextColor(Color.Red);
            }
            else if(attempt.Score >= 50 && attempt.Score <= 75){
                TrainingAttemptsScore.SetTextColor(Color.Blue);
            }
            else{
                TrainingAttemptsScore.SetTextColor(Color.DarkGreen);
            }



            var TrainingAttemptsAnswersList = FindViewById<ListView>(Resource.Id.TrainingAttempt_Answers_List);


            IRepository<PersonTrainingAttempt> _repo4 = new Repository<PersonTrainingAttempt>();
            // One record per answered question of this attempt, holding the chosen
            // QuestionnaireAnswerOptionId and its own Correct flag.
            List<PersonTrainingAttempt> trainingAttempts = _repo4.Get().Where(x => x.PersonTrainingId.Equals(attempt.Id)).ToList();

            IRepository<Questionnaire> _repo3 = new Repository<Questionnaire>();
            // All questions of the attempt's training are loaded, answered or not; their ids in
            // qIds limit the answer options to this training.
            List<Questionnaire> _questionnaire = _repo3.Get()
                    .Where(x => x.TrainingId.Equals(attempt.TrainingId))
                    .ToList();

            List<int> qIds = _questionnaire.Select(x => x.Id).ToList();

            IRepository<QuestionnaireAnswerOption> _repo5 = new Repository<QuestionnaireAnswerOption>();
            List<QuestionnaireAnswerOption> answerOptions = _repo5.Get().Where(x => qIds.Contains(x.QuestionnaireId)).ToList();

            // The first join pairs each answer record with its question by QuestionnaireId, and
            // the second pairs it with the chosen option by QuestionnaireAnswerOptionId. Both are
            // inner joins, so an answer record with no matching question or option yields no row.
            // CorrectAnswer is the text of the first option of that question flagged Correct, or
            // an empty string when none is flagged. Example: if option "B" is flagged correct and
            // the learner chose "C", the row shows MyAnswer "C" and CorrectAnswer "B".
            List<TrainingAttemptAnswerModel> dataList = trainingAttempts.
                Join(_questionnaire, b => b.QuestionnaireId, q => q.Id, (b, q) => new { b, q }).
                Join(answerOptions, a => a.b.QuestionnaireAnswerOptionId, a => a.Id, (a, aq) => new TrainingAttemptAnswerModel
                {
                    Id = a.b.Id,
                    QuestionNumber = a.q.QuestionNumber,
                    Question = a.q.Question,
                    QuestionImage = a.q.QuestionImage,
                    MyAnswer = aq.AnswerText,
                    Correct = a.b.Correct,
                    CorrectAnswer = answerOptions.FirstOrDefault(x => x.QuestionnaireId.Equals(a.q.Id) && x.Correct.Equals(true)) != null ? answerOptions.FirstOrDefault(x => x.QuestionnaireId.Equals(a.q.Id) && x.Correct.Equals(true)).AnswerText : string.Empty,
                }
            ).ToList();


            TrainingAttemptAnswerAdapter listAdapter = new TrainingAttemptAnswerAdapter(this, dataList);
            TrainingAttemptsAnswersList.Adapter = listAdapter;

        }

        public override void OnBackPressed()
        {
            // After the default back handling, the attempts list is started again without the
            // "_filterId" extra, so it shows every completed attempt, and this activity is
            // finished.
            base.OnBackPressed();
            Intent _pageIntent = new Intent(this, typeof(TrainingAttemptActivity));
            this.StartActivity(_pageIntent);
            Finish(); //destroys the current activity.
        }

        #region "Methods"
        /// <summary>
        /// Same setup as on the attempts list: gesture wiring, cached views and a side menu two
        /// thirds of the screen width, computed with integer division.
        /// </summary>
        private void FnInitialization()
        {
                gestureListener = new GestureListener();
                gestureListener.LeftEvent += GestureLeft;
                gestureListener.RightEvent += GestureRight;
                gestureListener.SingleTapEvent += SingleTap;
                gestureDetector = new GestureDetector(this, gestureListener);

                menuListView = FindViewById<ListView>(Resource.Id.main_menu);
                menuIconImageView = FindViewById<ImageView>(Resource.Id.menu_iconImageView);
                txtActionBarText = FindViewById<TextView>(Resource.Id.actionBar_text);

                txtDescription = FindViewById<TextView>(Resource.Id.description);
                btnDescExpander = FindViewById<ImageView>(Resource.Id.description_button_expander);

                Display display = WindowManager.DefaultDisplay;
                Point size = new Point();
                display.GetSize(size);
                intDisplayWidth = size.X;
                intDisplayWidth = intDisplayWidth - (intDisplayWidth / 3);
                // The cast requires the menu's parent to be a RelativeLayout, or it throws
                // InvalidCastException.
                using (RelativeLayout.LayoutParams layoutParams = (RelativeLayout.LayoutParams)menuListView.LayoutParameters)
                {
                    layoutParams.Width = intDisplayWidth;
                    layoutParams.Height = ViewGroup.LayoutParams.MatchParent;
                    menuListView.LayoutParameters = layoutParams;
                }
        }

        /// <summary>
        /// The toggle methods below hand this instance the menu or description views to show or
        /// hide.
        /// </summary>
        private MenuHandler menu = new MenuHandler();
        private void TapEvent()
        {
                // While the flag is true, a click on the icon does not toggle the menu.
                menuIconImageView.Click += (sender, e) =>
                {
                    if (!isSingleTapFired) //do not add to avoid duplication of event firing
                    {
                        FnToggleMenu();
                        isSingleTapFired = false; //reset
                    }
                };

                btnDescExpander.Click += (sender, e) =>
                {
                    FnDescriptionWindowToggle();
                };
        }

        /// <summary>
        /// Routes menu item selection to a MenuHandler created with this activity, using UILogic's
        /// text and url lists.
        /// </summary>
        private void FnBindMenu()
        {
                MenuHandler _menu = new MenuHandler(this, this);
                if (objAdapterMenu != null)
                {
                    objAdapterMenu.actionMenuSelected -= _menu.FnMenuSelected;
                    objAdapterMenu = null;
                }

                objAdapterMenu = new MenuListAdapterClass(this, UILogic.strMnuText(), UILogic.strMnuUrl());
                objAdapterMenu.actionMenuSelected += _menu.FnMenuSelected;
                menuListView.Adapter = objAdapterMenu;
        }

        /// <summary>
        /// Opens the menu only if it is hidden and clears the tap flag.
        /// </summary>
        private void GestureLeft()
        {
            if (!menuListView.IsShown)
            {
                FnToggleMenu();
            }
            isSingleTapFired = false;
        }
        /// <summary>
        /// Closes the menu only if it is shown and clears the tap flag.
        /// </summary>
        private void GestureRight()
        {
            if (menuListView.IsShown)
            {
                FnToggleMenu();
            }
            isSingleTapFired = false;
        }
        /// <summary>
        /// Sets the flag only when this tap closed the open menu.
        /// </summary>
        private void SingleTap()
        {
            if (menuListView.IsShown)
            {
                FnToggleMenu();
                isSingleTapFired = true;
            }
            else
            {
                isSingleTapFired = false;
            }
        }

        private void FnToggleMenu()
        {
            menu.FnToggleMenu(menuListView);
        }

        private void FnDescriptionWindowToggle()
        {
            menu.FnDescriptionWindowToggle(txtDescription, btnDescExpander);
        }
        #endregion

        #region "Gestures"

        /// <summary>
        /// The detector sees every touch before normal dispatch, so swipes work over the answer
        /// list too.
        /// </summary>
        public override bool DispatchTouchEvent(MotionEvent ev)
        {
            gestureDetector.OnTouchEvent(ev);
            return base.DispatchTouchEvent(ev);
        }
        #endregion

        /// <summary>
        /// OnCreate uses local repositories of the same names, not these fields.
        /// </summary>
        private IRepository<Training> _repo = new Repository<Training>();
        private IRepository<PersonTraining> _repo2 = new Repository<PersonTraining>();
        private IRepository<Questionnaire> _repo3 = new Repository<Questionnaire>();

    }
}
