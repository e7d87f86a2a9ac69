/*
 * Field holder filled and written by SimJsonDegreeDataSerializer; strings default to empty and
 * reward to a fresh SimJsonRewardData.
 */
namespace Simulation
{
	public class SimJsonDegreeData
	{
		public int id;
		public string name = string.Empty;
		public int rarity;
		public int category;
		public string condition = string.Empty;
		public bool isNew;
		public int progress;
		public int progressBase;
		public SimJsonRewardData reward = new SimJsonRewardData();
		public int obtainTime;
	}
}
