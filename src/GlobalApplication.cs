using System;
using Android.App;
using Android.Runtime;
using AuditApp.Android;

namespace com.ralrira.calrarex.manager
{
	[Application]
	public class GlobalApplication : Application
	{
		/// <summary>
		/// Xamarin.Android needs this (IntPtr, JniHandleOwnership) constructor to create the
		/// Application subclass from Java.
		/// </summary>
		public GlobalApplication (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		public override void OnCreate ()
		{
			// These prompt settings are set before any activity starts, so they are already in
			// place when MainActivity calls Run.
			base.OnCreate ();

			// ask for review when user has used the app at least 5 times
			AndroidPlaystoreAudit.Instance.UsesUntilPrompt = 5;

			// set to ask for a review immediately
			AndroidPlaystoreAudit.Instance.TimeUntilPrompt = new TimeSpan (0, 0, 0);

			// override the "Remind me later" button text
			AndroidPlaystoreAudit.Instance.RemindLaterButtonText = "Remind me in 30 minutes";

			// wait 30 minutes before reminding again
			AndroidPlaystoreAudit.Instance.RemindLaterTimeToWait = new TimeSpan (0, 0, 1800);
		}
	}
}
