// Stand-in for the Android runtime itself: the main thread and its looper, the activity back stack,
// resources read from the app assembly, and what the system UI shows (toasts, dialogs, the status
// bar, the share sheet, the browser). The device console drives it and prints what it holds.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using DiagnosticListener = System.Diagnostics.DiagnosticListener;
using Stopwatch = System.Diagnostics.Stopwatch;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace StandIn
{
    public static class Platform
    {
        static BlockingCollection<Action> queue = new BlockingCollection<Action>();
        static Thread mainThread;
        static int executing, httpInFlight;
        static readonly IDisposable httpWatch = DiagnosticListener.AllListeners.Subscribe(new HttpWatch());
        static Type resource;
        public static int Busy;
        public static Assembly App;
        public static Application AppContext;
        public static readonly List<Activity> Stack = new List<Activity>();
        public static readonly List<string> Toasts = new List<string>();
        public static readonly List<Dialog> Dialogs = new List<Dialog>();
        public static readonly SortedDictionary<int, Notification> StatusBar = new SortedDictionary<int, Notification>();
        public static readonly List<string> Events = new List<string>();
        public static bool NetworkOn = true, Ended;
        public static Exception Crash;

        public static Activity Top { get { lock (Stack) return Stack.LastOrDefault(); } }
        public static bool IsMainThread => Thread.CurrentThread == mainThread;

        /// <summary>Starts the main thread with its looper; everything the app does on the UI runs there.</summary>
        public static void StartMainThread()
        {
            queue = new BlockingCollection<Action>();
            var q = queue;
            mainThread = new Thread(() =>
            {
                SynchronizationContext.SetSynchronizationContext(new MainContext());
                foreach (var action in q.GetConsumingEnumerable())
                {
                    // An uncaught exception here is recorded and the loop keeps running posted
                    // actions, where the platform would end the process.
                    try { action(); }
                    catch (Exception e) { Crash = e; Ended = true; Report("crash: " + e.GetType().Name + ": " + e.Message); }
                    finally { Interlocked.Decrement(ref executing); }
                }
            }) { IsBackground = true, Name = "main" };
            mainThread.Start();
        }

        public static void StopMainThread() { queue.CompleteAdding(); }

        public static void Post(Action action)
        {
            Interlocked.Increment(ref executing);
            try { queue.Add(action); } catch (InvalidOperationException) { Interlocked.Decrement(ref executing); }
        }

        /// <summary>Runs the action on the main thread and waits for it.</summary>
        public static void Invoke(Action action)
        {
            if (IsMainThread) { action(); return; }
            using (var done = new ManualResetEventSlim())
            {
                Exception error = null;
                Post(() => { try { action(); } catch (Exception e) { error = e; } finally { done.Set(); } });
                done.Wait();
                if (error != null) throw error;
            }
        }

        /// <summary>Waits until the main thread, the services and the network have been quiet for quietMs.</summary>
        public static void WaitIdle(int quietMs, int maxMs)
        {
            var total = Stopwatch.StartNew();
            var quiet = Stopwatch.StartNew();
            while (total.ElapsedMilliseconds < maxMs)
            {
                if (executing > 0 || Busy > 0 || httpInFlight > 0 || ThreadPool.PendingWorkItemCount > 0)
                    quiet.Restart();
                else if (quiet.ElapsedMilliseconds >= quietMs)
                    return;
                Thread.Sleep(10);
            }
        }

        /// <summary>Runs work on a worker thread that the device counts as background work.</summary>
        public static void RunWorker(Action work)
        {
            Interlocked.Increment(ref Busy);
            new Thread(() =>
            {
                // A worker's exception is only reported and Ended stays unset; on the platform an
                // uncaught exception on any thread ends the app.
                try { work(); }
                catch (Exception e) { Report("crash in background: " + e.GetType().Name + ": " + e.Message); }
                finally { Interlocked.Decrement(ref Busy); }
            }) { IsBackground = true }.Start();
        }

        public static void Report(string line) { lock (Events) Events.Add(line); }

        public static void Toast(string text) { lock (Toasts) Toasts.Add(text); }

        public static void StartActivity(Intent intent)
        {
            if (intent.ComponentType == null)
            {
                ResolveImplicit(intent);
                return;
            }
            Post(() =>
            {
                if (Ended) return;
                var activity = (Activity)Activator.CreateInstance(intent.ComponentType, true);
                activity.Intent = intent;
                lock (Stack) Stack.Add(activity);
                // Only OnCreate runs: no OnStart or OnResume, and the activity below is not
                // paused.
                activity.CallOnCreate();
            });
        }

        /// <summary>Hands an implicit intent to the app that takes it: the share sheet, the browser, or none.</summary>
        static void ResolveImplicit(Intent intent)
        {
            var scheme = intent.Data?.Scheme;
            // Only SEND and http or https VIEW intents find a taker; any other implicit intent,
            // such as a market link, throws ActivityNotFoundException.
            if (intent.Action == Intent.ActionSend)
                Report(string.Format("share sheet: {0} | subject: {1} | type: {2}", intent.GetStringExtra(Intent.ExtraText), intent.GetStringExtra(Intent.ExtraSubject), intent.Type));
            else if (intent.Action == Intent.ActionView && (scheme == "http" || scheme == "https"))
                Report("browser: " + intent.Data);
            else
                throw new ActivityNotFoundException("No Activity found to handle " + intent.Action + " " + intent.Data);
        }

        /// <summary>Takes the activity off the back stack, closes its dialogs and then destroys it, as the platform does after finish().</summary>
        public static void Finish(Activity activity)
        {
            bool removed;
            lock (Stack) removed = Stack.Remove(activity);
            lock (Dialogs) Dialogs.RemoveAll(d => d.Owner == activity);
            if (removed) Post(activity.CallOnDestroy);
        }

        public static void StartService(Intent intent)
        {
            // A new service object each time, and OnStart runs on the caller's thread; the
            // platform reuses a running service and calls it on the main thread.
            var service = (Service)Activator.CreateInstance(intent.ComponentType, true);
            service.OnStart(intent);
        }

        // Resources: the app's generated Resource class and its Resources/ files embedded in the app assembly.
        static Type ResourceType(string nested)
        {
            if (resource?.Assembly != App)
                resource = App.GetTypes().First(t => t.Name == "Resource" && t.DeclaringType == null && t.GetNestedType("Layout") != null);
            return resource.GetNestedType(nested);
        }

        public static string ResourceName(string nested, int value)
        {
            if (value == 0) return null;
            var field = ResourceType(nested)?.GetFields().FirstOrDefault(f => f.FieldType == typeof(int) && (int)f.GetValue(null) == value);
            return field?.Name ?? typeof(Android.Resource).GetNestedType(nested)?.GetFields().FirstOrDefault(f => (int)f.GetValue(null) == value)?.Name;
        }

        public static int ResourceValue(string nested, string name)
        {
            var field = ResourceType(nested)?.GetField(name);
            return field == null ? 0 : (int)field.GetValue(null);
        }

        public static XElement ReadResource(string folder, int id)
        {
            var name = "Resources/" + folder + "/" + ResourceName(folder == "layout" ? "Layout" : "Animation", id) + ".xml";
            using (var stream = App.GetManifestResourceStream(name))
            {
                if (stream == null) throw new InvalidOperationException("resource not found: " + name);
                return XElement.Load(stream);
            }
        }

        class MainContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state) { Platform.Post(() => d(state)); }
            public override void Send(SendOrPostCallback d, object state) { Invoke(() => d(state)); }
            public override SynchronizationContext CreateCopy() { return this; }
        }

        // Counts the HTTP requests in flight, so that waiting for background work includes the network.
        class HttpWatch : IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object>>
        {
            public void OnNext(DiagnosticListener listener)
            {
                if (listener.Name == "HttpHandlerDiagnosticListener") listener.Subscribe(this, (name, a, b) => true);
            }
            public void OnNext(KeyValuePair<string, object> e)
            {
                if (e.Key == "System.Net.Http.HttpRequestOut.Start") Interlocked.Increment(ref httpInFlight);
                else if (e.Key == "System.Net.Http.HttpRequestOut.Stop") Interlocked.Decrement(ref httpInFlight);
            }
            public void OnCompleted() { }
            public void OnError(Exception error) { }
        }
    }
}
