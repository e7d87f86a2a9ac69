/*
 * Sets every tab icon to Active or Dark according to isActive, then marks the tab at index type as
 * Select.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation{
	public class SimUISoulSimTab3:MonoBehaviour {
		[SerializeField]
		private SimUIEquipTabIcon[] _tabButton = new SimUIEquipTabIcon[3];
		
		public SimUIEquipTabIcon[] tabButton{
			get{return _tabButton;}
			set{
				_tabButton = value;
			}
		}

		public void Setup(int type, bool isActive = false){

			for(int i = 0; i < _tabButton.Length; i++){
				if(isActive){
					_tabButton[i].Setup(SimEquipTabType.Active);
				} else {
					_tabButton[i].Setup(SimEquipTabType.Dark);
				}
			}

			// type must be a valid index into _tabButton; this line overrides the Active or Dark
			// state set on that tab in the loop.
			_tabButton[type].Setup(SimEquipTabType.Select);
		}
	}
}
