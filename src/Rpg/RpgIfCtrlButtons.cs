/*
 * Holds a set of RpgIfButton components, finds one by type and number, and flips the off marker on
 * all of them or only on gear-burst buttons.
 */
using System;
using System.Linq;
using UnityEngine;
using DRAROTEC;

namespace Rpg
{
	/// <summary>
	/// バトルのインターフェイスの複数ボタンを管理
	/// </summary>
	public class RpgIfCtrlButtons : MonoBehaviour
	{
		///////////////////////////////////////////////////////////

		[SerializeField]
		RpgIfButton[] _buttons;

		///////////////////////////////////////////////////////////

		public RpgIfButton GetButton( RpgIfButtonType buttonType, int buttonNo )
		{
			// Returns the first button matching both type and number, or null when none matches.
			return Array.Find( _buttons, ( p )=> p.buttonType == buttonType && p.buttonNo == buttonNo );
		}

		///////////////////////////////////////////////////////////

		public RpgIfButton[] buttons { get { return _buttons; } }

		/// <summary>
		/// ボタンを全て不使用にする
		/// </summary>
		public void OnNotUseButtons()
        {
			foreach( RpgIfButton button in this._buttons )
			{
				// OffButton sets only showOffButton, which shows the off marker; isEnable and
				// forceDisable, which gate events, are not changed.
				button.OffButton();

			}
        }

		/// <summary>
		/// ボタンを全て使用可能にする
		/// </summary>
		public void OnUseButton()
		{
			foreach( RpgIfButton button in this._buttons )
			{
				button.OnButton();
			}
		}

		/// <summary>
		/// ギアバーストボタンだけ不使用にする
		/// </summary>
		public void NotUseGearBurstButton()
		{
			foreach( RpgIfButton button in this._buttons )
			{
				button.OffGearBurstButton();

			}
		}
		/// <summary>
		/// ギアバーストボタンだけ使用可能にする
		/// </summary>
		public void UseGearBurstButton()
		{
			foreach( RpgIfButton button in this._buttons )
			{
				button.OnGearBurstButton();
			}
		}

		public void AddButtons( params RpgIfButton[] addButtons )
		{
			// A new array is built each time, so an array obtained earlier from buttons does not
			// include the added entries.
			_buttons = _buttons.Concat( addButtons ).ToArray();
		}
	}

}
