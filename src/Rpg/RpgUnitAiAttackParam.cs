using System;
using UnityEngine;

namespace Rpg
{
	/// <summary>
	/// ユニットAI攻撃パラメータクラス
	/// </summary>
	[Serializable]
	public class RpgUnitAiAttackParam
	{
		/// <summary>
		/// Fields are serialized by Unity; callers read them through the properties below.
		/// </summary>
		[SerializeField]
		public int _aiId;						    // AI ID
		[SerializeField]
		public int _biattackId;						//攻撃リストID
		[SerializeField]
		public RpgUnitAiPatternTable[] _patternTables;	// パターンテーブル
		[SerializeField]
		public RpgUnitAiPatternSelector[] _patternSelectors;// パターンセレクタ

		#region property
		/// <summary>
		/// AI ID
		/// </summary>
		public int aiId { get { return _aiId; } }
		
		/// <summary>
		/// Biattack ID
		/// </summary>
		public int biattackId { get { return _biattackId; } }
		
		/// <summary>
		/// パターンテーブル.
		/// </summary>
		public RpgUnitAiPatternTable[] patternTables { get { return _patternTables; } }

		/// <summary>
		/// パターンテーブルを取得します.
		/// </summary>
		/// <returns>The pattern table.</returns>
		/// <param name="patternId">Pattern identifier.</param>
		public RpgUnitAiPatternTable GetPatternTable(int patternId)
		{
			// Array.Find returns null when no table has this patternId, so callers must handle
			// null. If two tables share an ID, only the first in array order is returned.
			return Array.Find(_patternTables, p => p.patternId == patternId);
		}
		
		/// <summary>
		/// パターンセレクタ.
		/// </summary>
		public RpgUnitAiPatternSelector[] patternSelectors { get { return _patternSelectors; } }
		#endregion
	}
}
