/*
 * Advances a monster through its ordered attack pattern, with one ControlAction call per frame.
 * The current order id and step are read from the monster's status on each call and written back
 * only through SetAttackAction. On the first call, or when RestartAction is flagged, a fresh order
 * is chosen at once. Otherwise the class waits for the monster to accept attack input, stamps that
 * moment as the action's end, and once attacks are allowed and the step's interval has passed, it
 * moves to the next step. A step that repeats the previous action type may be skipped if its
 * action permits it.
 */
using UnityEngine;
using Simulation;
using Rpg.Battle.Data;

namespace Rpg.Battle.Activity {
	public class MonsterActivity {

		// 変数 //

		private float					actionEndTime = 0;
		/// <summary>
		/// Set when the end of the current action has been stamped in actionEndTime; cleared after
		/// each new action is issued.
		/// </summary>
		private bool					isUpdateTime = false;
		/// <summary>
		/// Forces the first call to begin the selected order at step 0, even if the id matches the
		/// stored one.
		/// </summary>
		private bool					isFirstTime = true;

		// メソッド //

		public MonsterActivity() {
		}


		//------------------//
		//	状態別				//
		//------------------//

		// 通常状態ルーチン
		public void IdleAction( BattleMaster battleMaster, Monster monster ) {
		}

		// 操作状態ルーチン
		public void ControlActionEnter( BattleMaster battleMaster, Monster monster ) {
		}

		// 操作開始時ルーチン
		public void ControlAction( BattleMaster battleMaster, Monster monster ) {

			if ( RpgDebugFlag.GetFlag( RpgDebugFlagType.AIMonsterActivityOff ) ) {
				return;
			}
			if ( TutorialFlag.GetFlag( TutorialFlagType.AIMonsterActivityOff ) ) {
				return;
			}

			var status = monster.Status;

			var data = status.OrderAttackData;
			int orderAtkId = status.OrderAttackId;
			int orderAtkCount = status.OrderAttackCount;

			int prevActionType = 0;
			SimJsonMonsterActionOrderParamData prevAoData = data.GetActionOrderParam( orderAtkId, orderAtkCount );
			if ( prevAoData != null ) {
				// Kept for the repeat-action check after the next step is chosen.
				prevActionType = prevAoData.actionType;
			}

			// 最初の行動、リスタート行動
			if ( isFirstTime || ( status.NowActionPolicy & MonsterStatus.ActionPolicy.RestartAction ) != 0 ) {
				// バイパス解除で負荷が上がるわりに特にメリットがないので放置
				status.NowActionPolicy &= ~MonsterStatus.ActionPolicy.RestartAction;
				int nextOrderAtkId = monster.SelectOrderAttack( battleMaster );
				//	最初
				//		→すぐに最初の行動を取る
				//	リスタートと重複
				//		→リスタート
				//	リスタートと非重複
				//		→リスタートしない
				if ( isFirstTime || orderAtkId != nextOrderAtkId ) {
					orderAtkId = nextOrderAtkId;
					orderAtkCount = 0;
				} else {
					// 行動パターン再始動
					orderAtkCount = status.OrderAttackData.GetRestartPoint( orderAtkId );
				}
				isFirstTime = false;
			}
			// それ以外
			else {
				// 行動終了
				if ( isUpdateTime == false ) {
					// The end time is stamped only once per action, on the first frame AttackInput
					// is available.
					if ( ( status.NowCapability & MonsterStatus.Capability.AttackInput ) != 0 ) {
						actionEndTime	= Time.time;
						isUpdateTime	= true;
					}
				}

				// 次行動判定
				if ( (isUpdateTime && ( status.NowCapability & MonsterStatus.Capability.Attack ) != 0 ) ) {
					SimJsonMonsterActionOrderParamData aoData = data.GetActionOrderParam( orderAtkId, orderAtkCount );
					if ( aoData != null ) {
						var interval = aoData.interval;
						// 行動間隔設定値が存在し、即時攻撃が無効で、間隔が経過していなければ待機
						if ( 0.0f <= interval &&
						     RpgDebugFlag.GetFlag( RpgDebugFlagType.MonsterSuddenAttack ) == false &&
						     TutorialFlag.GetFlag( TutorialFlagType.MonsterSuddenAttack ) == false &&
							Time.time - actionEndTime < interval
						) {
							// isUpdateTime stays true, so the wait keeps measuring from the same
							// end time on later frames.
							return;
						}
					}
					int nextOrderAtkId = monster.SelectOrderAttack( battleMaster );
					//	指定行動
					//		→次の行動を行う
					//	スタート地点へのジャンプ
					//		→ジャンプ先は指定しないが次の行動を行う
					//	繰り返し
					//		→リスタート
					if ( orderAtkId != nextOrderAtkId ) {
						orderAtkId = nextOrderAtkId;
						orderAtkCount = 0;
					}
					// 無条件ループ
					else if ( ( status.NowActionPolicy & MonsterStatus.ActionPolicy.OrderRestart ) != 0 ) {
						orderAtkCount = data.GetRestartPoint( orderAtkId );
					}
					// 通常攻撃
					else {
						orderAtkCount = data.GetNextCount( orderAtkId, orderAtkCount );
					}
					// Bypass is cleared whenever a new step is chosen on this path.
					status.NowActionPolicy &= ~MonsterStatus.ActionPolicy.Bypass;
				} else {
					return;
				}
			}

			// バイパス・通常攻撃 //

			// 次の行動を取得する
			SimJsonMonsterActionOrderParamData nextAoData = data.GetActionOrderParam( orderAtkId, orderAtkCount );
			// If the next step repeats the previous action type and that action's permission has
			// bit 0 set, the step is advanced once more.
			if ( nextAoData != null && nextAoData.actionType == prevActionType ) {
				SimJsonMonsterActionParamData baData = data.GetActionParam( prevActionType );
				if ( baData != null ) {
					// バイパス不可であれば通常攻撃、バイパス可であれば次を使用する
					if ( ( baData.permission & 1 ) != 0 ) {
						orderAtkCount = data.GetNextCount( orderAtkId, orderAtkCount );
						nextAoData = data.GetActionOrderParam( orderAtkId, orderAtkCount );
					}
				}
			}

			// 決定した次の行動を取る
			if ( nextAoData != null ) {
				// With no step data, no action is issued, and the end-time stamp is still cleared
				// below.
				monster.SetAttackAction( orderAtkId, orderAtkCount );
			}

			// Clearing this makes the next action's end be stamped afresh before another step is
			// taken.
			isUpdateTime = false;
		}
	}
}
