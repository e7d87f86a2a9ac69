/*
 * Drives a two-tab header. Setup sets the visual state of every tab and marks one as selected, and
 * SetupTitle writes tab names into each tab's three label states.
 */
using UnityEngine;

namespace Simulation
{
	public class SimUICompeTab2 : MonoBehaviour
	{
		[SerializeField] SimUIEquipTabIcon[]	_tabButton;
		public SimUIEquipTabIcon[]			tabButton
		{
			get { return _tabButton; }
			set { _tabButton = value; }
		}

		[SerializeField] TabLabel[]			_tabTitle;

		[System.Serializable]
		public class TabLabel {
			public UILabel 	normal;
			public UILabel 	cursor;
			public UILabel 	none;
		}

		/// <summary> 最初のタップ設定 </summary>
		public void Setup( int type, bool isActive = false )
		{
			// Every tab is set to Active or Dark first, then type 0 or 1 overrides that tab to
			// Select; other types select no tab.
			for( int i = 0; i < _tabButton.Length; ++i )
			{
				if( isActive )	{ _tabButton[i].Setup( SimEquipTabType.Active );	}
				else			{ _tabButton[i].Setup( SimEquipTabType.Dark );		}
			}
			switch( type )
			{
			case 0: _tabButton[0].Setup( SimEquipTabType.Select );				break;
			case 1: _tabButton[1].Setup( SimEquipTabType.Select );				break;
			}
		}

		/// <summary>
		/// 一般大会のタブ名をセットする
		/// </summary>
		public void SetupTitle( params string[] name )
		{
			int i = 0;
			foreach( string n in name )
			{
				// Stops at the first null entry, so any later names go unused.
				if( _tabTitle[i] == null )
					break;
				
				_tabTitle[i].normal.text	= n;
				_tabTitle[i].cursor.text	= n;
				_tabTitle[i].none.text		= n;
				i++;
			}
		}
	}
}
