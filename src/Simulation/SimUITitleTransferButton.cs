/*
 * Writes the stored account id into a label on a panel that also exposes the transfer and
 * cache-clear buttons.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimUITitleTransferButton : MonoBehaviour
	{
		[SerializeField]		private SimUIButton _buttonTransfer;
		[SerializeField]		private SimUIButton _buttonCacheClear;
		[SerializeField]		private UILabel _labelAccountId;
		[SerializeField]		private UILabel _labelAccountTitle;

		public SimUIButton buttonTransfer			{ get { return _buttonTransfer; } }
		public SimUIButton buttonCacheClear			{ get { return _buttonCacheClear; } }

		public string accountId
		{
			set { _labelAccountId.text = value; }
		}

		public string accountTitle
		{
			set { _labelAccountTitle.text = value; }
		}

		public void Setup()
		{
			// With no account id both labels are emptied; otherwise only the id is written, and
			// the title label keeps whatever it had.
			if ( SysStringExtension.IsNullOrEmpty ( SysAccount.accountId ) )
			{
				_labelAccountId.text = string.Empty;
				_labelAccountTitle.text = string.Empty;
			}
			else
			{
				_labelAccountId.text = SysAccount.accountId.ToString();
			}
		}
	}
}
