/*
 * Extension helpers: two regex validators that must match the whole string, and a converter from
 * any object to trimmed text.
 */
using Android.App;
using System;
using System.Text.RegularExpressions;

namespace com.ralrira.calrarex.manager
{
	public static class Extensions
	{
		public static bool IsValidEmail (this string emailAddress)
		{
			return Regex.IsMatch (emailAddress, @"\A(?:[a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?)\Z", RegexOptions.IgnoreCase);
		}

		public static bool IsValidPhone (this string phone)
		{
			// Exactly 11 digits: "12345678901" passes, while 10 digits, spaces or a leading +
			// fail.
			return Regex.IsMatch (phone, @"^\d{11}$");
		}

		public static string CheckNull (this object val)
		{
			if (val == null) {
				return string.Empty;
			} else {
				return val.ToString ().Trim ();
			}
		}


	}
}
