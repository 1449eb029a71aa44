// The device console: boots the app on the Android stand-in, takes one typed command a line, does
// the host's part of it (a finger, the Back key, the status bar, a push) and prints the screen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Android.App;
using Android.Content;
using Android.Gms.Gcm;
using Android.Gms.Iid;
using Android.OS;
using Android.Views;
using Android.Widget;
using StandIn;

namespace Device
{
    public static class Phone
    {
        public const string Help = "commands: tap ID | type ID TEXT | item ID N | swipe left|right | touch | back | press BUTTON | notifications | open N | push TITLE|TEXT | token-refresh | network on|off | wait | quit";

        /// <summary>Gives the app its data folder (HOME), creates the application and (unless launch is false, as
        /// when a push starts the process) the launcher activity.</summary>
        public static string Boot(Assembly app, string dataDir, bool launch = true)
        {
            Directory.CreateDirectory(Path.Combine(dataDir, "Documents"));
            Directory.CreateDirectory(Path.Combine(dataDir, ".config"));
            Environment.SetEnvironmentVariable("HOME", Path.GetFullPath(dataDir));
            Platform.App = app;
            Platform.Ended = false;
            Platform.Crash = null;
            Platform.NetworkOn = true;
            lock (Platform.Stack) Platform.Stack.Clear();
            lock (Platform.Dialogs) Platform.Dialogs.Clear();
            lock (Platform.StatusBar) Platform.StatusBar.Clear();
            lock (Platform.Toasts) Platform.Toasts.Clear();
            lock (Platform.Events) Platform.Events.Clear();
            Platform.StartMainThread();
            var appType = app.GetTypes().First(t => t.GetCustomAttribute<ApplicationAttribute>() != null);
            var launcher = app.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            Platform.Invoke(() =>
            {
                Platform.AppContext = (Application)Activator.CreateInstance(appType, IntPtr.Zero, Android.Runtime.JniHandleOwnership.DoNotTransfer);
                Platform.AppContext.OnCreate();
                if (launch) Platform.AppContext.StartActivity(launcher);
            });
            Platform.WaitIdle(150, 5000);
            return Screen();
        }

        public static void Shutdown()
        {
            Platform.WaitIdle(300, 10000);
            Platform.StopMainThread();
        }

        /// <summary>Runs one command and returns the screen after it.</summary>
        public static string Run(string line)
        {
            line = line.Trim();
            var verb = line.Split(' ')[0];
            var arg = line.Length > verb.Length ? line.Substring(verb.Length + 1).Trim() : "";
            string error = null;
            if (Platform.Ended && verb != "quit") return "the app has ended\n";
            Platform.Invoke(() => error = Do(verb, arg));
            if (error != null) return error + "\n";
            if (verb == "quit") return "";
            if (verb == "wait") Platform.WaitIdle(500, 60000);
            else Platform.WaitIdle(150, 5000);
            return verb == "notifications" ? StatusBar() : Screen();
        }

        static string Do(string verb, string arg)
        {
            var top = Platform.Top;
            if (OpenDialog() != null && (verb == "tap" || verb == "type" || verb == "item" || verb == "swipe" || verb == "touch"))
                return "a dialog is open: press one of its buttons, or back";
            switch (verb)
            {
                case "tap":
                    var view = Find(top, arg);
                    if (view == null) return "no such view on screen: " + arg;
                    // The finger always lands at 540,900 and carries its target view, whereas a
                    // device finds the view from where the finger lands.
                    Touch(top, 540, 900, view);
                    return null;
                case "type":
                    var fieldId = arg.Split(' ')[0];
                    var field = Find(top, fieldId) as TextView;
                    if (field == null) return "no such field on screen: " + arg;
                    field.Text = arg.Length > fieldId.Length ? arg.Substring(fieldId.Length + 1) : "";
                    return null;
                case "item":
                    var parts = arg.Split(' ');
                    var list = Find(top, parts[0]) as AdapterView;
                    if (list == null || parts.Length < 2 || !int.TryParse(parts[1], out var row) || list.Adapter == null || row < 0 || row >= list.Adapter.Count)
                        return "no such row on screen: " + arg;
                    Touch(top, 540, 900, list, row);
                    return null;
                case "swipe":
                    if (top == null || (arg != "left" && arg != "right")) return "swipe left|right";
                    float from = arg == "left" ? 900 : 100, to = arg == "left" ? 100 : 900;
                    // Only one Move event is sent between down and up, where a real finger
                    // produces many.
                    top.DispatchTouchEvent(new MotionEvent(MotionEventActions.Down, from, 900));
                    top.DispatchTouchEvent(new MotionEvent(MotionEventActions.Move, (from + to) / 2, 900));
                    top.DispatchTouchEvent(new MotionEvent(MotionEventActions.Up, to, 900));
                    return null;
                case "touch":
                    if (top == null) return "no activity on screen";
                    Touch(top, 540, 1500, null);
                    return null;
                case "back":
                    var dialog = OpenDialog();
                    if (dialog != null) dialog.Dismiss();
                    else top?.OnBackPressed();
                    return null;
                case "press":
                    dialog = OpenDialog();
                    if (dialog == null || !dialog.Press(arg)) return "no such button: " + arg;
                    return null;
                case "notifications":
                    return null;
                case "open":
                    Notification n = null;
                    int.TryParse(arg, out var id);
                    lock (Platform.StatusBar) Platform.StatusBar.TryGetValue(id, out n);
                    if (n == null) return "no such notification: " + arg;
                    if (n.AutoCancel) lock (Platform.StatusBar) Platform.StatusBar.Remove(id);
                    n.ContentIntent?.Send();
                    return null;
                case "push":
                    return Push(arg);
                case "token-refresh":
                    var listener = Platform.App.GetTypes().First(t => t.IsSubclassOf(typeof(InstanceIDListenerService)));
                    var service = (InstanceIDListenerService)Activator.CreateInstance(listener, true);
                    Platform.RunWorker(service.OnTokenRefresh);
                    return null;
                case "network":
                    if (arg != "on" && arg != "off") return "network on|off";
                    Platform.NetworkOn = arg == "on";
                    return null;
                case "wait":
                    return null;
                case "quit":
                    Platform.Ended = true;
                    return null;
                default:
                    return Help;
            }
        }

