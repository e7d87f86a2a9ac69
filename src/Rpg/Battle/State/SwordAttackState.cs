using UnityEngine;

namespace Rpg.Battle.State
{
	/// <summary>
	/// ソード:通常攻撃の状態クラス
	/// </summary>
	public partial class SwordAttackState : HunterAttackState
	{
	}
}
