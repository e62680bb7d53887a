/*
 * Lays out a string as justified text. OnMeasure splits the text into paragraphs on '\n' and words
 * on ' ', then packs words into Line objects until the next word would pass the view width. For
 * each full line it stores the gap that makes its words span from the left to the right padding.
 * OnDraw then walks the stored lines and draws each word, moving x by the word's width plus that
 * line's gap. Lines, padding, line height and the width unit are all computed during measuring, so
 * a measure pass must run before drawing.
 */
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Views;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TalraFen
{
	public class JustifiedTextView : View
	{
		string text;
		TextPaint textPaint;
		Typeface font;
		Color textColor;
		List<Line> linesCollection = new List<Line>();

		float textSize = 42f;
		float widthUnit;
		float w;
		float h;
		float lineHeight = 57f;
		float leftPadding;
		float rightPadding;
		float baseLeftPadding;
		float baseRightPadding;
		float wordSpacing = 15f;
		float lineSpacing = 15f;

		public JustifiedTextView(Context context, String _text)
		  : base(context)
		{
			text = _text;
			init();
		}

		private void init()
		{
			textPaint = new TextPaint(PaintFlags.AntiAlias);
			textColor = Color.Black;
		}

		protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
		{

			base.OnMeasure(widthMeasureSpec, heightMeasureSpec);

			// The asset font is loaded only when no font has been set through setFont.
			if (font == null)
			{
				font = Typeface.CreateFromAsset(Context.Assets, "font/Trykker-Regular.ttf");
			}
			textPaint.SetTypeface(font);
			textPaint.Color = textColor;
			// Uses the previous measure's padding values, which already include 3 widthUnit each.
			int desiredWidth = (int)this.getLeftPadding() + (int)this.getRightPadding() + SuggestedMinimumWidth;

			// w is the width resolved from the measure spec against desiredWidth; it drives every
			// layout value below.
			w = ResolveSizeAndState(desiredWidth, widthMeasureSpec, 1);
			h = MeasureSpec.GetSize(widthMeasureSpec);

			// One widthUnit is the width divided by 108, e.g. 1080 px wide gives 10.
			widthUnit = 1f / 108f * w;

			lineHeight = textSize + lineSpacing;
			// The padding used for layout is the base value from setLeftPadding/setRightPadding
			// plus a 3 widthUnit margin, e.g. base 0 at 1080 px wide gives 30.
			leftPadding = 3f * widthUnit + baseLeftPadding;
			rightPadding = 3f * widthUnit + baseRightPadding;

			textPaint.TextSize = textSize;

			wordSpacing = 15f;
			Line line = new Line();
			// Lines are rebuilt from scratch on every measure, so OnDraw only ever sees the layout
			// of the latest pass.
			linesCollection.Clear();
			string[] paragraphs = text.Split('\n');
			foreach (string paragraph in paragraphs)
			{
				string[] words = paragraph.Split(' ');
				line = new Line();
				// lineWidth starts with both paddings, so the overflow test compares against the
				// full view width w.
				float lineWidth = leftPadding + rightPadding;
				float textWidth = 0;

				foreach (string word in words)
				{
					float wordWidth = textPaint.MeasureText(word) + wordSpacing;
					// The word that overflows starts the next line, and the leftover width of the
					// closed line is shared between its gaps.
					if (lineWidth + wordWidth + line.getWords().Count * wordSpacing > w && line.getWords().Count > 0)
					{
						// The gap is the free width divided by the number of gaps, e.g. w 1080,
						// paddings 30+30, 4 words totalling 900 px gives (1080-900-60)/3 = 40; a
						// one-word line keeps wordSpacing.
						line.setSpacing(line.getWords().Count > 1 ? (w - textWidth - leftPadding - rightPadding) / (line.getWords().Count - 1) : wordSpacing);
						linesCollection.Add(line);
						line = new Line();
						line.setSpacing(wordSpacing);
						line.addWord(word);
						// The new line already holds the overflowing word, so its width seeds both
						// running totals.
						textWidth = textPaint.MeasureText(word);
						lineWidth = leftPadding + rightPadding + wordWidth;
					}
					else
					{
						line.setSpacing(wordSpacing);
						line.addWord(word);
						textWidth += textPaint.MeasureText(word);
						lineWidth += wordWidth;
					}
				}
				// A paragraph's last line is added with the plain wordSpacing, so it is not
				// stretched; an empty paragraph still adds a line holding one empty word.
				linesCollection.Add(line);
			}

			// Height is one extra line plus 10 widthUnit, e.g. 4 lines at lineHeight 57 with widthUnit
			// 10 gives 5*57+100 = 385.
			SetMeasuredDimension((int)w, (int)((linesCollection.Count() + 1) * lineHeight + 10 * widthUnit));
		}

		protected override void OnDraw(Canvas canvas)
		{
			base.OnDraw(canvas);
			// Draws a horizontal rule across the full measured width at y = 10 with the text
			// paint.
			canvas.DrawLine(0, 10f, MeasuredWidth, 10f, textPaint);
			float x;
			// The first baseline sits one lineHeight plus one widthUnit down, e.g. 57 + 10 = 67.
			float y = lineHeight + widthUnit;
			foreach (Line line in linesCollection)
			{
				x = leftPadding;
				foreach (String word in line.getWords())
				{
					canvas.DrawText(word, x, y, textPaint);
					// The next word starts after this word's measured width plus the line's
					// justified gap.
					x += textPaint.MeasureText(word) + line.getSpacing();
				}
				y += lineHeight;
			}
		}

		public String getText()
		{
			return text;
		}

		/// <summary>
		/// RequestLayout makes OnMeasure rebuild the lines for the new text, and Invalidate redraws
		/// them.
		/// </summary>
		public void setText(String text)
		{
			this.text = text;
			RequestLayout();
			Invalidate();
		}

		public Typeface getFont()
		{
			return font;
		}

		public void setFont(Typeface font)
		{
			this.font = font;
		}

		public float getLineHeight()
		{
			return lineHeight;
		}

		public void setLineHeight(float lineHeight)
		{
			this.lineHeight = lineHeight;
		}

		public float getLeftPadding()
		{
			return leftPadding;
		}

		/// <summary>
		/// Both the current and the base value are stored; the next measure replaces leftPadding
		/// with the base plus 3 widthUnit.
		/// </summary>
		public void setLeftPadding(float leftPadding)
		{
			this.leftPadding = leftPadding;
			this.baseLeftPadding = leftPadding;
		}

		public float getRightPadding()
		{
			return rightPadding;
		}

		public void setRightPadding(float rightPadding)
		{
			this.rightPadding = rightPadding;
			this.baseRightPadding = rightPadding;
		}

		public void setWordSpacing(float wordSpacing)
		{
			this.wordSpacing = wordSpacing;
		}

		public float getWordSpacing()
		{
			return wordSpacing;
		}

		public float getLineSpacing()
		{
			return lineSpacing;
		}

		public void setLineSpacing(float lineSpacing)
		{
			this.lineSpacing = lineSpacing;
		}
	}
	/// <summary>
	/// Holds one laid-out line: its words in order and the gap OnDraw puts between them, 15 by
	/// default.
	/// </summary>
	class Line
	{
		List<string> words = new List<string>();
		float spacing = 15f;
		public Line()
		{
		}
		public Line(List<string> words, float spacing)
		{
			this.words = words;
			this.spacing = spacing;
		}
		public void setSpacing(float spacing)
		{
			this.spacing = spacing;
		}
		public float getSpacing()
		{
			return spacing;
		}
		public void addWord(string s)
		{
			words.Add(s);
		}
		public List<string> getWords()
		{
			return words;
		}
	}
}
