/*
 * Wraps a value-type factor, fixed at construction, on top of the base state behaviour.
 */
using UnityEngine;

namespace Rpg.Battle
{			
	/// <summary>
	/// 状態に応じた行動を生成する基底クラス
	/// </summary>
	public class StateBehaviour<T> : StateBehaviour where T : struct
	{
		public StateBehaviour(T factor)
		{
			Factor = factor;
		}

		public T Factor
		{
			get; private set;
		}
	}
}
