/*
 * Holds a battle's setup as the fields that SimJsonBattleParameterDataSerializer reads and writes,
 * one field per JSON key of the same name.
 */
namespace Simulation
{
	public class SimJsonBattleParameterData
	{
		public int questId;

		/// <summary>
		/// Arrays start at length zero and objects as new instances, so SerializeJsonData's Length
		/// loops and nested Serialize calls get non-null input even for keys that were never read.
		/// </summary>
		public SimJsonBattlePlayerData[] battlePlayer = new SimJsonBattlePlayerData[0];

		public SimJsonBattleMonsterSet[] battleMonsterSet = new SimJsonBattleMonsterSet[0];

		public string bgTexture = string.Empty;

		public string bgmNormal = string.Empty;

		public string bgmBoss = string.Empty;

		public SimJsonContinueAdjustData[] continueAdjust = new SimJsonContinueAdjustData[0];

		public bool isLimitedContinue;

		public int limitedContinueType;

		public int continuableNum;

		public bool isGetItemWithoutClear;

		public SimJsonTimeBonusData[] timeBonus = new SimJsonTimeBonusData[0];

		public SimJsonBattleAchievement battleAchievement = new SimJsonBattleAchievement();

		public bool isNoAuto;

		public bool isGvG;

		public bool isSimulation;

		public SimJsonGvGRegulationData[] gvgRegulation = new SimJsonGvGRegulationData[0];

		public SimJsonPvPRivalQuestData pvpRivalQuestData = new SimJsonPvPRivalQuestData();

		public int allowMonsterEscapeNum;

		public SimJsonQuestGearBonusData[] questGearBonus = new SimJsonQuestGearBonusData[0];
	}
}
