/*
 * Quest result model holding experience, gold and guild experience, boss, completion and daily
 * rewards, and arrays of further rewards, drops and other players. It also holds before/after
 * pairs for level, experience and next-level experience, and max-up counts for stamina, cost and
 * friends. Clear and best times, record and continue flags, and time-bonus and no-continue gold
 * and rewards round it out. Every reference field starts as a new object or a zero-length array,
 * so none is null until code assigns one. Ints start at 0 and bools at false.
 */
using DRAROTEC;
#pragma warning disable 219 // 代入されたけど使用されない警告を無視
namespace Simulation {
	public class SimJsonQuestResultData {
		public int exp = 0;
		public int questId = 0;
		public int gold = 0;
		public int guildExp = 0;
		public SimJsonMultiRewardData bossReward = new SimJsonMultiRewardData();
		public SimJsonRewardData compReward = new SimJsonRewardData();
		public SimJsonRewardData dayReward = new SimJsonRewardData();
		public SimJsonRewardData[] advReward = new SimJsonRewardData[0];
		public SimJsonRewardData[] dropItems = new SimJsonRewardData[0];
		public string scenario = "";
		public SimJsonPlayerData[] stranger = new SimJsonPlayerData[0];
		public int beforeLevel = 0;
		public int beforeExp = 0;
		public int beforeExpNext = 0;
		public int afterLevel = 0;
		public int afterExp = 0;
		public int afterExpNext = 0;
		public int staminaMaxUp = 0;
		public int costMaxUp = 0;
		public int friendMaxUp = 0;
		public int gearPresentNum = 0;
		public SimJsonFirstFaceBonusData[] firstFaceBonus = new SimJsonFirstFaceBonusData[0];
		public int clearTime = 0;
		public int bestTime = 0;
		public int bestTimeGuildMember = 0;
		public bool isNewRecord = false;
		public bool isContinue = false;
		public bool isNoContinueBonus = false;
		public int noContinueGold = 0;
		public SimJsonRewardData[] noContinueReward = new SimJsonRewardData[0];
		public bool isTimeBonus = false;
		public int timeColor = 0;
		public int timeGrade = 0;
		public int timeBonusGold = 0;
		public bool isClearTimeBonus = false;
		public SimJsonRewardData[] timeBonusReward = new SimJsonRewardData[0];
		public SimJsonResultSupportItemData supportItem = new SimJsonResultSupportItemData();
		public bool isPremiumMultiGold = false;
		public bool isPremiumMultiReward = false;
		public bool isGearCategoryBonus = false;
	}
} // end namespace Simulation
