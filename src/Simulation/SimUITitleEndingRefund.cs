/*
 * Exposes a form's serialized mail and account-name inputs, its buttons and animation, and checks
 * what was typed into the inputs.
 */
using UnityEngine;
using System;
using System.Text.RegularExpressions;

namespace Simulation
{
	public class SimUITitleEndingRefund : MonoBehaviour
	{
		[SerializeField]		private GameObject _objMailAddressNon;
		[SerializeField]		private GameObject _objAccountNameNon;
		[SerializeField]		private UIInput _inputMailAddress;
		[SerializeField]		private UIInput _inputCheckMailAddress;
		[SerializeField]		private UIInput _inputAccountName;
		[SerializeField]		private SimUIButton _buttonEntry;
		[SerializeField]		private SimUIButton _buttonBack;
		[SerializeField]		private Animation _anime;

		public Animation		anime			{ get { return _anime; } }
		public GameObject		objMailAddressNon	{ get { return _objMailAddressNon; } }
		public GameObject		objAccountNameNon	{ get { return _objAccountNameNon; } }
		public UIInput			inputMailAddress	{ get { return _inputMailAddress; } }
		public UIInput			inputCheckMailAddress	{ get { return _inputCheckMailAddress; } }
		public UIInput			inputAccountName	{ get { return _inputAccountName; } }
		public SimUIButton		buttonEntry		{ get { return _buttonEntry; } }
		public SimUIButton		buttonBack		{ get { return _buttonBack; } }

		//--------------------------------

		public bool MailAddressCheck()
		{
			// Checks run in order and the first failure returns false: both fields non-empty, both
			// matching the pattern, then both identical.
			if ( string.IsNullOrEmpty ( _inputMailAddress.value ) ) return false ;
			if ( string.IsNullOrEmpty ( _inputCheckMailAddress.value ) ) return false ;

			if ( ! Regex.IsMatch ( _inputMailAddress.value , @"^.+@.+\..+$", RegexOptions.IgnoreCase) ) return false ;
			if ( ! Regex.IsMatch ( _inputCheckMailAddress.value , @"^.+@.+\..+$", RegexOptions.IgnoreCase) ) return false ;

			if ( ! _inputMailAddress.value.Equals(_inputCheckMailAddress.value) ) return false ;

			return true ;
		}

		public bool AccountNameCheck()
		{
			// Any non-empty text passes, including whitespace only.
			if ( string.IsNullOrEmpty ( _inputAccountName.value ) ) return false ;

			return true ;
		}
	}
}
