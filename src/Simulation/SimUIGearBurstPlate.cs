/*
 * Shows one gear burst entry: a gear name, a burst name, a detail text and a gear icon, or, for a
 * monster core, just the three labels. The gear overload reads the names from the gear's base data
 * and the detail from its burst base data. The other two overloads overwrite only some labels and
 * leave the rest as last set.
 */
namespace Simulation {
	using UnityEngine;
	using DRAROTEC;

	public class SimUIGearBurstPlate : MonoBehaviour
	{
		[SerializeField]
		private UILabel _labelGear;
		
		[SerializeField]
		private UILabel _labelName;
		
		[SerializeField]
		private UILabel _labelDetail;
		
		[SerializeField]
		private GameObject _prefabGearIcon;
		
		[SerializeField]
		private Transform _rootEquipIcon;
		
		[SerializeField]
		private SimUIButton _buttonDetail;
		
		private SimUIGearIcon gearIcon_;
		
		
		/// <summary>
		/// 装備アイコンの取得
		/// </summary>
		public SimUIGearIcon gearIcon { get{ return gearIcon_; } }
		
		/// <summary>
		/// 詳細ボタンの取得
		/// </summary>
		public SimUIButton buttonDetail { get{ return _buttonDetail; } }
		
		
		/// <summary>
		/// セットアップ
		/// </summary>
		public void Setup( SimJsonGearData gearData )
		{
			// A null gear returns early, leaving the labels and icon as any earlier call set them.
			if(gearData == null){ return; }
			
			_labelGear.text = SimBaseDataUtil.GetBaseData(gearData).name;
			_labelName.text = SimBaseDataUtil.GetBaseData(gearData).gearBurstName;
			_labelDetail.text = SimBaseDataUtil.GetGearBurstBaseData(gearData).detail;
			
			// The icon is instantiated under _rootEquipIcon on the first call only and reused
			// afterwards, so repeated setups keep a single icon.
			if( gearIcon_ == null ) {
				gearIcon_ = _prefabGearIcon.InstantiateAsChild( _rootEquipIcon ).GetComponent<SimUIGearIcon>();
			}
			gearIcon_.Setup( gearData, false, false );
			gearIcon_.showLabel = SimUIGearIcon.IconLabel.Level|SimUIGearIcon.IconLabel.Classes|SimUIGearIcon.IconLabel.Family;
		}

		/// <summary>
		/// セットアップ
		/// </summary>
		public void Setup( SimJsonGearBurstBaseData gearBurstBaseData )
		{
			if(gearBurstBaseData == null){ return; }
			
			_labelDetail.text = gearBurstBaseData.detail;
		}
		
		/// <summary>
		/// セットアップ（モンスター用）
		/// </summary>
		public void SetupForMonsterBurst( GearBurstBaseNameClass monsterBurstClass )
		{
			if(monsterBurstClass == null){ return; }
			
			// The gear label becomes the monster name with a fixed suffix; the icon is left
			// untouched.
			_labelGear.text = monsterBurstClass.monsterName + "のモンコア";
			_labelName.text = monsterBurstClass.name;
			_labelDetail.text = monsterBurstClass.detail;
		}
	}
}
