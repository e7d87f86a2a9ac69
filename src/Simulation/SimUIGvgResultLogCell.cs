/*
 * Shows one row of the GvG history list. Setup activates exactly one of the win or lose markers
 * and fills the title, rank, rival name and date from a record. The owning window reads button to
 * hook up presses.
 */
using UnityEngine;

using DRAROTEC;

namespace Simulation
{
	public class SimUIGvgResultLogCell : MonoBehaviour
	{
		/// <summary>
		/// 勝利
		/// </summary>
		[SerializeField]
		GameObject	_goWin;
		/// <summary>
		/// 敗北
		/// </summary>
		[SerializeField]
		GameObject	_goLose;

		[SerializeField]
		SimUIButton _button;
		public SimUIButton button { get { return _button; } }

		/// <summary>
		/// タイトル
		/// </summary>
		[SerializeField]
		UILabel _labelTitle;

		[SerializeField]
		UILabel _labelDate;

		[SerializeField]
		UILabel _labelRank;

		[SerializeField]
		UILabel _labelRivalName;

		public void Setup( SimJsonGvGRecordData recordData )
		{
			_goWin.SetActive(recordData.win);
			_goLose.SetActive(!recordData.win );
			_labelTitle.text = recordData.title;

			_labelRank.text = SysTextData.GetText("guild_result_rank02", recordData.rank);
			_labelRivalName.text = SysTextData.GetText("guild_result_rival", recordData.rivalName);

			TimeDateSet( recordData );
		}

		private void TimeDateSet(SimJsonGvGRecordData recordData)
		{
			System.DateTime convert = SysUnixTime.ConvertDateTime(recordData.time, SysTimeLocale.JST);
			// The time is converted to JST and the parts are joined without zero padding, so month
			// 3 and day 5 appear as 3 and 5, not 03 and 05.
			_labelDate.text = convert.Year + "/" + convert.Month + "/" + convert.Day;
		}
	}
}
