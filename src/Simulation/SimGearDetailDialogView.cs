/*
 * Loads the equipment ability detail prefab and shows it as a centered dialog in one of three
 * modes, fixed by which constructor ran. The modes are a monster-core ability list with its
 * monster, a monster burst entry, or gear data with an ability flag. cmdCreate requests the prefab
 * in phase 0 and waits in phase 1 until it has loaded. It then uses the two mode flags to pick the
 * matching Setup call before signalling Done. cmdRelease or OnDestroy destroys the instance,
 * whichever runs first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Simulation {
	public class SimGearDetailDialogView:SimPanelView {
		// リソースタイプ一覧
		enum ResourceType {
			SimEquipAbilityDetailWindow = 0,
			Num,
		}

		// リソース名のリスト
		private string[] ResourceNames = new string[] {
			"Assets/Sim Assets/Interfaces/Prefabs/Detail/SimEquipAbilityDetailWindow.prefab",
		};

		// リソースリクエスト
		private DRAROTEC.SysResourceRequest[] requests_;
		private SimUIDetailDialog detailDialog_;
		private SimJsonGearData gearData_;
		private bool isAbility_;
		private List<SimJsonAbilityBaseData> moncoreAbilityList_ = new List<SimJsonAbilityBaseData>();
		private bool isMoncoreAbility_;
		private bool isMonsterBurst_;
		/// <summary>
		/// ダイアログオブジェクト
		/// </summary>
		public SimUIDetailDialog detailDialog {
			get {
				return detailDialog_;
			}
		}

		/// <summary>
		/// 生成処理を行います
		/// </summary>
		public SimGearDetailDialogView (SimJsonGearData gearData, bool isAbility) {
			// Gear mode: both mode flags stay false, so cmdCreate falls through to the gear Setup.
			gearData_ = gearData;
			isAbility_ = isAbility;
			isMoncoreAbility_ = false;
			isMonsterBurst_ = false;
		}

		/// <summary>
		/// The caller's list replaces the empty default by reference, so later changes to that list
		/// are visible to Setup.
		/// </summary>
		public SimGearDetailDialogView ( List<SimJsonAbilityBaseData> moncoreAbilityList,SimJsonMonsterBaseData monsterData ) {
			moncoreAbilityList_ = moncoreAbilityList;
			monsterData_ = monsterData;
			isMoncoreAbility_ = true;
			isMonsterBurst_ = false;
		}

		private SimJsonMonsterBaseData monsterData_;

		private SimJsonGearBurstBaseData gearBurstBaseData_;

		/// <summary>
		/// 生成処理を行います
		/// </summary>
		public SimGearDetailDialogView (GearBurstBaseNameClass monsterBurstClass) {
			// Burst mode sets neither the gear data nor the ability list; only this entry reaches
			// the dialog.
			monsterBurstClass_ = monsterBurstClass;
			isMoncoreAbility_ = false;
			isMonsterBurst_ = true;
		}

		private GearBurstBaseNameClass monsterBurstClass_;

		public override void cmdCreate () {
			switch ( phase ) {
			// 0:リソースのロードをリクエスト
			case 0:
				requests_ = new DRAROTEC.SysResourceRequest[(int)ResourceType.Num];
				for ( int i = 0; i < (int)ResourceType.Num; i++ ) {
					requests_[i] = DRAROTEC.SysResourceLoader.Load( ResourceNames[i],DRAROTEC.SysResourceLoadType.Async,false );
				}
				phase++;
				break;
			//1:リソースのロードが完了するのを待つ
			case 1:
				for ( int i = 0; i < (int)ResourceType.Num; i++ ) {
					if ( !requests_[i].isDone ) {
						return;
					}
				}
				// インスタンスを生成
				detailDialog_ = DRAROTEC.SysUIPanelManager.Instantiate2d( DRAROTEC.SysUIPanelId.Dialog,DRAROTEC.SysUIAnchorType.Center,requests_[(int)ResourceType.SimEquipAbilityDetailWindow].prefab ).GetComponent<SimUIDetailDialog>();
				// Each constructor sets at most one of the two flags true, so at most one branch
				// can match. With both flags false, the gear Setup runs.
				if ( isMoncoreAbility_ ) {
					detailDialog_.Setup( moncoreAbilityList_,monsterData_ );
				}else if ( isMonsterBurst_ ) {
					detailDialog_.SetupForMoncoreBurst( monsterBurstClass_ );
				}else {
					detailDialog_.Setup( gearData_,isAbility_ );
				}

				Done( null );
				break;
			}
		}

		/// <summary>
		/// 解放処理を行います
		/// </summary>
		public override void cmdRelease() {
			release_();
			Done( null );
		}

		/// <summary>
		/// 保持しているオブジェクトを解放する
		/// </summary>
		protected override void OnDestroy() {
			release_();
			base.OnDestroy();
		}

		/// <summary>
		/// 保持しているオブジェクトを解放する
		/// </summary>
		protected void release_() {
			// The null check lets cmdRelease and OnDestroy both call this without destroying
			// twice.
			if( detailDialog_ != null ) {
				UnityEngine.Object.Destroy( detailDialog_.gameObject );
				detailDialog_ = null;
			}
		}
	}
}
