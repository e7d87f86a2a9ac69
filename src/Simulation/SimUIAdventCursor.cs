/*
 * Exposes the left and right page buttons and displays both only when the quest list has two or
 * more pages.
 */
using UnityEngine;

namespace Simulation
{
	/// <summary>
	/// カーソル.
	/// </summary>
	public class SimUIAdventCursor : MonoBehaviour
	{
		[SerializeField] SimUIButton _buttonLeft;
		[SerializeField] SimUIButton _buttonRight;

		/// <summary>
		/// ボタン.
		/// </summary>
		public SimUIButton buttonLeft
		{
			get { return _buttonLeft; }
		}

		/// <summary>
		/// ボタン.
		/// </summary>
		public SimUIButton buttonRight
		{
			get { return _buttonRight; }
		}

		public void Setup(SimJsonAdventQuestList jsonData)
		{
			var isSinglePage = jsonData.page.Length < 2;
			_buttonRight.isDisplay = !isSinglePage;
			_buttonLeft.isDisplay = !isSinglePage;
		}
	}
}
