// Stand-in for the Android platform: Android.Content and Android.Content.Res, as Xamarin.Android
// names them. Shared preferences are kept in a file in the phone's storage, so they outlive a
// restart.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.App;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Util;

namespace Android.Content
{
    public abstract class Context
    {
        public virtual Res.Resources Resources => Device.Resources;

        public ContentResolver ContentResolver { get; } = new ContentResolver();

        public void StartActivity(Type type) => StartActivity(new Intent(this, type));

        public void StartActivity(Intent intent) => Device.StartActivity(intent);

        /// <summary>
        /// The mode is ignored and values go to a text file of key=value lines; Android keeps an
        /// XML file in the app's data folder.
        /// </summary>
        public ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) =>
            new SharedPreferences(Path.Combine(Device.Storage, "shared_prefs", name + ".txt"));
    }

    public enum FileCreationMode
    {
        Private = 0,
    }

    public class DialogClickEventArgs : EventArgs
    {
        internal DialogClickEventArgs(int which) => Which = which;

        public int Which { get; }
    }

    public class Intent
    {
        public const string ActionPick = "android.intent.action.PICK";

        internal readonly Dictionary<string, object> Extras = new Dictionary<string, object>();
        internal readonly Type Component;
        internal string MimeType;

        internal Intent()
        {
        }

        public Intent(string action) => Action = action;

        public Intent(Context packageContext, Type type) => Component = type;

        public string Action { get; set; }

        public Net.Uri Data { get; set; }

        public Intent SetType(string type)
        {
            MimeType = type;
            return this;
        }

        public Intent PutExtra(string name, IParcelable value)
        {
            Extras[name] = value;
            return this;
        }
    }

    public class ContentResolver
    {
        /// <summary>
        /// Only file URIs open; content URIs throw FileNotFoundException, where Android asks their
        /// content provider.
        /// </summary>
        public Stream OpenInputStream(Net.Uri uri)
        {
            if (uri.Scheme != "file")
            {
                throw new FileNotFoundException("No content provider: " + uri);
            }
            return System.IO.File.OpenRead(uri.Path);
        }
    }

    public interface ISharedPreferences
    {
        ISharedPreferencesEditor Edit();

        int GetInt(string key, int defValue);
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutInt(string key, int value);

        void Apply();
    }

    /// <summary>One "key=value" line a preference, in a file of the phone's storage.</summary>
    internal sealed class SharedPreferences : ISharedPreferences
    {
        readonly string file;

        internal SharedPreferences(string file) => this.file = file;

        internal Dictionary<string, string> Read() => System.IO.File.Exists(file)
            ? System.IO.File.ReadAllLines(file).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        public int GetInt(string key, int defValue) => Read().TryGetValue(key, out string v) ? int.Parse(v) : defValue;

        public ISharedPreferencesEditor Edit() => new Editor(this);

        sealed class Editor : ISharedPreferencesEditor
        {
            readonly SharedPreferences preferences;
            readonly Dictionary<string, string> changes = new Dictionary<string, string>();

            internal Editor(SharedPreferences preferences) => this.preferences = preferences;

            public ISharedPreferencesEditor PutInt(string key, int value)
            {
                changes[key] = value.ToString();
                return this;
            }

            /// <summary>
            /// Writes the whole file before returning, where Android's Apply updates memory at once
            /// and writes to disk in the background.
            /// </summary>
            public void Apply()
            {
                Dictionary<string, string> all = preferences.Read();
                foreach (var change in changes)
                {
                    all[change.Key] = change.Value;
                }
                Directory.CreateDirectory(Path.GetDirectoryName(preferences.file));
                System.IO.File.WriteAllLines(preferences.file, all.Select(p => p.Key + "=" + p.Value));
            }
        }
    }
}

namespace Android.Content.Res
{
    public class Resources
    {
        internal Resources(DisplayMetrics metrics) => DisplayMetrics = metrics;

        public DisplayMetrics DisplayMetrics { get; }

        public Drawable GetDrawable(int id) => new Drawable(Device.ResourceFile("Drawable", id, ".png"));
    }
}
