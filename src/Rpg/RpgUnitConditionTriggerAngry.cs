/*
 * Starts Angry after repeated hits. Each Attacked event adds a 5 second timer, Update counts the
 * timers down and removes expired ones, and seven live timers start the condition. For example,
 * seven hits within 5 seconds trigger it. After that there is a 15 second cooldown and the timers
 * are cleared.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Rpg
{
	/// <summary>
	/// RpgUnit条件トリガー
	/// </summary>
	public class RpgUnitConditionTriggerAngry : RpgUnitConditionTrigger
	{
		#region Properties
		
		private RpgUnit						unit_					= null;				// 親プレイヤー
		private float						cooldownTime_			= 0;				// クールタイム残り
		private List<float>					attackedTimes_			= new List<float>();// 被ダメ時間

		#endregion
		
		#region Public Methods
		
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="unit">親プレイヤー</param>
		public RpgUnitConditionTriggerAngry ( RpgUnit unit )
			: base( unit, RpgUnitConditionType.Angry )
		{
		}
		
		/// <summary>
		/// 条件トリガー
		/// </summary>
		public override void TriggerEvent ( RpgUnitConditionTriggerEvent evt, object param )
		{
			// Events that arrive while Angry is active are not recorded at all.
			if ( unit.conditionControl.IsCondition( RpgUnitConditionType.Angry ) )
			{
				return;
			}

			if ( evt == RpgUnitConditionTriggerEvent.Attacked )
			{
				attackedTimes_.Add( 5 );
				// Hits during the cooldown are still recorded, so the first hit after the cooldown
				// can trigger at once if seven timers are still live.
				if ( cooldownTime_ <= 0 && attackedTimes_.Count >= 7 )
				{
					conditionControl.AddCondition( new RpgUnitConditionAngry( unit ) );
					cooldownTime_ = 15;
					attackedTimes_.Clear();
				}
			}
		}

		/// <summary>
		/// アップデート
		/// </summary>
		public override void Update ( )
		{
			// The cooldown stops at 0, which the check at or below 0 relies on.
			cooldownTime_ = Mathf.Max( cooldownTime_ - Time.deltaTime, 0 );

			for ( int i = 0; i < attackedTimes_.Count; i++ )
			{
				attackedTimes_[i] -= Time.deltaTime;
			}

			attackedTimes_.RemoveAll( ( p ) => { return p <= 0; } );
		}

		#endregion
	}
}
