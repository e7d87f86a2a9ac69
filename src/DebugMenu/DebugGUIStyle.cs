using UnityEngine;

namespace DebugMenu
{
	/// <summary>
	/// デバッグGUIの部品（指定の幅・高さで描く）
	/// </summary>
	public static class DebugGUIStyle
	{
		/// <summary>
		/// 色名の背景の箱（"gray" など Color の名前。知らない名前は灰色）
		/// </summary>
		public static GUIStyle BoxStyle( string colorName )
		{
			GUIStyle style = new GUIStyle( GUI.skin.box );
			Color color;
			switch( colorName ){
			case "black": color = Color.black; break;
			case "white": color = Color.white; break;
			case "red": color = Color.red; break;
			case "green": color = Color.green; break;
			case "blue": color = Color.blue; break;
			default: color = Color.gray; break;
			}
			Texture2D texture = new Texture2D( 1, 1 );
			texture.SetPixel( 0, 0, color );
			texture.Apply();
			style.normal.background = texture;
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
			GUIStyle style = new GUIStyle( GUI.skin.label );
			style.fontSize = style.fontSize * 2;
			GUILayout.Label( text, style, GUILayout.Width( width ) );
		}

		public static bool Toggle( bool value, string text, float width, float height )
		{
			return GUILayout.Toggle( value, text, GUILayout.Width( width ), GUILayout.Height( height ) );
		}

		public static string TextField( string text, float width, float height )
		{
			return GUILayout.TextField( text, GUILayout.Width( width ), GUILayout.Height( height ) );
		}
	}
}
