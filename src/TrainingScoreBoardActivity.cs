/*
 * An Android screen that lists every stored training with its best score and number of attempts.
 * Tapping a row opens TrainingAttemptActivity. It also wires up a slide-out menu that is sized to
 * two-thirds of the screen width. The menu opens and closes through the menu icon, a left or right
 * swipe, or a single tap. Every touch passes through a GestureDetector before normal dispatch.
 * OnCreate must look up the views in FnInitialization before TapEvent and FnBindMenu attach
 * handlers to them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using Android.Net;

using Android.Graphics;

namespace com.ralrira.calrarex.manager
{
    [Activity(Label = "Provisional Learners Guide")]
    public class TrainingScoreBoardActivity : Activity
    {
        /// <summary>
        /// This instance is used only to toggle the menu and the description panel. FnBindMenu
        /// builds a separate MenuHandler(this, this) to handle menu selections.
        /// </summary>
        MenuHandler menu = new MenuHandler();

        private GestureDetector gestureDetector;
        private GestureListener gestureListener;

        private ListView menuListView = null;
        private MenuListAdapterClass objAdapterMenu;
        private ImageView menuIconImageView = null;
        private int intDisplayWidth;
        /// <summary>
        /// SingleTap sets this when a tap closes the open menu. While it is true, the menu icon
        /// click does nothing. The gesture handlers clear it.
        /// </summary>
        private bool isSingleTapFired = false;

        private TextView txtActionBarText = null;
        private TextView txtDescription = null;
        private ImageView btnDescExpander = null;

        private IRepository<Training> _repo = new Repository<Training>();
        private IRepository<PersonTraining> _repo2 = new Repository<PersonTraining>();
        private IRepository<Questionnaire> _repo3 = new Repository<Questionnaire>();

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            RequestWindowFeature(WindowFeatures.NoTitle);
            SetContentView(Resource.Layout.Training);

            // This order is required. TapEvent and FnBindMenu use menuIconImageView,
            // btnDescExpander and menuListView, which are null until FnInitialization finds them.
            FnInitialization();
            TapEvent();
            FnBindMenu();

            TextView pageTitle = FindViewById<TextView>(Resource.Id.textViewDashboard1);
            pageTitle.Text = "TEST SCORE BOARD";

            ListView ScoreList = FindViewById<ListView>(Resource.Id.lstAudits);
            List<Training> trainings = _repo.Get();
            // For each training, Score is the highest PersonTraining.Score among rows with the
            // same TrainingId, and Attempt is the count of those rows. Rows scored 40, 75 and 60
            // give Score 75 and Attempt 3. The Count > 0 test means FirstOrDefault only runs when
            // a row exists, and zero is used otherwise.
            List<TrainingScoreBoardModel> resultList = trainings.Select(x =>
            new TrainingScoreBoardModel
            {
                Id = x.Id,
                Title = x.Title,
                Score = _repo2.Get().Count(p => p.TrainingId.Equals(x.Id)) > 0 ? _repo2.Get().Where(p => p.TrainingId.Equals(x.Id)).OrderByDescending(p => p.Score).FirstOrDefault().Score : decimal.Zero,
                Attempt = _repo2.Get().Count(p => p.TrainingId.Equals(x.Id))
            }).ToList();
            var adapter = new com.ralrira.calrarex.manager.ListAdapters.TrainingScoreBoardAdapter(this, resultList);
            ScoreList.Adapter = adapter;
            ScoreList.ItemClick += List_ItemClick;
        }

        public override void OnBackPressed()
        {
            // After the default back handling, this starts MainActivity and finishes this screen,
            // so back leads to the main screen rather than an earlier one.
            base.OnBackPressed();
            var intent = new Intent(this, typeof(MainActivity));
            this.StartActivity(intent);
            this.Finish();
        }

        void List_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            var intent = new Intent(this, typeof(TrainingAttemptActivity));
            // The row's adapter item id is sent as a string extra named _filterId. Whether it
            // matches the training Id depends on how TrainingScoreBoardAdapter reports item ids.
            intent.PutExtra("_filterId", e.Id.ToString());
            this.StartActivity(intent);
        }

        private void FnInitialization()
        {
            gestureListener = new GestureListener();
            gestureListener.LeftEvent += GestureLeft;
            gestureListener.RightEvent += GestureRight;
            gestureListener.SingleTapEvent += SingleTap;
            gestureDetector = new GestureDetector(this, gestureListener);

            //-- init controls 
            menuListView = FindViewById<ListView>(Resource.Id.menuListView);
            menuIconImageView = FindViewById<ImageView>(Resource.Id.menuIconImgView);
            txtActionBarText = FindViewById<TextView>(Resource.Id.txtActionBarText);
            txtDescription = FindViewById<TextView>(Resource.Id.txtDescription);
            btnDescExpander = FindViewById<ImageView>(Resource.Id.btnImgExpander);

            //-- for left hang
            Display display = WindowManager.DefaultDisplay;
            Point point = new Point();
            display.GetSize(point);
            intDisplayWidth = point.X;
            // Keeps two-thirds of the width, using integer division. A 1080 px screen gives 1080 -
            // 360 = 720 for the menu list.
            intDisplayWidth = intDisplayWidth - (intDisplayWidth / 3);
            using (RelativeLayout.LayoutParams menuListLayoutParams = (RelativeLayout.LayoutParams)menuListView.LayoutParameters)
            {
                menuListLayoutParams.Width = intDisplayWidth;
                menuListLayoutParams.Height = ViewGroup.LayoutParams.MatchParent;
                menuListView.LayoutParameters = menuListLayoutParams;
            }
        }

        private void TapEvent()
        {
            menuIconImageView.Click += (sender, e) =>
            {
                if (isSingleTapFired == false)//-- to prevent automatic click event calling
                {
                    menu.FnToggleMenu(menuListView);
                    isSingleTapFired = false;
                }
            };

            btnDescExpander.Click += (sender, e) =>
            {
                menu.FnDescriptionWindowToggle(txtDescription, btnDescExpander);
            };
        }

        private void FnBindMenu()
        {
            var objMenuHandler = new MenuHandler(this, this);

            if (objAdapterMenu != null)
            {
                objAdapterMenu.actionMenuSelected -= objMenuHandler.FnMenuSelected;
                objAdapterMenu = null;
            }

            // Menu labels and targets come from UILogic.strMnuText and UILogic.strMnuUrl.
            // Selections are routed to FnMenuSelected of the handler built for this activity.
            objAdapterMenu = new MenuListAdapterClass(this, UILogic.strMnuText(), UILogic.strMnuUrl());
            objAdapterMenu.actionMenuSelected += objMenuHandler.FnMenuSelected;

            menuListView.Adapter = objAdapterMenu;
        }

        private void GestureLeft()
        {
            // A left swipe only opens the menu. If the menu is already shown, it is left alone.
            if (menuListView.IsShown == false)
            {
                menu.FnToggleMenu(menuListView);
            }

            isSingleTapFired = false;
        }

        private void GestureRight()
        {
            // A right swipe only closes the menu, and does nothing while it is hidden.
            if (menuListView.IsShown == true)
            {
                menu.FnToggleMenu(menuListView);
            }

            isSingleTapFired = false;
        }

        private void SingleTap()
        {
            // When a tap closes the menu, the flag is set so that a click on the icon from the
            // same touch does not reopen it.
            if (menuListView.IsShown == true)
            {
                menu.FnToggleMenu(menuListView);
                isSingleTapFired = true;
            }
            else
            {
                isSingleTapFired = false;
            }
        }

        public override bool DispatchTouchEvent(MotionEvent ev)
        {
            // Each touch goes to the gesture detector first, for swipe and tap recognition. It
            // then goes through normal dispatch so that views still get their clicks. The
            // detector's return value is ignored.
            gestureDetector.OnTouchEvent(ev);
            return base.DispatchTouchEvent(ev);
        }
    }
}
