/*
 * Picks random actions for a confused hunter on a timer. ConfusionActionEnter must run first: it
 * arms the one-shot special flag and sets the timer to 3.0, so the first ConfusionAction call acts
 * at once whenever confusionActionInterval is below that. Each later decision waits until the
 * accumulated frame time exceeds the interval. A decision may be a gear burst, drawn from
 * confusionGearBurstProbability, or otherwise a roulette pick among attack, special and guard.
 */
using UnityEngine;
using System;

using Rpg.Battle.Data;

namespace Rpg.Battle.Activity {
	public class ConfusionActivityOld {

		// ローカル定義 //
		private enum ActionType {
			ACTION_NONE,
			ACTION_ATTACK,		// 通常攻撃
			ACTION_SPECIAL,		// 必殺技
			ACTION_GUARD,		// 防御
			ACTION_GEARBURST,	// ギア発動
		}

		// 変数 //

		RpgOperationInfo	operation;		// オペレーション情報 

		/// <summary>
		/// Lets SelectSPAction issue only one special per confusion; ConfusionActionEnter re-arms
		/// it.
		/// </summary>
		bool				test;
		// アクション状態
		int					continuityCnt;			// 通常攻撃の連撃数
		/// <summary>
		/// Counts up by frame time and is reset to zero each time an action is chosen.
		/// </summary>
		float				timer;					// 混乱時のアクション発生タイミング

		// メソッド //

		public ConfusionActivityOld() {
		}


		//------------------//
		//	状態別				//
		//------------------//

		// 混乱開始時ルーチン
		public void ConfusionActionEnter( BattleMaster battleMaster, Hunter hunter ) {
			test = true;

			timer = 3.0f;
			continuityCnt = 0;
		}

		// 混乱行動決定ルーチン
		public void ConfusionAction( BattleMaster battleMaster, Hunter hunter ) {
			BattleJudgment judgment = battleMaster.Judgment;

			BattleRules rule = BattleRules.Instance;

			timer += Time.deltaTime;
			// With an interval of 2.0 and a timer at 1.9, a 0.2-second frame brings the timer to
			// 2.1, so this call goes on to decide.
			if ( timer <= rule.confusionActionInterval ) return;
			

			// ガード状態は強制的にガード状態を解除する
			if ( hunter.Status.IsGuard ) {
				// Returns without zeroing the timer, so the next call, still past the interval,
				// decides an action straight away.
				hunter.SetGuardAction(false);
				return;
			}

			ActionType	actionType = ActionType.ACTION_NONE;
			timer = 0.0f;

			// アクション対象を決める
			var status = hunter.Status;

			// 攻撃属性の決定
			Tuple<int,int>			attackParam = new Tuple<int,int>(0,1);
			// ギアバーストを発動するなら、どのギアを発動するか確定しておく
			int geartype = -1;
			// Takes the lowest-numbered gear whose gauge is full; geartype stays -1 if none is
			// full.
			for ( int i=0; i<4; i++ ) {
				if ( status.IsMaxBurstGauge((GearType)i) ) {
					geartype = i;
					break;
				}
			}
			if ( geartype >= 0 ) {
				// A gear burst is tried only for players or for NPCs whose profile allows it.
				if ( hunter.Status.IsPlayer || hunter.Status.Profile.isNpcGearBurst ) {	// NPCではない、もしくはNPCでギアバーストを発動する場合
					// 確率でギアバースト
					if ( judgment.DecideWithRoulette( rule.confusionGearBurstProbability ) ) {
						actionType = ActionType.ACTION_GEARBURST;
					}
				}
			}

			// The +1 skips ACTION_NONE, so roulette index 0 maps to ACTION_ATTACK, 1 to
			// ACTION_SPECIAL and 2 to ACTION_GUARD.
			if ( actionType == ActionType.ACTION_NONE ) {
				// 行動確率で行動パターン決定
				actionType = (ActionType)(judgment.SelectWithRoulette( rule.confusionActionProbabilities ) + 1);
			}

			switch ( actionType ) {
			case ActionType.ACTION_ATTACK:	// 通常攻撃
				// Each attack advances the combo, wrapping after RarityLv: with RarityLv 3 the
				// combo runs 1, 2, 3, 1.
				if ( ++continuityCnt > status.RarityLv ) {
					continuityCnt = 1;
				}
				attackParam = new Tuple<int,int>(0,continuityCnt);
				hunter.SetAttackAction(attackParam);
				break;
			case ActionType.ACTION_SPECIAL:	// 必殺技
				// A special resets the combo even when the once-only flag stops any special action
				// from being issued.
				continuityCnt = 0;
				SelectSPAction(hunter);
				break;
			case ActionType.ACTION_GUARD:
				continuityCnt = 0;
				hunter.SetGuardAction(true);
				break;
			case ActionType.ACTION_GEARBURST:
				continuityCnt = 0;
				hunter.SetGearBurstAction((GearType)geartype, GearBurstInvokeType.Normal);
				break;
			}
		}


		// 必殺技をする
		private void SelectSPAction( Hunter hunter ) {
			var status = hunter.Status;
			BattleWeapon weapon = status.Profile.option.weaponType;

			// All weapons share the parameter (1, 0) but differ in which hunter action they start.
			var param = new Tuple<int,int>(1,0);
			switch ( weapon ) {
			case BattleWeapon.Sword:	// 剣
				if ( test ) {
					hunter.SetHoldingAction( param );
					test = false;
				}
				break;
			case BattleWeapon.Dagger:	// 短剣
				if ( test ) {
					hunter.SetAttackAction( param );
					test = false;
				}
				break;
			case BattleWeapon.Hammer:	// 槌
				if ( test ) {
					hunter.SetContinuousBeginAction( param );
					test = false;
				}
				break;
			case BattleWeapon.Bow:	// 弓
				if ( test ) {
					hunter.SetContinuousBeginAction( param );
					test = false;
				}
				break;
			case BattleWeapon.Lance:	// ランス
				if ( test ) {
					hunter.SetCounterAction( param );
					test = false;
				}
				break;
			case BattleWeapon.Cannon:	// 大砲
				if ( test ) {
					hunter.SetSequenceAction( param );
					test = false;
				}
				break;
			case BattleWeapon.Rod:		// 杖
				if ( test ) {
					hunter.SetAttackAction( param );
					test = false;
				}
				break;
			}
		}
	}
}
