// Stand-in for the Java side of the platform: the base of every bound object, and java.io.File.
namespace Java.Lang
{
    public class Object : System.IDisposable
    {
        public virtual void Dispose() { }
    }
}

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        readonly string path;
        public File(string pathname) { path = pathname; }
        public bool Exists() { return System.IO.File.Exists(path) || System.IO.Directory.Exists(path); }
        public bool Delete()
        {
            if (!System.IO.File.Exists(path)) return false;
            System.IO.File.Delete(path);
            return true;
        }
    }
}
