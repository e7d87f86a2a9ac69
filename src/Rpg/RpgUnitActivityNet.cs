/*
 * Replays the actions of a unit controlled elsewhere. Each Receive method turns an incoming packet
 * into an RpgActivityInfo and queues it, and TransitionState drains the queue into the unit's
 * state machine. No capability flags are checked and nothing is sent back. SolveOperation and
 * CancelDisableActivities do nothing, so entries leave the queue only through TransitionState. The
 * isGuard flag is updated when the entry is applied, not when it is received.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Rpg
{
	/// <summary>
	/// RpgUnitのAction制御クラス
	/// </summary>
	public class RpgUnitActivityNet
	{
		#region Properties
		
		private RpgUnit		unit_				= null;				// 親ユニット
		private Queue<RpgActivityInfo>	infos_	    = new Queue<RpgActivityInfo>();		// アクティビティ

		/// <summary>
		/// 親ユニット
		/// </summary>
		public RpgUnit unit
		{
			get{ return unit_; }
		}
		
		/// <summary>
		/// 要求中アクティビティ
		/// </summary>
		public RpgActivityType type
		{
			// Returns the queue head's kind, or None when the queue is empty.
			get{ return infos_.Count > 0 ? infos_.Peek().type : RpgActivityType.None; }
		}

		#endregion

		#region Public Methods
		
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="unit">親ユニット</param>
		public RpgUnitActivityNet ( RpgUnit unit )
		{
			unit_			= unit;
		}

		/// <summary>
		/// 攻撃
		/// </summary>
		public void ReceiveActivityAttack ( RpgSpPacketActivityAttack packet )
		{
			// A sender's Release also arrives through this method, because
			// RpgActivityInfo.SendData sends Release as an attack packet.
			RpgActivityInfo info = new RpgActivityInfo{ type = RpgActivityType.Attack, param = toAttackParam_( packet ) };
			infos_.Enqueue( info );
		}

		/// <summary>
		/// カウンター
		/// </summary>
		public void ReceiveActivityCounter ( RpgSpPacketActivityCounter packet )
		{
			RpgActivityInfo info = new RpgActivityInfo{ type = RpgActivityType.Counter, param = new RpgUnitStateCounterParam{ attackParam = toAttackParam_( packet.attackParam ), spAttackTime = packet.spAttackTime } };
			infos_.Enqueue( info );
		}

		/// <summary>
		/// ホールド
		/// </summary>
		public void ReceiveActivityHolding ( RpgSpPacketActivityHolding packet )
		{
			RpgActivityInfo info = new RpgActivityInfo{ type = RpgActivityType.Holding, param = new RpgUnitStateHoldingParam{ attackParam = toAttackParam_( packet.attackParam ), spAttackTime = packet.spAttackTime } };
			infos_.Enqueue( info );
		}

		/// <summary>
		/// 防御
		/// </summary>
		public void ReceiveActivityGuard ( RpgSpPacketActivityGuard packet )
		{
			// The packet contents are not read here, and param stays null for Guard, UnGuard,
			// Dodge and GearBurst.
			RpgActivityInfo info = new RpgActivityInfo{ type = RpgActivityType.Guard };
			infos_.Enqueue( info );
		}

		/// <summary>
		/// 非防御
		/// </summary>
		public void ReceiveActivityUnGuard ( RpgSpPacketActivityUnGuard packet )
		{
			RpgActivityInfo info = new RpgActivityInfo{ type = RpgActivityType.UnGuard };
			infos_.Enqueue( info );
		}

		/// <summary>
		/// 回避
		/// </summary>
		public void ReceiveActivityDodge ( RpgSpPacketActivityDodge packet )
		{
			RpgActivityInfo info = new RpgActivityInfo{ type = RpgActivityType.Dodge };
			infos_.Enqueue( info );
		}

		/// <summary>
		/// GearBurst
		/// </summary>
		public void ReceiveActivityGearBurst ( RpgSpPacketActivityGearBurst packet )
		{
			RpgActivityInfo info = new RpgActivityInfo{ type = RpgActivityType.GearBurst };
			infos_.Enqueue( info );
		}

		/// <summary>
		/// アクティビティ処理を更新
		/// </summary>
		public void SolveOperation ( )
		{
		}

		/// <summary>
		/// アクティビティ状態無効時アクティビティクリア
		/// </summary>
		public void CancelDisableActivities ( )
		{
		}
		
		/// <summary>
		/// ステート遷移
		/// </summary>
		public void TransitionState ( )
		{
			// Each check re-reads the head, so several queued entries can be applied in one call,
			// in the order of these checks. Nothing is gated on capability, so received actions
			// play at once.
			if ( type == RpgActivityType.Attack )
			{
				RpgActivityInfo info = infos_.Dequeue();
				unit.stateMachine.ChangeState(RpgUnitStateType.Attack, info.param);
			}

			if ( type == RpgActivityType.Guard )
			{
				// This mirrors the sender, which set isGuard when it queued the Guard.
				unit.activity.isGuard = true;

				RpgActivityInfo info = infos_.Dequeue();
				unit.stateMachine.ChangeState( RpgUnitStateType.Guard, info.param );
			}

			if ( type == RpgActivityType.UnGuard )
			{
				// UnGuard only clears the flag and changes no state.
				unit.activity.isGuard = false;

				infos_.Dequeue();
			}

			if ( type == RpgActivityType.Dodge )
			{
				RpgActivityInfo info = infos_.Dequeue();
				unit.stateMachine.ChangeState( RpgUnitStateType.Dodge, info.param );
			}
			
			if ( type == RpgActivityType.GearBurst )
			{
				RpgActivityInfo info = infos_.Dequeue();
				unit.stateMachine.ChangeState(RpgUnitStateType.GearBurst, info.param);
			}

			if ( type == RpgActivityType.Counter )
			{
				RpgActivityInfo info = infos_.Dequeue();
				unit.stateMachine.ChangeState(RpgUnitStateType.Counter, info.param);
			}

			if ( type == RpgActivityType.Holding )
			{
				RpgActivityInfo info = infos_.Dequeue();
				unit.stateMachine.ChangeState(RpgUnitStateType.Holding, info.param);
			}

			if ( type == RpgActivityType.Release )
			{
				RpgActivityInfo info = infos_.Dequeue();
				unit.stateMachine.ChangeState(RpgUnitStateType.Attack, info.param);
			}
		}
		#endregion

		/// <summary>
		/// Builds a fresh array of exactly numTargetUnit entries. For example, a packet with
		/// numTargetUnit 3 gives a three-element array, and the sender caps this count at four.
		/// </summary>
		private static unsafe RpgUnitStateAttackParam toAttackParam_ ( RpgSpPacketActivityAttack packet )
		{
			var targetUnitIds = new int[packet.numTargetUnit];
			for ( int i = 0; i < targetUnitIds.Length; ++i )
			{
				targetUnitIds[i] = packet.targetUnitIds[i];
			}
			return new RpgUnitStateAttackParam{ targetUnitIds = targetUnitIds, attackNo = packet.attackNo };
		}
	}
}
