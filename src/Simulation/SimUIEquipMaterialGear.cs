/*
 * Only exposes the inspector references for the enhancement materials. It writes no text and
 * registers no handlers, so the caller fills the gold label and places icons under the roots.
 */
using UnityEngine;

namespace Simulation
{
	/// <summary>
	/// 強化素材の枠（素材ボタンとアイコン位置が同じ番号で並ぶ）と必要ゴールド
	/// </summary>
	public class SimUIEquipMaterialGear : MonoBehaviour
	{
		[SerializeField]
		private SimUIButton[] _materialGearButton = new SimUIButton[0];
		[SerializeField]
		private Transform[] _gearIconRoot = new Transform[0];
		[SerializeField]
		private UILabel _needGoldLabel;

		public SimUIButton[] materialGearButton { get { return _materialGearButton; } }
		public Transform[] gearIconRoot { get { return _gearIconRoot; } }
		public UILabel needGoldLabel { get { return _needGoldLabel; } }
	}
}
