// Stand-in for the Koush UrlImageViewHelper library: shows the placeholder, downloads the url in the
// background and sets the downloaded bitmap on the view.
using System.Net.Http;
using Android.Graphics;
using Android.Widget;
using StandIn;

namespace Koush
{
    public static class UrlImageViewHelper
    {
        public static void SetUrlDrawable(ImageView imageView, string url, int defaultResource)
        {
            imageView.SetImageResource(defaultResource);
            Platform.RunWorker(() =>
            {
                byte[] bytes;
                try { bytes = new HttpClient().GetByteArrayAsync(url).Result; }
                catch { return; }
                var bitmap = BitmapFactory.DecodeByteArray(bytes, 0, bytes.Length);
                Platform.Post(() => imageView.SetImageBitmap(bitmap));
            });
        }
    }
}
