// Stand-in for Android.Widget's text views, buttons and checkables: they keep their text, look and state.
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Text;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public partial class TextView : View
    {
        public TextView(Context context) : base(context) { }

        string text = "";
        public virtual string Text { get { return text; } set { text = value ?? ""; } }
        public void SetText(string text, BufferType type) { Text = text; }
        public string Hint { get; set; }
        public Color CurrentTextColor { get; private set; }
        public Color CurrentHintTextColor { get; private set; }
        public void SetTextColor(Color color) { CurrentTextColor = color; }
        public void SetHintTextColor(Color color) { CurrentHintTextColor = color; }
        public Typeface Typeface { get; set; }
        /// <summary>
        /// The style is ignored here. Android applies it and fakes bold or italic when the typeface
        /// lacks it.
        /// </summary>
        public void SetTypeface(Typeface tf, TypefaceStyle style) { Typeface = tf; }
        /// <summary>The size in pixels.</summary>
        public float TextSize { get; set; } = 14 * Display.Density;
        public void SetTextSize(ComplexUnitType unit, float size)
        {
            // Pt, In and Mm sizes stay unconverted here, unlike Android, which turns them into
            // pixels.
            TextSize = unit == ComplexUnitType.Px ? size : unit == ComplexUnitType.Dip || unit == ComplexUnitType.Sp ? size * Display.Density : size;
        }
        public GravityFlags Gravity { get; set; } = GravityFlags.Top | GravityFlags.Start;
        public InputTypes InputType { get; set; }
        public int MaxLines { get; private set; } = int.MaxValue;
        public void SetMaxLines(int maxLines) { MaxLines = maxLines; }
        /// <summary>
        /// The body is empty in this stub. Android places these drawables beside the text.
        /// </summary>
        public void SetCompoundDrawablesWithIntrinsicBounds(int left, int top, int right, int bottom) { }

        /// <summary>The text in quotes (one line, cut when long); an empty field shows its hint.</summary>
        protected override string DescribeDetail()
        {
            if (Text.Length == 0 && !string.IsNullOrEmpty(Hint)) return "hint:" + Quote(Hint);
            return Quote(Text);
        }
        internal static string Quote(string s)
        {
            s = s.Replace("\r", "").Replace("\n", "\\n");
            if (s.Length > 120) s = s.Substring(0, 117) + "...";
            return "\"" + s + "\"";
        }

        public enum BufferType { Normal = 0 }
    }

    public partial class EditText : TextView
    {
        public EditText(Context context) : base(context) { Focusable = true; FocusableInTouchMode = true; Background = new BitmapDrawable(); }
    }

    public partial class Button : TextView
    {
        // A button has the theme's background, so Background is never null.
        public Button(Context context) : base(context) { Clickable = true; Focusable = true; Background = new BitmapDrawable(); }
        public Button(Context context, IAttributeSet attrs) : this(context) { }
    }

    public abstract partial class CompoundButton : Button
    {
        protected CompoundButton(Context context) : base(context) { }
        bool isChecked;
        /// <summary>Setting it raises CheckedChange when it changes.</summary>
        public virtual bool Checked
        {
            get { return isChecked; }
            set
            {
                if (isChecked == value) return;
                isChecked = value;
                CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
            }
        }
        public virtual void Toggle() { Checked = !Checked; }
        public event EventHandler<CheckedChangeEventArgs> CheckedChange;
        /// <summary>A click toggles it, then raises Click.</summary>
        public override bool PerformClick()
        {
            Toggle();
            base.PerformClick();
            return true;
        }
        protected override string DescribeDetail() { return (Checked ? "[x]" : "[ ]") + (Text.Length > 0 ? " " + Quote(Text) : ""); }

        public partial class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; }
            public bool IsChecked { get; }
        }
    }

    public partial class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context) { }
    }
}
