// Stand-in for the Android platform: the part of the phone's OS that runs the app. It holds the
// activity stack, the display, the storage and the open camera or gallery request, and maps the
// app's resource ids to the files in its Resources folder. The stand-in phone (stubs/Phone)
// drives it; the app never sees it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.Content;
using Android.Content.Res;
using Android.Util;

namespace Android.App
{
    internal static class Device
    {
        internal static Assembly App;
        internal static string Storage;
        internal static Resources Resources;
        internal static readonly List<Activity> Activities = new List<Activity>();
        internal static Activity RequestFrom;
        internal static Intent Request;
        internal static int RequestCode;

        internal static Activity Top => Activities.LastOrDefault();

        /// <summary>Boots the phone: a new process of the app, with no activity yet.</summary>
        internal static void Boot(Assembly app, string storage, int width, int height)
        {
            App = app;
            Storage = storage;
            Resources = new Resources(new DisplayMetrics { WidthPixels = width, HeightPixels = height });
            Activities.Clear();
            Request = null;
            RequestFrom = null;
            Application.Context = new Application();
        }

        internal static void StartActivity(Intent intent)
        {
            if (intent.Component == null || !typeof(Activity).IsAssignableFrom(intent.Component))
            {
                throw new InvalidOperationException("No Activity found to handle " + intent.Action);
            }
            var activity = (Activity)Activator.CreateInstance(intent.Component);
            Activities.Add(activity);
            activity.Create();
        }

        internal static void Finish(Activity activity)
        {
            Activities.Remove(activity);
            if (RequestFrom == activity)
            {
                Request = null;
                RequestFrom = null;
            }
        }

        /// <summary>Hands the answer of the open camera or gallery request back to its activity.</summary>
        internal static void Answer(Result result, Intent data)
        {
            Activity from = RequestFrom;
            int code = RequestCode;
            Request = null;
            RequestFrom = null;
            from.DeliverResult(code, result, data);
        }

        /// <summary>The name of a resource id, read from the app's Resource class as aapt linked it.</summary>
        internal static string ResourceName(string kind, int id)
        {
            FieldInfo field = ResourceFields(kind).FirstOrDefault(f => f.IsLiteral && (int)f.GetRawConstantValue() == id);
            if (field == null)
            {
                throw new FileNotFoundException("Resource ID #0x" + id.ToString("x"));
            }
            return field.Name;
        }

        internal static int? ResourceId(string kind, string name)
        {
            FieldInfo field = ResourceFields(kind).FirstOrDefault(f => f.IsLiteral && f.Name == name);
            return field == null ? (int?)null : (int)field.GetRawConstantValue();
        }

        internal static string ResourceFile(string kind, int id, string extension)
        {
            string path = Path.Combine(Path.GetDirectoryName(App.Location), "Resources", kind.ToLowerInvariant(), ResourceName(kind, id) + extension);
            if (!System.IO.File.Exists(path))
            {
                throw new FileNotFoundException("File " + path + " from resource ID #0x" + id.ToString("x"));
            }
            return path;
        }

        static IEnumerable<FieldInfo> ResourceFields(string kind)
        {
            Type resource = App.GetTypes().First(t => t.Name == "Resource" && t.GetNestedType(kind) != null);
            return resource.GetNestedType(kind).GetFields(BindingFlags.Public | BindingFlags.Static);
        }
    }
}
