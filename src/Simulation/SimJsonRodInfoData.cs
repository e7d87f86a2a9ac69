/*
 * Describes one rod info entry: numeric ids and counts, attack entries, stat and aura number
 * lists, and effect and spell text. All arrays and strings start empty rather than null.
 */
namespace Simulation
{
	public class SimJsonRodInfoData
	{
		public int	category;
		public int	iconId;
		public int	limitNum;
		public int	awakeNum;
		public SimJsonRodAttackData[]	attackData = new SimJsonRodAttackData[0];
		public int[]	stat = new int[0];
		public int[]	aura = new int[0];
		public string	effectName = string.Empty;
		public string	effectMessage = string.Empty;
		public string[]	spellMessage = new string[0];
	}
}
