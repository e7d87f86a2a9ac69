/*
 * Timed AngryProto condition. Start sets a 12 second timer and tells unit.component to switch to
 * AngryProto. Update subtracts the frame time until the timer runs out and then sets isDone.
 * RpgUnitConditionControl.Update then destroys it, and OnDestroy switches the component back to
 * None.
 */
using UnityEngine;

namespace Rpg
{
	/// <summary>
	/// RpgUnit条件変数ストラクト
	/// </summary>
	public class RpgUnitConditionAngryProto : RpgUnitCondition
	{
		#region Properties
		
		private RpgUnit		unit_					= null;				// 親プレイヤー
		private float		time_					= 0;				// 継続時間

		#endregion
		
		#region Public Methods
		
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public RpgUnitConditionAngryProto ( RpgUnit unit )
			: base( unit, RpgUnitConditionType.AngryProto )
		{
		}

		/// <summary>
		/// 開始処理
		/// </summary>
		public override void Start ( )
		{
			time_ = 12;
			unit.component.ChangeCondition( RpgUnitConditionType.AngryProto );
		}

		/// <summary>
		/// アップデート
		/// </summary>
		public override void Update ( )
		{
			time_ -= Time.deltaTime;
			if ( time_ <= 0 )
			{
				// The controller sees isDone in the same Update pass, then destroys and removes
				// this condition.
				isDone = true;
			}
		}

		/// <summary>
		/// 破壊処理
		/// </summary>
		public override void OnDestroy ( )
		{
			unit.component.ChangeCondition( RpgUnitConditionType.None );
		}

		#endregion
	}
}
