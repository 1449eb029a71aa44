// Stand-in for Android.Views and Android.Views.Animations: views that keep their state and draw
// nothing, the layout inflater reading the app's layout files, touch events and the gesture detector.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Graphics;
using Android.Views.Animations;
using Android.Widget;
using StandIn;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

    public enum WindowFeatures { NoTitle = 1 }

    public enum MotionEventActions { Down = 0, Up = 1, Move = 2 }

    public interface IViewParent
    {
        void RequestDisallowInterceptTouchEvent(bool disallowIntercept);
    }

    public interface IWindowManager
    {
        Display DefaultDisplay { get; }
    }

    public class Window : Java.Lang.Object
    {
        /// <summary>
        /// Always returns true with no check; Android's Window throws when a feature is requested
        /// after content has been added.
        /// </summary>
        public bool RequestFeature(WindowFeatures featureId) { return true; }
    }

    public class Display : Java.Lang.Object
    {
        /// <summary>
        /// Always 1080 by 1920; Android reports the real display size.
        /// </summary>
        public void GetSize(Point outSize) { outSize.X = 1080; outSize.Y = 1920; }
    }

    public class MotionEvent : Java.Lang.Object
    {
        public MotionEvent(MotionEventActions action, float x, float y, View target = null, int row = -1)
        {
            Action = action; X = x; Y = y; Target = target; Row = row;
        }
        public MotionEventActions Action { get; }
        public float X { get; }
        public float Y { get; }
        public float GetX() { return X; }
        public float GetY() { return Y; }
        /// <summary>The view under the finger (null for an empty spot) and, in a list, the row.</summary>
        public View Target { get; }
        public int Row { get; }
    }

    public class GestureDetector : Java.Lang.Object
    {
        const int TouchSlop = 24;
        readonly IOnGestureListener listener;
        MotionEvent down;

        public GestureDetector(Context context, IOnGestureListener listener) { this.listener = listener; }

        /// <summary>A finger that lifts where it went down is a single tap; one that moved is a fling.</summary>
        public bool OnTouchEvent(MotionEvent e)
        {
            if (e.Action == MotionEventActions.Down)
            {
                down = e;
                return listener.OnDown(e);
            }
            if (e.Action != MotionEventActions.Up || down == null) return false;
            var start = down;
            down = null;
            float dx = e.X - start.X, dy = e.Y - start.Y;
            // Move events are ignored, so OnScroll, OnLongPress and OnShowPress are never called,
            // and the slop is a fixed 24 pixels rather than Android's density-scaled one.
            if (Math.Abs(dx) < TouchSlop && Math.Abs(dy) < TouchSlop) return listener.OnSingleTapUp(e);
            // Velocity is the distance times 4, and any move past the slop is a fling; Android
            // measures velocity over time and needs a minimum speed before reporting one.
            return listener.OnFling(start, e, dx * 4, dy * 4);
        }

        public interface IOnGestureListener
        {
            bool OnDown(MotionEvent e);
            bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY);
            void OnLongPress(MotionEvent e);
            bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY);
            void OnShowPress(MotionEvent e);
            bool OnSingleTapUp(MotionEvent e);
        }
    }

    public class View : Java.Lang.Object
    {
        public View(Context context) { Context = context; }
        public Context Context { get; }
        public int Id { get; set; }
        public ViewStates Visibility { get; set; }
        public Animation Animation { get; set; }
        /// <summary>
        /// This is the layout size or a fixed default, with no measure pass; on Android the value
        /// comes from measuring.
        /// </summary>
        public int MeasuredWidth => LayoutParameters != null && LayoutParameters.Width > 0 ? LayoutParameters.Width : 1080;
        public int MeasuredHeight => LayoutParameters != null && LayoutParameters.Height > 0 ? LayoutParameters.Height : 120;
        public ViewGroup.LayoutParams LayoutParameters { get; set; }
        public IViewParent Parent { get; internal set; }
        public Java.Lang.Object Tag { get; set; }
        public int[] Padding { get; private set; } = new int[4];
        public Color? BackgroundColor { get; private set; }
        public bool HasFocus { get; private set; }
        internal IOnTouchListener TouchListener;

        public event EventHandler Click;
        public bool HasClickHandlers => Click != null;

        /// <summary>
        /// A visible view with no parent counts as shown here, while Android's IsShown is false for
        /// a view not attached to a window.
        /// </summary>
        public bool IsShown => Visibility == ViewStates.Visible && (!(Parent is View parent) || parent.IsShown);

        public bool PerformClick()
        {
            if (Click == null) return false;
            Click(this, EventArgs.Empty);
            return true;
        }

        public bool RequestFocus() { HasFocus = true; return true; }
        public void SetPadding(int left, int top, int right, int bottom) { Padding = new[] { left, top, right, bottom }; }
        public void SetOnTouchListener(IOnTouchListener listener) { TouchListener = listener; }
        public void SetBackgroundColor(Color color) { BackgroundColor = color; }

        public T FindViewById<T>(int id) where T : View { return Find(id) as T; }

        internal virtual View Find(int id) { return Id == id && id != 0 ? this : null; }

        public interface IOnTouchListener
        {
            bool OnTouch(View v, MotionEvent e);
        }
    }

    public class ViewGroup : View, IViewParent
    {
        public ViewGroup(Context context) : base(context) { }
        public readonly List<View> Children = new List<View>();
        public bool DisallowIntercept { get; private set; }

        public void AddView(View child)
        {
            // There is no check for an existing parent; Android throws when the child already has
            // one.
            child.Parent = this;
            Children.Add(child);
        }

        public void RequestDisallowInterceptTouchEvent(bool disallowIntercept) { DisallowIntercept = disallowIntercept; }

        internal override View Find(int id) { return base.Find(id) ?? Children.Select(c => c.Find(id)).FirstOrDefault(v => v != null); }

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;
            public LayoutParams(int width, int height) { Width = width; Height = height; }
            public int Width { get; set; }
            public int Height { get; set; }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height) { }
            public int TopMargin { get; set; }
        }
    }

    public class LayoutInflater : Java.Lang.Object
    {
        readonly Context context;
        public LayoutInflater(Context context) { this.context = context; }

        /// <summary>Builds the views of a layout file; "@+id/x" becomes Resource.Id.x.</summary>
        public View Inflate(int resource, ViewGroup root)
        {
            if (resource == Android.Resource.Layout.SimpleListItemSingleChoice)
                return new CheckedTextView(context) { Id = Android.Resource.Id.Text1, LayoutParameters = new ViewGroup.LayoutParams(-1, -2) };
            // The root is ignored, so the view is never attached to it; Android adds the inflated
            // view to a root it is given.
            return Build(Platform.ReadResource("layout", resource), null);
        }

        View Build(XElement e, ViewGroup parent)
        {
            View view;
            switch (e.Name.LocalName)
            {
                case "TextView": view = new TextView(context); break;
                case "EditText": view = new EditText(context); break;
                case "Button": view = new Button(context); break;
                case "ImageView": case "ImageButton": view = new ImageView(context); break;
                case "ListView": view = new ListView(context); break;
                case "GridView": view = new GridView(context); break;
                case "RelativeLayout": view = new RelativeLayout(context); break;
                case "LinearLayout": view = new LinearLayout(context); break;
                default: view = e.HasElements ? new ViewGroup(context) : new View(context); break;
            }
            string A(string name) => (string)e.Attributes().FirstOrDefault(a => a.Name.LocalName == name);
            var id = A("id");
            if (id != null) view.Id = Platform.ResourceValue("Id", id.Substring(id.IndexOf('/') + 1));
            int width = Size(A("layout_width")), height = Size(A("layout_height"));
            view.LayoutParameters = parent is RelativeLayout ? new RelativeLayout.LayoutParams(width, height) : new ViewGroup.MarginLayoutParams(width, height);
            var visibility = A("visibility");
            if (visibility != null) view.Visibility = (ViewStates)Enum.Parse(typeof(ViewStates), visibility, true);
            if (view is TextView text && A("text") != null) text.Text = A("text");
            if (view is ImageView image && A("src") != null) image.SetImageResource(Platform.ResourceValue("Drawable", A("src").Substring(A("src").IndexOf('/') + 1)));
            parent?.AddView(view);
            foreach (var child in e.Elements()) Build(child, (ViewGroup)view);
            return view;
        }

        static int Size(string value)
        {
            if (value == null || value == "wrap_content") return ViewGroup.LayoutParams.WrapContent;
            if (value == "match_parent" || value == "fill_parent") return ViewGroup.LayoutParams.MatchParent;
            // Units are dropped without density scaling, so "48dp" gives 48 pixels.
            return int.Parse(new string(value.TakeWhile(char.IsDigit).ToArray()));
        }
    }
}

namespace Android.Views.Animations
{
    public class Animation : Java.Lang.Object
    {
        public long Duration { get; set; }
    }

    public class TranslateAnimation : Animation
    {
        public TranslateAnimation(float fromXDelta, float toXDelta, float fromYDelta, float toYDelta)
        {
            FromX = fromXDelta; ToX = toXDelta; FromY = fromYDelta; ToY = toYDelta;
        }
        public float FromX { get; }
        public float ToX { get; }
        public float FromY { get; }
        public float ToY { get; }
    }
}
