/*
 * Starts Struggle from the unit's struggle gauge. Any event whatsoever triggers the check, and a
 * gauge of 1 or more adds RpgUnitConditionStruggle. Update copies the gauge into
 * unit.gauges.rateStruggle every frame. The Struggle condition zeroes the gauge when it ends.
 */
using UnityEngine;

namespace Rpg
{
	/// <summary>
	/// RpgUnit条件トリガー
	/// </summary>
	public class RpgUnitConditionTriggerStruggle : RpgUnitConditionTrigger
	{
		#region Properties
		
		private int							attackedComboCount_			= 0;
		private float						cooldownTime_			= 0;				// クールタイム残り

		#endregion
		
		#region Public Methods
		
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="unit">親プレイヤー</param>
		public RpgUnitConditionTriggerStruggle ( RpgUnit unit )
			: base( unit, RpgUnitConditionType.Struggle )
		{
		}
		
		/// <summary>
		/// 条件トリガー
		/// </summary>
		public override void TriggerEvent ( RpgUnitConditionTriggerEvent evt, object param )
		{
			// While Struggle is active, events are ignored.
			if ( unit.conditionControl.IsCondition( RpgUnitConditionType.Struggle ) )
			{
				return;
			}

			// The event type is not checked; only the gauge level decides.
			if ( unit.param.struggleGauge >= 1 )
			{
				conditionControl.AddCondition( new RpgUnitConditionStruggle( unit ) );
			}
		}

		/// <summary>
		/// アップデート
		/// </summary>
		public override void Update ( )
		{
			cooldownTime_ = Mathf.Max( cooldownTime_ - Time.deltaTime, 0 );

			unit.gauges.rateStruggle = unit.param.struggleGauge;
		}

		#endregion
	}
}
