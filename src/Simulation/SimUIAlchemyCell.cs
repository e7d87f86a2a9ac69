/*
 * Fills one lineup list cell from a SimJsonAlchemyLineupData: the title, an optional period label,
 * and a remaining-count button in place of the plain button for entries whose count is not
 * infinite. Setup stores the data so UpdateCell can redraw the count later from the same object,
 * so Setup must run first.
 */
using UnityEngine;

namespace Simulation
{
	public class SimUIAlchemyCell : MonoBehaviour
	{
		private SimJsonAlchemyLineupData lineupData_;

		[SerializeField]
		private SimUIButton _button;
		[SerializeField]
		private SimUIButton _buttonNum;
		[SerializeField]
		private UILabel _labelTitle;
		[SerializeField]
		private UILabel _labelDate;
		[SerializeField]
		private GameObject _goDateTitle;
		[SerializeField]
		private UILabel _labelNum;

		public SimUIButton button
		{
			get { return _button; }
		}

		public SimUIButton buttonNum
		{
			get { return _buttonNum; }
		}

		public void Setup(SimJsonAlchemyLineupData lineupData)
		{
			lineupData_ = lineupData;

			// The count button starts hidden and is shown again only in the finite branch below.
			_buttonNum.isDisplay = false;

			_labelTitle.text = lineupData.title;

			// 期間
			if (lineupData.limit != string.Empty) {
				_labelDate.text = lineupData.limit;
				_goDateTitle.SetActive(true);
			}
			else {
				_labelDate.text = string.Empty;
				_goDateTitle.SetActive(false);
			}

			// カウント数
			if (!lineupData.isInfinite) {
				_button.isDisplay = false;
				_buttonNum.isDisplay = true;

				_labelNum.text = DRAROTEC.SysTextData.GetText("quest_rest_challenge", lineupData.exchange);
				
				// A remaining count of zero leaves the count button visible but disabled.
				if (lineupData.exchange == 0) {
					_buttonNum.isEnable = false;
				}
			}
		}

		public void UpdateCell()
		{
			// カウント数
			if (!lineupData_.isInfinite) {
				_button.isDisplay = false;
				_buttonNum.isDisplay = true;
				
				_labelNum.text = DRAROTEC.SysTextData.GetText("quest_rest_challenge", lineupData_.exchange);

				if (lineupData_.exchange == 0) {
					_buttonNum.isEnable = false;
				}
			}
		}
	}
}
