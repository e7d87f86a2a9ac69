/*
 * Lets the player pick a weapon and a gear rarity through immediate-mode GUI before a battle.
 * Phase 0 installs UISelectWeapon as the OnGUI action and moves to phase 1, which matches no case,
 * so the sequence idles until a click sets PLAY_BATTLE, and the next cmdEntry then removes the GUI
 * and calls Done.
 */
using System;
using DRAROTEC;
using UnityEngine;

namespace Rpg.Battle {
	public class SeqBattleJoin : SysSequenceBase {
		const int 
		SELECT_WEAPON = 0,
		PLAY_BATTLE = 200;
		
		Action uiAction = null;
		
		public SeqBattleJoin() : base() { }
		
		public override void OnGUI() {
			if ( uiAction != null )
				uiAction();
		}
		
		protected override void cmdEntry() {
			switch ( phase ) {
				case SELECT_WEAPON:
					uiAction = UISelectWeapon;
					++phase;
					break;
				case PLAY_BATTLE:
					uiAction = null;
					Done();
					break;
			}
		}
		
		string strRarity = "1";
		void UISelectWeapon() {
			int item = UISelectItems( System.Enum.GetNames( typeof( BattleWeapon ) ), () => {
				GUILayout.BeginHorizontal();
				GUILayout.Label( "Weapon Gear Rarity : " );
				strRarity = GUILayout.TextField( strRarity, 100 );
				GUILayout.EndHorizontal();

				int result = 0;
				// A failed parse leaves result at 0, so non-numeric text sets rarity 0; this runs
				// on every GUI pass, even before a weapon is clicked.
				int.TryParse( strRarity, out result );
				BattleContext.Instance.rarityEffect = result;
			} );
			if ( item >= 0 ) {// ウェポン選択
				// The weapon id is the enum name's index plus 111, so the third name, index 2,
				// gives 113.
				const int WEAPON_ID_OFFSET = 111;
				BattleContext.Instance.weaponId = WEAPON_ID_OFFSET + item;
				phase = PLAY_BATTLE;
			}
		}
		
		int UISelectItems( string[] items, Action optionAction = null ) {
			if ( items == null || items.Length == 0 )
				return -1;
			float width = Screen.width;
			float height = Screen.height;
			float num = items.Length;
			
			GUILayout.BeginHorizontal();
			GUILayout.Space( width * 0.5f );
			GUILayout.BeginVertical();
			if ( optionAction != null )
				optionAction();
			// With selection -1 the grid returns -1 until an item is clicked; each row gets 10% of
			// screen height, so 4 items take 40%.
			int selectItem = GUILayout.SelectionGrid( -1, items, 1, GUILayout.Width( width * 0.35f ), GUILayout.Height( height * 0.1f * num ) );
			GUILayout.EndVertical();
			GUILayout.EndHorizontal();
			return selectItem;
		}
	}
}
