/*
 * Drives a four-digit keyword entry dialog. Setup fills the input and the host or guest wording,
 * the input is refitted on each change, and the Yes button stays disabled until at least four
 * characters are typed.
 */
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
	public class SimUIQuestKeywordInputDialog : MonoBehaviour
	{
		#region // visual member

		[SerializeField] Animation _anime;
		[SerializeField] SimUIButton _buttonYes;
		[SerializeField] SimUIButton _buttonNo;
		[SerializeField] UIInput _input;
		[SerializeField] UILabel _labelTitle;
		[SerializeField] UILabel _labelDetail;
		[SerializeField] SimUIDialogButton _buttonDialogYes;
		[SerializeField] SimUIDialogButton _buttonDialogNo;

		#endregion


		#region // accessor

		public Animation anime { get { return _anime; } }
		public SimUIButton buttonYes { get { return _buttonYes; } }
		public SimUIButton buttonNo { get { return _buttonNo; } }
		public string inputText { get { return _input.value; } }

		#endregion


		#region // function

		public void Start()
		{
			if ( _input != null )
			{
				// The fit is rerun on every change so the label keeps matching the typed text.
				_input.onChange.Add( new EventDelegate( () =>
				{
					SimTextUtil.JustFit( _input );
				} ) );
			}
		}

		public void Setup( SimQuestKeywordInputType inputType, bool isLocked, int keyword )
		{
			// A non-negative keyword is zero-padded to four digits, for example 42 becomes 0042; a
			// negative one leaves the field empty.
			_input.value = ( keyword >= 0 ) ? keyword.ToString( "0000" ) : string.Empty;

			// Input types other than Host and Guest leave the texts as they were.
			switch ( inputType )
			{
			case SimQuestKeywordInputType.Host:

				_labelTitle.text = SysTextData.GetText( "quest_keyword_host_title" );
				_labelDetail.text = SysTextData.GetText( "quest_keyword_host_detail" );
				_buttonDialogYes.text = SysTextData.GetText( "quest_keyword_host_ok" );
				_buttonDialogNo.text = SysTextData.GetText( "quest_keyword_host_cancel" );

				break;

			case SimQuestKeywordInputType.Guest:

				_labelTitle.text = SysTextData.GetText( "quest_keyword_guest_title" );
				_labelDetail.text = SysTextData.GetText( "quest_keyword_guest_detail" );
				_buttonDialogYes.text = SysTextData.GetText( "quest_keyword_guest_ok" );
				_buttonDialogNo.text = SysTextData.GetText( "quest_keyword_guest_cancel" );

				break;
			}
		}

		#endregion


		#region // Private

		void Update()
		{
			// This is re-evaluated every frame, so the button follows the input length without
			// change events; three characters keep it disabled, four enable it.
			buttonYes.isEnable = 4 <= _input.value.Length;
		}

		#endregion
	}
}
