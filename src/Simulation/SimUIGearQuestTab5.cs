/*
 * A row of five rarity tabs. Setup marks every tab Active or Dark and, when active, marks the
 * chosen tab Select.
 */
using UnityEngine;

namespace Simulation
{
	public class SimUIGearQuestTab5 : MonoBehaviour 
	{
		[SerializeField]
		SimUIEquipTabIcon[] _tabButton = new SimUIEquipTabIcon[5];
		public SimUIEquipTabIcon[] tabButton { get { return _tabButton; } set { _tabButton = value; } }

		public void Setup( int type, bool isActive = false )
		{
			int num = 0;

			// Any type outside 0 to 4 forces isActive off. Example: type 5 leaves all tabs Dark
			// and none selected.
			switch ( type )
			{
			case 0: num = 0;	break;
			case 1:	num = 1;	break;
			case 2:	num = 2;	break;
			case 3:	num = 3;	break;
			case 4:	num = 4;	break;
			default:
				isActive = false;
				break;
			}

			for ( int i = 0; i < _tabButton.Length; i++ )
			{
				if ( isActive )
				{
					_tabButton[i].Setup( SimEquipTabType.Active );
				}
				else
				{
					_tabButton[i].Setup( SimEquipTabType.Dark );
				}
			}
			
			// The selected tab is set after the loop so that it overrides the Active state given
			// to every tab.
			if ( isActive )
			{
				_tabButton[num].Setup( SimEquipTabType.Select );
			}
		}
	}
}
