using System;
using System.Text.RegularExpressions;

namespace TalraFen
{
	/// <summary>
	/// Checks the e-mail addresses typed in the forms (basket, event confirmation).
	/// </summary>
	public class RegexUtilities
	{
		/// <summary>
		/// A local part of letters, digits and ._%+- then "@", a domain of dotted labels and a top
		/// level of at least two letters; e.g. "mario.rossi@mail.it" passes, "mario@mail" does not.
		/// </summary>
		public bool IsValidEmail(string strIn)
		{
			if (String.IsNullOrEmpty(strIn))
				return false;
			return Regex.IsMatch(strIn.Trim(), @"^[a-z0-9._%+\-]+@([a-z0-9]([a-z0-9\-]*[a-z0-9])?\.)+[a-z]{2,}$", RegexOptions.IgnoreCase);
		}
	}
}
