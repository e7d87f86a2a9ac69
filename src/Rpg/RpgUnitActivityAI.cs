/*
 * Generates actions for a unit driven by local AI rather than by input, and feeds them through a
 * first-in first-out queue that TransitionState drains into the unit's state machine.
 * SolveOperation tries guarding first and rolls an attack only when guarding did not leave a Guard
 * at the queue head. Attacks are paced by nextAttackTime_, a countdown that is randomised at
 * construction, set to -1 while a combo is queued, and rolled again once the queue is empty. Each
 * dequeued action is also sent to peers through RpgActivityInfo.SendData.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Rpg
{
	/// <summary>
	/// RpgUnitのActivities制御クラス
	/// </summary>
	public class RpgUnitActivityAI
	{
		#region Properties

		private RpgUnit		unit_				= null;				// 親プレイヤー
		private Queue<RpgActivityInfo>	infos_	    = new Queue<RpgActivityInfo>();		// アクティビティ

		public RpgUnit unit
		{
			get{ return unit_; }
		}
		
		public RpgActivityType type
		{
			// Reads the queue head without removing it, and returns None when the queue is empty.
			get{ return infos_.Count > 0 ? infos_.Peek().type : RpgActivityType.None; }
		}

		#endregion
		
		#region Public Methods

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="unit">親プレイヤー</param>
		public RpgUnitActivityAI ( RpgUnit unit )
		{
			unit_			= unit;

            // unit_ must be assigned first, because calculateNextAttack_ reads unit_.param.type.
            calculateNextAttack_(true);
		}

		/// <summary>
		/// アクティビティ処理を更新
		/// </summary>
		public void SolveOperation ( )
		{
			// プレイヤー以外は入力できない
			if ( !unit.isMyAI )
			{
				return;
			}

			bool isEntry = false;

			if ( !isEntry )
			{
				isEntry = solveGuard_();
			}
		
			// A true result from solveGuard_ means a Guard is waiting at the head, so no attack
			// chain is queued this call.
			if ( !isEntry )
			{
				isEntry = solveAttack_();
			}
		}

		/// <summary>
		/// The chance per call is deltaTime / 0.05. At 60 fps (deltaTime ≈ 0.0167) that is about
		/// 0.33 per frame, and any frame of 0.05 s or longer always fires. Only Player units with
		/// attack capability and a full burst gauge qualify.
		/// </summary>
		public bool solveGearBurst_ ( )
		{
			if ( unit.param.type == RpgUnitType.Player &&
			     ( unit.param.capable & ( RpgActivityCapable.Attack | RpgActivityCapable.AttackInput ) ) != 0 &&
			     unit.param.burstGauge >= 1.0f &&
				 UnityEngine.Random.value < UnityEngine.Time.deltaTime / 0.05f )
			{
				infos_.Enqueue( new RpgActivityInfo{ type = RpgActivityType.GearBurst } );
				return true;
			}

			return false;
		}

		/// <summary>
		/// Player units only. While locked on and not guarding, each call queues Guard with chance
		/// deltaTime * 2, about 0.033 per frame at 60 fps, which is roughly half a second on
		/// average. isGuard is set at once so the Guard is not queued twice. Losing lock-on while
		/// guarding queues UnGuard with the same chance.
		/// </summary>
		public bool solveGuard_ ( )
		{
			if ( unit.param.type == RpgUnitType.Player )
			{
				if ( unit.lockonMarker.isLockOn && !unit.activity.isGuard )
				{
					if ( (unit.param.capable & ( RpgActivityCapable.Defence | RpgActivityCapable.DefenceInput )) != 0 &&
					     UnityEngine.Random.value < UnityEngine.Time.deltaTime * 2.0f )
					{
						infos_.Enqueue( new RpgActivityInfo{ type = RpgActivityType.Guard } );
						unit.activity.isGuard = true;
					}
				}
				else if ( !unit.lockonMarker.isLockOn && unit.activity.isGuard &&
						  UnityEngine.Random.value < UnityEngine.Time.deltaTime * 2.0f )
				{
					infos_.Enqueue( new RpgActivityInfo{ type = RpgActivityType.UnGuard } );
					unit.activity.isGuard = false;
				}

				if ( type == RpgActivityType.Guard )
				{
					return true;
				}
			}

			return false;
		}

		public bool solveAttack_ ( )
		{
			if ( nextAttackTime_ > 0 )
			{
				// The countdown is clamped at zero so that the equality test below can fire.
				nextAttackTime_ = Mathf.Max( nextAttackTime_ - Time.deltaTime, 0 );
			}
			
			if ( nextAttackTime_ == 0 &&
			     ( unit.param.capable & ( RpgActivityCapable.Attack | RpgActivityCapable.AttackInput )) != 0 )
			{
				RpgUnitStateAttackParam param = RpgAttackUtil.CreateRandomAttack( unit, 0 );
				// Returning with the timer still at 0 means the roll is retried on the next call.
				if ( param == null ) return false;
				
				int attackNo = param.attackNo;
				// Each step queues one attack, all sharing the same target array, then picks a
				// follow-up. A Holding attack always continues with nextAttackNo2. Otherwise there
				// is a 70% chance of nextAttackNo1, and failing that a 70% chance of
				// nextAttackNo2. When both links exist, the chain continues with probability 0.7 +
				// 0.3 × 0.7 = 0.91. It stops when the chosen number is 0.
				do
				{
					infos_.Enqueue( new RpgActivityInfo{ type = RpgActivityType.Attack, param = new RpgUnitStateAttackParam{ targetUnitIds = param.targetUnitIds, attackNo = attackNo } } );

					RpgUnitBiattackParam biattackParam = unit.param.GetBiattackParam( attackNo );

					attackNo = 0;
					if ( biattackParam.inputType == RpgBiattackInputType.Holding )
					{
						attackNo = biattackParam.nextAttackNo2;
					}

					if ( attackNo == 0 && UnityEngine.Random.value < 0.7f )
					{
						attackNo = biattackParam.nextAttackNo1;
					}

					if ( attackNo == 0 && UnityEngine.Random.value < 0.7f )
					{
						attackNo = biattackParam.nextAttackNo2;
					}
				}
				while ( attackNo > 0 );

				// A negative value marks a queued combo, and the countdown branch above skips
				// negative values.
				nextAttackTime_ = -1.0f;
				return true;
			}

			// A new delay is rolled only after the whole combo has been consumed, so the wait
			// starts when the queue is empty.
			if ( nextAttackTime_ < 0 && type == RpgActivityType.None )
			{
				calculateNextAttack_();
			}

			return false;
		}

		/// <summary>
		/// アクティビティ状態無効時アクティビティクリア
		/// </summary>
		public void CancelDisableActivities ( )
		{
			// Entries are dropped only from the front. The loop stops at the first entry it keeps,
			// so a disallowed entry behind a kept one stays. UnGuard and None are never dropped.
			while ( infos_.Count > 0 )
			{
				RpgActivityInfo info = infos_.Peek();

				bool isCancel = false;
				switch ( info.type )
				{
				case RpgActivityType.Attack:
				case RpgActivityType.GearBurst:

				case RpgActivityType.Counter:
				case RpgActivityType.Holding:
				case RpgActivityType.Release:
					if ( ( unit.param.capable & ( RpgActivityCapable.Attack | RpgActivityCapable.AttackInput ) ) == 0 )
					{
						// アタック不可能状態のため、アタック系アクションはクリア
						isCancel = true;
					}
					break;

				case RpgActivityType.Guard:
				case RpgActivityType.Dodge:
					if ( (unit.param.capable & (RpgActivityCapable.Defence|RpgActivityCapable.DefenceInput)) == 0 )
					{
						// ディフェンス不可能状態のため、ディフェンス系アクションはクリア
						isCancel = true;
					}
					break;
				}

				if ( isCancel )
				{
					infos_.Dequeue();
				}
				else
				{
					break;
				}
			}
		}
		
		/// <summary>
		/// ステート遷移
		/// </summary>
		public void TransitionState ( )
		{
			// プレイヤー以外は入力できない
			if ( !unit.isMyAI )
			{
				return;
			}

			// The checks run one after another and each re-reads the head, so several entries can
			// be consumed in one call, but only in the order of these checks. They test only the
			// Attack and Defence flags, so an entry queued under AttackInput or DefenceInput waits
			// at the head and blocks everything behind it.
			if ( type == RpgActivityType.Attack &&
			     ( unit.param.capable & RpgActivityCapable.Attack ) != 0 )
			{
				RpgActivityInfo info = infos_.Dequeue();
				unit.stateMachine.ChangeState(RpgUnitStateType.Attack, info.param);
				info.SendData( unit.unitId );
			}

			if ( type == RpgActivityType.Guard &&
			     ( unit.param.capable & RpgActivityCapable.Defence ) != 0 )
			{
				RpgActivityInfo info = infos_.Dequeue();
				unit.stateMachine.ChangeState( RpgUnitStateType.Guard, info.param );
				info.SendData( unit.unitId );
			}

			if ( type == RpgActivityType.UnGuard )
			{
				RpgActivityInfo info = infos_.Dequeue();
				// UnGuard changes no state, because isGuard was already cleared when it was
				// queued.
				info.SendData( unit.unitId );
			}

			if ( type == RpgActivityType.Dodge &&
			     ( unit.param.capable & RpgActivityCapable.Defence ) != 0 )
			{
				RpgActivityInfo info = infos_.Dequeue();
				unit.stateMachine.ChangeState( RpgUnitStateType.Dodge, info.param );
				info.SendData( unit.unitId );
			}
			
			if ( type == RpgActivityType.GearBurst &&
			     ( unit.param.capable & RpgActivityCapable.Attack ) != 0 )
			{
				RpgActivityInfo info = infos_.Dequeue();
				unit.stateMachine.ChangeState(RpgUnitStateType.GearBurst, info.param);
				info.SendData( unit.unitId );
			}

			if ( type == RpgActivityType.Counter &&
			     ( unit.param.capable & RpgActivityCapable.Attack ) != 0 )
			{
				RpgActivityInfo info = infos_.Dequeue();
				unit.stateMachine.ChangeState(RpgUnitStateType.Counter, info.param);
				info.SendData( unit.unitId );
			}

			if ( type == RpgActivityType.Holding &&
			     ( unit.param.capable & RpgActivityCapable.Attack ) != 0 )
			{
				RpgActivityInfo info = infos_.Dequeue();
				unit.stateMachine.ChangeState(RpgUnitStateType.Holding, info.param);
				info.SendData( unit.unitId );
			}

			if ( type == RpgActivityType.Release &&
			     ( unit.param.capable & RpgActivityCapable.Attack ) != 0 )
			{
				RpgActivityInfo info = infos_.Dequeue();
				unit.stateMachine.ChangeState(RpgUnitStateType.Attack, info.param);
				info.SendData( unit.unitId );
			}
		}

		#endregion

        #region Private Methods

        private int nextAttackNo_ = 0;
        /// <summary>
        /// A positive value counts down, 0 means an attack may be rolled, and a negative value
        /// means a combo is queued.
        /// </summary>
        private float nextAttackTime_ = 0;

        /// <summary>
        /// Enemies use an 8 second base and all other units use 4. The first roll is anywhere from
        /// 0 to the base, so units do not all start attacking together. Later rolls fall between
        /// 80% and 100% of the base; for an enemy that is 6.4 to 8 seconds.
        /// </summary>
        private void calculateNextAttack_(bool isFirst=false)
        {
            float duration = 4;

            if (unit_.param.type == RpgUnitType.Enemy)
            {
                duration = 8;
            }

            if ( isFirst )
            {
                nextAttackTime_ = duration * UnityEngine.Random.value;
            }
            else
            {
                nextAttackTime_ = duration * ( 1 - UnityEngine.Random.value * 0.2f );
            }
        }

		#endregion
	}
}
