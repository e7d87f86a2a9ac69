/*
 * Builds the orb strengthen screen from three asynchronously loaded prefabs, a status block, a
 * required-materials block and a button row, each instantiated into this view's panel. The
 * materials block and the start button are driven by the level base data for the orb's next level.
 * The owning window reaches the three parts through the properties to hook their buttons, and
 * calls UpdateView after a strengthen to refresh them in place.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// オーブ強化
	/// </summary>
	public class SimOrbStrengthView : SimPanelView
	{
		private enum ResourceType
		{
			OrbStatus,		// オーブ詳細表示部分
			Soul,			// 召喚石セット
			Button,			// ボタン
			
			Num,
		};
		/// <summary>
		/// Indexed by ResourceType, so the entries must stay in the order of that enum.
		/// </summary>
		private string[] ResourceNames = new string[]{
			"Assets/Sim Assets/Interfaces/Prefabs/Equip/Orb/SimEquipOrbStrengthen.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Equip/Arousal/SimEquipIndicateMaterialSoul.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Equip/SimEquipStrengthenBtn.prefab",
		};
		
		private SimJsonOrbData orbData_;
		private SysResourceRequest[] requests_;
		
		private SimUIOrbStrengthStatus orbStrength_;
		private SimUIArousalSoul needSoul_;
		private SimUIEquipStrengthBtn strengthButton_;
		
		private bool isBaseChange_; //基本情報変更ボタンの表示を行うかどうか
		
		public SimUIOrbStrengthStatus orbStrength {
			get { return orbStrength_; }
		}

		public SimUIArousalSoul needSoul {
			get { return needSoul_; }
		}
		
		public SimUIEquipStrengthBtn strengthButton {
			get { return strengthButton_; }
		}
		
		/// <summary>
		/// デフォルトでstrengthButton.changeButtonをtrueにする
		/// </summary>
		public SimOrbStrengthView( SimJsonOrbData orbData , bool isBaseButton = true )
		{
			orbData_ = orbData;
			isBaseChange_ = isBaseButton;
		}
		
		public void UpdateView( SimJsonOrbData orbData )
		{
			SimJsonOrbBaseData orbBaseData = SimBaseDataUtil.GetOrbBaseData( orbData.id );
			// Stops when the orb is at or past its last level entry, for example level 10 with 10
			// entries, since there is no next level to show; the previous display and orbData_
			// stay unchanged.
			if( orbData.level >= orbBaseData.level.Length ){
				return;
			}
			orbData_ = orbData;
			orbStrength_.Setup( orbData_ );
			SimJsonOrbLevelBaseData data = SimBaseDataUtil.GetLevelBaseData( SimBaseDataUtil.GetBaseData( orbData_ ), orbData_.level + 1 );
			strengthButton.startButton.isEnable = needSoul_.CheckRecipe( data.recipe, data.level ) && needSoul_.CheckNeedGold( data.gold, data.level ) && data.gold > 0;
			needSoul_.Setup( data.recipe, orbData_.id , data.level);
			// Start is enabled only when the recipe and gold checks pass for the next level and
			// that level has a gold cost above zero.
			strengthButton_.startButton.isEnable = needSoul_.CheckRecipe( data.recipe, data.level ) && needSoul_.CheckNeedGold( data.gold, data.level )&& data.gold > 0;
			strengthButton_.SetupShortRecipe( data.shortRecipe );
		}
		
		public override void cmdCreate()
		{
			switch( phase ){
			case 0:
				requests_ = new SysResourceRequest[(int)ResourceType.Num];
				for( int i = 0 ; i < (int)ResourceType.Num ; ++i ){
					requests_[ i ] = SysResourceLoader.Load( ResourceNames[ i ] , SysResourceLoadType.Async);
				}
				phase++;
				break;
			case 1:
				for( int i = 0 ; i < (int)ResourceType.Num ; ++i ){
					// Returns and keeps phase 1 until all three loads are done.
					if( requests_[ i ].isDone == false ){
						return;
					}
				}
				
				//--------------------------------
				// オーブ能力値表示部分
				//--------------------------------
				orbStrength_ = 
					SysUIPanelManager.Instantiate2d( panelId, SysUIAnchorType.Top, requests_[(int)ResourceType.OrbStatus].prefab ).GetComponent<SimUIOrbStrengthStatus>();
				orbStrength_.Setup( orbData_ );


				// Level base data for level+1, which every block below reads, so the orb must have
				// a next level when the view is created.
				var nextLevelBaseData = SimBaseDataUtil.GetLevelBaseData( SimBaseDataUtil.GetBaseData( orbData_ ), orbData_.level + 1 );
                
				//--------------------------------
				// 召喚石部分
				//--------------------------------
				needSoul_ = 
					SysUIPanelManager.Instantiate2d( panelId, SysUIAnchorType.Top, requests_[(int)ResourceType.Soul].prefab ).GetComponent<SimUIArousalSoul>();

				needSoul_.Setup( nextLevelBaseData.recipe, orbData_.id , nextLevelBaseData.level);
				//--------------------------------
				// ボタン部分
				//--------------------------------
				strengthButton_ = 
					SysUIPanelManager.Instantiate2d( panelId, SysUIAnchorType.Top, requests_[(int)ResourceType.Button].prefab ).GetComponent<SimUIEquipStrengthBtn>();
			
				//強化開始ボタン
				strengthButton_.startButton.isEnable = needSoul_.CheckRecipe( nextLevelBaseData.recipe, nextLevelBaseData.level ) && needSoul_.CheckNeedGold( nextLevelBaseData.gold, nextLevelBaseData.level ) && nextLevelBaseData.gold > 0;

					
				//基本情報変更ボタン	
				strengthButton_.changeButton.isDisplay = isBaseChange_;
				
				//素材・裏技入手
				strengthButton_.SetupShortRecipe( nextLevelBaseData.shortRecipe );
				strengthButton_.SetupButtonLabel( SysTextData.GetText( "equip_streng_start" ),SysTextData.GetText( "equip_streng_change" ), SysTextData.GetText( "equip_short_strength" ) );
				Done( null );
				break;
			}
		}
		
		public override void cmdRelease()
		{
			release_();
			Done( null );
		}
		
		protected override void OnDestroy()
		{
			release_();	
			base.OnDestroy();
		}
		
		/// <summary>
		/// Destroys each created part and nulls its field, so the calls from cmdRelease and
		/// OnDestroy do not destroy anything twice.
		/// </summary>
		protected void release_()
		{
			if( orbStrength_ != null ){
				MonoBehaviour.Destroy( orbStrength_.gameObject );
				orbStrength_ = null;
			}
			if( needSoul_ != null ){
				MonoBehaviour.Destroy( needSoul_.gameObject );
				needSoul_ = null;
			}
			
			if( strengthButton_ != null ){
				MonoBehaviour.Destroy( strengthButton_.gameObject );
				strengthButton_ = null;
			}
		}
	}
}
