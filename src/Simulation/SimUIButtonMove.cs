/*
 * Pairs a button with a title label and its shadow label; SetupText writes the same text to both,
 * so they always match.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimUIButtonMove : MonoBehaviour
	{
		[SerializeField]	private	SimUIButton		_button;
		[SerializeField]	private	UILabel			_labelTitle;
		[SerializeField]	private	UILabel			_labelShadow;

		public SimUIButton	button
		{
			get
			{
				return _button ;
			}
		}

		public void SetupText( string text )
		{
			_labelTitle.text	= text ;
			_labelShadow.text	= text ;
		}
	}
}
