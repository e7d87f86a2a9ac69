/*
 * Multi-battle start response: msHost and msPort, res/msg/stat, and superMulti values, defaulting
 * to 0 or empty strings.
 */
using DRAROTEC;
#pragma warning disable 219 // 代入されたけど使用されない警告を無視
namespace Simulation {
	public class SimJsonQuestMultiBattleStart {
		public string msHost = "";
		public int msPort = 0;
		public int res = 0;
		public string msg = "";
		public int stat = 0;
		public int superMulti = 0;
		public string superMultiMessage = "";
	}
} // end namespace Simulation
