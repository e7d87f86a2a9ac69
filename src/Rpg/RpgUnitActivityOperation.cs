/*
 * Turns the player's recognised input into one pending action for the local unit. SolveOperation
 * reads the current RpgOperationRecognize.operation, and SolveOperationCore maps it into info_,
 * replacing any earlier pending request. CancelDisableActivities drops the pending action when its
 * capability is lost. TransitionState sends the action to peers, changes the state machine and
 * resets info_ to the shared RpgActivityInfo.None. Attack inputs consult unit.activity to choose
 * the follow-up attack and its kind: plain, counter, holding or release.
 */
using UnityEngine;

namespace Rpg
{
	/// <summary>
	/// RpgUnitのActivities制御クラス
	/// </summary>
	public class RpgUnitActivityOperation
	{
		#region Properties

		private RpgUnit		unit_				= null;				// 親プレイヤー
		/// <summary>
		/// This single slot holds the pending action. It is set to RpgActivityInfo.None in the
		/// constructor and after each use.
		/// </summary>
		private RpgActivityInfo	info_	        = null;				// アクティビティ
		private RpgActivityCapable	capable_	= RpgActivityCapable.None; // 現在のアクティビティ許容(外部からの値との組み合わせ)

		public RpgUnit unit
		{
			get{ return unit_; }
		}
		
		public RpgActivityType type
		{
			get{ return info_.type; }
		}

		#endregion
		
		#region Public Methods
		
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="unit">親プレイヤー</param>
		public RpgUnitActivityOperation ( RpgUnit unit )
		{
			unit_			= unit;
			info_			= RpgActivityInfo.None;
		}

		/// <summary>
		/// アクティビティ処理を更新
		/// </summary>
		public void SolveOperation ( )
		{
			RpgOperationInfo operation = RpgOperationRecognize.operation;

			SolveOperationCore( operation );
		}

		public void SolveOperationCore ( RpgOperationInfo operation )
		{
			switch ( operation.type )
			{
			case RpgOperationType.Attack:
			case RpgOperationType.Release:
				// Either the full attack flag or the input-only flag allows a request. Whether it
				// is carried out is decided later in TransitionState.
				if ( ( unit.param.capable & ( RpgActivityCapable.Attack | RpgActivityCapable.AttackInput ) ) != 0 )
				{
                    RpgUnitBiattackParam nextAttack = unit.activity.GerNextBiattack(operation.buttonNo);
					// No follow-up is defined for this button, so the pending action stays
					// unchanged.
					if ( nextAttack == null )
					{
						return;
					}

					// This is null when no attack is in progress.
					RpgUnitBiattackParam currentAttack = unit.activity.attackParam != null ? unit.param.GetBiattackParam( unit.activity.attackParam.attackNo ) : null;

					// Release inputs match only Release follow-ups, and every other attack input
					// skips them. For example, tapping when the next link is a Release does
					// nothing.
					if ( operation.type == RpgOperationType.Release && nextAttack.inputType != RpgBiattackInputType.Release )
					{
						return;
					}

					if ( operation.type != RpgOperationType.Release && nextAttack.inputType == RpgBiattackInputType.Release )
					{
						return;
					}

					switch ( nextAttack.inputType )
					{
					case RpgBiattackInputType.Touch:
					// Touch and any unlisted input type become a plain Attack.
					default:
						info_ = new RpgActivityInfo{ type = RpgActivityType.Attack, param = getNextAttackParam_( operation.buttonNo ) };
						break;

					case RpgBiattackInputType.Counter:
						// Uses the spAttackTime of the attack in progress if there is one, and
						// otherwise that of the next attack.
						info_ = new RpgActivityInfo{ type = RpgActivityType.Counter, param = new RpgUnitStateCounterParam{ attackParam = getNextAttackParam_( operation.buttonNo ), spAttackTime = ( currentAttack != null ? currentAttack.spAttackTime : nextAttack.spAttackTime ) } };
						break;

					case RpgBiattackInputType.Holding:
						info_ = new RpgActivityInfo{ type = RpgActivityType.Holding, param = new RpgUnitStateHoldingParam{ attackParam = getNextAttackParam_( operation.buttonNo ), spAttackTime = ( currentAttack != null ? currentAttack.spAttackTime : nextAttack.spAttackTime ) } };
						break;

					case RpgBiattackInputType.Release:
						// A Release is accepted only while the unit is in the Holding state, with
						// numHolding used as the grade. Otherwise info_ is left unchanged.
						RpgUnitStateHolding holding = unit.stateMachine.currentState as RpgUnitStateHolding;
						if ( holding != null )
						{
							info_ = new RpgActivityInfo{ type = RpgActivityType.Release, param = getNextAttackParam_( operation.buttonNo, holding.numHolding ) };
						}
						break;
					}
				}
				break;

			case RpgOperationType.Dodge:
				if ( ( unit.param.capable & ( RpgActivityCapable.Defence | RpgActivityCapable.DefenceInput ) ) != 0 )
				{
					info_ = new RpgActivityInfo{ type = RpgActivityType.Dodge };
				}
				break;

			case RpgOperationType.GearBurst:
				if ( ( unit.param.capable & ( RpgActivityCapable.Attack | RpgActivityCapable.AttackInput ) ) != 0 &&
				     unit.param.burstGauge >= 1.0f )
				{
					info_ = new RpgActivityInfo{ type = RpgActivityType.GearBurst };
				}
				break;
			}

			// Guard is handled after the switch. While isGuard is set, any other input, or a Guard
			// without defence capability, replaces whatever was just chosen with UnGuard. For
			// example, pressing attack while guarding yields UnGuard for that call. isGuard
			// changes at request time, before TransitionState runs.
			if ( operation.type == RpgOperationType.Guard &&
			     ( unit.param.capable & ( RpgActivityCapable.Defence | RpgActivityCapable.DefenceInput ) ) != 0 )
			{
				if ( !unit.activity.isGuard )
				{
					info_ = new RpgActivityInfo{ type = RpgActivityType.Guard };
					unit.activity.isGuard = true;
				}
			}
			else if ( unit.activity.isGuard ) 
			{
				info_ = new RpgActivityInfo{ type = RpgActivityType.UnGuard };
				unit.activity.isGuard = false;
			}
		}

