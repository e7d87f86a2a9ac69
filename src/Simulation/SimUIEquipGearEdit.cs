/*
 * Only exposes the equipment editing buttons and their parent objects set in the inspector. It
 * wires no handlers and changes no state, so the caller reads the arrays, subscribes to the
 * buttons and toggles the normal or model-side parents itself. Every array starts empty rather
 * than null.
 */
using UnityEngine;

namespace Simulation
{
	/// <summary>
	/// 装備編成のボタン群（ハンターごとの武具変更・装備編集、モデル上の編集ボタン、一括強化、カテゴリボーナス）
	/// </summary>
	public class SimUIEquipGearEdit : MonoBehaviour
	{
		[SerializeField]
		private SimUIButton[] _buttonChanges = new SimUIButton[0];
		[SerializeField]
		private SimUIButton[] _buttonEquipEdits = new SimUIButton[0];
		[SerializeField]
		private SimUIButton[] _modelButtonEquipEdit = new SimUIButton[0];
		[SerializeField]
		private SimUIButton _buttonStrongEdit;
		[SerializeField]
		private SimUIButton _buttonGearCategoryBonus;
		/// <summary>
		/// 通常のボタンの親と、モデル上のボタンの親
		/// </summary>
		[SerializeField]
		private GameObject[] _goButton = new GameObject[0];
		[SerializeField]
		private GameObject[] _goModelButton = new GameObject[0];

		public SimUIButton[] buttonChanges { get { return _buttonChanges; } }
		public SimUIButton[] buttonEquipEdits { get { return _buttonEquipEdits; } }
		public SimUIButton[] modelButtonEquipEdit { get { return _modelButtonEquipEdit; } }
		public SimUIButton buttonStrongEdit { get { return _buttonStrongEdit; } }
		public SimUIButton buttonGearCategoryBonus { get { return _buttonGearCategoryBonus; } }
		public GameObject[] goButton { get { return _goButton; } }
		public GameObject[] goModelButton { get { return _goModelButton; } }
	}
}
