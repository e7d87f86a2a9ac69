/*
 * Shows a monster's remaining stay time as minutes:seconds on a label, redrawing only when the
 * whole-second value changes or a redraw is forced.
 */
using UnityEngine;

namespace Rpg.Battle
{
	/// <summary>
	/// モンスターの滞在時間（逃走までの残り秒）表示
	/// </summary>
	public class MonsterStayInfoView : MonoBehaviour
	{
		[SerializeField]
		private UILabel dispTime = null;

		private int nowSeconds = -1;

		/// <summary>
		/// 表示位置（親）
		/// </summary>
		public Transform Parent { set { transform.SetParent( value, false ); } }

		/// <summary>
		/// 残り秒数を表示する（変わらなければ強制時のみ）
		/// </summary>
		public void UpdateView( int seconds, bool forceUpdate )
		{
			if ( !forceUpdate && seconds == nowSeconds ) return;
			nowSeconds = seconds;
			// Negative counts show as 0:00; for example 125 shows as 2:05.
			int sec = Mathf.Max( seconds, 0 );
			dispTime.text = string.Format( "{0}:{1:D2}", sec / 60, sec % 60 );
		}
	}
}
