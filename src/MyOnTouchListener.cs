/*
 * Stops parent views from intercepting a view's touches, and returns false so the view still
 * handles them.
 */
using System;
using Android.Views;

namespace com.ralrira.calrarex.manager
{
	

	public class MyOnTouchListener : Java.Lang.Object, Android.Views.View.IOnTouchListener
	{
		public bool OnTouch (View v, MotionEvent e)
		{
			v.Parent.RequestDisallowInterceptTouchEvent(true);
			return false;
		}
	}
}
