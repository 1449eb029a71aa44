// Stand-in for Android.Widget: text, buttons, images, lists and grids with their adapters, layouts
// and toasts. Each keeps its state for the device console to show and press.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using StandIn;

namespace Android.Widget
{
    public enum ToastLength { Short = 0, Long = 1 }

    public enum ChoiceMode { None = 0, Single = 1 }

    public class Toast : Java.Lang.Object
    {
        readonly string text;
        Toast(string text) { this.text = text; }
        /// <summary>
        /// The duration and context are ignored; every toast is passed to the console as its text
        /// alone.
        /// </summary>
        public static Toast MakeText(Context context, string text, ToastLength duration) { return new Toast(text); }
        public void Show() { Platform.Toast(text); }
    }

    public class TextView : View
    {
        public TextView(Context context) : base(context) { }
        public string Text { get; set; } = "";
        public Color? TextColor { get; private set; }
        public float TextSize { get; private set; }
        public void SetTextColor(Color color) { TextColor = color; }
        /// <summary>
        /// The unit is ignored and the size is stored as given, whereas Android converts it, so on
        /// a dense screen 14 dip is more than 14 pixels.
        /// </summary>
        public void SetTextSize(ComplexUnitType unit, float size) { TextSize = size; }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { }
    }

    public class CheckedTextView : TextView
    {
        public CheckedTextView(Context context) : base(context) { }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context) { }
        public int ImageResource { get; private set; }
        public Bitmap Bitmap { get; private set; }
        public ScaleType Scale { get; private set; }

        public void SetImageResource(int resId) { ImageResource = resId; Bitmap = null; }
        public void SetImageBitmap(Bitmap bitmap) { Bitmap = bitmap; ImageResource = 0; }
        public void SetScaleType(ScaleType scaleType) { Scale = scaleType; }

        public sealed class ScaleType : Java.Lang.Object
        {
            ScaleType() { }
            public static readonly ScaleType CenterCrop = new ScaleType();
        }
    }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context) { }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
        }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }
    }

    public abstract class BaseAdapter : Java.Lang.Object
    {
        public abstract int Count { get; }
        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }
        public override Java.Lang.Object GetItem(int position) { return null; }
    }

    public class AdapterView : ViewGroup
    {
        BaseAdapter adapter;
        readonly Dictionary<int, View> rows = new Dictionary<int, View>();
        public AdapterView(Context context) : base(context) { }

        public event EventHandler<ItemClickEventArgs> ItemClick;

        public BaseAdapter Adapter
        {
            get { return adapter; }
            set { adapter = value; rows.Clear(); CheckedItemPosition = -1; }
        }

        public ChoiceMode ChoiceMode { get; set; }
        public int CheckedItemPosition { get; private set; } = -1;

        /// <summary>The row's view, recycled from the last time it was drawn.</summary>
        public View GetRow(int position)
        {
            // Views are kept per position, so a row only gets back its own earlier view; Android's
            // recycler hands over whichever row scrolled off.
            rows.TryGetValue(position, out var old);
            var row = adapter.GetView(position, old, this);
            row.Parent = this;
            return rows[position] = row;
        }

        /// <summary>A row with click handlers of its own takes the tap; otherwise the list raises ItemClick.</summary>
        internal void TapRow(int position)
        {
            var row = GetRow(position);
            if (row.HasClickHandlers)
            {
                row.PerformClick();
                return;
            }
            if (ChoiceMode == ChoiceMode.Single) CheckedItemPosition = position;
            ItemClick?.Invoke(this, new ItemClickEventArgs(this, row, position, adapter.GetItemId(position)));
        }

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id)
            {
                Parent = parent; View = view; Position = position; Id = id;
            }
            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }
    }

    public class AbsListView : AdapterView
    {
        public AbsListView(Context context) : base(context) { }
    }

    public class ListView : AbsListView
    {
        public ListView(Context context) : base(context) { }
    }

    public class GridView : AbsListView
    {
        public GridView(Context context) : base(context) { }
    }
}

namespace Android.Util
{
    public enum ComplexUnitType { Dip = 1 }
}

namespace Android
{
    /// <summary>The platform's own resources.</summary>
    public sealed class Resource
    {
        public sealed class Id
        {
            public const int Text1 = 16908308;
        }

        public sealed class Layout
        {
            public const int SimpleListItemSingleChoice = 17367055;
        }
    }
}
