/*
 * Holds a result code, message and status plus breed results. Arrays start at length zero and
 * breedData as a new instance, so none of them begins null.
 */
namespace Simulation
{
	public class SimJsonBreedMonster
	{
		public int res;

		public string msg = string.Empty;

		public int stat;

		public SimJsonBreedMonsterData breedData = new SimJsonBreedMonsterData();

		public bool isGreate;

		public SimJsonMultiRewardData[] multiReward = new SimJsonMultiRewardData[0];

		public string skillGain = string.Empty;

		public string skillLvup = string.Empty;

		public string noSkillItem = string.Empty;

		public int[] getSkillId = new int[0];
	}
}
