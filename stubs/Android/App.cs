// Stand-in for Android.App, Android.Content and Android.OS: activities, services, the application,
// intents, dialogs, notifications and the system services the app asks for.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Views;
using StandIn;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public string Icon { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ApplicationAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public class ServiceAttribute : Attribute
    {
        public bool Exported { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions) { Actions = actions; }
        public string[] Actions { get; }
    }

    public class Application : Context
    {
        public Application() { }
        public Application(IntPtr handle, JniHandleOwnership transfer) { }
        public virtual void OnCreate() { }
        public static Context Context => Platform.AppContext;
    }

    public class Activity : Context
    {
        View content;
        public Intent Intent { get; set; }
        public Window Window { get; } = new Window();
        public IWindowManager WindowManager { get; } = new WindowManagerImpl();
        public LayoutInflater LayoutInflater => new LayoutInflater(this);
        public Application Application => Platform.AppContext;
        public View ContentView => content;

        /// <summary>
        /// Always passes a null bundle here; the platform passes saved state when it recreates an
        /// activity.
        /// </summary>
        internal void CallOnCreate() { OnCreate(null); }
        protected virtual void OnCreate(Bundle savedInstanceState) { }
        internal void CallOnDestroy() { OnDestroy(); }
        protected virtual void OnDestroy() { }

        public bool RequestWindowFeature(WindowFeatures feature) { return Window.RequestFeature(feature); }

        public void SetContentView(int layoutResID) { content = LayoutInflater.Inflate(layoutResID, null); }

        public T FindViewById<T>(int id) where T : View { return content?.FindViewById<T>(id); }

        public void RunOnUiThread(Action action) { Platform.Post(action); }

        /// <summary>
        /// No animation plays here; both ids are only loaded, so 0, which the platform takes as no
        /// animation, throws.
        /// </summary>
        public void OverridePendingTransition(int enterAnim, int exitAnim)
        {
            Platform.ReadResource("anim", enterAnim);
            Platform.ReadResource("anim", exitAnim);
        }

        public virtual void Finish()
        {
            Platform.Finish(this);
        }

        public void FinishAffinity()
        {
            // Finishes every activity on the stack, even those above this one; the platform
            // finishes only this one and those below it with its affinity.
            foreach (var activity in Platform.Stack.ToList()) activity.Finish();
        }

        public virtual void OnBackPressed() { Finish(); }

        /// <summary>Delivers the touch to the touched view: its touch listeners, then a click when the finger lifts.</summary>
        public virtual bool DispatchTouchEvent(MotionEvent ev)
        {
            for (var view = ev.Target; view != null; view = view.Parent as View)
                if (view.TouchListener != null && view.TouchListener.OnTouch(view, ev)) return true;
            if (ev.Action == MotionEventActions.Up && ev.Target != null)
            {
                if (ev.Row >= 0) ((Android.Widget.AdapterView)ev.Target).TapRow(ev.Row);
                else ev.Target.PerformClick();
            }
            return ev.Target != null;
        }

        class WindowManagerImpl : Java.Lang.Object, IWindowManager
        {
            public Display DefaultDisplay { get; } = new Display();
        }
    }

    public class Service : Context
    {
        internal virtual void OnStart(Intent intent) { }
    }

    public abstract class IntentService : Service
    {
        protected IntentService(string name) { }
        protected abstract void OnHandleIntent(Intent intent);
        /// <summary>
        /// A new thread per intent, so intents can run at once; the platform's IntentService
        /// handles them one at a time on one worker.
        /// </summary>
        internal override void OnStart(Intent intent) { Platform.RunWorker(() => OnHandleIntent(intent)); }
    }

    public class Dialog : Java.Lang.Object
    {
        /// <summary>The activity whose window shows the dialog; it closes with it.</summary>
        internal Activity Owner;
        internal string Title, Message;
        internal readonly List<KeyValuePair<string, EventHandler<DialogClickEventArgs>>> Buttons = new List<KeyValuePair<string, EventHandler<DialogClickEventArgs>>>();
        public void Show() { lock (Platform.Dialogs) if (!Platform.Dialogs.Contains(this)) Platform.Dialogs.Add(this); }
        public void Hide() { lock (Platform.Dialogs) Platform.Dialogs.Remove(this); }
        public void Dismiss() { Hide(); }
        public string Text => Message;
        public string Heading => Title;
        public IEnumerable<string> ButtonTexts => Buttons.Select(b => b.Key);

        /// <summary>Presses the button with this text: the dialog closes and the button's handler runs.</summary>
        public bool Press(string text)
        {
            var button = Buttons.FirstOrDefault(b => string.Equals(b.Key, text, StringComparison.OrdinalIgnoreCase));
            if (button.Key == null) return false;
            Dismiss();
            // Which is the button's order of adding (0, 1, 2), not the platform's -1, -2 and -3
            // for positive, negative and neutral.
            button.Value?.Invoke(this, new DialogClickEventArgs(Buttons.IndexOf(button)));
            return true;
        }
    }

    public class AlertDialog : Dialog
    {
        public void SetMessage(string message) { Message = message; }

        public class Builder
        {
            readonly AlertDialog dialog = new AlertDialog();
            public Builder(Context context) { dialog.Owner = context as Activity; }
            public Builder SetTitle(string title) { dialog.Title = title; return this; }
            public Builder SetMessage(string message) { dialog.Message = message; return this; }
            /// <summary>
            /// Buttons are appended, so setting one kind twice gives two; the platform keeps the
            /// last one of each kind.
            /// </summary>
            Builder Add(string text, EventHandler<DialogClickEventArgs> handler) { dialog.Buttons.Add(new KeyValuePair<string, EventHandler<DialogClickEventArgs>>(text, handler)); return this; }
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) { return Add(text, handler); }
            public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) { return Add(text, handler); }
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) { return Add(text, handler); }
            /// <summary>
            /// Returns the same dialog on every call; the platform makes a new one.
            /// </summary>
            public AlertDialog Create() { return dialog; }
        }
    }

    public enum ProgressDialogStyle { Spinner, Horizontal }

    public class ProgressDialog : AlertDialog
    {
        public ProgressDialog(Context context) { Owner = context as Activity; }
        public bool Indeterminate { get; set; }
        public bool Cancelable { get; private set; } = true;
        /// <summary>
        /// The style is ignored here.
        /// </summary>
        public void SetProgressStyle(ProgressDialogStyle style) { }
        public void SetCancelable(bool flag) { Cancelable = flag; }
        public static ProgressDialog Show(Context context, string title, string message, bool indeterminate)
        {
            var dialog = new ProgressDialog(context) { Title = title, Message = message, Indeterminate = indeterminate };
            dialog.Show();
            return dialog;
        }
    }

    [Flags]
    public enum NotificationDefaults { Sound = 1 }

    [Flags]
    public enum PendingIntentFlags { OneShot = 1073741824 }

    public class PendingIntent : Java.Lang.Object
    {
        public Intent Intent { get; private set; }
        /// <summary>
        /// requestCode and flags are ignored, so a OneShot intent can be sent again, which the
        /// platform refuses.
        /// </summary>
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            return new PendingIntent { Intent = intent };
        }
        public void Send() { Platform.StartActivity(Intent); }
    }

    public class Notification : Java.Lang.Object
    {
        public string Title { get; private set; }
        public string Text { get; private set; }
        public PendingIntent ContentIntent { get; private set; }
        public bool AutoCancel { get; private set; }
        public int SmallIcon { get; private set; }
        public NotificationDefaults Defaults { get; private set; }

        public class Builder
        {
            readonly Notification n = new Notification();
            public Builder(Context context) { }
            public Builder SetContentIntent(PendingIntent intent) { n.ContentIntent = intent; return this; }
            public Builder SetContentTitle(string title) { n.Title = title; return this; }
            public Builder SetContentText(string text) { n.Text = text; return this; }
            public Builder SetDefaults(NotificationDefaults defaults) { n.Defaults = defaults; return this; }
            public Builder SetAutoCancel(bool autoCancel) { n.AutoCancel = autoCancel; return this; }
            public Builder SetSmallIcon(int icon) { n.SmallIcon = icon; return this; }
            public Notification Build() { return n; }
        }
    }

    public class NotificationManager : Java.Lang.Object
    {
        public void Notify(int id, Notification notification)
        {
            lock (Platform.StatusBar) Platform.StatusBar[id] = notification;
            Platform.Report(string.Format("notification {0}: {1}: {2}", id, notification.Title, notification.Text));
        }
        public void Cancel(int id) { lock (Platform.StatusBar) Platform.StatusBar.Remove(id); }
    }
}

