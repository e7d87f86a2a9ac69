/*
 * Fills the strengthen status block with the orb's name, its current and next level labels and
 * texts, and an orb icon created under iconRoot_. Setup reads level base data for the orb's
 * current level and for level+1, while SetupEvolution shows the evolution target at level 1
 * instead. Both icon builders destroy the previous icon before instantiating a new one, so
 * repeated calls leave a single icon.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// オーブ強化
	/// </summary>
	public class SimUIOrbStrengthStatus : MonoBehaviour
	{		
		[ SerializeField ]
		private Transform iconRoot_;
		
		[ SerializeField ]
		private UILabel nameLabel_;
		
		[ SerializeField ]
		private UILabel[] levelLabel_;	// 0 : 現在レベル, 1 : 強化時レベル

		[ SerializeField ]
		private UILabel[] detailLabel_;	// 0 : 現在ステータス値, 1 : 強化時のステータス値　	
		private SimJsonOrbData _orbData;
		private SimUIOrbIcon _orbIcon;
		
		[ SerializeField ]
		private SimUIButton _detailButton;
		
		[ SerializeField ]
		private SimUIButton _afterDetailButton;
		
		//----
		//オーブ進化の時のみ変わる変数
		private int _evoOrbId;
		
		public SimUIOrbIcon orbIcon {
			get { return _orbIcon; }
		}
		
		public SimUIButton detailButton {
			get { return _detailButton; }
		}
		
		public SimUIButton afterDetailButton {
			get { return _afterDetailButton; }
		}
		
		public void Setup( SimJsonOrbData orbData )
		{
			_orbData = orbData;
			// Next level's data; the orb must have a level+1 entry or the label lines below fail.
			SimJsonOrbLevelBaseData data = SimBaseDataUtil.GetLevelBaseData( SimBaseDataUtil.GetBaseData( _orbData ), _orbData.level + 1 );

			nameLabel_.text = SimBaseDataUtil.GetBaseData(orbData).name;
			// Index 0 labels use the current level's entry and index 1 labels the level+1 entry.
			levelLabel_[ 0 ].text = SysTextData.GetText( "profile_level" ) + " " + SimBaseDataUtil.GetLevelBaseData(orbData).level;
			levelLabel_[ 1 ].text = SysTextData.GetText( "profile_level" ) + " " + data.level;
			
			detailLabel_[ 0 ].text = SimBaseDataUtil.GetLevelBaseData(orbData).text;
			detailLabel_[ 1 ].text = data.text;
				
			SetupIcon();
		}
		
		private void SetupIcon()
		{
			if( _orbIcon != null ){
				Destroy( _orbIcon.gameObject );
				_orbIcon = null;
			}
			_orbIcon = ( SimResourceManager.GetPrefab( "Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUIOrbIcon.prefab" ).InstantiateAsChild( iconRoot_ ) ).GetComponent<SimUIOrbIcon>();
			//アイコンにパラメータを送る
			_orbIcon.Setup( _orbData );
			//レベルを設定
			_orbIcon.level = _orbData.level + 1;
			// The icon shows level+1; for example an orb with level 3 is displayed as 4.
			_orbIcon.SetLevelLabel( _orbData.level + 1 );
		}
		
		public void SetupEvolution( SimJsonOrbData orbData )
		{
			_orbData = orbData;
			// Without evolution data, or without level 1 data for the target, the labels and icon
			// stay as they were, though _orbData is already replaced.
			if( SimBaseDataUtil.GetBaseData( orbData ).evolution == null ){
				return;
			}
			
			//進化後のID
			_evoOrbId = SimBaseDataUtil.GetBaseData( orbData ).evolution.orbId;
			SimJsonOrbLevelBaseData evoOrbLevelData = SimBaseDataUtil.GetOrbLevelBaseData( _evoOrbId, 1 );
			if( evoOrbLevelData == null ){
				return;
			}

			nameLabel_.text = SimBaseDataUtil.GetOrbBaseData( _evoOrbId ).name;
			levelLabel_[ 0 ].text = SysTextData.GetText( "profile_level" ) + " " + SimBaseDataUtil.GetLevelBaseData(orbData).level;
			levelLabel_[ 1 ].text = SysTextData.GetText( "profile_level" ) + " " + evoOrbLevelData.level;
			
			detailLabel_[ 0 ].text = SimBaseDataUtil.GetLevelBaseData(orbData).text;
			detailLabel_[ 1 ].text = evoOrbLevelData.text;
				
			SetupEvolutionIcon();
		}
		
		private void SetupEvolutionIcon()
		{
			if( _orbIcon != null ){
				Destroy( _orbIcon.gameObject );
				_orbIcon = null;
			}
			_orbIcon = ( SimResourceManager.GetPrefab( "Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUIOrbIcon.prefab" ).InstantiateAsChild( iconRoot_ ) ).GetComponent<SimUIOrbIcon>();
			//アイコンにパラメータを送る
			//レベル1固定のアイコンである
			_orbIcon.Setup( _evoOrbId, 1, true );
		}
	}
}
