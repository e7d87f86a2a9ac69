/*
 * Holds an ON and an OFF button for each of six notice kinds. Awake stamps each pair's buttonNo
 * with its SimNoticeSetupType value, so a press handler can tell the kind from the number.
 * SetupButton then disables whichever button matches the current state, and noneCompe hides the
 * competition pair.
 */
using UnityEngine;

namespace Simulation
{
	/// <summary>
	/// 通知設定：通知の種類ごとに ON / OFF ボタン（[0] が ON、[1] が OFF）
	/// Both buttons of a row carry the notice id (SimNoticeSetupType) as their button number.
	/// </summary>
	public class SimUINoticeSetup : MonoBehaviour
	{
		[SerializeField]
		private SimUIButton _staminaOn;
		[SerializeField]
		private SimUIButton _staminaOff;
		[SerializeField]
		private SimUIButton _compeOn;
		[SerializeField]
		private SimUIButton _compeOff;
		[SerializeField]
		private SimUIButton _friendOn;
		[SerializeField]
		private SimUIButton _friendOff;
		[SerializeField]
		private SimUIButton _gvgOn;
		[SerializeField]
		private SimUIButton _gvgOff;
		[SerializeField]
		private SimUIButton _contestOn;
		[SerializeField]
		private SimUIButton _contestOff;
		[SerializeField]
		private SimUIButton _exploreOn;
		[SerializeField]
		private SimUIButton _exploreOff;

		/// <summary>
		/// Each getter builds a new two-element array over the same button objects, ON first and
		/// OFF second. Changing the array does not change the fields.
		/// </summary>
		public SimUIButton[] staminaButton { get { return new SimUIButton[] { _staminaOn, _staminaOff }; } }
		public SimUIButton[] compeButton { get { return new SimUIButton[] { _compeOn, _compeOff }; } }
		public SimUIButton[] friendButton { get { return new SimUIButton[] { _friendOn, _friendOff }; } }
		public SimUIButton[] gvgButton { get { return new SimUIButton[] { _gvgOn, _gvgOff }; } }
		public SimUIButton[] contestButton { get { return new SimUIButton[] { _contestOn, _contestOff }; } }
		public SimUIButton[] exploreButton { get { return new SimUIButton[] { _exploreOn, _exploreOff }; } }

		void Awake()
		{
			// Both buttons of each pair get the same number, so a handler must tell ON from OFF by
			// which button it is, not by the number.
			setNo_(staminaButton, (int)SimNoticeSetupType.Stamina);
			setNo_(compeButton, (int)SimNoticeSetupType.Compe);
			setNo_(friendButton, (int)SimNoticeSetupType.Friend);
			setNo_(gvgButton, (int)SimNoticeSetupType.GvG);
			setNo_(contestButton, (int)SimNoticeSetupType.Contest);
			setNo_(exploreButton, (int)SimNoticeSetupType.Explore);
		}

		/// <summary>
		/// 今の設定を出す（選ばれている方は押せない）
		/// </summary>
		public void SetupButton(int noticeId, SimNoticeSetupButton state)
		{
			// An id outside the six kinds gives null, and the call does nothing.
			SimUIButton[] buttons = buttons_((SimNoticeSetupType)noticeId);
			if (buttons == null)
			{
				return;
			}
			// For example, state On disables the ON button and leaves OFF pressable. A state that
			// is neither On nor Off enables both.
			buttons[0].isEnable = state != SimNoticeSetupButton.On;
			buttons[1].isEnable = state != SimNoticeSetupButton.Off;
		}

		/// <summary>
		/// 対戦の通知を出さない（設定できない）
		/// </summary>
		public void noneCompe()
		{
			// Only hides the buttons; their buttonNo and enable states stay as they were set.
			_compeOn.gameObject.SetActive(false);
			_compeOff.gameObject.SetActive(false);
		}

		SimUIButton[] buttons_(SimNoticeSetupType type)
		{
			switch (type)
			{
			case SimNoticeSetupType.Stamina: return staminaButton;
			case SimNoticeSetupType.Compe: return compeButton;
			case SimNoticeSetupType.Friend: return friendButton;
			case SimNoticeSetupType.GvG: return gvgButton;
			case SimNoticeSetupType.Contest: return contestButton;
			case SimNoticeSetupType.Explore: return exploreButton;
			default: return null;
			}
		}

		static void setNo_(SimUIButton[] buttons, int noticeId)
		{
			foreach (SimUIButton button in buttons)
			{
				button.buttonNo = noticeId;
			}
		}
	}
}
