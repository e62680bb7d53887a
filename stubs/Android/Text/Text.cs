// Stand-in for Android.Text: input types, TextPaint and Html (which strips the tags).
using System;
using System.Net;
using System.Text.RegularExpressions;
using Android.Graphics;

namespace Android.Text
{
    [Flags]
    public enum InputTypes
    {
        ClassNumber = 2,
    }

    public partial class TextPaint : Paint
    {
        public TextPaint(PaintFlags flags) : base(flags) { }
    }

    public interface ISpanned : Java.Lang.ICharSequence { }

    public partial class SpannedString : Java.Lang.Object, ISpanned
    {
        readonly string text;
        public SpannedString(string text) { this.text = text; }
        public override string ToString() { return text; }
    }

    public partial class Html : Java.Lang.Object
    {
        /// <summary>The text without its tags (and without the head, styles and scripts): line breaks and paragraphs
        /// become new lines, entities are decoded.</summary>
        public static ISpanned FromHtml(string source)
        {
            var s = Regex.Replace(source ?? "", @"<(head|style|script)\b.*?</\1\s*>", "", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            s = Regex.Replace(s, @"<\s*(br|/p|/div|/li)\s*/?\s*>", "\n", RegexOptions.IgnoreCase);
            s = Regex.Replace(s, "<[^>]*>", "");
            return new SpannedString(WebUtility.HtmlDecode(s).Trim('\n'));
        }
    }
}

// The app imports these and calls nothing of them; one class keeps each namespace in the assembly.
namespace Android.Text.Method
{
    public partial class LinkMovementMethod : Java.Lang.Object { }
}

namespace Android.Text.Style
{
    public partial class StyleSpan : Java.Lang.Object { }
}

namespace Android.Text.Format
{
    public partial class DateUtils : Java.Lang.Object { }
}
