/*
 * Shows five tabs in one state, Active or Dark, and, when active, marks the tab for the given type
 * as Select.
 */
using UnityEngine;


namespace Simulation
{
	public class SimUIItemTab5 : MonoBehaviour
	{
		[SerializeField] SimUIEquipTabIcon[] _tabButton = new SimUIEquipTabIcon[5];

		public SimUIEquipTabIcon[] tabButton
		{
			get{ return _tabButton; }
			set{ _tabButton = value; }
		}
		
		public void Setup( int type, bool isActive = false )
		{
			int size = 0;

			// Negative and 5 are not clamped here; with no matching case they reach default.
			if ( type > 5 ) type = 0;	// 未知の種族値は０とする。

			switch( type ) 
			{
				case (int)SchemeOrderType.Monster:
					size = 0;
					break;
				case (int)SchemeOrderType.Octopus:
					size = 1;
					break;
				case (int)SchemeOrderType.Bat:
					size = 2;
					break;
				case (int)SchemeOrderType.Treant:
					size = 3;
					break;
				case (int)SchemeOrderType.Witch:
					size = 4;
					break;
				default:
					// An unmatched type forces every tab Dark and selects none.
					isActive = false;
					break;
			}

			for ( int i = 0 ; i < _tabButton.Length ; i++ ) 
			{
				if ( isActive ) 
				{
					_tabButton[ i ].Setup( SimEquipTabType.Active );
				}
				else
				{
					_tabButton[ i ].Setup( SimEquipTabType.Dark );
				}
			}

			if ( isActive ) 
			{
				// Overrides the Active state just set for this one tab.
				_tabButton[ size ].Setup( SimEquipTabType.Select );
			}

		}
	}
}
