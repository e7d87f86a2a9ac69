using System;
using UnityEngine;
using DRAROTEC;

namespace Rpg
{
	/// <summary>
	/// AIパターンセレクタクラス
	/// </summary>
	[Serializable]
	public class RpgUnitAiPatternSelector
	{
		/// <summary>
		/// Picks a pattern table by patternId when its HP range, condition and elapsed-time
		/// criteria match; the priority field orders competing selectors.
		/// </summary>
		[SerializeField]
		public int			_patternId;		// パターン ID
		[SerializeField]
		public int			_priority;		// 優先度
		[SerializeField]
		public float		_hpMin;			// HP条件 MIN
		[SerializeField]
		public float		_hpMax;			// HP条件 MAX
		[SerializeField]
		public RpgUnitConditionType		_condition;		// 戦闘状態
		[SerializeField]
		public float		_weakHpMin;		// 瀕死HP条件 MIN
		[SerializeField]
		public float		_weakHpMax;		// 瀕死HP条件 MAX
		[SerializeField]
		public float		_elapsedTime;	// 経過時間

		#region property
		/// <summary>
		/// パターン ID.
		/// </summary>
		public int patternId { get { return _patternId; } }

		/// <summary>
		/// 優先度.
		/// </summary>
		public int priority { get { return _priority; } }

		/// <summary>
		/// HP条件 MIN.
		/// </summary>
		public float hpMin { get { return _hpMin; } }

		/// <summary>
		/// HP条件 MAX.
		/// </summary>
		public float hpMax { get { return _hpMax; } }

		/// <summary>
		/// 戦闘状態.
		/// </summary>
		public RpgUnitConditionType condition { get { return _condition; } }

		/// <summary>
		/// 瀕死HP条件 MIN.
		/// </summary>
		public float weakHpMin { get { return _weakHpMin; } }

		/// <summary>
		/// 瀕死HP条件 MAX.
		/// </summary>
		public float weakHpMax { get { return _weakHpMax; } }

		/// <summary>
		/// 経過時間.
		/// </summary>
		public float elapsedTime { get { return _elapsedTime; } }
		#endregion
	}
}
