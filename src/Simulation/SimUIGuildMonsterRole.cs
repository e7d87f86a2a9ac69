/*
 * Fills one role summary row from a position's info record.
 */
using UnityEngine;
using DRAROTEC;


namespace Simulation
{
	public class SimUIGuildMonsterRole : MonoBehaviour
	{
		public void Setup (SimGuildFormationInfo info)
		{
			_labelWave.text = info.waveString;
			_labelAssign.text = info.numString;
			// Yellow marks a position with fewer monsters assigned than its wave value.
			_labelAssign.color = info.num < info.wave ? Color.yellow : Color.white;
			_labelLimit.text = info.limitString;
			_labelAttackRate.text = info.attackRateString;
			_labelHpRate.text = info.hpRateString;
			_tag.Setup (info.position);
		}
		
		public void SetupPvP (SimGuildFormationInfo info)
		{
			// Overwrites the limit text with the raw number, so a General row shows its stored
			// limit instead of the unlimited text set by Setup.
			_labelLimit.text = info.limit.ToString();
		}
		
		[SerializeField] UILabel _labelWave;
		[SerializeField] UILabel _labelAssign;
		[SerializeField] UILabel _labelLimit;		
		[SerializeField] UILabel _labelAttackRate;	
		[SerializeField] UILabel _labelHpRate;		
		[SerializeField] SimUIGuildMonsterTag _tag;
	}
}
