/*
 * Record of one quest's values: clear count, clear times and names in plain, friend and guild
 * member forms, each with a Multi counterpart, plus stamina, event texts, continue settings and
 * reward data. Every field is initialized, and nested objects start as fresh instances, so readers
 * that skip absent keys still leave nothing null.
 */
using DRAROTEC;
namespace Simulation
{
  public class SimJsonQuestData
  {
    public int             questId = 0;
    public int             numClear = 0;
    public int             clearTime = 0;
    public int             clearTimeMulti = 0;
    public int             friendClearTime = 0;
    public int             friendClearTimeMulti = 0;
    public int             guildMemberClearTime = 0;
    public int             guildMemberClearTimeMulti = 0;
    public int             stamina = 0;
    public string          eventMessage = string.Empty;
    public string          eventLimit = string.Empty;
    public bool            isLimitedContinue = false;
    public int             continuableNum = 0;
    public string          friendName = string.Empty;
    public string          friendNameMulti = string.Empty;
    public string          guildMemberName = string.Empty;
    public string          guildMemberNameMulti = string.Empty;
    public string          scenario = string.Empty;
    public SimJsonQuestQualifyData  QuestQualifyData = new SimJsonQuestQualifyData();
    public SimJsonMultiRewardData  rewardData = new SimJsonMultiRewardData();
    public int             rewardIcon = 0;
    /// <summary>
    /// lockGear holds 64-bit values, unlike the int fields around it.
    /// </summary>
    public long[]          lockGear = new long[0];
    public bool            isSetDummyHelper = false;
  }
}
