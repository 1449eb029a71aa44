/*
 * Shows the completed training attempts, optionally narrowed to one training by an id passed in
 * the intent, and opens the result screen for an attempt when a row is tapped. OnCreate first runs
 * the shared menu and gesture setup. It then reads the completed PersonTraining records, looks up
 * each one's Training title and binds the rows to TrainingAttemptAdapter. Touches pass through
 * DispatchTouchEvent to a GestureListener whose left, right and single-tap handlers open or close
 * the side menu, and isSingleTapFired is the flag shared between those handlers and the menu icon
 * click. Back starts MainActivity.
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
    public class TrainingAttemptActivity : Activity
    {
        private GestureDetector gestureDetector;
        private GestureListener gestureListener;
        private ListView menuListView;
        private MenuListAdapterClass objAdapterMenu;
        private ImageView menuIconImageView;
        private int intDisplayWidth;
        /// <summary>
        /// Set to true only by SingleTap when that tap closed the open menu; the menu icon click
        /// handler skips toggling while it is true.
        /// </summary>
        private bool isSingleTapFired = false;
        private TextView txtActionBarText;

        private TextView txtDescription;
        private ImageView btnDescExpander;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // Requesting a window feature has to happen before SetContentView, because Android
            // throws if features are requested after content is added.
            Window.RequestFeature(WindowFeatures.NoTitle); // hide Action Bar
            SetContentView(Resource.Layout.TrainingAttempt);
            // Order matters here: FnInitialization finds the views and builds the gesture detector
            // that TapEvent and FnBindMenu then use.
            FnInitialization();
            TapEvent();
            FnBindMenu();

            var TrainingAttemptsList = FindViewById<ListView>(Resource.Id.TrainingAttempts_List);

            // Only attempts whose Completed flag is true are listed.
            List<PersonTraining> attempts = _repo2.Get().Where(x => x.Completed.Equals(true)).ToList();

            try
            {
                // A missing extra gives null, which Convert.ToInt32 turns into 0, so no filter
                // applies; a non-numeric value throws FormatException, the empty catch takes it,
                // and the unfiltered list is kept.
                string _filterId = Intent.GetStringExtra("_filterId");
                int filterId = Convert.ToInt32(_filterId);
                // Example: a "_filterId" of "3" keeps only attempts with TrainingId 3, while "0"
                // or a negative value keeps every completed attempt.
                if (filterId > 0)
                {
                    attempts = attempts.Where(x => x.TrainingId.Equals(filterId)).ToList();
                }
            }
            catch
            {

            }

            // Each attempt becomes one row model whose title comes from the Training with the
            // matching Id; _repo.Get() is called again for every attempt.
            List<TrainingAttemptModel> dataList = attempts.Select(b => new TrainingAttemptModel
            {
                Id = b.Id,
                Title = _repo.Get().Where(x => x.Id.Equals(b.TrainingId)).FirstOrDefault().Title,
                QuestionCount = b.TotalQuestion,
                DateCreated = b.DateCreated,
                CorrectAnswer = b.Correct,
                Score = b.Score
            }).ToList();

            TrainingAttemptAdapter listAdapter = new TrainingAttemptAdapter(this, dataList);
            TrainingAttemptsList.Adapter = listAdapter;

            TrainingAttemptsList.ItemClick += List_ItemClick;
        }

        public override void OnBackPressed()
        {
            base.OnBackPressed();
            // After the default back handling, MainActivity is started explicitly and this
            // activity is finished.
            Intent _pageIntent = new Intent(this, typeof(MainActivity));
            this.StartActivity(_pageIntent);
            Finish(); //destroys the current activity.
        }

        private void List_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            Intent _pageIntent = new Intent(this, typeof(TrainingAttemptResultActivity));
            // The result screen matches this value against PersonTraining.Id.
            _pageIntent.PutExtra("trainingId", e.Id.ToString());
            this.StartActivity(_pageIntent);
        }

        #region "Methods"
        /// <summary>
        /// Wires the swipe and tap events to the menu handlers, caches the views the other methods
        /// use, and sizes the side menu to two thirds of the screen width.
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
            // Integer arithmetic: a 1080-pixel display gives 1080 - 360 = 720, and a 1000-pixel
            // display gives 1000 - 333 = 667.
            intDisplayWidth = intDisplayWidth - (intDisplayWidth / 3);
            // The cast requires the menu's parent to be a RelativeLayout; any other layout
            // parameters type throws InvalidCastException.
            using (RelativeLayout.LayoutParams layoutParams = (RelativeLayout.LayoutParams)menuListView.LayoutParameters)
            {
                layoutParams.Width = intDisplayWidth;
                layoutParams.Height = ViewGroup.LayoutParams.MatchParent;
                menuListView.LayoutParameters = layoutParams;
            }
        }

        /// <summary>
        /// The toggle methods below hand it the views to show or hide; it is built with no
        /// arguments, unlike the instance created in FnBindMenu.
        /// </summary>
        private MenuHandler menu = new MenuHandler();
        private void TapEvent()
        {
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
        /// Builds the menu adapter from UILogic's text and url lists and routes item selection to a
        /// MenuHandler created with this activity; any earlier adapter is dropped first.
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
        /// A left swipe opens the menu only if it is hidden; a right swipe closes it only if it is
        /// shown; both clear the tap flag.
        /// </summary>
        private void GestureLeft()
        {
            if (!menuListView.IsShown)
            {
                FnToggleMenu();
            }
            isSingleTapFired = false;
        }
        private void GestureRight()
        {
            if (menuListView.IsShown)
            {
                FnToggleMenu();
            }
            isSingleTapFired = false;
        }
        /// <summary>
        /// A tap closes an open menu and sets the flag checked by the icon click handler; a tap
        /// with the menu hidden just clears the flag.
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
        /// Every touch goes to the gesture detector first and is then dispatched as usual, so
        /// swipes are seen anywhere on screen while child views still receive their events; the
        /// detector's return value is ignored.
        /// </summary>
        public override bool DispatchTouchEvent(MotionEvent ev)
        {
            gestureDetector.OnTouchEvent(ev);
            return base.DispatchTouchEvent(ev);
        }
        #endregion

        /// <summary>
        /// OnCreate reads titles through _repo and attempts through _repo2.
        /// </summary>
        private IRepository<Training> _repo = new Repository<Training>();
        private IRepository<PersonTraining> _repo2 = new Repository<PersonTraining>();
        private IRepository<Questionnaire> _repo3 = new Repository<Questionnaire>();

    }
}
