/*
 * Receives push messages whose payload is "title|message" and acts on the title. It shows a
 * notification, marks the stored profile as activated, syncs images, or starts a data sync on a
 * background task.
 */
using System;
using Android.App;
using Android.OS;
using Android.Content;
using Android.Gms.Gcm;
using System.Threading.Tasks;
using System.Linq;
using Android.Widget;

namespace com.ralrira.calrarex.manager
{
	[Service (Exported = false), IntentFilter (new [] { "com.google.android.c2dm.intent.RECEIVE" })]
	public class GCMNotification : GcmListenerService
	{



		public override void OnMessageReceived (string from, Bundle data)
		{

			// Splits on '|'. A payload with no '|' throws at strData[1], and any pieces after the
			// second are dropped.
			var strData = data.GetString ("message").Split ('|');
			string strMessage = strData [1];
			string strTitle = strData [0];
			ProcessMessage (strMessage, strTitle);
		}

		void ProcessMessage (string message, string title)
		{

			if (title.ToLower ().Equals ("notify") || title.ToLower ().Equals ("update")) {

				UINotificationManager.SetNotification ("Provisional Learners Guide", message, title, 0);


			}

			if (title.ToLower ().Equals ("activate")) {
				ActivateProfile ();


			}
			if (title.ToLower ().Equals ("images")) {
				UILogic.SyncImageRecords ();
			}

			if (title.ToLower ().Equals ("sync")) {
			
				try {
					// Runs the sync on a pool task so the listener returns at once.
					Task.Factory.StartNew (() => UILogic.SyncData (1));

				} catch {
				
				}

			}




		}



		public void ActivateProfile ()
		{

			IRepository<Person> _repo = new Repository<Person> ();
			// Only the first stored Person is activated; with none stored nothing happens.
			var _person = _repo.Get ().FirstOrDefault ();
			if (_person != null) {
				_person.Activated = true;
				_repo.Update (_person);
				UINotificationManager.SetNotification ("Provisional Learners Guide", "Your profile have been activated. ", "notify",0);


			}

		}

	}
}