namespace Android.Content
{
    using Android.App;

    public class Context : Java.Lang.Object
    {
        public const string ConnectivityService = "connectivity";
        public const string NotificationService = "notification";
        static readonly NotificationManager notificationManager = new NotificationManager();

        public void StartActivity(Type type) { StartActivity(new Intent(this, type)); }
        public void StartActivity(Intent intent) { Platform.StartActivity(intent); }
        public ComponentName StartService(Intent intent)
        {
            // OnStart runs at once on the caller's thread with a new service object each time; the
            // platform returns first and delivers the intent on the main thread to a single
            // running instance.
            Platform.StartService(intent);
            return new ComponentName(intent.ComponentType);
        }

        public Java.Lang.Object GetSystemService(string name)
        {
            switch (name)
            {
                case ConnectivityService: return new ConnectivityManager();
                case NotificationService: return notificationManager;
                default: return null;
            }
        }

        public override string ToString() { return GetType().FullName + "@" + GetHashCode().ToString("x"); }
    }

    public class ComponentName : Java.Lang.Object
    {
        public ComponentName(Type type) { ClassName = type.FullName; }
        public string ClassName { get; }
    }

    [Flags]
    public enum ActivityFlags { NewTask = 268435456 }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ExtraText = "android.intent.extra.TEXT";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        readonly Dictionary<string, string> extras = new Dictionary<string, string>();

