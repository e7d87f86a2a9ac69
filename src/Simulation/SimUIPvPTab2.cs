/*
 * Drives the attack/defense tab strip of the PvP record screen. Setup gives all tabs a base state
 * and then selects the tab for the given type. ChangeTab does the same with the active base state,
 * and SetupTitle writes the same text into each tab's three label states.
 */
using System;

using UnityEngine;

namespace Simulation
{
	// ＰｖＰ戦績画面　Tabでの画面切り替え
	public class SimUIPvPTab2 : MonoBehaviour {
		private bool isBadge;
		private bool isBadgeOffer;
		
		[SerializeField] private SimUIEquipTabIcon[]		_tabButton	= null;
		/// <summary>
		/// Each entry's three labels are all set to the same title, whatever state the tab is in.
		/// </summary>
		[SerializeField] private TabLabel[]		_tabTitle	= null;
		
		[Serializable]
		public class TabLabel
		{
			public UILabel	normal;
			public UILabel	cursor;
			public UILabel	none;
			
		}
		
		public SimUIEquipTabIcon[] tabButton {
			get { return _tabButton; }
			set { _tabButton = value; }
		}
		
		public void Setup( int type, bool isActive = false )
		{
			// フラグの初期化
			for( int i = 0; i < _tabButton.Length; i++ )
			{
				// With isActive false every tab starts dark; the view passes true, so its tabs
				// start active.
				if ( isActive == true )
				{
					_tabButton[ i ].Setup( SimEquipTabType.Active );
				}
				else
				{
					_tabButton[ i ].Setup( SimEquipTabType.Dark );
				}
			}
			
			// Only types 0 and 1 select a tab; any other value leaves all tabs in the base state.
			switch( type ) {
			case 0:
				// 攻撃
				// アクティブ状態
				_tabButton[ 0 ].Setup( SimEquipTabType.Select );
				break;
				
			case 1:
				// 防衛
				// アクティブ状態
				_tabButton[ 1 ].Setup( SimEquipTabType.Select );
				break;
			}
		}
		
		public void SetupTitle( params string[] name )
		{
			for( int i = 0; i < name.Length; i++ ) {
				// Stops at the first missing title entry, leaving later tabs untitled.
				if (_tabTitle[i] == null) break;
				_tabTitle[ i ].normal.text = name[ i ];
				_tabTitle[ i ].cursor.text = name[ i ];
				_tabTitle[ i ].none.text = name[ i ];
			}
		}
		
		public void ChangeTab( int type )
		{
			for( int i = 0; i < _tabButton.Length; i++ ) {
				// Resets to active regardless of how Setup started the tabs, then selects the
				// requested one.
				_tabButton[ i ].Setup( SimEquipTabType.Active );
			}
			
			switch( type ) {
			case 0:
				// 攻撃
				// アクティブ状態
				_tabButton[ 0 ].Setup( SimEquipTabType.Select );
				break;
				
			case 1:
				// 防衛
				// アクティブ状態
				_tabButton[ 1 ].Setup( SimEquipTabType.Select );
				break;
			}
		}
	}	// class SimUIPvPTab2
}	// namespace Simulation
