/*
 * Helpers for UI widgets: passing on animation playback, writing an integer into a row of digit
 * sprites whose names come from a format string, and shifting the draw depth of every widget under
 * a GameObject.
 */
using UnityEngine;

namespace DRAROTEC
{
	/// <summary>
	/// UIの便利関数
	/// </summary>
	public static class SysUIUtil
	{
		/// <summary>
		/// アニメーションを再生する
		/// </summary>
		public static void PlayForward( Animation animation, string name = "" )
		{
			animation.PlayForward( name );
		}

		/// <summary>
		/// アニメーションを逆再生する
		/// </summary>
		/// <returns>再生にかかる秒数</returns>
		public static float PlayReverse( Animation animation, string name = "" )
		{
			return animation.PlayReverse( name );
		}

		/// <summary>
		/// 数字をスプライトで表示する。sprites[0] が一の位で、数の桁より上の位は隠す
		/// </summary>
		/// <param name="format">{0} に数字が入るスプライト名</param>
		public static void SetNumberSprite( UISprite[] sprites, int number, string format )
		{
			// Example: 305 on four sprites shows 5, 0 and 3 and hides sprites[3]; zero still shows
			// one digit because sprites[0] is always visible. The sign is dropped.
			int value = Mathf.Abs( number );
			for( int i = 0; i < sprites.Length; i++ ){
				bool visible = i == 0 || value > 0;
				sprites[ i ].gameObject.SetActive( visible );
				if( visible ){
					sprites[ i ].spriteName = string.Format( format, value % 10 );
				}
				value /= 10;
			}
		}

		/// <summary>
		/// 数字を符号付きでスプライトに表示する。sprites[0] が右端で、使わないスプライトは隠す
		/// </summary>
		/// <param name="format">{0} に数字が入るスプライト名</param>
		/// <param name="isZeroFill">符号の分を除く全スプライトを 0 で埋める</param>
		/// <param name="isAlignLeft">文字を sprites の末尾（左端）側に寄せる</param>
		/// <param name="minus">負の数の前に置くスプライト名（空なら置かない）</param>
		/// <param name="plus">正の数の前に置くスプライト名（空なら置かない）</param>
		public static void SetNumberSprite( this UISprite[] sprites, int number, string format, bool isZeroFill, bool isAlignLeft, string minus, string plus )
		{
			// 右端から順のスプライト名
			var names = new System.Collections.Generic.List<string>();
			// The value is widened to long first so that int.MinValue also has an absolute value.
			long value = System.Math.Abs( (long)number );
			// The do-while always yields at least one digit, so 0 shows as a single digit.
			do {
				names.Add( string.Format( format, value % 10 ) );
				value /= 10;
			} while( value > 0 );
			// Zero gets no sign.
			string sign = number < 0 ? minus : number > 0 ? plus : null;
			bool hasSign = !string.IsNullOrEmpty( sign );
			if( isZeroFill ){
				// Zero fill keeps one sprite free for the sign. Example: -42 on four sprites with
				// a minus name gives the digits 2, 4 and 0, then the sign.
				while( names.Count < sprites.Length - ( hasSign ? 1 : 0 ) ){
					names.Add( string.Format( format, 0 ) );
				}
			}
			if( hasSign ){
				names.Add( sign );
			}
			// Names start at the right end; left alignment shifts them toward the array's end.
			// When there are more names than sprites, the highest digits are dropped.
			int offset = isAlignLeft ? Mathf.Max( 0, sprites.Length - names.Count ) : 0;
			for( int i = 0; i < sprites.Length; i++ ){
				int index = i - offset;
				bool visible = index >= 0 && index < names.Count;
				sprites[ i ].enabled = visible;
				if( visible ){
					sprites[ i ].spriteName = names[ index ];
				}
			}
		}

		/// <summary>
		/// 子を含む全ウィジェットの表示深さを加える
		/// </summary>
		public static void AddDepthRecursively( GameObject go, int depth )
		{
			foreach( UIWidget widget in go.GetComponentsInChildren<UIWidget>( true ) ){
				// Inactive children are included, so widgets shown later are shifted too; a second
				// call adds the depth again.
				widget.depth += depth;
			}
		}
	}
}
