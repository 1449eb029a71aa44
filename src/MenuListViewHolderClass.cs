/*
 * Holds one menu row's text and image views and forwards the row's clicks to viewClicked.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Java.Lang;
using Environment = System.Environment;
using Path = System.IO.Path;


namespace com.ralrira.calrarex.manager
{
	class MenuListViewHolderClass:Java.Lang.Object
	{
		internal Android.Widget.TextView txtMnuText;
		internal ImageView ivMenuImg;
		internal Action viewClicked { get; set; }

		public  void initialize (View view)
		{
			// viewClicked must be set before the first click, or invoking it throws.
			view.Click += (object a, EventArgs b) => {

				viewClicked();

			};
		}
	}
}
