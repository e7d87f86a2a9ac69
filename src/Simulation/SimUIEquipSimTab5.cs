/*
 * Sets the visual state of five tab icons so that one is selected and the rest are active or dark.
 * Setup darkens only tab 0 when isActive is false, while SetupOrb darkens every tab; with isActive
 * true both make all tabs active. Both then map type to one selected tab: values above 110 clamp
 * to 110 and select tab 1, 101–103 select tabs 2–4, and any other value selects tab 0. Selection
 * is applied last, so it overrides the dark or active state set by the loop.
 */
using UnityEngine;
using DRAROTEC; //※必須

namespace Simulation
{
	//==================================================================================================//
	// タブ切り替え
	//==================================================================================================//
	public class SimUIEquipSimTab5 : MonoBehaviour
	{
		//==================================================================================================//
		//   public
		//==================================================================================================//
		//-----------------------------------------------------//
		// プロパティ
		//-----------------------------------------------------//
		public SimUIEquipTabIcon[] tabButton{
			get	{return(_tabButton);}
			set	{_tabButton = value;}
		}

		//-----------------------------------------------------//
		// パブリックメソッド
		//-----------------------------------------------------//
		public void Setup(int type, bool isActive = false)
		{
			// Example: type 150 clamps to 110 and selects tab 1, while 105 is not clamped and
			// falls to default, selecting tab 0.
			if (type >110){
				type = 110;
			}
			for (int i = 0; i < _tabButton . Length; i++){
				if(isActive){
					_tabButton[i].Setup(SimEquipTabType.Active);
				}else{
					if (i == 0){
						_tabButton[i].Setup(SimEquipTabType.Dark);
					}else{
						_tabButton[i].Setup(SimEquipTabType.Active);
					}
				}
			}
			switch(type){
			case 110:
				// Indices 1–4 are used directly, so _tabButton needs at least five entries.
				_tabButton[1].Setup(SimEquipTabType.Select);
				break;
			case 101:
				_tabButton[2].Setup(SimEquipTabType.Select);
				break;
			case 102:
				_tabButton[3].Setup(SimEquipTabType.Select);
				break;
			case 103:
				_tabButton[4].Setup(SimEquipTabType.Select);
				break;
			default:
				_tabButton[0].Setup(SimEquipTabType.Select);
				break;
			}
		}

		public void SetupOrb(int type, bool isActive = false)
		{
			if (type > 110){
				type = 110;
			}
			for (int i = 0; i < _tabButton . Length; i++){
				if(isActive){
					_tabButton[i].Setup(SimEquipTabType.Active);
				}else{
					// Only tabs whose state the switch below overrides stop being dark.
					_tabButton[i].Setup(SimEquipTabType.Dark);
				}
			}
			switch(type){
			case 110:
				_tabButton[1].Setup(SimEquipTabType.Select);
				break;
			case 101:
				_tabButton[2].Setup(SimEquipTabType.Select);
				break;
			case 102:
				_tabButton[3].Setup(SimEquipTabType.Select);
				break;
			case 103:
				_tabButton[4].Setup(SimEquipTabType.Select);
				break;
			default:
				_tabButton[0].Setup(SimEquipTabType.Select);
				break;
			}
		}

		//==================================================================================================//
		//  private
		//==================================================================================================//
		[SerializeField]private SimUIEquipTabIcon[]		_tabButton = new SimUIEquipTabIcon[5];
	}
}