        /// <summary>Hands a push "title|text" to the app's GCM listener, as Play Services does; an activate push is the server's alone.</summary>
        public static string Push(string message)
        {
            if (message.Split('|')[0].Trim().ToLowerInvariant() == "activate") return "the console sends no activate push: activation is the server's word after payment";
            var listener = Platform.App.GetTypes().First(t => t.IsSubclassOf(typeof(GcmListenerService)));
            var service = (GcmListenerService)Activator.CreateInstance(listener, true);
            var data = new Bundle();
            data.PutString("message", message);
            Platform.RunWorker(() => service.OnMessageReceived("/topics/learners", data));
            return null;
        }

        static Dialog OpenDialog() { lock (Platform.Dialogs) return Platform.Dialogs.LastOrDefault(); }

        static void Touch(Activity top, float x, float y, View target, int row = -1)
        {
            top.DispatchTouchEvent(new MotionEvent(MotionEventActions.Down, x, y, target, row));
            top.DispatchTouchEvent(new MotionEvent(MotionEventActions.Up, x, y, target, row));
        }

        static View Find(Activity top, string idName)
        {
            if (top?.ContentView == null) return null;
            var id = Platform.ResourceValue("Id", idName);
            var view = id == 0 ? null : top.ContentView.FindViewById<View>(id);
            return view != null && view.IsShown ? view : null;
        }

        static string StatusBar()
        {
            var sb = new StringBuilder("status bar:\n");
            lock (Platform.StatusBar)
                foreach (var n in Platform.StatusBar) sb.AppendFormat("  [{0}] {1}: {2}\n", n.Key, n.Value.Title, n.Value.Text);
            return sb.ToString();
        }

        /// <summary>The screen: the activity, each shown view by its id name, the dialogs, and what happened since the last screen.</summary>
        public static string Screen()
        {
            var sb = new StringBuilder();
            string result = null;
            Platform.Invoke(() =>
            {
                var top = Platform.Top;
                sb.AppendLine("== " + (top == null ? "(no activity: home screen)" : top.GetType().Name) + " ==");
                if (top?.ContentView != null) Render(top.ContentView, sb);
                lock (Platform.Dialogs)
                    foreach (var d in Platform.Dialogs)
                        sb.AppendLine(d is ProgressDialog ? "progress: " + d.Text : string.Format("dialog: {0}{1} {2}", d.Heading == null ? "" : d.Heading + ": ", d.Text, string.Concat(d.ButtonTexts.Select(b => "[" + b + "]"))));
                lock (Platform.Toasts) { foreach (var t in Platform.Toasts) sb.AppendLine("toast: " + t); Platform.Toasts.Clear(); }
                lock (Platform.Events) { foreach (var e in Platform.Events) sb.AppendLine(e); Platform.Events.Clear(); }
                result = sb.ToString();
            });
            return result;
        }

        static void Render(View view, StringBuilder sb)
        {
            if (!view.IsShown) return;
            var name = Platform.ResourceName("Id", view.Id);
            if (view is AdapterView list)
            {
                sb.AppendLine(name + ":");
                for (int i = 0; list.Adapter != null && i < list.Adapter.Count; i++)
                    sb.AppendFormat("  {0}{1}. {2}\n", list.CheckedItemPosition == i ? "*" : " ", i, string.Join(" | ", Texts(list.GetRow(i))).Replace("\n", " "));
                return;
            }
            if (view is ViewGroup group)
            {
                foreach (var child in group.Children) Render(child, sb);
                return;
            }
            if (name != null) sb.AppendLine(name + ": " + Describe(view));
        }

        static string Describe(View view)
        {
            if (view is TextView text) return text.Text + (text.TextColor?.Name != null ? " [" + text.TextColor.Value.Name + "]" : "");
            if (view is ImageView image) return image.Bitmap != null ? "picture" : "[" + (Platform.ResourceName("Drawable", image.ImageResource) ?? "none") + "]";
            return "";
        }

        static IEnumerable<string> Texts(View view)
        {
            if (!view.IsShown) yield break;
            if (view is ViewGroup group)
            {
                foreach (var t in group.Children.SelectMany(Texts)) yield return t;
            }
            else if (view is TextView || view is ImageView) yield return Describe(view);
        }
    }
}
