/*
 * Drives the player-controlled hunter. When auto battle is both enabled and switched on, each
 * phase defers to the inherited NPC logic. Otherwise it acts on the current operation from
 * RpgOperationRecognize. Idle only refreshes gear-burst information.
 */
using UnityEngine;

using Rpg.Battle.Data;

namespace Rpg.Battle.Activity {
	public class HunterActivity : NPCHunterActivity {

		/// <summary>
		/// Starts false, so if auto is already on at the first ControlAction call, the action is
		/// reset once.
		/// </summary>
		bool					prevAutoMode;

		public HunterActivity() {
		}


		//------------------//
		//	状態別				//
		//------------------//

		// 通常状態ルーチン
		public override void IdleAction( BattleMaster battleMaster, Hunter hunter ) {
			// GearBurst
			DispGearBurstInfo( battleMaster, hunter, RpgOperationRecognize.operation );
		}

		public override void RestrictAction( BattleMaster battleMaster, Hunter hunter ) {
			// 自動戦闘
			var context = BattleContext.Instance;
			// In restricted state manual play accepts only Option operations; any other operation
			// just updates gear-burst display.
			if ( context.IsEnableAuto && context.IsAutoMode ) {
				base.RestrictAction( battleMaster, hunter );
				return;
			}

			RpgOperationInfo operation = RpgOperationRecognize.operation;
			if ( operation.type == RpgOperationType.Option ) {
				DecideAction( battleMaster, hunter, operation );
			} else {
				// GearBurst
				DispGearBurstInfo( battleMaster, hunter, operation );
			}
		}

		public override void ControlAction( BattleMaster battleMaster, Hunter hunter ) {
			var context = BattleContext.Instance;
			
			// オート　オンオフ変更時は、行動情報リセット
			if ( context.IsAutoMode != prevAutoMode ) {
				ResetAction( battleMaster, hunter );
				prevAutoMode = context.IsAutoMode;
			}

			// 自動戦闘
			if ( context.IsEnableAuto && context.IsAutoMode ) {
				base.ControlAction( battleMaster, hunter );
			} else {
				DecideAction( battleMaster, hunter, RpgOperationRecognize.operation );
			}
		}

		// トリガ発動時ルーチン

		public override void StartAction( BattleMaster battleMaster, Hunter hunter ) {
			// 自動戦闘
			var context = BattleContext.Instance;
			// Without auto mode, a trigger start does nothing here.
			if ( context.IsEnableAuto && context.IsAutoMode ) {
				base.StartAction( battleMaster, hunter );
			}
		}
	}
}
