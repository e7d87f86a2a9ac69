/*
 * Sets the look of a row of gem tab buttons, three by default, so that one is selected and the
 * rest are lit or dimmed.
 */
using UnityEngine;
namespace Simulation {
	public class SimUIGemSimTab3: MonoBehaviour {
		//===========================================================================
		#region Serialize field
		//-------------------------------------
		// SimUIEquipTabIcon
		[SerializeField]
		private SimUIEquipTabIcon[]	_tabButton = new SimUIEquipTabIcon[3];

		#endregion // Serialize field
		//===========================================================================
		#region Property

		public SimUIEquipTabIcon[] tabButton{
			get { return _tabButton; }

			set { _tabButton = value; }
		}
		#endregion // Property

		//===========================================================================
		#region Public method
		/// <summary>
		/// type=何番目が選択されているか　0〜2
		/// isActive= 全部タブが明るくなるか
		/// </summary>
		public void Setup( int type, bool isActive = false){
			for (int i = 0; i < _tabButton.Length; i++) {
				if (isActive) {
					_tabButton[i].Setup(SimEquipTabType.Active);
				} else {
					_tabButton[i].Setup(SimEquipTabType.Dark);
				}
			}
			// Applied after the loop so the chosen tab overrides its Active or Dark state; type
			// must be from 0 to Length - 1.
			_tabButton[type].Setup(SimEquipTabType.Select);
		}

		#endregion // Public method



	}
}
