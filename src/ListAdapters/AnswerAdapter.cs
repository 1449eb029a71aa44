/*
 * Binds a list of QuestionnaireAnswerOption objects to a ListView using Android's built-in
 * single-choice row layout, and shows each option's AnswerText. The calling activity supplies the
 * layout inflater. The list passed in is kept by reference, so every call reads its current
 * contents.
 */
using System.Collections.Generic;
using Android.App;
using Android.Views;
using Android.Widget;
using Android.Util;
using Android.Graphics;


namespace com.ralrira.calrarex.manager.ListAdapters
{
    public class AnswerAdapter : BaseAdapter<QuestionnaireAnswerOption>
    {
        List<QuestionnaireAnswerOption> items;
        Activity context;
        public AnswerAdapter(Activity context, List<QuestionnaireAnswerOption> items) : base()
        {
            this.context = context;
            this.items = items;

        }
        /// <summary>
        /// Returns the option's own Id rather than the row position, so item events carry the
        /// answer option Id.
        /// </summary>
        public override long GetItemId(int position)
        {
            return items[position].Id;
        }
        public override QuestionnaireAnswerOption this[int position]
        {
            get { return items[position]; }
        }
        public override int Count
        {
            get { return items.Count; }
        }
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            QuestionnaireAnswerOption option = items[position];
            View view = convertView;
            if (view == null) // no view to re-use, create new
                view = context.LayoutInflater.Inflate(Android.Resource.Layout.SimpleListItemSingleChoice, null);

            // The text styling is set again on every call because a recycled row may have been
            // built for any position. The padding values are in pixels.
            var tVText = view.FindViewById<TextView>(Android.Resource.Id.Text1);
            tVText.SetTextColor(Color.Rgb(63, 63, 63));
            tVText.SetTextSize(ComplexUnitType.Dip, 16);
            tVText.Text = option.AnswerText;
            tVText.SetPadding(15, 5, 0, 5);
            return view;
        }

    }
}
