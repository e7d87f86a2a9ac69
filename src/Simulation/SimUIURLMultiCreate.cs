/*
 * Fills the URL invite panel from the server's create reply: the message label gets its text, and
 * the line button is shown only when the reply's line flag is set.
 */
using UnityEngine;

namespace Simulation {
	/// <summary>
	/// シミュレーション用UI：URLマルチ招待.
	/// </summary>
	public class SimUIURLMultiCreate : MonoBehaviour {
		[SerializeField]
		SimUIButton _buttonLine = null;
		public SimUIButton buttonLine{ get{ return _buttonLine; } }

		[SerializeField]
		SimUIButton _buttonCopy = null;
		public SimUIButton buttonCopy{ get{ return _buttonCopy; } }

		[SerializeField]
		UILabel _labelMessage = null;

		[SerializeField]
		SimUIButton _buttonHelp = null;
		public SimUIButton buttonHelp{ get{ return _buttonHelp; } }
		public void Setup( SimJsonURLMultiCreate jsonData ){
			_labelMessage.text = jsonData.message;

			_buttonLine.isDisplay = jsonData.line;
		}
	}
}
