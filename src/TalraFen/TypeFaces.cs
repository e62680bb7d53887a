using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;

namespace TalraFen
{
	/// <summary>
	/// Fonts of the app's assets (folder "font"), loaded once and shared: every list row and screen
	/// asks for them again.
	/// </summary>
	public static class TypeFaces
	{
		private static readonly Dictionary<string, Typeface> cache = new Dictionary<string, Typeface>();

		/// <summary>
		/// Returns the font named e.g. "Verdana.ttf", or null when the asset cannot be read, so the
		/// view keeps its default font.
		/// </summary>
		public static Typeface getTypeface(Context context, string fontName)
		{
			lock (cache)
			{
				if (!cache.ContainsKey(fontName))
				{
					try
					{
						cache.Add(fontName, Typeface.CreateFromAsset(context.Assets, "font/" + fontName));
					}
					catch (Exception ex)
					{
						Utils.writeToDeviceLog(ex);
						return null;
					}
				}
				return cache[fontName];
			}
		}
	}
}