		/// <summary>
		/// アクティビティ状態無効時アクティビティクリア
		/// </summary>
		public void CancelDisableActivities ( )
		{
			// This uses the same categories as the AI controller. UnGuard and None are never
			// cleared.
			bool isCancel = false;
			switch ( info_.type )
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
				info_ = RpgActivityInfo.None;
			}
		}
		
		/// <summary>
		/// ステート遷移
		/// </summary>
		public void TransitionState ( )
		{
			// Once a branch runs, info_ becomes None and the later checks fail, so at most one
			// action is applied per call. Peers are notified before the local state change. An
			// action whose Attack or Defence flag is off stays pending until it is allowed,
			// cancelled or replaced.
			if ( info_.type == RpgActivityType.Attack &&
			     ( unit.param.capable & RpgActivityCapable.Attack ) != 0 )
			{
				info_.SendData(unit.unitId);

				unit.stateMachine.ChangeState(RpgUnitStateType.Attack, info_.param);
				info_ = RpgActivityInfo.None;
			}

			// A Guard stays pending while the unit is already in the Guard state.
			if ( info_.type == RpgActivityType.Guard &&
			     ( unit.param.capable & RpgActivityCapable.Defence ) != 0 &&
			     unit.stateMachine.stateType != RpgUnitStateType.Guard )
			{
				info_.SendData(unit.unitId);

				unit.stateMachine.ChangeState(RpgUnitStateType.Guard, info_.param);
				info_ = RpgActivityInfo.None;
			}

			// UnGuard needs no capability and only notifies peers.
			if ( info_.type == RpgActivityType.UnGuard )
			{
				info_.SendData(unit.unitId);

				info_ = RpgActivityInfo.None;
			}

			if ( info_.type == RpgActivityType.Dodge &&
			     ( unit.param.capable & RpgActivityCapable.Defence ) != 0 )
			{
				info_.SendData(unit.unitId);

				unit.stateMachine.ChangeState(RpgUnitStateType.Dodge, info_.param);
				info_ = RpgActivityInfo.None;
			}
			
			if ( info_.type == RpgActivityType.GearBurst &&
			     ( unit.param.capable & RpgActivityCapable.Attack ) != 0 )
			{
				info_.SendData(unit.unitId);

				unit.stateMachine.ChangeState(RpgUnitStateType.GearBurst, info_.param);
				info_ = RpgActivityInfo.None;
			}

			if ( info_.type == RpgActivityType.Counter &&
			     ( unit.param.capable & RpgActivityCapable.Attack ) != 0 )
			{
				info_.SendData(unit.unitId);

				unit.stateMachine.ChangeState(RpgUnitStateType.Counter, info_.param);
				info_ = RpgActivityInfo.None;
			}

			if ( info_.type == RpgActivityType.Holding &&
			     ( unit.param.capable & RpgActivityCapable.Attack ) != 0 )
			{
				info_.SendData(unit.unitId);

				unit.stateMachine.ChangeState(RpgUnitStateType.Holding, info_.param);
				info_ = RpgActivityInfo.None;
			}

			if ( info_.type == RpgActivityType.Release &&
			     ( unit.param.capable & RpgActivityCapable.Attack ) != 0 )
			{
				info_.SendData(unit.unitId);

				unit.stateMachine.ChangeState(RpgUnitStateType.Attack, info_.param);
				info_ = RpgActivityInfo.None;
			}
		}
		
		#endregion

		#region Private Methods
		
		/// <summary>
		/// 次のバイアタック用のパラメータを生成して返す
		/// </summary>
		private RpgUnitStateAttackParam getNextAttackParam_ ( int buttonNo, int grade = 0 )
		{
			// With no attack in progress, a random attack for the button is created. Otherwise the
			// next link in the combo is used and keeps the current target ids.
			if ( unit.activity.attackParam == null )
			{
				return RpgAttackUtil.CreateRandomAttack( unit, buttonNo, grade );
			}

			var nextAttack = unit.activity.GerNextBiattack( buttonNo );			
			if ( !DRAROTEC.SysDebug.Verify( nextAttack != null ) )
			{
				// If Verify fails, null is returned, so the queued action carries a null param.
				return null;
			}

			return new RpgUnitStateAttackParam{ targetUnitIds = unit.activity.attackParam.targetUnitIds, attackNo = nextAttack.attackNo, grade = grade };
		}

		#endregion
	}
}
