/*
 * Keeps an in-app inbox of notification messages and registers the user and device with a server.
 * UINotificationManager stores each message in the local SQLite table and posts a system
 * notification; tapping it opens NotificationHandler, which lists the stored messages newest
 * first. Tapping an "update" message opens the store listing, and any other message is shown in a
 * dialog. ProfileActivity validates the profile form, posts it to the server, saves the returned
 * person locally, then starts RegistrationIntentService. That service gets a GCM token, registers
 * it for the stored person, subscribes to a topic and, on success, records a message through
 * UINotificationManager. Both activities wire the same slide-out menu, which a gesture detector
 * drives from DispatchTouchEvent.
 */
namespace com.ralrira.calrarex.manager
{
	using System.Net.Http;
	using Android.App;
	using Android.Content;
	using Android.OS;
	using Android.Views;
	using Android.Widget;
	using Newtonsoft.Json;
	using System.Collections.Generic;
	using System.Linq;
	using AuditApp.Android;
	using System;
	using com.ralrira.calrarex.manager.ListAdapters;
	using Android.Runtime;
	using Android.Graphics;
	using Android.Gms.Gcm;
    using Android.Gms.Iid;
	using Android.Net;
	using SQLite;

    /// <summary>
    /// Screen that lists stored notification messages and clears them; it is also the target of
    /// every notification posted by UINotificationManager.
    /// </summary>
    [Activity(Label = "Provisional Learners Guide")]
	public class NotificationHandler : Activity
	{
		MenuHandler menu = new MenuHandler();
		private GestureDetector gestureDetector;
		private GestureListener gestureListener;
		private ListView menuListView;
		MenuListAdapterClass objAdapterMenu;
		ImageView menuIconImageView;
		int intDisplayWidth;
		/// <summary>
		/// Set when a single tap has just closed the menu, so the menu icon's click on that same
		/// tap does not toggle the menu open again.
		/// </summary>
		bool isSingleTapFired = false;
		private TextView txtActionBarText;
		private TextView txtDescription;
		private ImageView btnDescExpander;
        /// <summary>
        /// Mirrors the list currently bound to the adapter, so List_ItemClick can find a tapped
        /// message by id; each place that rebinds the list also reassigns this field.
        /// </summary>
        private List<NotificationMessage> records = new List<NotificationMessage>();

        protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			// Notification id 0 is the only id SetNotification posts under, so opening this screen
			// removes the pending notification from the status bar.
			NotificationManager manager = Application.Context.GetSystemService(Context.NotificationService) as NotificationManager;
			manager.Cancel(0);

			Window.RequestFeature(WindowFeatures.NoTitle);

			SetContentView(Resource.Layout.activity_notification);

			ListView list = FindViewById<ListView>(Resource.Id.listNotifications);

            IRepository<NotificationMessage> _repo = new Repository<NotificationMessage>();
            // Sorting by Date descending puts the newest message at position 0.
            var data = _repo.Get().OrderByDescending(x=>x.Date).ToList();
            records = data;

            var adapter = new MessageAdapter(this, data);
			
			list.Adapter = adapter;

			list.ItemClick += List_ItemClick;


			Button btnBack = FindViewById<Button>(Resource.Id.notificationBtnBack);
			Button btnHome = FindViewById<Button>(Resource.Id.notificationBtnHome);

			btnHome.Click += (a, b) =>
			{
				this.StartActivity(typeof(MainActivity));
				this.Finish();
			};

			// Despite its name, this button deletes every stored notification message and then
			// rebinds the list from a fresh read.
			btnBack.Click += (a, b) =>
			{
				var documents = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments);
				string dbPath = System.IO.Path.Combine(documents, UILogic.DBName());
				// The connection is disposed when the handler returns, after the DELETE has run.
				using var db = new SQLiteConnection(dbPath);
				db.Execute("DELETE FROM NotificationMessage " );

                // The list is read again rather than cleared in place, so list, adapter and
                // records all come from the same read.
                data = _repo.Get().OrderByDescending(x => x.Date).ToList();

                adapter = new MessageAdapter(this, data);

                // Without this, item clicks would still search the old rows.
                records = data;

                list.Adapter = adapter;
            };

			// Initialize UI elements
			FnInitialization();

