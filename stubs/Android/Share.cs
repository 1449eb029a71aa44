// Stand-in for the Plugin.Share library: ShareLink builds the platform's send intent and starts it,
// so the device's share sheet receives the link, the message and the title.
using System.Threading.Tasks;
using Android.Content;
using Plugin.Share.Abstractions;

namespace Plugin.Share.Abstractions
{
    public interface IShare
    {
        Task<bool> ShareLink(string url, string message = null, string title = null);
    }
}

namespace Plugin.Share
{
    public static class CrossShare
    {
        public static IShare Current { get; } = new ShareImplementation();
    }

    class ShareImplementation : IShare
    {
        public Task<bool> ShareLink(string url, string message = null, string title = null)
        {
            var intent = new Intent(Intent.ActionSend);
            intent.SetType("text/plain");
            intent.PutExtra(Intent.ExtraText, string.IsNullOrEmpty(message) ? url : message + " " + url);
            if (!string.IsNullOrEmpty(title)) intent.PutExtra(Intent.ExtraSubject, title);
            intent.AddFlags(ActivityFlags.NewTask);
            Android.App.Application.Context.StartActivity(intent);
            return Task.FromResult(true);
        }
    }
}
