/*
 * Holds a unit's condition triggers and its active timed conditions. Triggers receive events
 * through TriggerEvent, tick in Update, and may add conditions through AddCondition. Update then
 * ticks every unfinished condition, destroys the finished ones and removes them from the list.
 * Struggle takes priority: adding it destroys every current condition, and while it is listed, any
 * other addition is ignored.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Rpg
{
	/// <summary>
	/// RpgUnitのConditions制御クラス
	/// </summary>
	public class RpgUnitConditionControl
	{
		#region Properties

		private RpgUnit								unit_					= null;				// 親プレイヤー
		private List<RpgUnitConditionTrigger>		triggers_				= new List<RpgUnitConditionTrigger>();				// コンディショントリガー
		private List<RpgUnitCondition>				conditions_				= new List<RpgUnitCondition>();						// コンディション

		/// <summary>
		/// 親プレイヤー
		/// </summary>
		public RpgUnit unit
		{
			get{ return unit_; }
		}
		
		#endregion
		
		#region Public Methods
		
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="unit">親プレイヤー</param>
		public RpgUnitConditionControl ( RpgUnit unit )
		{
			unit_			= unit;
		}

		/// <summary>
		/// Condition状態
		/// </summary>
		public bool IsCondition ( RpgUnitConditionType type )
		{
			// Conditions destroyed by a Struggle stay in the list until the next Update removes
			// them, so they still count here until then.
			return conditions_.Exists( ( condition ) => { return condition.type == type; } );
		}

		/// <summary>
		/// Conditionのトリガーイベント発生
		/// </summary>
		public void TriggerEvent ( RpgUnitConditionTriggerEvent evt, object param = null )
		{
			foreach ( RpgUnitConditionTrigger trigger in triggers_ )
			{
				trigger.TriggerEvent( evt, param );
			}
		}

		/// <summary>
		/// Condition更新
		/// </summary>
		public void Update ( )
		{
			foreach ( RpgUnitConditionTrigger trigger in triggers_ )
			{
				trigger.Update();
			}

			foreach ( RpgUnitCondition condition in conditions_ )
			{
				if ( !condition.isDone )
				{
					// A condition that finishes during its own Update is destroyed in the same
					// pass. Destroy runs OnDestroy only once per condition.
					condition.Update();
				}

				if ( condition.isDone )
				{
					condition.Destroy();
				}
			}

			// Removal happens only here, so nothing is removed while the loops above are
			// iterating.
			conditions_.RemoveAll( ( condition ) => { return condition.isDone; } );
		}

		/// <summary>
		/// Condition追加
		/// </summary>
		public void AddCondition ( RpgUnitCondition condition )
		{
			if ( condition.type == RpgUnitConditionType.Struggle )
			{
				// ストルグは現在のコンディションをキャンセルして、ストルグを実行
				foreach ( RpgUnitCondition cond in conditions_ )
				{
					// Destroying sets isDone, and the entries are removed on the next Update.
					cond.Destroy();
				}
			}
			else if ( conditions_.Find( ( p ) => { return p.type == RpgUnitConditionType.Struggle; } ) != null )
			{
				return;
			}

			// Start runs before the condition is listed, so its timer is already set on the first
			// Update.
			condition.Start();
			conditions_.Add( condition );
		}

		/// <summary>
		/// Condition Trigger読み込み
		/// </summary>
		public void AddTrigger ( RpgUnitConditionTrigger trigger )
		{
			triggers_.Add( trigger );
		}

		#endregion
	}
}
