/*
 * Shows how long is left until the next time bonus that can still be reached, as minutes and
 * seconds, in the color that bonus asks for. The caller passes the elapsed quest time each time,
 * and the label is redrawn at most once per whole second unless the update is forced.
 */
using UnityEngine;
using Simulation;

namespace Rpg.Battle
{
	/// <summary>
	/// タイムボーナス表示：次のボーナス時間までの残り時間
	/// </summary>
	public class TimeBonusInfoView : MonoBehaviour
	{
		[SerializeField]
		private UILabel dispTime = null;

		/// <summary>
		/// ボーナスの色（SimJsonTimeBonusData.colorの番号順）
		/// </summary>
		[SerializeField]
		private Color[] bonusColors = new Color[0];

		/// <summary>
		/// Starts at -1, so the first call with any non-negative time always redraws.
		/// </summary>
		private int nowSeconds = -1;

		/// <summary>
		/// 表示位置（親）
		/// </summary>
		public Transform Parent { set { transform.SetParent( value, false ); } }

		/// <summary>
		/// クエスト経過時間（ミリ秒）から、まだ間に合う最初のボーナスまでの残りを表示する
		/// </summary>
		public void UpdateView( SimJsonTimeBonusData[] timeBonusData, int questTime, bool forceUpdate )
		{
			// 表示は秒単位で更新
			int seconds = questTime / 1000;
			// Between whole seconds nothing changes on screen, so the call returns early;
			// forceUpdate skips this, e.g. when the bonus data itself changed.
			if ( !forceUpdate && seconds == nowSeconds ) return;
			nowSeconds = seconds;

			// Takes the first entry, in array order, whose time is still ahead; a bonus whose time
			// equals questTime already counts as passed.
			var bonus = System.Array.Find( timeBonusData, p => p.time > questTime );
			if ( bonus == null )
			{
				// With no bonus left the label is emptied and its color is left as it was.
				dispTime.text = string.Empty;
				return;
			}
			// Rounds up to whole seconds, so the label shows 0:00 only after the bonus time has
			// passed; e.g. time 90000 and questTime 30500 give (59500 + 999) / 1000 = 60, shown as
			// "1:00".
			int rest = ( bonus.time - questTime + 999 ) / 1000;
			dispTime.text = string.Format( "{0}:{1:D2}", rest / 60, rest % 60 );
			// A color number outside bonusColors keeps the label's previous color.
			if ( bonus.color >= 0 && bonus.color < bonusColors.Length )
			{
				dispTime.color = bonusColors[ bonus.color ];
			}
		}
	}
}
