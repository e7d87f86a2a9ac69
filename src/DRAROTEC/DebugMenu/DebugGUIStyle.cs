/*
 * Thin wrappers over Unity's GUILayout that size debug-menu controls by explicit width and height;
 * like GUILayout itself they must be called while the GUI is drawn, and each returns the control's
 * value for that pass.
 */
using UnityEngine;

namespace DRAROTEC.DebugMenu
{
	/// <summary>
	/// デバッグGUIの部品（指定の幅・高さで描く）
	/// </summary>
	public static class DebugGUIStyle
	{
		/// <summary>
		/// 背景の箱（colorName: 背景色の名前。ここでは色付けしない）
		/// </summary>
		public static GUIStyle BoxStyle( string colorName )
		{
			// The implicit conversion looks the style up by name in the current GUI skin.
			GUIStyle style = "box";
			return style;
		}

		public static bool Button( string text, float width, float height )
		{
			return GUILayout.Button( text, GUILayout.Width( width ), GUILayout.Height( height ) );
		}

		public static void Label( string text, float width )
		{
			GUILayout.Label( text, GUILayout.Width( width ) );
		}

		public static void LabelLarge( string text, float width )
		{
			GUIStyle style = "label";
			style.fontSize = 24;
			GUILayout.Label( text, style, GUILayout.Width( width ) );
		}

		public static bool Toggle( bool value, string text, float width, float height )
		{
			// Returns the new state; the caller must keep it and pass it back on the next draw.
			return GUILayout.Toggle( value, text, GUILayout.Width( width ), GUILayout.Height( height ) );
		}

		public static string TextField( string text, float width, float height )
		{
			return GUILayout.TextField( text, GUILayout.Width( width ), GUILayout.Height( height ) );
		}
	}
}
