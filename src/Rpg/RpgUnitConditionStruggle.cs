/*
 * Timed Struggle condition. Start sets a 6 second timer and tells unit.component to switch to
 * Struggle. Update subtracts the frame time until the timer runs out and then sets isDone.
 * RpgUnitConditionControl.Update destroys it, and OnDestroy clears the struggle gauge and switches
 * the component back to None.
 */
using UnityEngine;

namespace Rpg
{
	/// <summary>
	/// RpgUnit条件変数ストラクト
	/// </summary>
	public class RpgUnitConditionStruggle : RpgUnitCondition
	{
		#region Properties
		
		private RpgUnit		unit_					= null;				// 親プレイヤー
		private float		time_					= 0;				// 継続時間

		#endregion
		
		#region Public Methods
		
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public RpgUnitConditionStruggle ( RpgUnit unit )
			: base( unit, RpgUnitConditionType.Struggle )
		{
		}

		/// <summary>
		/// 開始処理
		/// </summary>
		public override void Start ( )
		{
			time_ = 6;
			unit.component.ChangeCondition( RpgUnitConditionType.Struggle );
		}

		/// <summary>
		/// アップデート
		/// </summary>
		public override void Update ( )
		{
			time_ -= Time.deltaTime;
			if ( time_ <= 0 )
			{
				isDone = true;
			}
		}

		/// <summary>
		/// 破壊処理
		/// </summary>
		public override void OnDestroy ( )
		{
			// The gauge is zeroed so that RpgUnitConditionTriggerStruggle, which fires at a gauge
			// of 1 or more, does not start Struggle again straight away.
			unit.param.struggleGauge = 0;
			unit.component.ChangeCondition( RpgUnitConditionType.None );
		}

		#endregion
	}
}
