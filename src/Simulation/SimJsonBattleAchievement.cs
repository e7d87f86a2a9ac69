/*
 * Holds the battle-result achievements as one int array, justDamage, which starts empty.
 */
using DRAROTEC;

namespace Simulation
{
	//-------------------------------------------------------------------------
	///	<generate>
	///	</generate>
	///	<summary>戦闘リザルト用の様々な実績</summary>
	//-------------------------------------------------------------------------
	public class SimJsonBattleAchievement
	{
		public int[] 					justDamage			= new int[0];
	}
}
