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
		/// 子を含む全ウィジェットの表示深さを加える
		/// </summary>
		public static void AddDepthRecursively( GameObject go, int depth )
		{
			foreach( UIWidget widget in go.GetComponentsInChildren<UIWidget>( true ) ){
				widget.depth += depth;
			}
		}
	}
}
