/*
 * Runs a dialog in which condition buttons toggle bits of a SimMoncoreStrengthDialogCondition flag
 * set and an order button flips between two label texts. YES and NO raise isDone or isCancel for a
 * caller to poll. BeginAcceptButtonPress and EndAcceptButtonPress attach and detach all handlers,
 * so they must be called in pairs. Setting strengthCondition or isOrder from outside redraws the
 * check marks or the order label at once.
 */
using System;
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimUIMoncoreStrengthDialog : MonoBehaviour
	{
		private SimMoncoreStrengthDialogCondition strengthCondition_;
		private bool isOrder_;

		[SerializeField] private SimStrengthDialogInfo[] _buttonCondition;
		[SerializeField] private SimUIButton _buttonYES;
		[SerializeField] private SimUIButton _buttonNO;
		[SerializeField] private SimUIButton _buttonOrder;
		[SerializeField] private UILabel _labelOrder;
		[SerializeField] private Animation _anime;
		[SerializeField] private UILabel _labelTitle;
		[SerializeField] private UILabel _labelDetail;
		[SerializeField] private UILabel _labelFrog;

		public SimMoncoreStrengthDialogCondition strengthCondition
		{
			get
			{
				return strengthCondition_;
			}
			set
			{
				strengthCondition_ = value;
				updateCondition_();
			}
		}

		public bool isDone
		{
			get;
			set;
		}

		public bool isCancel
		{
			get;
			set;
		}

		public Animation anime
		{
			get
			{
				return _anime;
			}
		}

		public bool isOrder
		{
			get
			{
				return isOrder_;
			}
			set
			{
				isOrder_ = value;
				updateOrder_();
			}
		}

		/// <summary>
		/// Each condition button's buttonNo is set to its flag's integer value so OnPressCondition
		/// can cast it back. Only isDone is reset here; isCancel keeps its last value.
		/// </summary>
		public void BeginAcceptButtonPress()
		{
			foreach (SimStrengthDialogInfo info in _buttonCondition)
			{
				info.button.buttonNo = (int)info.condition;
				info.button.onPressOn += OnPressCondition;
			}
			_buttonYES.onPressOn += OnPressYES;
			_buttonNO.onPressOn += OnPressNO;
			_buttonOrder.onPressOn += OnPressOrder;
			isDone = false;
		}

		public void EndAcceptButtonPress()
		{
			foreach (SimStrengthDialogInfo info in _buttonCondition)
			{
				info.button.onPressOn -= OnPressCondition;
			}
			_buttonYES.onPressOn -= OnPressYES;
			_buttonNO.onPressOn -= OnPressNO;
			_buttonOrder.onPressOn -= OnPressOrder;
		}

		/// <summary>
		/// Toggles the pressed flag: with Blessing|Combat set, pressing Combat clears it and
		/// pressing an unset flag adds it.
		/// </summary>
		private void OnPressCondition(int buttonNo)
		{
			SimMoncoreStrengthDialogCondition value = (SimMoncoreStrengthDialogCondition)buttonNo;
			if ((strengthCondition_ & value) == 0)
			{
				strengthCondition_ |= value;
			} else
			{
				strengthCondition_ &= ~value;
			}
			updateCondition_();
		}

		private void OnPressYES(int buttonNo)
		{
			isDone = true;
		}

		private void OnPressNO(int buttonNo)
		{
			isCancel = true;
		}

		private void OnPressOrder(int buttonNo)
		{
			isOrder = !isOrder_;
		}

		private void updateCondition_()
		{
			foreach (SimStrengthDialogInfo info in _buttonCondition)
			{
				// A check mark shows when any bit of the button's condition is in the current set.
				info.check.SetActive((info.condition & strengthCondition_) == 0 ? false : true);
			}
		}

		private void updateOrder_()
		{
			if (isOrder_)
			{
				_labelOrder.text = SysTextData.GetText("equip_random_exp_up");
			} else
			{
				_labelOrder.text = SysTextData.GetText("equip_random_exp_down");
			}
		}

		public void SetName(string title, string name, string detail)
		{
			_labelTitle.text = title;
			_labelDetail.text = detail;
			// The name argument goes to _labelFrog.
			_labelFrog.text = name;
		}

		/// <summary>
		/// Serializable so the inspector can fill _buttonCondition with one flag, button and check
		/// object per entry.
		/// </summary>
		[Serializable]
		private class SimStrengthDialogInfo
		{
			public SimMoncoreStrengthDialogCondition condition;
			public SimUIButton button;
			public GameObject check;
		}
	}
}
