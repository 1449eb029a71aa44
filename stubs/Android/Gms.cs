// Stand-in for Google Play Services GCM and Instance ID (Android.Gms.Gcm, Android.Gms.Iid): the device
// hands push messages and token refreshes to the app's services; the token is made once per install.
using System;
using System.Collections.Generic;
using System.IO;
using Android.App;
using Android.Content;
using Android.OS;

namespace Android.Gms.Gcm
{
    public class GcmListenerService : Service
    {
        public virtual void OnMessageReceived(string from, Bundle data) { }
    }

    public class GcmPubSub : Java.Lang.Object
    {
        GcmPubSub() { }
        public static GcmPubSub GetInstance(Context context) { return new GcmPubSub(); }

        /// <summary>The topics this install is subscribed to, kept in the data folder.</summary>
        public static IEnumerable<string> Subscriptions
        {
            get { return File.Exists(FilePath) ? File.ReadAllLines(FilePath) : new string[0]; }
        }

        static string FilePath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "gcm-topics");

        public void Subscribe(string registrationToken, string topic, Bundle extras)
        {
            if (string.IsNullOrEmpty(registrationToken) || !topic.StartsWith("/topics/")) throw new ArgumentException("Invalid topic or token");
            lock (typeof(GcmPubSub)) File.AppendAllLines(FilePath, new[] { topic + " " + registrationToken });
        }
    }
}

namespace Android.Gms.Iid
{
    public class InstanceID : Java.Lang.Object
    {
        InstanceID() { }
        public static InstanceID GetInstance(Context context) { return new InstanceID(); }

        /// <summary>The install's token: made on the first call and kept in the data folder.</summary>
        public string GetToken(string authorizedEntity, string scope, Bundle options)
        {
            return DeviceFile.ReadOrCreate("iid-token", () => Guid.NewGuid().ToString("N") + Guid.NewGuid().ToString("N"));
        }
    }

    public class InstanceIDListenerService : Service
    {
        public virtual void OnTokenRefresh() { }
    }
}