        public Intent() { }
        public Intent(string action) { Action = action; }
        public Intent(Context context, Type type) { ComponentType = type; }
        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }

        public Type ComponentType { get; }
        public string Action { get; set; }
        public Android.Net.Uri Data { get; set; }
        public string Type { get; private set; }
        public ActivityFlags Flags { get; private set; }

        public Intent PutExtra(string name, string value) { extras[name] = value; return this; }
        public string GetStringExtra(string name) { return extras.TryGetValue(name, out var v) ? v : null; }
        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
        /// <summary>
        /// Data is kept; the platform's setType clears it.
        /// </summary>
        public Intent SetType(string type) { Type = type; return this; }
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }
        public int Which { get; }
    }

    public class ActivityNotFoundException : Exception
    {
        public ActivityNotFoundException(string message) : base(message) { }
    }
}

namespace Android.OS
{
    public class Bundle : Java.Lang.Object
    {
        readonly Dictionary<string, string> values = new Dictionary<string, string>();
        public void PutString(string key, string value) { values[key] = value; }
        public string GetString(string key) { return values.TryGetValue(key, out var v) ? v : null; }
    }

    public static class Build
    {
        /// <summary>The device's hardware serial: one per data folder, made on first read.</summary>
        public static string Serial => DeviceFile.ReadOrCreate("serial", () => "SN" + Guid.NewGuid().ToString("N").Substring(0, 12).ToUpperInvariant());
    }

    public static class Process
    {
        public static int MyPid() { return Environment.ProcessId; }
        public static void KillProcess(int pid)
        {
            // Only Ended is set, after which posted activity starts are dropped; the platform
            // would kill the process.
            if (pid != MyPid()) return;
            Platform.Ended = true;
            Platform.Report("process ended");
        }
    }

    internal static class DeviceFile
    {
        /// <summary>A value kept in the device's data folder (HOME/.config), made once and kept after.</summary>
        internal static string ReadOrCreate(string name, Func<string> make)
        {
            var path = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), name);
            lock (typeof(DeviceFile))
            {
                if (!System.IO.File.Exists(path)) System.IO.File.WriteAllText(path, make());
                return System.IO.File.ReadAllText(path);
            }
        }
    }
}

namespace Android.Runtime
{
    public enum JniHandleOwnership { DoNotTransfer = 0 }

    public static class ResourceIdManager
    {
        static bool done;
        /// <summary>Copies the app's resource values into the libraries' Resource classes, once.</summary>
        public static void UpdateIdValues()
        {
            if (done || Platform.App == null) return;
            done = true;
            foreach (var type in Platform.App.GetTypes().Where(t => t.Name == "Resource" && t.DeclaringType == null))
                type.GetMethod("UpdateIdValues")?.Invoke(null, null);
        }
    }
}
