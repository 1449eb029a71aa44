/*
 * Shows the trainings stored on the device and starts an attempt when one is picked. On creation
 * it builds TrainingModel rows from the Training, Questionnaire and PersonTraining repositories
 * and hides trainings that have no questions. It also wires a sync button that pulls fresh data
 * through UILogic.SyncData and rebuilds the list. Picking a row passes a registration check and,
 * for non-free trainings, an activation check; it then resumes or creates an incomplete
 * PersonTraining and opens CompleteTrainingActivity with that attempt's Id. A slide-out menu is
 * toggled by the menu icon and by swipe and tap gestures seen on every touch.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Runtime;
using Android.Content;
using Android.Net;
using Android.Widget;
using System;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using SQLite;
using System.IO;
using com.ralrira.calrarex.manager.ListAdapters;
using Android.Util;
using AuditApp.Android;

namespace com.ralrira.calrarex.manager
{
    [Activity(Label = "Provisional Learners Guide")]
    public class TrainingActivity : Activity
    {
        /// <summary>
        /// Used only to toggle the menu; FnBindMenu builds a separate instance tied to this
        /// activity for handling selections.
        /// </summary>
        MenuHandler menu = new MenuHandler();
        IRepository<Training> _repo = new Repository<Training>();
        private IRepository<PersonTraining> _repo2 = new Repository<PersonTraining>();
        GestureDetector gestureDetector;
        GestureListener gestureListener;

        ListView menuListView;
        MenuListAdapterClass objAdapterMenu;
        ImageView menuIconImageView;

        int intDisplayWidth;
        /// <summary>
        /// Set when a single tap has just closed the menu; while it is true, the menu icon's click
        /// handler does nothing.
        /// </summary>
        bool isSingleTapFired;

        TextView txtActionBarText, txtDescription;
        ImageView btnDescExpander;

        IRepository<Questionnaire> _repo3 = new Repository<Questionnaire>();

        ProgressDialog dialog;
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            Window.RequestFeature(WindowFeatures.NoTitle);
            SetContentView(Resource.Layout.trainingview);

            // Must run before TapEvent and FnBindMenu, because both use the views it looks up.
            FnInitialization();
            TapEvent();
            FnBindMenu();

            ListView list = FindViewById<ListView>(Resource.Id.viewSwitcher2);
            var data = _repo.Get();
            // Counts completed attempts across all trainings. The prompt appears at each positive
            // multiple of five, so 5 or 10 completions trigger it but 0 or 7 do not. Any exception
            // from ShowPrompt is discarded so the screen still loads.
            var counter = _repo2.Get().Count(x => x.Completed.Equals(true));
            if (counter > 0 && counter % 5 == 0)
            {
                try
                {
                    AndroidPlaystoreAudit.Instance.ShowPrompt(this);
                }
                catch { }
            }
            // An empty Training table means nothing has been synced yet; the toast only informs
            // the user, and the list below stays empty.
            if (data.Count.Equals(0))
            {
                Toast.MakeText(Application.Context, "Syncing tests to the device, you wil get confirmation once done.", ToastLength.Short).Show();
            }
            // For each training, QuestionCount and Attempt each re-read a whole repository and
            // count the rows matching its Id. Attempt counts both completed and incomplete
            // attempts.
            var items = data.Select(b => new TrainingModel()
            {
                Id = b.Id,
                Title = b.Title,
                Free = b.Free,
                QuestionCount = _repo3.Get().Count(x => x.TrainingId.Equals(b.Id)),
                Attempt = _repo2.Get().Count(x => x.TrainingId.Equals(b.Id)),
            }).ToList();
            // Trainings with no locally stored questions are dropped, so they cannot be opened
            // from this list.
            items = items.Where(x => x.QuestionCount > 0).ToList();
            var adapter = new TrainingAdapter(this, items);
            list.Adapter = adapter;
            list.ItemClick += List_ItemClick;

            btnDescExpander = FindViewById<ImageView>(Resource.Id.btnDescExpander);
            // The sync handler needs an active network and a successful ping before it shows a
            // non-cancelable spinner and awaits SyncData.
            btnDescExpander.Click += async (sender, e) =>
            {
                var cm = (ConnectivityManager)GetSystemService(Context.ConnectivityService);
                NetworkInfo ai = cm.ActiveNetworkInfo;

                if (ai != null && ai.IsConnected)
                {
                    // A connected network is not enough; the ping in IsServerReachable must also
                    // succeed, otherwise the user is told to use the sync button.
                    if (!UILogic.IsServerReachable())
                    {
                        Toast.MakeText(Application.Context, "Tap on the sync button below to load tests", ToastLength.Short).Show();
                        return;
                    }
                    dialog = new ProgressDialog(this);
                    dialog.Indeterminate = true;
                    dialog.SetProgressStyle(ProgressDialogStyle.Spinner);
                    dialog.SetMessage("Loading... Please wait...");
                    dialog.SetCancelable(false);
                    dialog.Show();
                    // Stays 0 if SyncData throws, which leaves the current list untouched.
                    // SyncData returns 1 once its downloads and inserts have finished.
                    var result = 0;
                    try
                    {
                        result = await UILogic.SyncData();
                    }
                    catch (Exception)
                    {
                        Toast.MakeText(Application.Context, "Tap on the sync button below to load tests", ToastLength.Short).Show();
                    }
                    if (result > 0)
                    {
                        // Rebuilds the rows exactly as OnCreate does, then assigns a new adapter
                        // instead of updating the old one. The data, items and adapter variables
                        // are the ones captured from OnCreate.
                        data = _repo.Get();
                        items = data.Select(b => new TrainingModel()
                        {
                            Id = b.Id,
                            Title = b.Title,
                            Free = b.Free,
                            QuestionCount = _repo3.Get().Count(x => x.TrainingId.Equals(b.Id)),
                            Attempt = _repo2.Get().Count(x => x.TrainingId.Equals(b.Id)),
                        }).ToList();
                        items = items.Where(x => x.QuestionCount > 0).ToList();
                        adapter = new TrainingAdapter(this, items);
                        list.Adapter = adapter;
                    }
                    // Runs on both the success path and the failure path, because the catch above
                    // does not return.
                    dialog.Dismiss();
                }
                else
                {
                    Toast.MakeText(this, "No active internet connection found. Please make sure you are connected to internet", ToastLength.Short).Show();
                }
            };
        }

        /// <summary>
        /// Returns by explicitly starting MainActivity and then finishing this activity.
        /// </summary>
        public override void OnBackPressed()
        {
            base.OnBackPressed();
            Intent myIntent = new Intent(this, typeof(MainActivity));
            this.StartActivity(myIntent);
            this.Finish();
        }

        /// <summary>
        /// Row click handler. It checks registration first and then activation for non-free
        /// trainings; either check can end the click. Only after both pass is an attempt chosen and
        /// opened.
        /// </summary>
        private async void List_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {

            var counter = _repo2.Get().Count(x => x.Completed.Equals(true));

            // One attempt can be completed without registering. After that, counter is above zero
            // and IsLoggedUser must be true. The Register button opens ProfileActivity and closes
            // this screen.
            if (!UILogic.IsLoggedUser() && counter > 0)
            {
                AlertDialog.Builder alert = new AlertDialog.Builder(this);
                alert.SetMessage("Kindly Complete the registration form. This will enable you to automatically recieve updates from the system. ");
                alert.SetNeutralButton("Register", (a, b) =>
                {
                    StartActivity(typeof(ProfileActivity));
                    Finish();
                    return;
                });
                alert.Create().Show();
                return;
            }

            // The row's item id, as reported by the adapter, is used as the Training Id.
            int trainingId = Convert.ToInt32(e.Id);
            var training = _repo.Get().FirstOrDefault(x => x.Id.Equals(trainingId));

            if (!training.Free)
            {
                var person = UILogic.GetLoggedUser();
                // A missing person, or one with Activated false, blocks non-free trainings. With a
                // network, the activation endpoint is queried and its Message is shown in a
                // dialog; nothing is opened in either case.
                if (person == null || person.Activated.Equals(false))
                {
                    var cm = (ConnectivityManager)GetSystemService(Context.ConnectivityService);
                    NetworkInfo ai = cm.ActiveNetworkInfo;

                    if (ai != null && ai.IsConnected)
                    {
                        using var client = new HttpClient();

                        PostDataResult activation;
                        try
                        {
                            using var response = await client.GetAsync(UILogic.BaseURL() + "/api/person/ActivationProcess");
                            var body = await response.Content.ReadAsStringAsync();
                            activation = JsonConvert.DeserializeObject<PostDataResult>(body);
                        }
                        catch (Exception)
                        {
                            // A failed request or a failed body read is reported as a connectivity
                            // problem and ends the click.
                            Toast.MakeText(this, "No active internet connection found. Please make sure you are connected to internet", ToastLength.Short).Show();
                            return;
                        }

                        AlertDialog.Builder alert = new AlertDialog.Builder(this);
                        alert.SetMessage(activation.Message);
                        alert.SetNeutralButton("Okay", (a, b) =>
                        {
                            return;
                        });
                        alert.Create().Show();
                        return;
                    }
                    else
                    {
                        Toast.MakeText(this, "No active internet connection found. Please make sure you are connected to internet", ToastLength.Short).Show();
                        return;
                    }
                }
            }

            // The first incomplete attempt for this training is resumed. A new one is inserted
            // only when none exists.
            var attempt = _repo2.Get().FirstOrDefault(x => x.TrainingId.Equals(training.Id) && x.Completed.Equals(false));
            if (attempt == null)
            {
                PersonTraining newAttempt = new PersonTraining();
                // The new number counts all earlier attempts for this training, completed or not:
                // with two already stored, the new attempt gets 3.
                newAttempt.AttemptNumber = _repo2.Get().Count(x => x.TrainingId.Equals(training.Id)) + 1; // +1 for new attempt
                newAttempt.TokenId = Guid.NewGuid();
                newAttempt.TrainingId = training.Id;
                newAttempt.Score = 0;
                newAttempt.Completed = false;
                newAttempt.DateCreated = DateTime.Now;
                _repo2.Insert(newAttempt);
            }

            // Queried again so that attempt holds the stored record in both branches, including
            // the one just inserted.
            attempt = _repo2.Get().FirstOrDefault(x => x.TrainingId.Equals(training.Id) && x.Completed.Equals(false)); // continue in-progress attempt

            Intent myIntent = new Intent(this, typeof(CompleteTrainingActivity));
            // Although the extra is named trainingId, it carries the PersonTraining attempt Id,
            // not the Training Id.
            myIntent.PutExtra("trainingId", attempt.Id.ToString());
            this.StartActivity(myIntent); 
        }

        /// <summary>
        /// Creates the gesture listener and detector, looks up the menu and header views, and sizes
        /// the menu list to two thirds of the screen width at full height.
        /// </summary>
        private void FnInitialization()
        {

            gestureListener = new GestureListener();
            gestureListener.LeftEvent += GestureLeft;
            gestureListener.RightEvent += GestureRight;
            gestureListener.SingleTapEvent += SingleTap;
            gestureDetector = new GestureDetector(this, gestureListener);

            menuListView = FindViewById<ListView>(Resource.Id.listViewMenu);
            menuIconImageView = FindViewById<ImageView>(Resource.Id.menuIconImageView);
            txtActionBarText = FindViewById<TextView>(Resource.Id.txtActionBarText);
            txtDescription = FindViewById<TextView>(Resource.Id.txtDescription);

            Android.Views.Display display = this.WindowManager.DefaultDisplay;
            Android.Graphics.Point size = new Android.Graphics.Point();
            display.GetSize(size);
            intDisplayWidth = size.X;
            // Keeps two thirds of the width: 1080 pixels becomes 1080 - 360 = 720. Integer
            // division truncates, so 1000 gives 1000 - 333 = 667.
            intDisplayWidth -= intDisplayWidth / 3;

            using (RelativeLayout.LayoutParams menuListLayoutParams = (RelativeLayout.LayoutParams)menuListView.LayoutParameters)
            {
                menuListLayoutParams.Width = intDisplayWidth;
                menuListLayoutParams.Height = ViewGroup.LayoutParams.MatchParent;
                menuListView.LayoutParameters = menuListLayoutParams;
            }


        }

        private void TapEvent()
        {
            // The icon toggles the menu only when the last single tap did not already close it.
            menuIconImageView.Click += delegate
            {
                if (isSingleTapFired == false)
                {
                    menu.FnToggleMenu(menuListView);
                    isSingleTapFired = false;
                }
            };

        }

        /// <summary>
        /// Builds the side menu adapter from the index-aligned text and icon arrays in UILogic,
        /// first detaching a handler from any earlier adapter. Selections are routed to a
        /// MenuHandler that is built with this activity.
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
        /// A left swipe opens the menu only if it is hidden, and a right swipe closes it only if it
        /// is shown. Both swipes clear isSingleTapFired, so the next icon click toggles the menu
        /// again.
        /// </summary>
        void GestureLeft()
        {
            if (menuListView.IsShown == false)
            {
                menu.FnToggleMenu(menuListView);
            }
            isSingleTapFired = false;
        }

        void GestureRight()
        {
            if (menuListView.IsShown == true)
            {
                menu.FnToggleMenu(menuListView);
            }
            isSingleTapFired = false;
        }

        /// <summary>
        /// A single tap closes an open menu and sets the flag. A tap while the menu is hidden
        /// clears the flag.
        /// </summary>
        void SingleTap()
        {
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
        /// <summary>
        /// Every touch goes to the gesture detector before normal dispatch, so gestures are seen
        /// even over child views. The detector's return value is ignored.
        /// </summary>
        public override bool DispatchTouchEvent(MotionEvent ev)
        {
            gestureDetector.OnTouchEvent(ev);
            return base.DispatchTouchEvent(ev);
        }
    }
}
