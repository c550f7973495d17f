// Stand-in for the Android platform: Android.App, as Xamarin.Android names it.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Views;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
    }

    public enum Result
    {
        Canceled = 0,
        Ok = -1,
    }

    public class Application : Context
    {
        public static Context Context { get; internal set; }
    }

    public class Activity : Context
    {
        /// <summary>What the window shows: an inflated layout or a custom view.</summary>
        internal View ContentView;
        internal readonly List<Dialog> Dialogs = new List<Dialog>();

        internal void Create() => OnCreate(null);

        internal void DeliverResult(int requestCode, Result resultCode, Intent data) => OnActivityResult(requestCode, resultCode, data);

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
        }

        public void SetContentView(int layoutResID) => ContentView = LayoutInflater.Inflate(this, layoutResID);

        public void SetContentView(View view) => ContentView = view;

        public T FindViewById<T>(int id) where T : View => ContentView?.FindViewById(id) as T;

        /// <summary>
        /// Only stores the request on Device and opens nothing; on Android this starts the matching
        /// activity.
        /// </summary>
        public void StartActivityForResult(Intent intent, int requestCode)
        {
            Device.RequestFrom = this;
            Device.Request = intent;
            Device.RequestCode = requestCode;
        }
    }

    public class Dialog
    {
        internal readonly Context Owner;
        internal string Title, Message, PositiveText;
        internal EventHandler<DialogClickEventArgs> Positive;

        internal Dialog(Context context) => Owner = context;

        public void Show() => (Owner as Activity)?.Dialogs.Add(this);

        internal void Dismiss() => (Owner as Activity)?.Dialogs.Remove(this);
    }

    public class AlertDialog : Dialog
    {
        internal AlertDialog(Context context) : base(context)
        {
        }

        public class Builder
        {
            readonly AlertDialog dialog;

            public Builder(Context context) => dialog = new AlertDialog(context);

            public Builder SetTitle(string title)
            {
                dialog.Title = title;
                return this;
            }

            public Builder SetMessage(string message)
            {
                dialog.Message = message;
                return this;
            }

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                dialog.PositiveText = text;
                dialog.Positive = handler;
                return this;
            }

            /// <summary>
            /// Gives the same dialog on every call, where Android's Builder builds a new one each
            /// time.
            /// </summary>
            public AlertDialog Create() => dialog;
        }
    }
}
