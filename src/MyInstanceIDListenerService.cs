using Android.App;
using Android.Content;
using Android.Gms.Iid;

namespace com.ralrira.calrarex.manager
{
    [Service(Exported = false), IntentFilter(new[] { "com.google.android.gms.iid.InstanceID" })]
    class MyInstanceIDListenerService : InstanceIDListenerService
    {
        // Restarts RegistrationIntentService every time Play Services reports that the instance ID
        // token changed.
        public override void OnTokenRefresh()
        {
            var intent = new Intent(this, typeof(RegistrationIntentService));
            StartService(intent);
        }
    }
}
