// Stand-in for the AuditApp.Android review-prompt library: counts the app's uses in the data folder
// and, once the uses and the time set are reached, asks for a review. Rate starts the store; the
// device has none, so AppStoreNotFound is raised.
using System;
using System.IO;
using Android.Content;
using System.Text.Json;
using Activity = global::Android.App.Activity;
using AlertDialog = global::Android.App.AlertDialog;

namespace AuditApp.Android
{
    public class AndroidPlaystoreAudit
    {
        public static AndroidPlaystoreAudit Instance { get; } = new AndroidPlaystoreAudit();

        public int UsesUntilPrompt { get; set; } = 5;
        public TimeSpan TimeUntilPrompt { get; set; } = TimeSpan.FromDays(2);
        public string RemindLaterButtonText { get; set; } = "Remind me later";
        public TimeSpan RemindLaterTimeToWait { get; set; } = TimeSpan.FromDays(1);
        public event EventHandler AppStoreNotFound;

        class State
        {
            public int Uses;
            public DateTime FirstUse = DateTime.Now;
            public DateTime RemindAfter;
            public bool Declined, Rated;
        }

        static readonly JsonSerializerOptions Fields = new JsonSerializerOptions { IncludeFields = true };

        static string FilePath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "playstore-audit.json");

        State Load() { return File.Exists(FilePath) ? JsonSerializer.Deserialize<State>(File.ReadAllText(FilePath), Fields) : new State(); }

        void Save(State state) { File.WriteAllText(FilePath, JsonSerializer.Serialize(state, Fields)); }

        /// <summary>Counts one use and shows the prompt when the uses and the time are reached.</summary>
        public void Run(Activity activity)
        {
            var state = Load();
            state.Uses++;
            Save(state);
            if (!state.Declined && !state.Rated && state.Uses >= UsesUntilPrompt
                && DateTime.Now - state.FirstUse >= TimeUntilPrompt && DateTime.Now >= state.RemindAfter)
                ShowPrompt(activity);
        }

        public void ShowPrompt(Activity activity)
        {
            new AlertDialog.Builder(activity)
                .SetTitle("Rate this app")
                .SetMessage("If you enjoy using this app, would you mind taking a moment to rate it?")
                .SetPositiveButton("Rate it now", (s, e) => Rate(activity))
                .SetNeutralButton(RemindLaterButtonText, (s, e) => Update(state => state.RemindAfter = DateTime.Now + RemindLaterTimeToWait))
                .SetNegativeButton("No, thanks", (s, e) => Update(state => state.Declined = true))
                .Create().Show();
        }

        void Update(Action<State> change)
        {
            var state = Load();
            change(state);
            Save(state);
        }

        void Rate(Activity activity)
        {
            try
            {
                activity.StartActivity(new Intent(Intent.ActionView, global::Android.Net.Uri.Parse("market://details?id=" + activity.GetType().Namespace)));
                Update(state => state.Rated = true);
            }
            catch (ActivityNotFoundException)
            {
                AppStoreNotFound?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>The library's resource ids, filled in by the app's Resource.UpdateIdValues.</summary>
    public partial class Resource
    {
        public partial class Id
        {
            public static int intercept_suggestion_comment;
            public static int intercept_suggestion_done;
            public static int intercept_suggestion_header;
            public static int intercept_suggestion_id;
        }

        public partial class Layout
        {
            public static int intercept_suggestion_layout;
        }

        public partial class String
        {
            public static int library_name;
        }

        public partial class Style
        {
            public static int intercept_suggestion_background;
            public static int intercept_suggestion_commentstyle;
            public static int intercept_suggestion_donebuttonstyle;
            public static int intercept_suggestion_headerstyle;
            public static int intercept_suggestion_idstyle;
        }
    }
}
