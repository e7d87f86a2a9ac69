using System;
using UnityEngine;

namespace Rpg
{
	/// <summary>
	/// AIパターンテーブルの行を表すクラス
	/// </summary>
	[Serializable]
	public class RpgUnitAiPatternRow
	{
		/// <summary>
		/// One step of a pattern: the attack to use by name and the interval attached to it.
		/// </summary>
		[SerializeField]
		public string	_attackName;	// 攻撃名称
		[SerializeField]
		public float	_interval;		// インターバル
		
		#region property
		/// <summary>
		/// 攻撃名称.
		/// </summary>
		public string attackName { get { return _attackName; } }
		
		/// <summary>
		/// インターバル.
		/// </summary>
		public float interval { get { return _interval; } }
		#endregion
	}
}