			// call MenuItems      
			TapEvent();

			//Binding the menu values
			FnBindMenu();
		}

		/// <summary>
		/// Back always returns to MainActivity and closes this screen, whatever activity came
		/// before it.
		/// </summary>
		public override void OnBackPressed()
		{
			base.OnBackPressed();

			this.StartActivity(typeof(MainActivity));
			this.Finish();
		}

		private void List_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
		{
			// The adapter's item id is matched against NotificationMessage.Id. Convert.ToInt32
			// throws OverflowException for an id outside the int range. If no record matches, the
			// click does nothing.
			int itemId = Convert.ToInt32(e.Id);

            var message = records.FirstOrDefault(x => x.Id.Equals(itemId));

            if (message != null)
            {
                // Action is lowered before comparing, so "Update" and "UPDATE" both take the store
                // path.
                if (message.Action.ToLower().Equals("update"))
                {
                    try
                    {
                        // The market scheme opens the store app. When no app handles it,
                        // StartActivity throws ActivityNotFoundException and the catch opens the
                        // same listing over http instead.
                        var intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse("market://details?id=com.ralrira.calrarex.manager"));
                        // NewTask is required because the activity is started from the application
                        // context, not from an Activity.
                        intent.AddFlags(ActivityFlags.NewTask);
                        Application.Context.StartActivity(intent);
                    }
                    catch (ActivityNotFoundException )
                    {
                        var intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse("http://play.google.com/store/apps/details?id=com.ralrira.calrarex.manager"));
                        intent.AddFlags(ActivityFlags.NewTask);
                        Application.Context.StartActivity(intent);
                    }
                }
                else
                {
                    AlertDialog.Builder alert = new AlertDialog.Builder(this);
                    alert.SetMessage(message.Message);
                    // The handler does nothing; the button click itself closes the dialog.
                    alert.SetNeutralButton("OK", delegate
                    {
                        return;
                    });
                    alert.Create().Show();
                }
            }
		}

		/// <summary>
		/// Method for initialization
		/// </summary>
		private void FnInitialization()
		{
			// The detector must exist before DispatchTouchEvent runs, because that override calls
			// it for every touch.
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

			RelativeLayout headerLayout = FindViewById<RelativeLayout>(Resource.Id.actionSheetHolder);
			// This is the header's layout height in pixels when the layout sets a fixed size.
			// MatchParent or WrapContent would give a negative constant here instead.
			int actionBarHeight = headerLayout.LayoutParameters.Height;

			Android.Views.Display display = WindowManager.DefaultDisplay;
			Point size = new Point();
			display.GetSize(size);
			intDisplayWidth = size.X;
			// The menu takes two thirds of the screen width, using integer division. For example,
			// 1080 gives 1080 - 360 = 720, and 1000 gives 1000 - 333 = 667.
			intDisplayWidth = intDisplayWidth - (intDisplayWidth / 3);
			using (var menuListLayoutParams = (RelativeLayout.LayoutParams)menuListView.LayoutParameters)
			{
				menuListLayoutParams.Width = intDisplayWidth;
				// The top margin places the menu list below the header instead of over it.
				menuListLayoutParams.TopMargin = actionBarHeight;
				menuListLayoutParams.Height = Android.Views.ViewGroup.LayoutParams.MatchParent;
				menuListView.LayoutParameters = menuListLayoutParams;
			}
		}

		/// <summary>
		///  Method for Ontouch or single tap event Handling
		/// </summary>
		private void TapEvent()
		{
			//Menu
			menuIconImageView.Click += (object sender, EventArgs e) =>
			{
				// When a single tap has just closed the menu, the icon click is ignored and the
				// flag stays set until the next swipe or tap resets it.
				if (!isSingleTapFired)
				{
					menu.FnToggleMenu(menuListView);
					isSingleTapFired = false;
				}
			};

			btnDescExpander.Click += (object sender, EventArgs e) =>
			{
				menu.FnDescriptionWindowToggle(txtDescription, btnDescExpander);
			};
		}

		/// <summary>
		/// Bind Menu list contents
		/// Add list items to the arraylist
		/// </summary>
		private void FnBindMenu()
		{
			//Memu Item selection
			MenuHandler menuHandler = new MenuHandler(this, this);
			// Clears any earlier adapter before a new one is bound; in OnCreate the field is still
			// null, so this branch is skipped there.
			if (objAdapterMenu != null)
			{
				objAdapterMenu.actionMenuSelected -= menuHandler.FnMenuSelected;
				objAdapterMenu = null;
			}

			// Menu labels and targets come from two parallel lists in UILogic, passed in that
			// order.
			objAdapterMenu = new MenuListAdapterClass(this, UILogic.strMnuText(), UILogic.strMnuUrl());
			objAdapterMenu.actionMenuSelected += menuHandler.FnMenuSelected;
			menuListView.Adapter = objAdapterMenu;
		}

		private void GestureLeft()
		{
			// A left swipe only toggles when the menu is hidden, so it opens the menu but never
			// closes it.
			if (!menuListView.IsShown)
			{
				menu.FnToggleMenu(menuListView);
			}

			isSingleTapFired = false;
		}

		private void GestureRight()
		{
			// A right swipe only toggles when the menu is shown, so it closes the menu but never
			// opens it.
			if (menuListView.IsShown)
			{
				menu.FnToggleMenu(menuListView);
			}

			isSingleTapFired = false;
		}

		/// <summary>
		/// A tap anywhere while the menu is shown closes it and sets the flag, so the icon click on
		/// that same tap cannot reopen it.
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

		public override bool DispatchTouchEvent(MotionEvent ev)
		{
			// The detector sees each touch before normal dispatch, including touches on child
			// views. Its result is ignored, so buttons and list items still receive every touch.
			this.gestureDetector.OnTouchEvent(ev);
			return base.DispatchTouchEvent(ev);
		}
	}

	public class UINotificationManager
	{
		/// <summary>
		/// Each call adds a new row to the inbox table and posts a notification under id 0. A newer
		/// notification therefore replaces the older one in the status bar, while every message
		/// stays in the database.
		/// </summary>
		public static void SetNotification(string title, string text, string action, int id = 0)
		{
					var documents = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments);
					string dbPath = System.IO.Path.Combine(documents, UILogic.DBName());
					// Makes sure the table exists before the insert. The status string
					// createDatabase returns is discarded, so a failure here only shows up later,
					// at Insert.
					createDatabase(dbPath);

			IRepository<NotificationMessage> repo = new Repository<NotificationMessage>();

			NotificationMessage message = new NotificationMessage();
			message.Message = text;
			// The local time of insertion is the sort key for NotificationHandler's newest-first
			// list.
			message.Date = DateTime.Now;
			message.Action = action;
			repo.Insert(message);

			var intent = new Intent(Application.Context, typeof(NotificationHandler));

			// OneShot lets the pending intent be sent once, and AutoCancel removes the
			// notification when it is tapped.
			var pendingIntent = PendingIntent.GetActivity(
				Application.Context, 0, intent, PendingIntentFlags.OneShot);


            var notificationBuilder = new Notification.Builder(Application.Context)
				.SetContentIntent(pendingIntent)
				.SetContentTitle(title)
				.SetContentText(text)
				.SetDefaults(NotificationDefaults.Sound)
				.SetAutoCancel(true)
				.SetSmallIcon(Resource.Drawable.ic_stat_name_gray);

			var notification = notificationBuilder.Build();

			var notificationManager =
				Application.Context.GetSystemService(Context.NotificationService) as NotificationManager;
            notificationManager.Notify(0, notification);
        }

        /// <summary>
        /// sqlite-net's CreateTable creates the table only when it is missing, so repeat calls keep
        /// existing rows. SQLite errors are returned as text instead of thrown.
        /// </summary>
        private static string createDatabase(string path)
        {
                    try
                    {
                        using var connection = new SQLiteConnection(path);
                        connection.CreateTable<NotificationMessage>();
                        return "Database created";
                    }
                    catch (SQLiteException ex)
                    {
                        return ex.Message;
                    }
         }
	}

    /// <summary>
    /// Profile form that registers the user with the server and stores the resulting person as the
    /// single local profile.
    /// </summary>
    [Activity(Label = "Provisional Learners Guide")]
    public class ProfileActivity : Activity
    {
        MenuHandler menu = new MenuHandler();
        private GestureDetector gestureDetector;
        private GestureListener gestureListener;
        private ListView menuListView;
        MenuListAdapterClass objAdapterMenu;
        ImageView menuIconImageView;
        int intDisplayWidth;
        bool isSingleTapFired = false;
        private TextView txtActionBarText;
        private TextView txtDescription;
        private ImageView btnDescExpander;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            Window.RequestFeature(WindowFeatures.NoTitle);
            SetContentView(Resource.Layout.activity_profile);

            // Initialize UI elements
            FnInitialization();

            // call MenuItems      
            TapEvent();

            //Binding the menu values
            FnBindMenu();

            EditText editName = FindViewById<EditText>(Resource.Id.editName);
            EditText editLastName = FindViewById<EditText>(Resource.Id.editLastName);
            EditText editEmail = FindViewById<EditText>(Resource.Id.editEmail);
            EditText editMobile = FindViewById<EditText>(Resource.Id.editMobile);

            // Prefills the form from the stored user. With no stored user the fields stay blank.
            Person profile = UILogic.GetLoggedUser();

            if (profile != null) {
                editEmail.Text = profile.Email;
                editLastName.Text = profile.LastName;
                editName.Text = profile.FirstName;
                editMobile.Text = profile.Mobile;
            }


            Button btnSubmit = FindViewById<Button>(Resource.Id.ctnSubmit);
            Button btnCancel = FindViewById<Button>(Resource.Id.btnCancel);

            btnCancel.Click += (a, b) =>
            {
                this.StartActivity(typeof(MainActivity));
                this.Finish();
            };

            btnSubmit.Click += async (a, b) =>
            {
                // The empty checks run first. Then the length checks run in form order, and the
                // first failure shows its message and stops. For example, last name "A" gives the
                // two-character message, and mobile "1234" is rejected for being under five
                // characters.
                if (string.IsNullOrEmpty(editEmail.Text)
                || string.IsNullOrEmpty(editLastName.Text)
                || string.IsNullOrEmpty(editMobile.Text)
                || string.IsNullOrEmpty(editLastName.Text))
                {
                    Toast.MakeText(this, "Please complete all fields!", ToastLength.Short).Show();
                    return;
                }

                if (editLastName.Text.CheckNull().Length < 2)
                {
                    Toast.MakeText(this, "Enter at least 2 characters for your last name", ToastLength.Short).Show();
                    return;
                }

                if (editName.Text.CheckNull().Length < 2)
                {
                    Toast.MakeText(this, "Enter at least 2 characters for your name", ToastLength.Short).Show();
                    return;
                }

                if (editMobile.Text.CheckNull().Length < 5)
                {
                    Toast.MakeText(this, "Enter valid mobile number", ToastLength.Short).Show();
                    return;
                }

                // The button label is the only progress cue until the dialog appears, and every
                // exit path below sets it back to "SUBMIT".
                btnSubmit.Text = "Processing...";

                ConnectivityManager connectivityManager = (ConnectivityManager)GetSystemService(ConnectivityService);
                NetworkInfo activeConnection = connectivityManager.ActiveNetworkInfo;
                // ActiveNetworkInfo is null when no network exists, so a null check comes before
                // IsConnected.
                bool isOnline = (activeConnection != null) && activeConnection.IsConnected;

                if (isOnline)
                {
                    ProgressDialog dialog = new ProgressDialog(this);
                    dialog.Indeterminate = true;
                    dialog.SetProgressStyle(ProgressDialogStyle.Spinner);
                    dialog.SetMessage("Processing Request... Please wait...");
                    // A non-cancelable dialog keeps the user from leaving the spinner while the
                    // request is in flight.
                    dialog.SetCancelable(false);
                    dialog.Show();

                    HttpClient client = new HttpClient();
                    PersonModel person = new PersonModel();

                    person.FirstName = editName.Text;
                    person.LastName = editLastName.Text;
                    person.Mobile = editMobile.Text;
                    person.Email = editEmail.Text;
                    person.DateCreated = DateTime.Now;
                    // Server-managed fields are sent empty or zero.
                    person.ActivationCode = "";
                    person.DeviceId = "";
                    person.TokenId = "";
                    person.Welcome = false;
                    person.NotificationStage = 0;
                    person.Source = 0;
                    person.PaidVersion = 0;

                    var json = JsonConvert.SerializeObject(person, Formatting.Indented);
                    var content = new StringContent(json, System.Text.Encoding.UTF8, "application/json");

                    // If PostAsync throws (timeout, DNS, no server) it is shown as a failed registration.
                    HttpResponseMessage response;
                    try
                    {
                        response = await client.PostAsync(UILogic.BaseURL() + "/api/Person/CreatePerson", content);
                    }
                    catch (Exception)
                    {
                        btnSubmit.Text = "SUBMIT";
                        Toast.MakeText(this, "Registration failed. Please try again later", ToastLength.Short).Show();
                        dialog.Dismiss();
                        return;
                    }

                    // The body is parsed before the status check, but result is only read when the
                    // status is a success.
                    string rawResult = response.Content.ReadAsStringAsync().Result;

                    var result = JsonConvert.DeserializeObject<PersonModel>(rawResult);

                    if (response.IsSuccessStatusCode)
                    {
                        IRepository<Person> _repo = new Repository<Person>();

                        // Only the first stored Person is used, so the device keeps at most one
                        // profile.
                        profile = _repo.Get().FirstOrDefault();

                        if (profile != null)
                        {
                            profile.FirstName = result.FirstName;
                            profile.PersonId = result.Id;
                            profile.LastName = result.LastName;
                            profile.Mobile = result.Mobile;
                            profile.Email = result.Email;
                            // Activated follows whether the server returned an activation code: ""
                            // or null gives false, and any other value gives true.
                            profile.Activated = !string.IsNullOrEmpty(result.ActivationCode);

                            _repo.Update(profile);
                        }
                        else
                        {
                            var newProfile = new Person();
                            newProfile.FirstName = result.FirstName;
                            newProfile.PersonId = result.Id;
                            newProfile.LastName = result.LastName;
                            newProfile.Mobile = result.Mobile;
                            newProfile.Email = result.Email;
                            newProfile.DeviceId = "";
                            // A newly inserted profile always starts unactivated, whatever the
                            // server returned.
                            newProfile.Activated = false;
                            newProfile.Token = "";
                            _repo.Insert(newProfile);
                        }

                        try
                        {
                            // Device registration starts only after the person row is saved,
                            // because the service reads PersonId from that row. If the service
                            // fails to start, the error is swallowed and registration is still
                            // reported as complete.
                            var intent = new Intent(this, typeof(RegistrationIntentService));
                            this.StartService(intent);
                        }
                        catch {

                        }

                        Toast.MakeText(this, "Registration process completed!", ToastLength.Short).Show();
                        btnSubmit.Text = "SUBMIT";
                        this.StartActivity(typeof(MainActivity));
                        this.Finish();
                    }
                    else
                    {

                        btnSubmit.Text = "SUBMIT";
                        Toast.MakeText(this, "Registration failed. Please try again later", ToastLength.Short).Show();
                    }

                    // Dismissed on both success and failure, so the dialog does not outlive the activity.
                    dialog.Dismiss();
                }
                else
                {
                    btnSubmit.Text = "SUBMIT";
                    Toast.MakeText(this, "No active internet connection found. Please make sure you are connected to internet", ToastLength.Short).Show();
                }
            };	
        }

        public override void OnBackPressed()
        {
            base.OnBackPressed();

            this.StartActivity(typeof(MainActivity));
            this.Finish();
        }

        /// <summary>
        /// Method for initialization
        /// </summary>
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

            RelativeLayout headerLayout = FindViewById<RelativeLayout>(Resource.Id.actionSheetHolder);
            int actionBarHeight = headerLayout.LayoutParameters.Height;

            Android.Views.Display display = WindowManager.DefaultDisplay;
            Point size = new Point();
            display.GetSize(size);
            intDisplayWidth = size.X;
            intDisplayWidth = intDisplayWidth - (intDisplayWidth / 3);
            using (var menuListLayoutParams = (RelativeLayout.LayoutParams)menuListView.LayoutParameters)
            {
                menuListLayoutParams.Width = intDisplayWidth;
                menuListLayoutParams.TopMargin = actionBarHeight;
                menuListLayoutParams.Height = Android.Views.ViewGroup.LayoutParams.MatchParent;
                menuListView.LayoutParameters = menuListLayoutParams;
            }
        }

        /// <summary>
        ///  Method for Ontouch or single tap event Handling
        /// </summary>
        private void TapEvent()
        {
            //Menu
            menuIconImageView.Click += (object sender, EventArgs e) =>
            {
                if (!isSingleTapFired)
                {
                    menu.FnToggleMenu(menuListView);
                    isSingleTapFired = false;
                }
            };

            btnDescExpander.Click += (object sender, EventArgs e) =>
            {
                menu.FnDescriptionWindowToggle(txtDescription, btnDescExpander);
            };
        }

        /// <summary>
        /// Bind Menu list contents
        /// Add list items to the arraylist
        /// </summary>
        private void FnBindMenu()
        {
            //Memu Item selection
            MenuHandler menuHandler = new MenuHandler(this, this);
            if (objAdapterMenu != null)
            {
                objAdapterMenu.actionMenuSelected -= menuHandler.FnMenuSelected;
                objAdapterMenu = null;
            }

            objAdapterMenu = new MenuListAdapterClass(this, UILogic.strMnuText(), UILogic.strMnuUrl());
            objAdapterMenu.actionMenuSelected += menuHandler.FnMenuSelected;
            menuListView.Adapter = objAdapterMenu;
        }

        private void GestureLeft()
        {
            if (!menuListView.IsShown)
            {
                menu.FnToggleMenu(menuListView);
            }

            isSingleTapFired = false;
        }

        private void GestureRight()
        {
            if (menuListView.IsShown)
            {
                menu.FnToggleMenu(menuListView);
            }

            isSingleTapFired = false;
        }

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

        public override bool DispatchTouchEvent(MotionEvent ev)
        {
            this.gestureDetector.OnTouchEvent(ev);
            return base.DispatchTouchEvent(ev);
        }
    }

    /// <summary>
    /// IntentService runs each request on one worker thread, so the blocking calls below do not
    /// freeze the UI.
    /// </summary>
    [Service(Exported = false)]
	class RegistrationIntentService : IntentService
	{
		/// <summary>
		/// The static lock serializes token fetching and registration across all service instances.
		/// </summary>
		static object locker = new object();

		public RegistrationIntentService() : base("RegistrationIntentService") { }

		protected override void OnHandleIntent(Intent intent)
		{
			try
			{
				lock (locker)
				{
					var instanceID = InstanceID.GetInstance(this);
                    // Fetching the token, sending it to the server and subscribing happen in that
                    // order. If any step throws, the catch swallows the error and the later steps
                    // are skipped.
                    var token = instanceID.GetToken("YOUR_GCM_SENDER_ID", "GCM", null);

                    SendRegistrationToAppServer(token);

					Subscribe(token);
				}
			}
			catch (Exception)
			{
				
			}
		}

		void SendRegistrationToAppServer(string token)
		{
            // Registration is skipped when no user is logged in, so a token is only sent once a
            // profile exists.
            if (UILogic.IsLoggedUser())
            {
                // Build.Serial is stored as the device id.
                string serial = Build.Serial;

                HttpClient client = new HttpClient();
                IRepository<Person> _repo = new Repository<Person>();
                var item = _repo.Get().FirstOrDefault();

                // .Result waits for the request on this worker thread. The person id, token and
                // serial are passed to the server as query string values.
                var response = client.GetAsync(string.Format("{0}/api/person/RegisterDevice?personId={1}&code={2}&deviceId={3}", UILogic.BaseURL(), item.PersonId, token, serial)).Result;
                if (response.IsSuccessStatusCode)
                {
                    item.Token = token;
                    item.DeviceId = serial;
                    _repo.Update(item);
                    // The "notify" action is not "update", so tapping this message in
                    // NotificationHandler shows it in a dialog.
                    UINotificationManager.SetNotification(UILogic.AppTitle(), "This device have been registered to get notifications. ", "notify", 0);
                }
            }
		}

		void Subscribe(string token)
		{
			var pubSub = GcmPubSub.GetInstance(this);
			// Subscribing this token to the learners topic lets topic messages reach the device as
			// well as messages addressed to the token.
			pubSub.Subscribe(token, "/topics/learners", null);
		}
	}
}
