/*
 * Runs a hunter's monster burst as a small state machine driven by the hunter's state calls. Each
 * Enter method sets the capability, gauge and opening motion and returns a leave action. The
 * matching update method advances on each call until the animation or cut-in finishes, then
 * returns the hunter to OnIdle. A use counter is shared by the constructor, the enter method and
 * the UI button, and is checked against the limit in the first burst data entry, so a burst can be
 * refused before it starts.
 */
using System;
using UnityEngine;
using System.Linq;
using Rpg.Battle.State;
using Rpg.Battle.Data;
using Rpg.Battle.Widget;
using Simulation;
using Rpg.Battle.Ability;

namespace Rpg.Battle.State
{
	/// <summary>
	/// モンスターバーストステートクラス
	/// </summary>
	public class MonsterBurstState
	{
		/// <summary>
		/// Step of OnMonsterBurst: 0 waits for the opening motion, 1 for the aim loop, 2 for the
		/// cut-in to stop, and any higher value for the final motion.
		/// </summary>
		private int			phase;
		private int			multiple;
		/// <summary>
		/// One bit per joining hunter, taken from its Id; for Id 2 the mask is 4. It is passed with
		/// multiple to EntryMonsterBurstTask.
		/// </summary>
		private uint		joinerMask;
		private float		remainChantTime;
		private int			invokedCount;

		#region プロパティ
		/// <summary>
		/// Stays null when the constructor's conditions fail or no button of that type exists;
		/// UpdateInvokeCount then skips the UI update.
		/// </summary>
		private MonsterBurstButton Button {
			get;
			set;
		}

		public int InvokedCount {
			get { return this.invokedCount; }
		}
		#endregion
		
		/// <summary>
		/// コンストラクタ
		/// (状態追加用にOnInitBattleを組み込めないため、処理をコンストラクタで代替)
		/// </summary>
		public MonsterBurstState( BattleMaster battleMaster, Hunter hunter ) {

			// 自分のプレイヤーがハンターでモンスターバーストレベルが上がっている場合は初期化
			if( hunter.Status.WeaponGimmickLevel > 0 &&
				hunter.Status.IsMyOwn &&
				hunter.Status.Profile.monsterBurstBaseData != null && hunter.Status.Profile.monsterBurstBaseData.Count > 0 ) {
				
				RpgIfButton ifButton = RpgUIManager.ctrlButton.GetButton( RpgIfButtonType.MonsterBurst, 1 );
				if( ifButton != null ) {
					this.Button = ifButton.GetComponent<MonsterBurstButton>();
				}

				// Only the first entry is used, here and in OnMonsterBurstEnter. Passing 0 resets
				// the count and shows the full limit on the button.
				SimJsonGearBurstBaseData monsterBurstData = hunter.Status.Profile.monsterBurstBaseData[ 0 ];
				this.UpdateInvokeCount(
					monsterBurstData,
					hunter,
					0
				);
			}
		}
		// ミスモンスターバースト開始
		public System.Action OnMissMonsterBurstEnter( BattleMaster battleMaster, Hunter hunter, GearType gearType )
		{
			HunterStatus	status = hunter.Status;
			
			// モンスターバーストのゲージをリセット
			status.NowCapability = HunterStatus.Capability.None;
			status.SetBurstGauge( gearType, 0 );
			
			// The motion is clamped, so IsAnimating turns false once it ends, which is what
			// OnMissMonsterBurst waits for before going idle.
			hunter.ChangeMotion( battleMaster, "gearburst_miss", 1.0f, WrapMode.ClampForever );
			System.Action onLeave = () => {};
			
			return onLeave;
		}
		
		// ミスモンスターバースト
		public void OnMissMonsterBurst( BattleMaster battleMaster, Hunter hunter, GearType gearType )
		{
			HunterView		view	= hunter.View;
			
			if( !view.IsAnimating ) {
				hunter.SetState( battleMaster, "OnIdle" );
			}
		}
		
