/*
 * Fills in the labels of the GvG cut-in and creates it from a prefab. Each setter writes only when
 * its label is assigned in the inspector. The Wave, GuildName and HunterName setters insert the
 * value into a format string fetched from SysTextData. Create loads the prefab through
 * BattleResources and places it centred on the main UI panel, and the inherited Play then runs its
 * animation.
 */
using UnityEngine;

using Rpg.Battle.Data;
using DRAROTEC;

#pragma warning disable 0114

namespace Rpg.Battle.CutScene {
	public class CutinGvGView : CutinView {

		[SerializeField]
		UILabel dispName;
		[SerializeField]
		UILabel dispClass;
		[SerializeField]
		UILabel dispFamily;
		[SerializeField]
		UILabel dispHeight;
		[SerializeField]
		UILabel dispWeight;
		[SerializeField]
		UILabel dispWaveInfo;
		[SerializeField]
		UILabel dispPositionInfo;
		[SerializeField]
		UILabel dispGuildName;
		[SerializeField]
		UILabel dispHunterName;

		public string Name {
			set { if ( dispName != null ) dispName.text = value; }
		}
		public string Class {
			set { if ( dispClass != null ) dispClass.text = value; }
		}
		public string Family {
			set { if ( dispFamily != null ) dispFamily.text = value; }
		}
		/// <summary>
		/// Writes to the height label.
		/// </summary>
		public string Length {
			set { if ( dispHeight != null ) dispHeight.text = value; }
		}
		public string Weight {
			set { if ( dispWeight != null ) dispWeight.text = value; }
		}
		public int Wave {
			set { if ( dispWaveInfo != null ) dispWaveInfo.text = string.Format( SysTextData.GetText("battle_gvg_wave_info"), value ); }
		}
		/// <summary>
		/// Maps 0, 1 and 2 to the soldier, guard and general texts; any other value clears the
		/// label.
		/// </summary>
		public int Position {
			set {
				if ( dispPositionInfo != null ) {
					switch ( value ) {
						case 0:
							dispPositionInfo.text = SysTextData.GetText( "battle_gvg_position_soldier" );
							break;
						case 1:
							dispPositionInfo.text = SysTextData.GetText( "battle_gvg_position_guard" );
							break;
						case 2:
							dispPositionInfo.text = SysTextData.GetText( "battle_gvg_position_general" );
							break;
						default:
							dispPositionInfo.text = string.Empty;
							break;
					}
				}
			}
		}
		public string GuildName {
			set { if ( dispGuildName != null ) dispGuildName.text = string.Format( SysTextData.GetText("battle_gvg_guild_name"), value ); }
		}
		public string HunterName {
			set { if ( dispHunterName != null ) dispHunterName.text = string.Format( SysTextData.GetText("battle_gvg_hunter_name"), value ); }
		}
		
		/// <summary>
		/// isNewFont picks between the two prefab names. Returns null when the prefab is not found,
		/// and also when the instance lacks a CutinGvGView component.
		/// </summary>
		public static CutinGvGView Create( bool isNewFont ) {
			CutinGvGView view = null;
			string path = BattleResources.CommonModelPath( isNewFont ? "CutinNewGvG" : "CutinGvG" );
			GameObject prefab = BattleResources.GetPrefab( path );
			if ( prefab != null ) {
				GameObject obj = SysUIPanelManager.Instantiate2d( SysUIPanelId.Main, SysUIAnchorType.Center, prefab );
				view = obj.GetComponent<CutinGvGView>();
			}
			return view;
		}
	}
}
