// Stand-in for Android.Graphics and Android.Net: points, colours, bitmaps (the decoded bytes are kept,
// nothing is drawn), URIs and the connectivity service that the device console switches on and off.
using System.IO;
using StandIn;

namespace Android.Graphics
{
    public class Point : Java.Lang.Object
    {
        public int X;
        public int Y;
    }

    public struct Color
    {
        public Color(int r, int g, int b, string name = null) { R = r; G = g; B = b; Name = name; }
        public int R { get; }
        public int G { get; }
        public int B { get; }
        public string Name { get; }
        public static Color Red => new Color(255, 0, 0, "Red");
        public static Color Blue => new Color(0, 0, 255, "Blue");
        public static Color DarkGreen => new Color(0, 100, 0, "DarkGreen");
        /// <summary>
        /// No alpha is kept, so Transparent is black with a name; the platform's has alpha 0.
        /// </summary>
        public static Color Transparent => new Color(0, 0, 0, "Transparent");
        public static Color Rgb(int red, int green, int blue) { return new Color(red, green, blue); }
        public override string ToString() { return Name ?? string.Format("#{0:X2}{1:X2}{2:X2}", R, G, B); }
    }

    public class Bitmap : Java.Lang.Object
    {
        internal Bitmap(byte[] bytes, string source) { Bytes = bytes; Source = source; }
        public byte[] Bytes { get; }
        public string Source { get; }

        public sealed class Config : Java.Lang.Object
        {
            Config() { }
            public static readonly Config Argb8888 = new Config();
        }
    }

    public static class BitmapFactory
    {
        public class Options : Java.Lang.Object
        {
            public Bitmap.Config InPreferredConfig;
        }

        /// <summary>Null when the file can't be read, as on the platform.</summary>
        public static Bitmap DecodeFile(string pathName, Options opts)
        {
            // Any existing file gives a Bitmap of its raw bytes; the platform returns null for
            // data it can't decode.
            return File.Exists(pathName) ? new Bitmap(File.ReadAllBytes(pathName), Path.GetFileName(pathName)) : null;
        }

        public static Bitmap DecodeByteArray(byte[] data, int offset, int length)
        {
            var bytes = new byte[length];
            System.Array.Copy(data, offset, bytes, 0, length);
            return new Bitmap(bytes, null);
        }
    }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        readonly string text;
        Uri(string text) { this.text = text; }
        public static Uri Parse(string uriString) { return new Uri(uriString); }
        /// <summary>
        /// Lowercased here; the platform's Scheme returns the scheme as written.
        /// </summary>
        public string Scheme => text.Contains(":") ? text.Substring(0, text.IndexOf(':')).ToLowerInvariant() : null;
        public override string ToString() { return text; }
    }

    public class ConnectivityManager : Java.Lang.Object
    {
        /// <summary>Null when the device's network is off.</summary>
        public NetworkInfo ActiveNetworkInfo => Platform.NetworkOn ? new NetworkInfo() : null;
    }

    public class NetworkInfo : Java.Lang.Object
    {
        public bool IsConnected => Platform.NetworkOn;
    }
}
