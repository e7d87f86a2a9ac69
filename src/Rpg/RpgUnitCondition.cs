using UnityEngine;

namespace Rpg
{
	/// <summary>
	/// RpgUnit条件変数親クラス
	/// </summary>
	public class RpgUnitCondition
	{
		#region Properties

		private RpgUnit				unit_									= null;				// 親ユニット
		private RpgUnitConditionType	type_									= RpgUnitConditionType.None;		// 条件の種類
		private bool					isDestroyed_							= false;		// 破棄済みフラグ

		/// <summary>
		/// 所属ユニット
		/// </summary>
		public RpgUnit unit
		{
			get{ return unit_; }
		}

		/// <summary>
		/// 条件の種類
		/// </summary>
		public RpgUnitConditionType type
		{
			get{ return type_; }
			set{ type_ = value; }
		}
	
		/// <summary>
		/// 条件完了判定
		/// </summary>
		public bool isDone
		{
			get;
			set;
		}

		#endregion

		#region Public Methods
		
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public RpgUnitCondition ( RpgUnit unit, RpgUnitConditionType type )
		{
			unit_				= unit;
			type_				= type;
		}
		
		/// <summary>
		/// 開始処理
		/// </summary>
		public virtual void Start ( ) {}

		/// <summary>
		/// アップデート
		/// </summary>
		public virtual void Update ( ) {}

		/// <summary>
		/// 破壊処理
		/// </summary>
		public virtual void OnDestroy ( ) {}

		/// <summary>
		/// 破壊する
		/// </summary>
		public void Destroy ( )
		{
			// Called more than once, it runs OnDestroy only the first time. A condition that
			// finishes by itself sets isDone without OnDestroy, and the control then calls
			// Destroy.
			if ( !isDestroyed_ )
			{
				OnDestroy();

				isDestroyed_ = true;
				isDone = true;
			}
		}
		
		#endregion
	}

	/// <summary>
	/// RpgUnit条件変数ストラクトの親クラス
	/// </summary>
	public class RpgUnitConditionTrigger
	{
		#region Properties

		private RpgUnit				unit_									= null;				// 親プレイヤー
		private RpgUnitConditionType	type_				= RpgUnitConditionType.None;		// 条件の種類

		/// <summary>
		/// 親プレイヤー
		/// </summary>
		public RpgUnit unit
		{
			get{ return unit_; }
		}
		
		public RpgUnitConditionControl conditionControl
		{
			get{ return unit_.conditionControl; }
		}

		public RpgUnitConditionType type
		{
			get{ return type_; }
			set{ type_ = value; }
		}
		
		#endregion
		
		#region Public Methods
		
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="unit">親プレイヤー</param>
		public RpgUnitConditionTrigger ( RpgUnit unit, RpgUnitConditionType type )
		{
			unit_				= unit;
			type_				= type;
		}

		/// <summary>
		/// 条件トリガー
		/// </summary>
		public virtual void TriggerEvent ( RpgUnitConditionTriggerEvent evt, object param ) {}

		/// <summary>
		/// アップデート
		/// </summary>
		public virtual void Update ( ) {}
		
		#endregion
	}
}
