/*
 * Starts AngryProto after five Knockdown events, then sets a 20 second cooldown and resets the
 * count. The count never decays with time. Update only runs the cooldown down.
 */
using UnityEngine;

namespace Rpg
{
	/// <summary>
	/// RpgUnit条件トリガー
	/// </summary>
	public class RpgUnitConditionTriggerAngryProto : RpgUnitConditionTrigger
	{
		#region Properties
		
		private int							numKnockdown_			= 0;				// ノックダウン回数
		private float						cooldownTime_			= 0;				// クールタイム残り

		#endregion
		
		#region Public Methods
		
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="unit">親プレイヤー</param>
		public RpgUnitConditionTriggerAngryProto ( RpgUnit unit )
			: base( unit, RpgUnitConditionType.AngryProto )
		{
		}
		
		/// <summary>
		/// 条件トリガー
		/// </summary>
		public override void TriggerEvent ( RpgUnitConditionTriggerEvent evt, object param )
		{
			// Knockdowns that happen while AngryProto is active are not counted.
			if ( unit.conditionControl.IsCondition( RpgUnitConditionType.AngryProto ) )
			{
				return;
			}

			// Knockdowns during the cooldown still add to the count. For example, six knockdowns
			// during the cooldown mean the next one after it triggers at once.
			if ( evt == RpgUnitConditionTriggerEvent.Knockdown )
			{
				numKnockdown_++;
				if ( cooldownTime_ <= 0 && numKnockdown_ >= 5 )
				{
					conditionControl.AddCondition( new RpgUnitConditionAngryProto( unit ) );
					cooldownTime_ = 20;
					numKnockdown_ = 0;
				}
			}
		}

		/// <summary>
		/// アップデート
		/// </summary>
		public override void Update ( )
		{
			cooldownTime_ = Mathf.Max( cooldownTime_ - Time.deltaTime, 0 );
		}

		#endregion
	}
}
