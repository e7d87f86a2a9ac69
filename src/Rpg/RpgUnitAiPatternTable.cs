using System;
using UnityEngine;

namespace Rpg
{
	/// <summary>
	/// AIパターンテーブルクラス
	/// </summary>
	[Serializable]
	public class RpgUnitAiPatternTable
	{
		/// <summary>
		/// One AI pattern: an ordered list of rows plus the row to resume from.
		/// </summary>
		[SerializeField]
		public int				_patternId;					// パターン ID
		[SerializeField]
		public int				_comebackPoint;				// 復帰パターン
		[SerializeField]
		public RpgUnitAiPatternRow[]	_patternRows;				// パターンテーブル

		#region property
		/// <summary>
		/// パターン ID.
		/// </summary>
		public int patternId { get { return _patternId; } }

		/// <summary>
		/// 復帰パターン.
		/// </summary>
		public int comebackPoint { get { return _comebackPoint; } }
		
		/// <summary>
		/// パターンテーブル.
		/// </summary>
		public RpgUnitAiPatternRow[] patternRows { get { return _patternRows; } }
		#endregion
	}
}
