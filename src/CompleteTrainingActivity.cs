/*
 * Runs one training attempt, showing one unanswered question per screen. OnCreate loads the
 * attempt and its training and picks a random question that has no saved answer row yet. It then
 * fills the question text, page counter, optional image and answer list, and wires the NEXT
 * button. NEXT saves the chosen option, then either restarts this activity for the next question
 * or scores the attempt and opens the result screen. A side menu built on the same screen opens
 * and closes through swipe and tap gestures, which DispatchTouchEvent feeds to a GestureDetector.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;

using Android.App;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using com.ralrira.calrarex.manager.ListAdapters;

namespace com.ralrira.calrarex.manager
{
    /// <summary>
    /// Each instance of this activity handles exactly one question, and answering starts a fresh
    /// instance with the same attempt id.
    /// </summary>
    [Activity(Label = "Provisional Learners Guide")]
    public class CompleteTrainingActivity : Activity
    {

        /// <summary>
        /// Receives every touch through DispatchTouchEvent; the listener turns those touches into
        /// the left, right and single-tap events wired up in FnInitialization.
        /// </summary>
        GestureDetector gestureDetector;
        GestureListener gestureListener;
        private ListView menuListView;
        private MenuListAdapterClass objAdapterMenu;
        private ImageView menuIconImageView;
        /// <summary>
        /// Holds the side menu width, set in FnInitialization to two thirds of the screen width.
        /// </summary>
        private int intDisplayWidth;
        /// <summary>
        /// SingleTap sets this to true when a tap closed the menu, and the menu icon's click
        /// handler skips its toggle while it is true.
        /// </summary>
        bool isSingleTapFired = false;
        TextView txtActionBarText;
        TextView txtDescription;
        ImageView btnDescExpander;
        /// <summary>
        /// Parsed from the "trainingId" extra, which holds the person-training attempt id, not a
        /// Training id.
        /// </summary>
        private int trainingId;
        private int persontrainingId;
        /// <summary>
        /// Used only for toggling the side menu; FnBindMenu builds a separate MenuHandler bound to
        /// this activity for menu selection.
        /// </summary>
        MenuHandler menu = new MenuHandler();
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);



            // Window features have to be requested before content is added, so this call must stay
            // ahead of SetContentView.
            RequestWindowFeature(WindowFeatures.NoTitle);
            SetContentView(Resource.Layout.TrainingQuestion);

            var list = FindViewById<ListView>(Resource.Id.AnswerList);
            TextView txtHeader = FindViewById<TextView>(Resource.Id.textHeader);
            ImageView image = FindViewById<ImageView>(Resource.Id.QuestionImage);
            TextView actualQuestion = FindViewById<TextView>(Resource.Id.Question);
            TextView PageNumber = FindViewById<TextView>(Resource.Id.PageNumber);

            // Every launcher of this activity in this file puts attempt.Id under this key, so the
            // value names the attempt row.
            string _trainingId = Intent.GetStringExtra("trainingId");
            actualQuestion.SetPadding(15, 5, 0, 5);
            // Convert.ToInt32 returns 0 for a null string and throws FormatException for text that
            // is not numeric.
            trainingId = Convert.ToInt32(_trainingId);

            Button button = FindViewById<Button>(Resource.Id.btnNext);

            int questionId = 0;

            IRepository<PersonTraining> repoPersonTraining = new Repository<PersonTraining>();
            IRepository<Training> repoTraining = new Repository<Training>();
            IRepository<PersonTrainingAttempt> _answer = new Repository<PersonTrainingAttempt>();
            IRepository<Questionnaire> _q = new Repository<Questionnaire>();
            IRepository<QuestionnaireAnswerOption> _a = new Repository<QuestionnaireAnswerOption>();

            // The attempt row comes first, and its TrainingId then selects the training whose
            // questions are asked.
            PersonTraining attempt = repoPersonTraining.Get(x => x.Id.Equals(_trainingId)).FirstOrDefault();
            Training training = repoTraining.Get(x => x.Id.Equals(attempt.TrainingId)).FirstOrDefault();

            // These are the question ids that already have an answer row in this attempt; their
            // count also gives the page number.
            List<int> Ids = _answer.Get(x => x.PersonTrainingId.Equals(_trainingId)).Select(x => x.QuestionnaireId).ToList();


            List<Questionnaire> questions = _q.Get(x => x.TrainingId.Equals(training.Id)).ToList();
            // Keeps the unfiltered question list so the page counter can show the training's full
            // question count.
            var total = questions;
            persontrainingId = attempt.Id;
            // Drops answered questions and shuffles the rest by ordering on fresh Guids, so the
            // first remaining question is a random one.
            questions = questions.Where(x => !Ids.Contains(x.Id)).OrderBy(x => System.Guid.NewGuid()).ToList();
            if (questions.Count > 0)
            {
                var question = questions.FirstOrDefault();

                questionId = question.Id;
                actualQuestion.Text = question.Question;
                // For example, with 10 questions and 3 already answered, Ids.Count is 3, so the
                // label reads "4/10".
                var currentPage = Ids.Count() + 1;
                PageNumber.Text = String.Format("{0}/{1}", currentPage, total.Count);
                if (!String.IsNullOrEmpty(question.QuestionImage))
                {
                    try
                    {
                        // The image is first looked for on local storage, in a K53_Images folder
                        // under the personal folder and under the question's file name.
                        string personal = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
                        string imagesPath = System.IO.Path.Combine(personal, "K53_Images");
                        string imagePath = System.IO.Path.Combine(imagesPath, question.QuestionImage);

                        if (System.IO.File.Exists(imagePath))
                        {
                            BitmapFactory.Options options = new BitmapFactory.Options();
                            // Decodes to a 32-bit ARGB bitmap.
                            options.InPreferredConfig = Bitmap.Config.Argb8888;
                            Bitmap bitmap = BitmapFactory.DecodeFile(imagePath, options);
                            image.SetImageBitmap(bitmap);
                            
                        }
                        else
                        {
                            // When no local file exists, the image is loaded from the site's
                            // uploads path, with Resource.Drawable.nordebex as the default
                            // drawable.
                            Koush.UrlImageViewHelper.SetUrlDrawable(image, String.Format("{0}/uploads/{1}", UILogic.SiteURL(), question.QuestionImage), Resource.Drawable.nordebex);
                            
                        }
                    }
                    catch 
                    {
                        // Any exception from the local decode or the remote load ends up here; the
                        // image view is still made visible below.
                        Toast.MakeText(this, "Questions with diagrams requires an active internet connection.", ToastLength.Short).Show();
                    }
                    image.Visibility = ViewStates.Visible;
                }
                else
                {
                    image.Visibility = ViewStates.Gone;
                }
            }
            else
            {
                // No question is left, so the attempt is scored and closed straight away and the
                // result screen opens without showing a question.
                var savedAttempt = repoPersonTraining.Get(x => x.Id.Equals(attempt.Id)).FirstOrDefault();

                if (savedAttempt != null)
                {
                    var _ans = _answer.Get(x => x.PersonTrainingId.Equals(attempt.Id)).ToList();

                    int _correct = _ans.Count(x => x.Correct.Equals(true));
                    // The score is the percentage of correct rows among the saved attempts,
                    // rounded to two places. For example, 7 correct of 9 gives 77.777… and then
                    // 77.78. The divisor is the attempt count, not the question count; with no
                    // attempts (a test without questions) the score is 0.
                    decimal _score = _ans.Count() > 0 ? Convert.ToDecimal(_correct) / Convert.ToDecimal(_ans.Count()) : 0;
                    _score = _score * 100;
                    decimal _score1 = Math.Round(_score, 2);

                    savedAttempt.Completed = true;
                    savedAttempt.Correct = _correct;
                    savedAttempt.TotalQuestion = _ans.Count();
                    savedAttempt.Score = _score1;

                    repoPersonTraining.Update(savedAttempt);


                    var intent = new Intent(this, typeof(TrainingResultActivity));
                    intent.PutExtra("trainingId", savedAttempt.Id.ToString());
                    StartActivity(intent);
                    OverridePendingTransition(Resource.Animation.fade_in, Resource.Animation.fade_out);
                    // Finish does not return from OnCreate, so the setup below still runs with
                    // questionId left at 0.
                    Finish();
                }
            }

            txtHeader.Text = training.Title;
            // Loads the options for the chosen question; when no question was chosen, questionId
            // is still 0 here.
            answerOptions = _a.Get().Where(x => x.QuestionnaireId.Equals(questionId)).ToList();

            // FnInitialization must run first, because TapEvent and FnBindMenu use the menu views
            // it looks up.
            FnInitialization();
            TapEvent();
            FnBindMenu();

            // Single choice mode makes CheckedItemPosition report the one selected row, which the
            // button handler uses as an index into answerOptions.
            list.ChoiceMode = ChoiceMode.Single;
            var adapter = new AnswerAdapter(this, answerOptions);
            list.Adapter = adapter;


            try
            {
                // Any exception while setting the touch listener or background is swallowed, so
                // the screen still opens.
                list.SetOnTouchListener(new MyOnTouchListener());
                list.SetBackgroundColor(Color.Transparent);


            }
            catch
            {
            }
            button.Click += delegate
            {
                // The label is set back to "NEXT" when validation fails and at the end of the
                // posted work.
                button.Text = "Processing ..";
                var checkedItemPosition = list.CheckedItemPosition;
                // CheckedItemPosition is -1 when no row is checked.
                if (checkedItemPosition < 0)
                {
                    Toast.MakeText(this, "Please select answer from the list", ToastLength.Short).Show();
                    button.Text = "NEXT";
                    return;
                }
                else
                {
                    // The checked position indexes answerOptions directly, because the adapter was
                    // built from this same list in the same order.
                    selectedAnswer = answerOptions[checkedItemPosition];
                    // The final true argument makes the dialog indeterminate, a spinner with no
                    // progress value.
                    var progressBar = ProgressDialog.Show(this, "Please wait...", "Processing your data...", true);
                    // The thread only posts the work back with RunOnUiThread. The repository
                    // calls, navigation and button reset all run on the UI thread. The progress
                    // dialog is dismissed by a second post queued after the first one.
                    new Thread(new ThreadStart(delegate
                    {
                        RunOnUiThread(() =>
                        {
                            // Looks for an answer row already saved for this question in this
                            // attempt, which exists if the question was answered before.
                            var _answerId = _answer.Get(x => x.QuestionnaireId.Equals(questionId) && x.PersonTrainingId.Equals(attempt.Id)).FirstOrDefault();
                            if (_answerId != null)
                            {
                                // When a row exists, it is overwritten with the new choice, and
                                // the attempt is scored and closed at once whether or not other
                                // questions remain.
                                _answerId.QuestionnaireAnswerOptionId = selectedAnswer.Id;
                                _answerId.Correct = selectedAnswer.Correct;
                                _answer.Update(_answerId);
                                var savedAttempt = repoPersonTraining.Get(x => x.Id.Equals(attempt.Id)).FirstOrDefault();
                                if (savedAttempt != null)
                                {
                                    var _ans = _answer.Get(x => x.PersonTrainingId.Equals(attempt.Id)).ToList();

                                    int _correct = _ans.Count(x => x.Correct.Equals(true));
                                    // The score is correct rows over all answer rows times 100.
                                    // For example, 3 correct of 4 gives 0.75, then 75, then 75.00.
                                    decimal _score = Convert.ToDecimal(_correct) / Convert.ToDecimal(_ans.Count());
                                    _score = _score * 100;
                                    decimal _score1 = Math.Round(_score, 2);
                                    
                                    savedAttempt.Completed = true;
                                    savedAttempt.Correct = _correct;
                                    savedAttempt.TotalQuestion = _ans.Count();
                                    savedAttempt.Score = _score1;

                                    repoPersonTraining.Update(savedAttempt);


                                    var intent = new Intent(this, typeof(TrainingResultActivity));
                                    intent.PutExtra("trainingId", attempt.Id.ToString());
                                    StartActivity(intent);
                                    OverridePendingTransition(Resource.Animation.fade_in, Resource.Animation.fade_out);
                                    Finish();
                                }
                            }
                            else
                            {
                                // When no row exists, a new answer row is inserted for this
                                // question and attempt, and the remaining questions are counted
                                // again.
                                var _answer1 = new PersonTrainingAttempt();
                                _answer1.QuestionnaireAnswerOptionId = selectedAnswer.Id;
                                _answer1.Correct = selectedAnswer.Correct;
                                _answer1.QuestionnaireId = questionId;
                                _answer1.PersonTrainingId = attempt.Id;
                                _answer.Insert(_answer1);
                                questions = _q.Get(x => x.TrainingId.Equals(training.Id)).ToList();
                                Ids = _answer.Get(x => x.PersonTrainingId.Equals(_trainingId)).Select(x => x.QuestionnaireId).ToList();
                                // Unlike OnCreate, no shuffle is needed here, because only the
                                // count of remaining questions decides what happens next.
                                questions = questions.Where(x => !Ids.Contains(x.Id)).ToList();
                                if (questions.Count > 0)
                                {
                                    // Restarts this activity with the same attempt id, so the new
                                    // OnCreate picks the next unanswered question; Finish keeps
                                    // old question screens off the back stack.
                                    var intent = new Intent(this, typeof(CompleteTrainingActivity));
                                    intent.PutExtra("trainingId", attempt.Id.ToString());
                                    StartActivity(intent);
                                    OverridePendingTransition(Resource.Animation.fade_in, Resource.Animation.fade_out);
                                    Finish();
                                }
                                else
                                {
                                    // The question just answered was the last one, so the attempt
                                    // is scored from all its answer rows and the result screen
                                    // opens.
                                    var savedAttempt = repoPersonTraining.Get(x => x.Id.Equals(attempt.Id)).FirstOrDefault();
                                    if (savedAttempt != null)
                                    {
                                        // we need questions that has has been answered.
                                        var _ans = _answer.Get(x => x.PersonTrainingId.Equals(attempt.Id)).ToList();

                                        int _correct = _ans.Count(x => x.Correct.Equals(true));
                                        decimal _score = Convert.ToDecimal(_correct) / Convert.ToDecimal(_ans.Count());
                                        _score = _score * 100;
                                        decimal _score1 = Math.Round(_score, 2);

                                        savedAttempt.Completed = true;
                                        savedAttempt.Correct = _correct;
                                        savedAttempt.TotalQuestion = _ans.Count();
                                        savedAttempt.Score = _score1;

                                        repoPersonTraining.Update(savedAttempt);


                                        var intent = new Intent(this, typeof(TrainingResultActivity));
                                        intent.PutExtra("trainingId", savedAttempt.Id.ToString());
                                        StartActivity(intent);
                                        OverridePendingTransition(Resource.Animation.fade_in, Resource.Animation.fade_out);
                                        Finish();
                                    }
                                }
                            }
                            button.Text = "NEXT";
                        });

                        // This second post is queued behind the first, so the dialog closes only
                        // after the saving and navigation work has run.
                        RunOnUiThread(() => { progressBar.Dismiss(); });
                    })).Start();
                }
            };



        }

        /// <summary>
        /// Downloads the whole image synchronously on the calling thread and returns null when no
        /// bytes come back; WebClient exceptions reach the caller.
        /// </summary>
        private Bitmap GetImageBitmapFromUrl(string url)
        {
            Bitmap imageBitmap = null;

            using (var webClient = new WebClient())
            {
                byte[] imageBytes = webClient.DownloadData(url);
                if (imageBytes != null && imageBytes.Length > 0)
                {
                    imageBitmap = BitmapFactory.DecodeByteArray(imageBytes, 0, imageBytes.Length);
                }
            }

            return imageBitmap;
        }

        public override void OnBackPressed()
        {
            // The base call finishes this activity; TrainingActivity is then started, so Back goes
            // to the training list instead of earlier question screens.
            base.OnBackPressed();

            var intent = new Intent(this, typeof(TrainingActivity));
            StartActivity(intent);
            Finish();
        }

        /// <summary>
        /// Matches the row's item id against option Ids, so it finds an option only when the
        /// adapter reports the option's Id as the item id.
        /// </summary>
        private void List_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            var _answerId = Convert.ToInt32(e.Id);
            selectedAnswer = answerOptions.FirstOrDefault(x => x.Id.Equals(_answerId));
        }
        /// <summary>
        /// Filled in OnCreate for the current question, and shared by the adapter, the button
        /// handler and List_ItemClick.
        /// </summary>
        private List<QuestionnaireAnswerOption> answerOptions = new List<QuestionnaireAnswerOption>();
        private QuestionnaireAnswerOption selectedAnswer = new QuestionnaireAnswerOption();

        /// <summary>
        /// Wires the gesture events, finds the menu and action bar views, and sizes the side menu
        /// list.
        /// </summary>
        private void FnInitialization()
        {
            //Generic Settings
            gestureListener = new GestureListener();
            gestureListener.LeftEvent += GestureLeft;
            gestureListener.RightEvent += GestureRight;
            gestureListener.SingleTapEvent += SingleTap;
            gestureDetector = new GestureDetector(this, gestureListener);

            menuListView = FindViewById<ListView>(Resource.Id.menuList);
            menuIconImageView = FindViewById<ImageView>(Resource.Id.imgMenuIcon);
            txtActionBarText = FindViewById<TextView>(Resource.Id.txtActionBarTitle);
            txtDescription = FindViewById<TextView>(Resource.Id.txtDescription);
            btnDescExpander = FindViewById<ImageView>(Resource.Id.btnDescriptionExpander);

            RelativeLayout actionBarHolder = FindViewById<RelativeLayout>(Resource.Id.ActionbarHolder);
            // The action bar height becomes the menu's top margin, so the menu opens below the bar
            // and does not cover it.
            int intActionBarHeight = actionBarHolder.LayoutParameters.Height;

            Display display = WindowManager.DefaultDisplay;
            Android.Graphics.Point size = new Android.Graphics.Point();
            display.GetSize(size);
            intDisplayWidth = size.X;
            // For example, a screen 1080 pixels wide gives 1080 - 360 = 720 pixels of menu width.
            intDisplayWidth = intDisplayWidth - (intDisplayWidth / 3);
            using (var menuListViewLayoutParams = (RelativeLayout.LayoutParams)menuListView.LayoutParameters)
            {
                menuListViewLayoutParams.Width = intDisplayWidth;
                menuListViewLayoutParams.TopMargin = intActionBarHeight;
                menuListViewLayoutParams.Height = RelativeLayout.LayoutParams.MatchParent;
                menuListView.LayoutParameters = menuListViewLayoutParams;
            }

        }

        private void TapEvent()
        {
            // The icon toggles the menu only when the last single tap did not just close it.
            menuIconImageView.Click += (sender, e) =>
            {
                if (!isSingleTapFired)
                {
                    menu.FnToggleMenu(menuListView);
                    // The flag is left false, so the next icon click toggles again.
                    isSingleTapFired = false;
                }
            };
        }

        /// <summary>
        /// Swaps in a new menu adapter built from the UILogic menu texts and URLs, and subscribes a
        /// handler bound to this activity to its selection event.
        /// </summary>
        private void FnBindMenu()
        {

            MenuHandler objMenuHandler = new MenuHandler(this, this);
            if (objAdapterMenu != null)
            {
                objAdapterMenu.actionMenuSelected -= objMenuHandler.FnMenuSelected;
                objAdapterMenu = null;
            }

            objAdapterMenu = new MenuListAdapterClass(this, UILogic.strMnuText(), UILogic.strMnuUrl());
            objAdapterMenu.actionMenuSelected += objMenuHandler.FnMenuSelected;
            menuListView.Adapter = objAdapterMenu;
        }

        /// <summary>
        /// A left gesture only opens the menu and does nothing when it is already showing.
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
        /// A right gesture only closes the menu when it is showing.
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
        /// A tap while the menu is open closes it and marks the tap, so the icon click that may
        /// follow the same tap does not reopen the menu.
        /// </summary>
        private void SingleTap()
        {
            if (menuListView.IsShown)
            {
                menu.FnToggleMenu(menuListView);
                isSingleTapFired = true;
                return;
            }
            isSingleTapFired = false;
        }

        public override bool DispatchTouchEvent(MotionEvent ev)
        {
            // Every touch reaches the gesture detector before normal dispatch, so swipes are seen
            // even over child views; returning the base result means child views still get their
            // events.
            gestureDetector.OnTouchEvent(ev);
            return base.DispatchTouchEvent(ev);
        }
    }
}
