/*
 * Home screen that creates the local SQLite tables and shows a dashboard grid whose tiles open
 * other screens, share the store link or show the review prompt. It also hosts a slide-out side
 * menu driven by gesture events and the menu icon. When no Training rows exist, it starts a
 * background sync. The store-missing handler is attached in OnCreate and detached in OnDestroy.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using com.ralrira.calrarex.manager.ListAdapters;
using AuditApp.Android;
using Plugin.Share;
using Environment = System.Environment;
using Path = System.IO.Path;


namespace com.ralrira.calrarex.manager
{

	[Activity (Label = "Provisional Learners Guide", MainLauncher = true, Icon = "@drawable/icon")]
	public class MainActivity : Activity
	{

		GestureDetector gestureDetector;
		GestureListener gestureListener;
		ListView menuListView;
		MenuListAdapterClass objAdapterMenu;
		ImageView menuIconImageView;
		int intDisplayWidth;
		MenuHandler menu = new MenuHandler ();
		/// <summary>
		/// Set by SingleTap when a tap closed the open menu, so the menu icon's click handler skips
		/// toggling and does not reopen it; the swipe handlers clear it.
		/// </summary>
		bool isSingleTapFired = false;
		TextView txtActionBarText, txtDescription;
		ImageView btnDescExpander;
		IRepository<Training> _repo = new Repository<Training> ();

		ImageView btnServer;
		/// <summary>
		/// Kept so OnDestroy can remove the same delegate that OnCreate added.
		/// </summary>
		EventHandler appStoreNotFound;
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			Window.RequestFeature (WindowFeatures.NoTitle);
			SetContentView (Resource.Layout.Main);
			FnInitialization ();
			TapEvent ();
			FnBindMenu ();
			var strPath= Environment.GetFolderPath (Environment.SpecialFolder.MyDocuments);
			var strDBPath = Path.Combine (strPath, UILogic.DBName ());
			// Must run before the training check below, whose Get reads a table this call creates
			// on a first launch.
			createDatabase (strDBPath);

			SyncToServer ();

			List<DashboardItem> lstDashboardItems = new List<DashboardItem> {
				new DashboardItem { Id=1, Title = "Register", InnerText = "register to take online tests", ImageId = Resource.Drawable.ic_images},
				new DashboardItem { Id=2, Title = "My Profile", InnerText = "view, update your profile", ImageId = Resource.Drawable.ic_images },
				new DashboardItem { Id=3, Title = "ScoreCard", InnerText = "view your highest scores", ImageId = Resource.Drawable.icon_dashboard, },
				new DashboardItem { Id=4, Title = "Take Test", InnerText = "complete learners practical tests", ImageId = Resource.Drawable.icon_testapp, },
				new DashboardItem { Id=5, Title = "My Results", InnerText = "view previous tests results", ImageId = Resource.Drawable.icon_result,  },
				new DashboardItem { Id=6, Title = "Share App", InnerText = "share the app with friends", ImageId = Resource.Drawable.icon_shareapp,  },
				new DashboardItem { Id=7, Title = "Review App", InnerText = "add your review on the app", ImageId = Resource.Drawable.icon_rateapp,  },


			};
			// Guests see Register (Id 1) and no My Profile tile; logged-in users see My Profile
			// (Id 2) and no Register tile, so six tiles remain either way.
			if (!UILogic.IsLoggedUser ()) {
				lstDashboardItems = lstDashboardItems.Where (x => !x.Id.Equals (2)).ToList ();
			} else {
				lstDashboardItems = lstDashboardItems.Where (x => !x.Id.Equals (1)).ToList ();
			}

			var gridView = FindViewById<GridView> (Resource.Id.GridView);
			gridView.Adapter = new GridAdapter (this, lstDashboardItems);
			gridView.ItemClick += OnGridView_ItemClicked;

			var trainingItems = _repo.Get ();

			// An empty Training table means no tests are stored yet. SyncData(0) then runs on a
			// pool task while OnCreate carries on.
			if (trainingItems.Count.Equals (0)) {
				Toast.MakeText (Android.App.Application.Context, "Syncing tests to the device, you will get confirmation once done.", ToastLength.Short).Show ();

				Task.Factory.StartNew (() => UILogic.SyncData (0));
			}

			// The handler is attached before Run, so a missing store is already reported during
			// that first prompt; OnDestroy detaches it again.
			appStoreNotFound = (sender, e) => {
				Toast.MakeText (this, "Cannot find appstore", ToastLength.Long).Show ();
			};
			AuditApp.Android.AndroidPlaystoreAudit.Instance.AppStoreNotFound += appStoreNotFound;

			// present prompt to user (based on settings in GlobalApplication)
			AuditApp.Android.AndroidPlaystoreAudit.Instance.Run (this);



		}

		protected override void OnDestroy ()
		{
			AuditApp.Android.AndroidPlaystoreAudit.Instance.AppStoreNotFound -= appStoreNotFound;
			base.OnDestroy ();
		}

		private void SyncToServer ()
		{
			btnServer = FindViewById<ImageView> (Resource.Id.btn_settings);
			btnServer.Click += OnSettingsButton_Clicked;
		}

		private void OnGridView_ItemClicked (object sender, AdapterView.ItemClickEventArgs e)
		{
			var itemId = e.Id;

			// The cases compare the row id with the DashboardItem Ids, not the grid position, so
			// they still match after tile 1 or 2 is removed; this depends on GridAdapter giving
			// each item's Id as its row id.
			switch (itemId) {

			case 1:
				StartActivity (typeof(ProfileActivity));
				// Navigation tiles finish this activity after starting the next screen; tiles 6
				// and 7 keep it open.
				Finish ();
				break;
			case 2:
				StartActivity (typeof(ProfileActivity));
				Finish ();
				break;
			case 3:
				StartActivity (typeof(TrainingScoreBoardActivity));
				Finish ();
				break;

			case 4:
				StartActivity (typeof(TrainingActivity));
				Finish ();
				break;
			case 5:
				StartActivity (typeof(TrainingAttemptActivity));
				Finish ();
				break;
			case 6:
				string appName = "Provisional Learners Learners Guide (ZIMBABWE";
				string message = "Provisional Learners Learners Guide helps you prepare for your Learner's licence test.";
				string playStoreURI = "https://play.google.com/store/apps/details?id=com.ralrira.calrarex.manager";
				CrossShare.Current.ShareLink (playStoreURI, message, appName);
				break;
			case 7:
				AndroidPlaystoreAudit.Instance.ShowPrompt (this);
				break;
			}
		}

		/// <summary>
		/// Wires the gesture events, looks up the views and sizes the side menu; TapEvent and
		/// FnBindMenu rely on these fields, so it runs first.
		/// </summary>
		void FnInitialization ()
		{
			gestureListener = new GestureListener ();
			gestureListener.LeftEvent += GestureLeft;
			gestureListener.RightEvent += GestureRight;
			gestureListener.SingleTapEvent += SingleTap;
			gestureDetector = new GestureDetector (this, gestureListener);
			menuListView = FindViewById<ListView> (Resource.Id.menu);
			menuIconImageView = FindViewById<ImageView> (Resource.Id.menu_icon);
			txtActionBarText = FindViewById<TextView> (Resource.Id.txt_actionbarName);
			txtDescription = FindViewById<TextView> (Resource.Id.txt_description);
			btnDescExpander = FindViewById<ImageView> (Resource.Id.btn_descExpander);

			Display display = WindowManager.DefaultDisplay;
			Point size = new Point ();
			display.GetSize (size);
			// On a 1080-pixel-wide screen the menu gets 1080 - 360 = 720 pixels; integer division
			// on 1000 gives 1000 - 333 = 667.
			intDisplayWidth = size.X;
			//2/3 of the screen width
			intDisplayWidth = intDisplayWidth - (intDisplayWidth / 3);
			using (var @params = (RelativeLayout.LayoutParams)menuListView.LayoutParameters) {
				@params.Width = intDisplayWidth;
				@params.Height = ViewGroup.LayoutParams.MatchParent;
				menuListView.LayoutParameters = @params;
			}
		}

		void TapEvent ()
		{
			menuIconImageView.Click += delegate (object sender, EventArgs e) {
				// Skips the toggle when SingleTap has just closed the menu for this same tap.
				if (!isSingleTapFired) {
					menu.FnToggleMenu (menuListView);
					isSingleTapFired = false;
				}
			};
			btnDescExpander.Click += (object sender, EventArgs e) => {
				menu.FnDescriptionWindowToggle (txtDescription, btnDescExpander);
			};
		}

		/// <summary>
		/// Builds the menu adapter from UILogic's text and target lists and routes its selection
		/// event to a MenuHandler bound to this activity.
		/// </summary>
		void FnBindMenu ()
		{
			MenuHandler objItemClick = new MenuHandler (this, this);
			if (objAdapterMenu != null) {
				objAdapterMenu.actionMenuSelected -= objItemClick.FnMenuSelected;
				objAdapterMenu = null;
			}

			objAdapterMenu = new MenuListAdapterClass (this, UILogic.strMnuText (), UILogic.strMnuUrl ());

			objAdapterMenu.actionMenuSelected += objItemClick.FnMenuSelected;


			menuListView.Adapter = objAdapterMenu;
		}

		/// <summary>
		/// Opens the menu only when it is hidden, so repeated swipes in this direction never close
		/// it.
		/// </summary>
		void GestureLeft ()
		{
			if (!menuListView.IsShown) {
				menu.FnToggleMenu (menuListView);
			}
			isSingleTapFired = false;
		}

		void GestureRight ()
		{
			if (menuListView.IsShown) {
				menu.FnToggleMenu (menuListView);
			}
			isSingleTapFired = false;
		}

		/// <summary>
		/// A tap closes an open menu and sets isSingleTapFired; a tap with the menu closed clears
		/// the flag.
		/// </summary>
		void SingleTap ()
		{
			if (menuListView.IsShown) {
				menu.FnToggleMenu (menuListView);
				isSingleTapFired = true;
			} else {
				isSingleTapFired = false;
			}
		}

		public override bool DispatchTouchEvent (MotionEvent ev)
		{
			// Every touch reaches the gesture detector before normal dispatch, and the base result
			// is returned, so buttons and the grid still get their touches.
			gestureDetector.OnTouchEvent (ev);
			return base.DispatchTouchEvent (ev);
		}


		/// <summary>
		/// Creates each entity's table if missing and returns a status text or the SQLite error
		/// message; the using declaration closes the connection when the method exits.
		/// </summary>
		private string createDatabase (String path)
		{
			try {
				using var connection = new SQLite.SQLiteConnection (path);

				connection.CreateTable<Person> ();
				connection.CreateTable<Training> ();
				connection.CreateTable<PersonTraining> ();
				connection.CreateTable<PersonTrainingAttempt> ();
				connection.CreateTable<Questionnaire> ();
				connection.CreateTable<QuestionnaireAnswerOption> ();
				connection.CreateTable<NotificationMessage> ();

				return "Database created";
			} catch (SQLite.SQLiteException ex) {
				return ex.Message;
			}
		}

		/// <summary>
		/// Shows a non-cancelable spinner and reports the K53_Images file count. When no Person is
		/// stored, it inserts a placeholder profile and starts registration, all on the UI thread.
		/// </summary>
		private  void OnSettingsButton_Clicked (object sender, EventArgs e)
		{


			ProgressDialog progress = new ProgressDialog (this);
			progress.Indeterminate = true;
			progress.SetProgressStyle (ProgressDialogStyle.Spinner);
			progress.SetMessage ("Processing Request... Please wait...");
			progress.SetCancelable (false);
			progress.Show ();

			var strPath = Environment.GetFolderPath (Environment.SpecialFolder.MyDocuments);
			var strDirPath = Path.Combine (strPath, "K53_Images");
			// No K53_Images folder yet (nothing downloaded) counts as no files.
			var strFiles = System.IO.Directory.Exists (strDirPath) ? System.IO.Directory.GetFiles (strDirPath) : new string[0];

			Toast.MakeText (this, string.Format ("{0}Files" ,strFiles.Length), ToastLength.Long).Show ();

			var _person = new Person ();
			IRepository<Person> _repoPerson = new Repository<Person> ();
			var _per = _repoPerson.Get ().FirstOrDefault ();


			// A Person is inserted only when the table is empty, so repeated clicks add no
			// duplicates.
			if (_per == null) {
				_person.FirstName = "Sample";
				_person.PersonId = 2956;
				_person.LastName = "Tester";
				_person.Mobile = "26370000000";
				_person.Email = "sample.tester@mail.example";
				_person.DeviceId = "";
				_person.Activated = false;
				_person.Token = "";
				_repoPerson.Insert (_person);

				// Registration starts only right after that insert, and any failure to start the
				// service is swallowed.
				try {
					var intent = new Intent (this, typeof(RegistrationIntentService));
					StartService (intent);
				} catch {
				}

			}



			Toast.MakeText (this, string.Format ("{0} Saved", strFiles.Length), ToastLength.Long).Show ();

			progress.Hide ();

		}
	}
}
