// Stand-in for the Android platform: Android.OS, Android.Util, Android.Net, Android.Provider,
// Android.Runtime and Java.IO / Java.Lang, as Xamarin.Android names them.
using System.IO;
using Android.App;

namespace Android.OS
{
    public sealed class Bundle
    {
    }

    public interface IParcelable
    {
    }

    public static class Environment
    {
        /// <summary>The phone's shared storage, a folder in the storage the phone was started with.</summary>
        public static Java.IO.File ExternalStorageDirectory => new Java.IO.File(Path.Combine(Device.Storage, "sdcard"));
    }
}

namespace Android.Util
{
    public interface IAttributeSet
    {
    }

    public class DisplayMetrics
    {
        public int WidthPixels { get; set; }

        public int HeightPixels { get; set; }
    }
}

namespace Android.Net
{
    public sealed class Uri : OS.IParcelable
    {
        readonly System.Uri uri;

        Uri(System.Uri uri) => this.uri = uri;

        public string Scheme => uri.Scheme;

        public string Path => uri.LocalPath;

        public static Uri FromFile(Java.IO.File file) => new Uri(new System.Uri(file.AbsolutePath));

        public override string ToString() => uri.AbsoluteUri;
    }
}

namespace Android.Provider
{
    public static class MediaStore
    {
        public const string ActionImageCapture = "android.media.action.IMAGE_CAPTURE";
        public const string ExtraOutput = "output";
    }
}

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        /// <summary>The app's ids are linked as they are written, so there is nothing to update.</summary>
        public static void UpdateIdValues()
        {
        }
    }
}

namespace Java.IO
{
    public class File
    {
        public File(string pathname) => Path = pathname;

        public File(File parent, string child) => Path = System.IO.Path.Combine(parent.Path, child);

        public static string Separator => "/";

        public string Path { get; }

        public string AbsolutePath => System.IO.Path.GetFullPath(Path);

        public bool Exists() => System.IO.File.Exists(Path) || Directory.Exists(Path);

        public bool Mkdirs()
        {
            bool made = !Exists();
            Directory.CreateDirectory(Path);
            return made;
        }

        public override string ToString() => Path;
    }
}

namespace Java.Lang
{
    public class Object
    {
    }
}
