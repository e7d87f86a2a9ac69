/*
 * Quest list response fields. The worldBase array starts at zero length.
 */
namespace Simulation {
	///
	/// QuestListBaseを外部ファイルに保存/復元するためのシリアライザです.
	///
	public class SimJsonQuestListBase {

		public int res = 0;
		public string msg = string.Empty;
		public string hash = string.Empty;
		public SimJsonWorldBaseData[] worldBase = new SimJsonWorldBaseData[0];

	}
}
