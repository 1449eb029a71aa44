/*
 * Shared side-menu and panel logic: it maps a chosen menu text to the screen to open, and slides a
 * menu list or a description panel in or out. The parameterless constructor serves only the toggle
 * methods. FnMenuSelected needs the context and activity from the other constructor, or it throws
 * on null.
 */
using System;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.Views.Animations;
using Android.Runtime;
using System.Linq;
using Plugin.Share;
using Plugin.Share.Abstractions;

namespace com.ralrira.calrarex.manager
{
    public class MenuHandler
    {
        Context context;
        Activity activity;

        public MenuHandler()
        {
        }

        /// <summary>
        /// context starts the new screen and activity is the one finished; MainActivity passes
        /// itself as both.
        /// </summary>
        public MenuHandler(Context _context, Activity _activity)
        {
            context = _context;
            activity = _activity;

        }

        /// <summary>
        /// For direct call to the activity
        /// </summary>
        /// <param name="strMenuText"></param>
        public void FnMenuSelected(string strMenuText)
        {
            // The context's ToString text contains its class name, so each check below skips
            // starting the screen already shown.
            var currActivity = context.ToString();
            // The checks are separate ifs on lowercased substrings, so "Take Test" matches "take",
            // and a text holding two keywords would start two screens.
            if (strMenuText.ToLower().Contains("register") && !currActivity.Contains("ProfileActivity"))
            {
                context.StartActivity(typeof(ProfileActivity));
                activity.Finish();
            }

            if (strMenuText.ToLower().Contains("dashboard") && !currActivity.Contains("MainActivity"))
            {
                context.StartActivity(typeof(MainActivity));
                activity.Finish();
            }
            if (strMenuText.ToLower().Contains("scoreboard") && !currActivity.Contains("TrainingScoreBoardActivity"))
            {
                context.StartActivity(typeof(TrainingScoreBoardActivity));
                activity.Finish();
            }
            if (strMenuText.ToLower().Contains("take") && !currActivity.Contains("TrainingActivity"))
            {
                context.StartActivity(typeof(TrainingActivity));
                activity.Finish();
            }
            if (strMenuText.ToLower().Contains("results") && !currActivity.Contains("TrainingAttemptActivity"))
            {
                context.StartActivity(typeof(TrainingAttemptActivity));
                activity.Finish();
            }

            if (strMenuText.ToLower().Contains("notifications") && !currActivity.Contains("NotificationHandler"))
            {
                context.StartActivity(typeof(NotificationHandler));
                activity.Finish();
            }
            // Share and close act on any screen, since they have no current-screen check.
            if (strMenuText.ToLower().Contains("share"))
            {
                string appName = "Provisional Learners Learners Guide (CALRAREX)";
                string message = "Provisional Learners Learners Guide helps you prepare for your Learner's licence test.";
                string playStoreURI = "https://play.google.com/store/apps/details?id=com.ralrira.calrarex.manager";
                CrossShare.Current.ShareLink(playStoreURI, message, appName);
            }
            if (strMenuText.ToLower().Contains("close"))
            {
                // Finishes every activity in this task affinity, then kills the process.
                activity.FinishAffinity();
                Android.OS.Process.KillProcess(Android.OS.Process.MyPid()); 
            }
        }

        public void FnToggleMenu(ListView menuListView)
        {
            Console.WriteLine(menuListView.IsShown);
            // IsShown is true only if the list and all its ancestors are visible, so a hidden
            // parent sends this call to the opening branch.
            if (menuListView.IsShown)
            {
                // Hiding slides the list left by its measured width over 300 ms; showing slides it
                // from that offset back to 0.
                menuListView.Animation = new TranslateAnimation(0, -menuListView.MeasuredWidth, 0, 0);
                menuListView.Animation.Duration = 300;
                menuListView.Visibility = ViewStates.Gone;
            }
            else
            {
                menuListView.Visibility = ViewStates.Visible;
                menuListView.RequestFocus();
                menuListView.Animation = new TranslateAnimation(-menuListView.MeasuredWidth, 0, 0, 0);
                menuListView.Animation.Duration = 300;
            }

        }

        /// <summary>
        /// Same pattern vertically for the description text, shifting by its measured height and
        /// swapping the expander icon between the more and less arrows.
        /// </summary>
        public void FnDescriptionWindowToggle(TextView txtDescription, ImageView btnDescExpander)
        {
            if (txtDescription.IsShown)
            {
                txtDescription.Visibility = ViewStates.Gone;
                txtDescription.Animation = new TranslateAnimation(0, 0, 0, txtDescription.MeasuredHeight);
                txtDescription.Animation.Duration = 300;
                btnDescExpander.SetImageResource(Resource.Drawable.ic_expand_more_white_18dp);
            }
            else
            {
                txtDescription.Visibility = ViewStates.Visible;
                txtDescription.RequestFocus();
                txtDescription.Animation = new TranslateAnimation(0, 0, txtDescription.MeasuredHeight, 0);
                txtDescription.Animation.Duration = 300;
                btnDescExpander.SetImageResource(Resource.Drawable.ic_expand_less_white_18dp);
            }

        }
    }
}
