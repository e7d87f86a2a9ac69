/*
 * Holds one response's data: the res, stat and msg trio that the other responses also carry, plus
 * flags, counts, nested objects and arrays.
 */
namespace Simulation
{
	public class SimJsonHome
	{
		/// <summary>
		/// Every field starts from a default of false, 0, an empty string, a new nested object or a
		/// zero-length array, so an unset value is never null.
		/// </summary>
		public int res = 0;
		public int stat = 0;
		public int member = 0;
		public bool info = false;
		public bool sendDebugLog = false;
		public int sendDebugNum = 0;
		public bool premiumPackButton = false;
		public bool premiumPackMultiBonus = false;
		public int guildMemberNum = 0;
		public int guildMemberMax = 0;
		public int exploreIconStatus = 0;
		public string msg = string.Empty;
		public SimJsonSystemInfo systemInfo = new SimJsonSystemInfo();
		public SimJsonUserParam userParam = new SimJsonUserParam();
		public SimJsonPlayerData[] friendList = new SimJsonPlayerData[0];
		public SimJsonBannerData[] banners = new SimJsonBannerData[0];
		/// <summary>
		/// tickers holds plain strings, while the other arrays here hold nested data objects.
		/// </summary>
		public string[] tickers = new string[0];
		public SimJsonLoginBonusData loginBonus = new SimJsonLoginBonusData();
		public SimJsonMultiRewardData[] premiumBonus = new SimJsonMultiRewardData[0];
		public SimJsonRentalBonusData rentalBonus = new SimJsonRentalBonusData();
		public SimJsonMenuLimitData[] menuLimit = new SimJsonMenuLimitData[0];
		public string eventMissionOpenScenario = string.Empty;
		public string infoScenario = string.Empty;
		public SimJsonGmMessageData[] gmMessageList = new SimJsonGmMessageData[0];
		public SimJsonGvGResultData gvgResultData = new SimJsonGvGResultData();
		public SimJsonHomeQuestIcon[] questIcon = new SimJsonHomeQuestIcon[0];
		public SimJsonContestResultData contestResult = new SimJsonContestResultData();
	}
}
