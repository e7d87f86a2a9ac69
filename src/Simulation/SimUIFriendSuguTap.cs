/*
 * Exposes the serialized button of the friend screen's quick-play tap area so other code can hook
 * its presses.
 */
using UnityEngine;

namespace Simulation
{
	/// <summary>
	/// フレンド画面 -> 「すぐにフレンドと遊ぶ」タップ.
	/// </summary>
	public class SimUIFriendSuguTap : MonoBehaviour {
		//=========================================================
		// Serialize
		//=========================================================
		[SerializeField] private SimUIButton _button;

		//=========================================================
		// Property
		//=========================================================
		public SimUIButton button {
			get {
				return _button;
			}
		}
	}
}
