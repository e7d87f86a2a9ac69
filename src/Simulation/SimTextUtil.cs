/*
 * Keeps NGUI input text within the label's bitmap font and line limit by dropping glyphs the font
 * lacks and trimming trailing characters, and strips newlines from input.
 */
using UnityEngine;
using System.Linq;
using DRAROTEC;

namespace Simulation
{
	public class SimTextUtil
	{
		/// <summary>
		/// 入力値をActiveなフォントに収まるかぴったり調整する.
		/// </summary>
		/// <param name="input">入力.</param>
		public static void JustFit (UIInput input)
		{
			var result = input.value;
			var font = input.label.bitmapFont.bmFont;

			// フォントに無い文字を取り除く(改行は残す).
			string okchar = new string (result.ToCharArray ().Where (p => (p == '\n' || font.GetGlyph ((int)p) != null)).ToArray ());

			if (result != okchar) {
				input.value = okchar;
			}
			var maxlines = input.label.maxLineCount;
			if (maxlines > 0) {
				// The line limit is lifted for a moment so the label wraps all the text and its
				// height counts every line.
				input.label.maxLineCount = 0;
				input.UpdateLabel ();
				// Lines are counted from height with integer division; for example, height 58,
				// spacingY 2 and fontSize 18 give 60/20 = 3.
				var l = (input.label.height + input.label.spacingY) / (input.label.fontSize + input.label.spacingY);


				while (l > maxlines) {
					okchar = okchar.Substring (0, okchar.Length - 1);
					input.value = okchar;
					input.UpdateLabel ();
					l = (input.label.height + input.label.spacingY) / (input.label.fontSize + input.label.spacingY);
				}
				input.label.maxLineCount = maxlines;
				input.UpdateLabel ();
			}
		}

		public static void AddJustFitCallback (UIInput input)
		{
			if (input != null) {
				// Each call adds a further delegate, so calling it twice on one input runs JustFit
				// twice per change.
				input.onChange.Add (new EventDelegate (() => JustFit (input)));
			}
		}
		public static void ReplaceNewLine (UIInput input)
		{
			var result = input.value;
			var resultchar = result.Replace ("\n", string.Empty);
			// This also removes the two-character backslash-n sequence typed as plain text.
			resultchar = resultchar.Replace ("\\n", string.Empty);
			if (result != resultchar) {
				input.value = resultchar;
			}
		}
	}
}
