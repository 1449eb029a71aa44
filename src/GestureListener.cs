using System;
using Android.Views;

namespace com.ralrira.calrarex.manager
{
	/// <summary>
	/// Turns touches into the side menu's gestures: a left swipe raises LeftEvent, a right swipe
	/// RightEvent and a single tap SingleTapEvent.
	/// </summary>
	public class GestureListener : Java.Lang.Object, GestureDetector.IOnGestureListener
	{
		// A swipe must travel this far across the screen, and faster than it moves up or down.
		private const int SWIPE_MIN_DISTANCE = 100;
		private const int SWIPE_THRESHOLD_VELOCITY = 100;

		public event Action LeftEvent;
		public event Action RightEvent;
		public event Action SingleTapEvent;

		public bool OnDown (MotionEvent e)
		{
			return true;
		}

		public bool OnFling (MotionEvent e1, MotionEvent e2, float velocityX, float velocityY)
		{
			float distanceX = e2.GetX () - e1.GetX ();
			if (Math.Abs (distanceX) < SWIPE_MIN_DISTANCE || Math.Abs (velocityX) < SWIPE_THRESHOLD_VELOCITY || Math.Abs (velocityX) < Math.Abs (velocityY)) {
				return false;
			}
			if (distanceX < 0) {
				if (LeftEvent != null)
					LeftEvent ();
			} else {
				if (RightEvent != null)
					RightEvent ();
			}
			return true;
		}

		public void OnLongPress (MotionEvent e)
		{
		}

		public bool OnScroll (MotionEvent e1, MotionEvent e2, float distanceX, float distanceY)
		{
			return false;
		}

		public void OnShowPress (MotionEvent e)
		{
		}

		public bool OnSingleTapUp (MotionEvent e)
		{
			if (SingleTapEvent != null)
				SingleTapEvent ();
			return false;
		}
	}
}
