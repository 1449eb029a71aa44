using System;
using Android.App;
using Android.Views;
using Android.Widget;

namespace com.ralrira.calrarex.manager
{
	/// <summary>
	/// Side menu rows: one text and one image each, from the two arrays at the same index. A tap on
	/// a row raises actionMenuSelected with the row's text.
	/// </summary>
	public class MenuListAdapterClass : BaseAdapter
	{
		Activity _activity;
		string[] _texts;
		int[] _drawables;

		public event Action<string> actionMenuSelected;

		public MenuListAdapterClass (Activity activity, string[] texts, int[] drawables)
		{
			_activity = activity;
			_texts = texts;
			_drawables = drawables;
		}

		public override int Count {
			get { return _texts.Length; }
		}

		public override Java.Lang.Object GetItem (int position)
		{
			return null;
		}

		public override long GetItemId (int position)
		{
			return position;
		}

		/// <summary>
		/// A new row gets its holder, and the holder's click handler, once; a recycled row keeps
		/// them and only its text, image and the text its click reports change.
		/// </summary>
		public override View GetView (int position, View convertView, ViewGroup parent)
		{
			MenuListViewHolderClass holder;
			View view = convertView;
			if (view == null) {
				view = _activity.LayoutInflater.Inflate (Resource.Layout.MenuCustomLayout, null);
				holder = new MenuListViewHolderClass ();
				holder.txtMnuText = view.FindViewById<TextView> (Resource.Id.txtMnuText);
				holder.ivMenuImg = view.FindViewById<ImageView> (Resource.Id.ivMenuImg);
				holder.initialize (view);
				view.Tag = holder;
			} else {
				holder = (MenuListViewHolderClass)view.Tag;
			}
			string text = _texts [position];
			holder.txtMnuText.Text = text;
			holder.ivMenuImg.SetImageResource (_drawables [position]);
			holder.viewClicked = () => {
				if (actionMenuSelected != null)
					actionMenuSelected (text);
			};
			return view;
		}
	}
}
