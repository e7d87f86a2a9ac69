/*
 * Shows a panel with the gear-burst name and detail for one of a hunter's equipped gear types,
 * playing a per-type clip forward to show it and in reverse to hide it. show_ and activeGearType_
 * record what is on screen, so repeat calls are skipped and Hide knows which clip to reverse.
 */
using Rpg.Battle;
using Rpg.Battle.Data;
using Simulation;
using DRAROTEC;
using UnityEngine;

namespace Rpg
{
	public class RpgIfGearBurstInfo : MonoBehaviour
	{
		[SerializeField]
		GameObject _goRoot;
		[SerializeField]
		Animation _anime;
		[SerializeField]
		UILabel _labelTitle;
		[SerializeField]
		UILabel _labelGearName;
		[SerializeField]
		UILabel _labelDetail;
		
		bool show_;
		GearType activeGearType_;

		public void Show( BattleMaster battleMaster, Hunter hunter, GearType gearType )
		{
			// A repeated Show for the type already on screen does nothing, which keeps the
			// animation from restarting.
			if( show_ && gearType == activeGearType_ )
			{
				return;
			}

			SimJsonGearBaseData gearBaseData    = getGearBaseData_( hunter, gearType );
			SimJsonGearBurstBaseData burstData = hunter.Status.Profile.GetGearBurstBaseData(gearType);

			// A missing record, or an id of 0, for either the gear or its burst hides the panel
			// instead.
			if( gearBaseData == null || gearBaseData.id == 0 || burstData == null || burstData.id == 0 )
			{
				Hide();
				return;
			}
	
			visible  = true;
			gearName = gearBaseData.gearBurstName;
			detail   = burstData.detail;

			// The clip name comes from the enum value plus one, in two digits; for example, enum
			// value 0 gives "skill_info_01".
			anime.PlayForward( "skill_info_" + (((int)gearType) + 1).ToString( "D2" ) );

			show_           = true;
			activeGearType_ = gearType;
		}
		
		public void Hide()
		{
			if( show_ == false )
			{
				return;
			}

			// The same clip is played in reverse; _goRoot stays active and the animation handles
			// hiding.
			anime.PlayReverse( "skill_info_" + (((int)this.activeGearType_) + 1).ToString( "D2" ) );

			this.show_ = false;
		}

		public void Reset()
		{
			// Unlike Hide, this deactivates the root at once, with no animation.
			this.show_ = false;

			this.visible = false;
		}

		/// <summary>
		/// 所持している武具のベースデータ取得
		/// </summary>
		SimJsonGearBaseData getGearBaseData_( Hunter hunter, GearType gearType )
		{
			switch( gearType )
			{
			case GearType.Weapon:
				return hunter.Status.Profile.weaponBaseData;
			
			case GearType.Helmet:
				return hunter.Status.Profile.helmetBaseData;
			
			case GearType.Armor:
				return hunter.Status.Profile.armorBaseData;
			
			case GearType.Gauntlet:
				return hunter.Status.Profile.gauntletBaseData;
			
			// Any other gear type gives null, which makes Show hide the panel.
			default:
				return null;
			}
		}

		public Animation anime { get { return _anime; } }
		public bool visible { set { _goRoot.SetActive( value ); } }
		public string title { set { _labelTitle.text = value; } }
		public string gearName { set { _labelGearName.text = value; } }
		public string detail { set { _labelDetail.text = value; } }
	}
}
