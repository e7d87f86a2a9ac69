/*
 * Fills a panel for upgrading one orb slot of a gear: the gear's name, a gear icon, two rows of
 * slot sprites (current and after) and a success rate label. OrbParam chooses each slot's sprite
 * from its slot level and can preview one slot a level higher. SetupSuccess adds up the material
 * gear in SimOrbSlotWindow.orbSlotParam and writes the capped rate back there.
 */
using System;
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
	public class SimUIOrbSlotStrength : MonoBehaviour
	{
		[Serializable]
		private class OrbParam
		{
			public UISprite[] _spriteOrb;

			/// <summary>
			/// strongNum marks the one slot to preview a level higher; with the default 99, no slot
			/// in a shorter orb array is raised.
			/// </summary>
			public void Setup( SimJsonGearData gearData, int strongNum=99 )
			{
				int orbUpNum = 0; // 強化部分で使用してるのでここでしか使わない

				for( int i = 0; i < gearData.orb.Length; ++i )
				{
					orbUpNum = 0;

					if( strongNum == i )
						orbUpNum = 1;

					SimJsonGearBaseData baseData = SimBaseDataUtil.GetBaseData( gearData );

					// At or above the slot's max rarity, the sprite shows the max rarity, so
					// previewing a maxed slot does not go past it.
					if( gearData.orb[i].slotLevel +orbUpNum >= baseData.orbSlotInfo[i].orbSlotMaxRarity )
					{
						// 最大まで開放されてる
						_spriteOrb[i].spriteName = "spr_orb_slot_s_" +baseData.orbSlotInfo[i].orbSlotMaxRarity;
					}
					else if( gearData.orb[i].slotLevel >= 0 )
					{
						// 解放されてる
						bool hasAwake = false;

						bool bFlg = false;

						int awakeCount = 0;
						// Awake data is checked only for slots from index 4 on: slot 5 reads
						// orbSlotOpen[1]. For slots 0 to 3 orbArrayNum is negative, hasAwake stays
						// false and the slot is never red.
						int orbArrayNum = i -4;

						foreach( SimJsonGearAwakeBaseData baseAwake in SimBaseDataUtil.GetBaseData( gearData ).awake )
						{

							if( 0 <= orbArrayNum && orbArrayNum < baseAwake.orbSlotOpen.Length && baseAwake.orbSlotOpen[orbArrayNum] > 0 )
							{
								hasAwake = true;
								break;
							}

							// awakeCount ends as the index of the first awake entry that opens
							// this slot; e.g. if only the third entry opens it, awakeCount is 2,
							// and a gear with awakeCount 1 gets bFlg.
							awakeCount++;
						}

						if( hasAwake && gearData.awakeCount < awakeCount )
						{
							bFlg = true;
						}

						if( ( gearData.orb[i].slotLevel +orbUpNum ) == 0 && bFlg )
						{
							// 解放出来るのに解放してないオーブ
							_spriteOrb[i].color = Color.red;
						}
						else
						{
							_spriteOrb[i].color = Color.white;
						}

						_spriteOrb[i].spriteName = "spr_orb_slot_s_" +( gearData.orb[i].slotLevel +orbUpNum );
					}
					else
					{
						// 開放されてない
						_spriteOrb[i].enabled = false;
					}
				}
			}
		}

		private GameObject			goIcon_;			

		[SerializeField]
		private Transform 			_iconTransform;
		[SerializeField]
		private UILabel				_labelName;
		[SerializeField]
		private OrbParam			_orbParam;

		[SerializeField]
		private OrbParam			_afterOrbParam;

        [SerializeField]
        private Transform           _root;      // 表示を切り替える用
		public Transform		root { get { return _root; } }

		[SerializeField]
		private UILabel				_labelSuccess;	
		
		public void Setup( SimJsonGearData gearData )
		{
			if( gearData == null )
				return;

			// ReSetup uses goIcon_ created here, so Setup must run first. The icon prefab is
			// instantiated once and reused on later calls.
			_orbParam.Setup( gearData );

			_labelName.text = SimBaseDataUtil.GetBaseData( gearData ).name;

			if( _iconTransform != null )
			{
				if( goIcon_ == null )
				{
					goIcon_ = SysGameObjectExtension.InstantiateAsChild ( SimResourceManager.GetPrefab( "Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUIGearIcon.prefab" ), _iconTransform );
				}
				goIcon_.GetComponent<SimUIGearIcon>().Setup( gearData, false, false );
				goIcon_.GetComponent<SimUIGearIcon>().showLabel = SimUIGearIcon.IconLabel.Level;
			}
			
		}

		public void ReSetup( SimJsonGearData gearData )
		{
			if( gearData == null )
				return;

			_orbParam.Setup( gearData );

			goIcon_.GetComponent<SimUIGearIcon>().Setup( gearData, false, false );
			goIcon_.GetComponent<SimUIGearIcon>().showLabel = SimUIGearIcon.IconLabel.Level;
		}

		public void SetupStrength( SimJsonGearData gearData, int slotNum )
		{
			if( gearData == null )
				return;
			
			// slotNum is passed as strongNum, so the after row shows that slot one level up.
			_afterOrbParam.Setup( gearData, slotNum );			
		}

		public void SetupSuccess( SimJsonGearData gearData, int slotNum, bool isStrength )
		{
			// A maxed slot shows 0.0% and returns without writing getSuccess; otherwise each
			// non-null material adds one term.
			SimOrbSlotWindow.SimOrbSlotParame orbSlotParam = SimOrbSlotWindow.orbSlotParam;

			SimJsonOrbSlotLevelupBaseData levelupData = SimBaseDataUtil.GetOrbSlotLevelupBase( SimBaseDataUtil.GetBaseData( gearData ).orbSlotLevelupId );

			bool isLevelUp = CheckOrbLevelUp( gearData, slotNum );

			if( isLevelUp == false )
			{
				_labelSuccess.text = "0.0%";
				return;
			}

            float successRate = 0f;

            for ( int i = 0; i < orbSlotParam.materialGear.Length; i++)
            {
                if (orbSlotParam.materialGear[i] == null)
                    continue;

				// Rate tables are indexed by slotLevel - 1 and hold percents; slots 0 to 3 use
				// normalSlotRate, later slots use extraSlotRate.
				int orbLevel = gearData.orb[slotNum].slotLevel -1;

				float gearNumRate  = 1f;
				float sameMonster  = 1f;

				if( isStrength ){
					if( slotNum < 4 ){
						gearNumRate = (float)levelupData.normalSlotRate[orbLevel] *0.01f;
					}else{
						gearNumRate = (float)levelupData.extraSlotRate[orbLevel] *0.01f;
					}

					if( SimBaseDataUtil.GetBaseData( gearData ).monsterId == SimBaseDataUtil.GetBaseData( orbSlotParam.materialGear[i] ).monsterId )
					{
						// モンスター名が一緒
						if( SimBaseDataUtil.GetBaseData( gearData ).type == SimBaseDataUtil.GetBaseData( orbSlotParam.materialGear[i] ).type
							 || ( SimBaseDataUtil.GetBaseData( gearData ).type >= 110 && SimBaseDataUtil.GetBaseData( orbSlotParam.materialGear[i] ).type >= 110 ) )
						{
							// タイプが同じ、オリジン素材
							sameMonster = 1.5f;
						}
						
					}
				}

                // Example: orbSlotStrRate 20, table rate 50 (0.5), exceedLimit 1 (factor 2) and
                // the same monster and type (1.5) give 20 × 0.5 × 2 × 1.5 = 30. The non-strength
                // path uses only orbSlotExRate × (exceedLimit + 1).
                if ( isStrength ){
					successRate += (float)SimBaseDataUtil.GetBaseData ( orbSlotParam.materialGear[i] ).orbSlotStrRate * gearNumRate * ( orbSlotParam.materialGear[i].exceedLimit + 1 ) * sameMonster;
				}else{
					successRate += (float)SimBaseDataUtil.GetBaseData ( orbSlotParam.materialGear[i] ).orbSlotExRate * ( orbSlotParam.materialGear[i].exceedLimit + 1 );
				}
            }
			
			// The total is capped at 100 before formatting with one decimal; e.g. 30 shows as
			// 30.0%.
			if( successRate > 100f ){
				successRate = 100f;
			}

			_labelSuccess.text = successRate.ToString("#0.0") + "%"; 

			orbSlotParam.getSuccess = successRate;
		}

		public bool CheckOrbLevelUp( SimJsonGearData gearData, int slotNum )
		{
			SimJsonGearBaseData gearBase = SimBaseDataUtil.GetBaseData( gearData );

			if( gearData.orb[slotNum].slotLevel >= gearBase.orbSlotInfo[slotNum].orbSlotMaxRarity ){
				return false;
			}
			
			return true;
		}
	}
}
