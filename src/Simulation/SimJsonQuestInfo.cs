/*
 * Quest entry fields, with its nested qualify data constructed by default.
 */
namespace Simulation {
	///
	/// QuestInfoを外部ファイルに保存/復元するためのシリアライザです.
	///
	public class SimJsonQuestInfo {
		public int questId = 0;
		public string eventMessage = string.Empty;
		public int numClear = 0;
		public SimJsonQuestQualifyData QuestQualifyData = new SimJsonQuestQualifyData();

	}
}
