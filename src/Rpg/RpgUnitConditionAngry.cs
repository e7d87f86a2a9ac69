/*
 * Timed Angry condition. Start sets an 8 second timer and tells unit.component to switch to Angry.
 * Update subtracts the frame time until the timer runs out and then sets isDone.
 * RpgUnitConditionControl.Update then destroys the condition, and OnDestroy switches the component
 * back to None.
 */
using UnityEngine;

namespace Rpg
{
	/// <summary>
	/// RpgUnit条件変数ストラクト
	/// </summary>
	public class RpgUnitConditionAngry : RpgUnitCondition
	{
		#region Properties
		
		private RpgUnit		unit_					= null;				// 親プレイヤー
		private float		time_					= 0;				// 継続時間

		#endregion
		
		#region Public Methods
		
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public RpgUnitConditionAngry ( RpgUnit unit )
			: base( unit, RpgUnitConditionType.Angry )
		{
		}

		/// <summary>
		/// 開始処理
		/// </summary>
		public override void Start ( )
		{
			time_ = 8;
			unit.component.ChangeCondition( RpgUnitConditionType.Angry );
		}

		/// <summary>
		/// アップデート
		/// </summary>
		public override void Update ( )
		{
			time_ -= Time.deltaTime;
			// isDone stays true from here on. The controlling list destroys and removes the
			// condition in the same Update pass.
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
			unit.component.ChangeCondition( RpgUnitConditionType.None );
		}

		#endregion
	}
}
