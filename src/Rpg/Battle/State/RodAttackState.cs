using UnityEngine;
using Rpg.Battle.Data;

namespace Rpg.Battle.State
{
	/// <summary>
	/// ロッド:通常攻撃の状態クラス
	/// </summary>
	public partial class RodAttackState : HunterAttackState
	{
		/// <summary>
		/// ギアバーストID
		/// </summary>
		int gearBurstId;
		/// <summary>
		/// 魔法発動メッセージ
		/// </summary>
		string msgSkill;
	}
}
