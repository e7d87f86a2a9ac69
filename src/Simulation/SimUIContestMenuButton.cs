/*
 * Sets the contest menu button's label from a contest status value; the button itself is only
 * exposed for callers to subscribe to.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// コンテスト用メニューボタン
	/// </summary>
	public class SimUIContestMenuButton : MonoBehaviour
	{
		[SerializeField] private SimUIButton _button;
		[SerializeField] private UILabel _label;

		/// <summary>
		/// ボタン
		/// </summary>
		public SimUIButton button { get { return _button; } }

		/// <summary>
		/// セットアップ
		/// </summary>
		/// <param name="status">0:未開催 1:開催前 2:開催中 3:集計中</param>
		public void Setup(int status)
		{
			// Any status not matching a known constant falls into default and shows the same text
			// as the none status.
			switch (status)
			{
				case GameDef.CONTEST_STATUS_NONE:
				default:
					_label.text = SysTextData.GetText ("contest_button_none");
					break;
				case GameDef.CONTEST_STATUS_PREPARE:
				{
					_label.text = SysTextData.GetText ("contest_button_prepare");
					break;
				}
				case GameDef.CONTEST_STATUS_OPEN:
				{
					_label.text = SysTextData.GetText ("contest_button_open");
					break;
				}
				case GameDef.CONTEST_STATUS_JUDGE:
				{
					_label.text = SysTextData.GetText ("contest_button_judge");
					break;
				}
			}
		}
	}
}
