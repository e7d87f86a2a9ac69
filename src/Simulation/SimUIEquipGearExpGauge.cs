/*
 * Exposes the parts of the experience gauge shown after enhancement: a root transform, two sliders
 * and two labels. It sets no values itself, so the caller fills the sliders and labels through the
 * properties.
 */
using UnityEngine;

namespace Simulation
{
	/// <summary>
	/// 強化結果の経験値ゲージ（獲得経験値、現在と次のレベルまでのゲージ）
	/// </summary>
	public class SimUIEquipGearExpGauge : MonoBehaviour
	{
		[SerializeField]
		private Transform _root;
		[SerializeField]
		private UISlider _expSlider;
		[SerializeField]
		private UISlider _expNextLevelSlider;
		[SerializeField]
		private UILabel _getExpLabel;
		[SerializeField]
		private UILabel _nextLevelExpLabel;

		public Transform root { get { return _root; } }
		public UISlider expSlider { get { return _expSlider; } }
		public UISlider expNextLevelSlider { get { return _expNextLevelSlider; } }
		public UILabel getExpLabel { get { return _getExpLabel; } }
		public UILabel nextLevelExpLabel { get { return _nextLevelExpLabel; } }
	}
}
