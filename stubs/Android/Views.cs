// Stand-in for the Android platform: Android.Views and Android.Widget, as Xamarin.Android names
// them, and the inflater that builds a layout from its XML in Resources/layout.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Util;

namespace Android.Views
{
    [Flags]
    public enum MotionEventActions
    {
        Down = 0,
        Up = 1,
        Move = 2,
        Cancel = 3,
        PointerUp = 6,
        Mask = 0xff,
        PointerIndexShift = 8,
        PointerIndexMask = 0xff00,
    }

    /// <summary>A touch of one finger, pointer id 0.</summary>
    public sealed class MotionEvent
    {
        readonly float x, y;

        internal MotionEvent(MotionEventActions action, float x, float y)
        {
            Action = action;
            this.x = x;
            this.y = y;
        }

        public MotionEventActions Action { get; }

        public float GetX() => x;

        public float GetY() => y;

        public float GetX(int pointerIndex) => pointerIndex == 0 ? x : throw new ArgumentException("pointerIndex out of range");

        public float GetY(int pointerIndex) => pointerIndex == 0 ? y : throw new ArgumentException("pointerIndex out of range");

        public int GetPointerId(int pointerIndex) => pointerIndex == 0 ? 0 : throw new ArgumentException("pointerIndex out of range");

        public int FindPointerIndex(int pointerId) => pointerId == 0 ? 0 : -1;
    }

    public class View
    {
        public View(Context context) => Context = context;

        /// <summary>
        /// attrs and defStyleAttr are ignored, where Android reads the view's XML attributes from
        /// them.
        /// </summary>
        public View(Context context, IAttributeSet attrs, int defStyleAttr) : this(context)
        {
        }

        public Context Context { get; }

        public Content.Res.Resources Resources => Context.Resources;

        public ViewGroup.LayoutParams LayoutParameters { get; set; }

        public int Id { get; set; }

        /// <summary>
        /// Calls only OnDraw, with no background and no children, which Android's Draw also paints.
        /// </summary>
        internal void Draw(Canvas canvas) => OnDraw(canvas);

        internal bool Touch(MotionEvent e) => OnTouchEvent(e);

        internal virtual View FindViewById(int id) => Id == id ? this : null;

        protected virtual void OnDraw(Canvas canvas)
        {
        }

        public virtual bool OnTouchEvent(MotionEvent e) => false;

        /// <summary>The phone draws the top view again after every command, so nothing waits here.</summary>
        public void Invalidate()
        {
        }
    }

    public class ViewGroup : View
    {
        internal readonly List<View> Children = new List<View>();

        internal ViewGroup(Context context) : base(context)
        {
        }

        internal override View FindViewById(int id) => base.FindViewById(id) ?? Children.Select(c => c.FindViewById(id)).FirstOrDefault(v => v != null);

        public class LayoutParams
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }

            public int Width { get; set; }

            public int Height { get; set; }
        }
    }

    internal static class LayoutInflater
    {
        static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";

        internal static View Inflate(Activity activity, int layoutResID) =>
            Build(activity, XDocument.Load(Device.ResourceFile("Layout", layoutResID, ".xml")).Root);

        /// <summary>
        /// Only Button and tags ending in Layout are built, with children just listed and
        /// orientation and other attributes ignored; Android inflates any view class.
        /// </summary>
        static View Build(Activity activity, XElement element)
        {
            View view;
            if (element.Name.LocalName == "Button")
            {
                view = new Widget.Button(activity) { Text = (string)element.Attribute(AndroidNs + "text") ?? "" };
            }
            else if (element.Name.LocalName.EndsWith("Layout"))
            {
                var group = new ViewGroup(activity);
                group.Children.AddRange(element.Elements().Select(e => Build(activity, e)));
                view = group;
            }
            else
            {
                throw new InvalidOperationException("Binary XML file: Error inflating class " + element.Name.LocalName);
            }
            string id = (string)element.Attribute(AndroidNs + "id");
            if (id != null)
            {
                view.Id = Device.ResourceId("Id", id.Substring(id.IndexOf('/') + 1)) ?? throw new InvalidOperationException("No id " + id);
            }
            view.LayoutParameters = new ViewGroup.LayoutParams(Size(element, "layout_width"), Size(element, "layout_height"));
            return view;
        }

        /// <summary>
        /// Takes only match_parent, wrap_content or a bare integer, used as pixels; Android also
        /// accepts units such as dp.
        /// </summary>
        static int Size(XElement element, string name)
        {
            string value = (string)element.Attribute(AndroidNs + name);
            return value == "match_parent" ? ViewGroup.LayoutParams.MatchParent
                : value == "wrap_content" ? ViewGroup.LayoutParams.WrapContent
                : int.Parse(value);
        }
    }
}

namespace Android.Widget
{
    public class Button : Views.View
    {
        public Button(Context context) : base(context)
        {
        }

        public string Text { get; set; }

        public event EventHandler Click;

        internal void PerformClick() => Click?.Invoke(this, EventArgs.Empty);
    }
}