		// モンスターバースト開始
		public System.Action OnMonsterBurstEnter( BattleMaster battleMaster, Hunter hunter )
		{
			HunterStatus		st			= hunter.Status;
			HunterView		view		= hunter.View;
			
			// This capability holds until phase 2 of OnMonsterBurst replaces it with Defence.
			st.NowCapability = HunterStatus.Capability.TargetNoDamage;
			st.SetMonsterBurstGauge( 0 );

			if( null != hunter.Status.Profile.monsterBurstBaseData && 0 < hunter.Status.Profile.monsterBurstBaseData.Count )
			{
				SimJsonGearBurstBaseData monsterBurstData = hunter.Status.Profile.monsterBurstBaseData[ 0 ];
				
				// 使用可能回数を超えている場合は行動出来ないようにする
				if( 0 < monsterBurstData.limitNum && InvokedCount >= monsterBurstData.limitNum ) {
					// A limitNum of zero or less means no limit. With limit 2 and two uses
					// counted, the burst is refused, the hunter goes idle and null is returned
					// instead of a leave action.
					hunter.SetState( battleMaster, "OnIdle" );
					return null;
				}

				// 攻撃回数を更新。
				UpdateInvokeCount(
					monsterBurstData,
					hunter,
					this.InvokedCount + 1
				);
			}

			phase = 0;
			multiple = 1;
			// Only the starting hunter joins here, and multiple starts at 1.
			joinerMask = (1u << hunter.Id);
			
			hunter.ChangeMotion( battleMaster, "gearburst_01_A", 1.0f, WrapMode.ClampForever );
			
			if( view.MbCutinVIew != null ) {
				view.MbCutinVIew.ShowName( true );			// カットインのハンター名を表示
				view.MbCutinVIew.StartCutin( true );		// カットイン始め
			}
			// Stops the cut-in only if it is still running, which covers leaving the state before
			// phase 1 ends it.
			System.Action onLeave = () => {
				if( view.MbCutinVIew != null && view.MbCutinVIew.IsCutin ) {
					view.MbCutinVIew.StartCutin( false );	// カットイン終わり
				}
			};
			
			return onLeave;
		}
		
		// モンスターバースト
		public void OnMonsterBurst( BattleMaster battleMaster, Hunter hunter )
		{
			HunterStatus		status		= hunter.Status;
			HunterView		view		= hunter.View;
			
			switch( phase ) {
			case 0:	// ターゲット捕捉モーション開始
				if( !view.IsAnimating ) {
					// ターゲット捕捉モーション(参考モーション)開始
					hunter.ChangeMotion( battleMaster, "gearburst_01_B_lp", 1.0f, WrapMode.ClampForever );
					phase = 1;
				}
				break;
			case 1:	// ターゲット捕捉モーション終了
				if( !view.IsAnimating ) {
					if( view.MbCutinVIew != null ) {
						view.MbCutinVIew.StartCutin( false );	// カットイン終わり
					}

					// Starts the burst task with the multiple and joinerMask set at enter time.
					GearBurstUtils.EntryMonsterBurstTask( battleMaster, hunter, multiple, joinerMask );
					
					// 撃つモーション開始
					hunter.ChangeMotion( battleMaster, "gearburst_01_C", 1.0f, WrapMode.ClampForever );

					// モンスターバースト演出開始
					hunter.Effector.EffInvokeMonsterBurst( battleMaster, hunter );
					
					phase = 2;
				}
				break;
			case 2:	// タップ獲得アクション
				// Without a cut-in view this phase passes on its first call.
				if( view.MbCutinVIew == null || !view.MbCutinVIew.IsPlaying ) {
					status.NowCapability = HunterStatus.Capability.Defence;
					phase = 3;
				}
				break;
			default:
				if( !view.IsAnimating ) {
					hunter.SetState( battleMaster, "OnIdle" );
				}
				break;
			}
		}

		/// <summary>
		/// モンスターバーストの攻撃回数をUIとハンターステータスに反映
		/// </summary>
		/// <param name="gearburstInfo"></param>
		/// <param name="hunter"></param>
		/// <param name="invokedCnt"></param>
		private void UpdateInvokeCount( SimJsonGearBurstBaseData gearburstInfo, Hunter hunter, int invokedCnt ) {

			// 上限を設定しているか
			int limitNum = gearburstInfo.limitNum;

			// 攻撃回数を設定
			this.invokedCount = invokedCnt;
			// With limit 3 and count 3, remainNum is 0 and the hunter is blocked. With limit 0,
			// remainNum is negative but the block stays off because no limit is set.
			int remainNum = limitNum - this.InvokedCount;
			hunter.Status.IsMonsterBurstBlock = ( 0 < limitNum ) && ( remainNum <= 0 );

			// ボタンが存在する場合は、バーストアタックの可能回数を更新
			if( this.Button != null ) {
				this.Button.LimitNum	= limitNum;
				this.Button.RemainNum	= remainNum;
			}
		}
	}
}
