/*
 * Fills the GvG history header with the total battle count, wins, losses and a description line,
 * each formatted through SysTextData text keys.
 */
using UnityEngine;

using DRAROTEC;

namespace Simulation
{
	public class SimUIGvgResultLog : MonoBehaviour
	{
		/// <summary>
		/// 総対戦数
		/// </summary>
		[SerializeField]
		UILabel _labelCount;

		[SerializeField]
		UILabel _labelWin;

		[SerializeField]
		UILabel _labelLose;

		/// <summary>
		/// 説明文
		/// </summary>
		[SerializeField]
		UILabel _labelShow;

		/// <summary>
		/// 準備
		/// </summary>
		public void Setup(SimJsonGvGRecord recordData)
		{
			_labelCount.text = SysTextData.GetText("guild_result_battle_all_count", recordData.num);
			_labelWin.text = SysTextData.GetText("common_times", recordData.win);
			// Losses are not sent; they are derived as total minus wins, so num 10 with win 6
			// shows 4.
			int loseVal = recordData.num - recordData.win;
			_labelLose.text = SysTextData.GetText("common_times", loseVal);
			_labelShow.text = SysTextData.GetText("guild_result_new_show", recordData.show);
		}
	}
}
