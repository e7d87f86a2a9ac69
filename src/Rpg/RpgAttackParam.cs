/*
 * Input to RpgAttackJudge: attacker id, target ids, attack number and grade.
 */
using UnityEngine;

namespace Rpg
{
	public class RpgAttackParam
	{
		public int attackUnitId;
		public int[] targetUnitIds;
		public int attackNo;
		public int grade;
	}
}
