/*
 * A plain container for a large response that bundles a result code, status, message and hash with
 * many typed base-data arrays and two nested objects. It has no methods. Every member is a public
 * field given a non-null default at construction. Code walking a fresh instance can therefore
 * iterate each array, even when it is empty, and read into levelBaseData and guildBase without
 * null checks.
 */
namespace Simulation
{
	public class SimJsonGameBaseData
	{
		/// <summary>
		/// The same res, stat and msg trio that the request classes in this namespace read as
		/// result code, status and error message for their own response types.
		/// </summary>
		public int res;
		public int stat;
		public string msg = string.Empty;
		/// <summary>
		/// A string like the hash in SimJsonGachaQuestList, empty until assigned.
		/// </summary>
		public string hash = string.Empty;
		/// <summary>
		/// The arrays start with zero length, so Length is 0 until a caller assigns a filled array.
		/// Replacing a field swaps the whole array rather than appending to it.
		/// </summary>
		public SimJsonMonsterBaseData[] monster = new SimJsonMonsterBaseData[0];
		public SimJsonMonsterPassiveBaseData[] monsterPassiveBase = new SimJsonMonsterPassiveBaseData[0];
		public SimJsonGearBaseData[] gearBase = new SimJsonGearBaseData[0];
		public SimJsonGearBurstBaseData[] gearBurstBase = new SimJsonGearBurstBaseData[0];
		public SimJsonAbilityBaseData[] abilityBase = new SimJsonAbilityBaseData[0];
		public SimJsonAbilityMoncoreBaseData[] abilityMoncoreBase = new SimJsonAbilityMoncoreBaseData[0];
		public SimJsonGearPotentialBaseData[] gearPotentialBase = new SimJsonGearPotentialBaseData[0];
		public SimJsonGemBaseData[] gemBase = new SimJsonGemBaseData[0];
		public SimJsonOrbBaseData[] orbBase = new SimJsonOrbBaseData[0];
		public SimJsonSoulBaseData[] soulBase = new SimJsonSoulBaseData[0];
		public SimJsonWorldBaseData[] worldBase = new SimJsonWorldBaseData[0];
		/// <summary>
		/// One of only two members that are single objects rather than arrays; guildBase is the
		/// other. Both start as fresh instances rather than null.
		/// </summary>
		public SimJsonLevelBaseData levelBaseData = new SimJsonLevelBaseData();
		/// <summary>
		/// The nine quest arrays, from gachaQuestData to contestQuestData, all share the
		/// SimJsonQuestBaseData element type, so one element type serves every quest category
		/// listed here.
		/// </summary>
		public SimJsonQuestBaseData[] gachaQuestData = new SimJsonQuestBaseData[0];
		public SimJsonQuestBaseData[] eventQuestData = new SimJsonQuestBaseData[0];
		public SimJsonQuestBaseData[] compeQuestData = new SimJsonQuestBaseData[0];
		public SimJsonQuestBaseData[] adventQuestData = new SimJsonQuestBaseData[0];
		public SimJsonQuestBaseData[] gvgQuestData = new SimJsonQuestBaseData[0];
		public SimJsonQuestBaseData[] towerQuestData = new SimJsonQuestBaseData[0];
		public SimJsonQuestBaseData[] regionQuestData = new SimJsonQuestBaseData[0];
		public SimJsonQuestBaseData[] pvpQuestData = new SimJsonQuestBaseData[0];
		public SimJsonQuestBaseData[] contestQuestData = new SimJsonQuestBaseData[0];
		public SimJsonHunterRankBaseData[] hunterRank = new SimJsonHunterRankBaseData[0];
		public SimJsonTickerBaseData[] tickerData = new SimJsonTickerBaseData[0];
		public SimJsonMonsterAffectData[] monsterAffectBase = new SimJsonMonsterAffectData[0];
		public SimJsonTipsBaseData[] tipsBaseData = new SimJsonTipsBaseData[0];
		public SimJsonWebBaseData[] webBaseData = new SimJsonWebBaseData[0];
		public SimJsonOptionSettingBaseData[] optionSettingBase = new SimJsonOptionSettingBaseData[0];
		public SimJsonGearAffectBaseData[] gearAffectBaseData = new SimJsonGearAffectBaseData[0];
		public SimJsonSocialAchievementBaseData[] socialAchievementBaseData = new SimJsonSocialAchievementBaseData[0];
		public SimJsonItemBaseData[] itemBase = new SimJsonItemBaseData[0];
		public SimJsonRequirementBaseData[] requirementBase = new SimJsonRequirementBaseData[0];
		public SimJsonQuestCategoryBaseData[] questCategoryBase = new SimJsonQuestCategoryBaseData[0];
		public SimJsonItemGroupData[] itemGroupBase = new SimJsonItemGroupData[0];
		public SimJsonPremiumPackBaseData[] premiumPackBase = new SimJsonPremiumPackBaseData[0];
		public SimJsonPremiumPackParamBaseData[] premiumPackParamBaseData = new SimJsonPremiumPackParamBaseData[0];
		public SimJsonGuildBaseData guildBase = new SimJsonGuildBaseData();
		public SimJsonBreedMonsterBaseData[] breedMonsterBaseData = new SimJsonBreedMonsterBaseData[0];
		public SimJsonBreedMonsterMaxLevelData[] breedMonsterMaxLevelData = new SimJsonBreedMonsterMaxLevelData[0];
		public SimJsonMonsterLevelUpParamData[] monsterLevelUpParamData = new SimJsonMonsterLevelUpParamData[0];
		public SimJsonBreedMonsterLvupEffectInfo[] breedMonsterLvupEffectInfo = new SimJsonBreedMonsterLvupEffectInfo[0];
		public SimJsonRodInfo[] rodInfo = new SimJsonRodInfo[0];
		public SimJsonOrbSlotLevelupBaseData[] orbSlotLevelupBaseData = new SimJsonOrbSlotLevelupBaseData[0];
		public SimJsonMonsterSkillBaseData[] monsterSkill = new SimJsonMonsterSkillBaseData[0];
		public SimJsonMonsterSkillLvupData[] monsterSkillLvup = new SimJsonMonsterSkillLvupData[0];
		public SimJsonMonsterSkillLvupGearData[] monsterSkillLvupGear = new SimJsonMonsterSkillLvupGearData[0];
		public SimJsonRarityData[] rarityData = new SimJsonRarityData[0];
		public SimJsonGimmickOpenData[] gimmickOpenData = new SimJsonGimmickOpenData[0];
		public SimJsonAbilitySearchData[] abilitySearchData = new SimJsonAbilitySearchData[0];
		/// <summary>
		/// gearAffectEx and gearAffectExInfo are separate arrays of different element types, and
		/// nothing in the class ties their entries together.
		/// </summary>
		public SimJsonGearAffectEx[] gearAffectEx = new SimJsonGearAffectEx[0];
		public SimJsonGearCategoryData[] gearCategory = new SimJsonGearCategoryData[0];
		public SimJsonGearAffectExInfo[] gearAffectExInfo = new SimJsonGearAffectExInfo[0];
	}
}
