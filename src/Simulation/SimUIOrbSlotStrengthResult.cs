/*
 * Fills a result panel for an orb slot upgrade: the gear's name, a gear icon instantiated once
 * under _iconTransform, and two rows of slot sprites. _orbParam can show the upgraded slot one
 * level lower after a success, while _orbAfterParam shows every slot at the gear's current level.
 * Slots from index 4 on are tinted red by the same awake-data test as the strength panel.
 */
using System;
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
	public class SimUIOrbSlotStrengthResult : MonoBehaviour
	{
		[Serializable]
		private class OrbParam
		{
			public UISprite[] _spriteOrb;

			/// <summary>
			/// afterNum and isSuccess must both match for the -1 shift; e.g. slot 2 at level 3
			/// after a success shows level 2, and a failure leaves all slots unchanged. Unlike the
			/// strength panel there is no max-rarity branch, so the sprite name always follows the
			/// level.
			/// </summary>
			public void Setup( SimJsonGearData gearData, int afterNum=99, bool isSuccess = false )
			{
				int orbUpNum = 0; // 強化部分で使用してるのでここでしか使わない

				for( int i = 0; i < gearData.orb.Length; ++i )
				{
					orbUpNum = 0;
										
					if( afterNum == i && isSuccess )
						orbUpNum = -1;
					
					if( gearData.orb[i].slotLevel >= 0 )
					{
						// 解放されてる
						bool hasAwake = false;

						bool bFlg = false;

						int awakeCount = 0;
						int orbArrayNum = i -4;

						foreach( SimJsonGearAwakeBaseData baseAwake in SimBaseDataUtil.GetBaseData( gearData ).awake )
						{

							if( 0 <= orbArrayNum && orbArrayNum < baseAwake.orbSlotOpen.Length && baseAwake.orbSlotOpen[orbArrayNum] > 0 )
							{
								hasAwake = true;
								break;
							}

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

		private GameObject									goIcon_;			

		[SerializeField]
		private Transform 									_iconTransform;
		[SerializeField]
		private UILabel													_labelName;
		[SerializeField]
		private OrbParam																_orbParam;
		
		[SerializeField]
		private OrbParam																	_orbAfterParam;

        [SerializeField]
        private Transform           _root;      // 表示を切り替える用
		public Transform		root { get { return _root; } }
		
		public void Setup( SimJsonGearData gearData, int slotNum, bool isSuccess )
		{
			if( gearData == null )
				return;
			
			_orbParam.Setup( gearData, slotNum, isSuccess );
			_orbAfterParam.Setup( gearData );
			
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
	}
}
