/*
 * Wraps a dialog with account id and password inputs, title and detail labels and two buttons.
 * Start hooks each input to refit its text on every change and leaves both disabled until
 * EnableInput(true) is called.
 */
using UnityEngine;

namespace Simulation
{
	public class SimUITitleTransferDialog : MonoBehaviour
	{
		[SerializeField]		private Animation _anime;

		[SerializeField]		private SimUIButton _buttonOK;
		[SerializeField]		private SimUIButton _buttonCancel;

		[SerializeField]		private UIInput _inputAccountId;
		[SerializeField]		private UIInput _inputPassword;
		[SerializeField]		private UILabel _labelTitle;
		[SerializeField]		private UILabel _labelDetail;

		public Animation anime { get { return _anime; } }
		public SimUIButton buttonOK { get { return _buttonOK; } }
		public SimUIButton buttonCancel { get { return _buttonCancel; } }


		public string accountId
		{
			get { return _inputAccountId.value; }
			set
			{
				_inputAccountId.value = value;
			}
		}

		public string password
		{
			get { return _inputPassword.value; }
			set
			{
				_inputPassword.value = value;
			}
		}

		public string title
		{
			set
			{
				_labelTitle.text = value;
			}
		}

		public string detail
		{
			set
			{
				_labelDetail.text = value;
			}
		}


		/// <summary>
		/// Missing inputs are skipped, so the call works with either field left unassigned.
		/// </summary>
		public void EnableInput( bool enable = true )
		{
			if(_inputAccountId != null)
			{
				_inputAccountId.enabled = enable;
			}
			if(_inputPassword != null)
			{
				_inputPassword.enabled = enable;
			}
		}
		private void Start()
		{
			if(_inputAccountId != null)
			{
				_inputAccountId.onChange.Add(new EventDelegate(()=>
				{
					SimTextUtil.JustFit(_inputAccountId);
				}));
			}

			if(_inputPassword != null)
			{
				_inputPassword.onChange.Add(new EventDelegate(()=>
				{
					SimTextUtil.JustFit(_inputPassword);
				}));
			}
			// Input starts disabled, after the change callbacks are in place.
			EnableInput(false);
		}
	}
}
