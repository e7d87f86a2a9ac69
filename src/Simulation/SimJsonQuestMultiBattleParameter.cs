/*
 * Response model for multi-battle parameters: nested battle data plus res, msg, stat and cp, each
 * with a non-null default.
 */
using DRAROTEC;
#pragma warning disable 219 // 代入されたけど使用されない警告を無視
namespace Simulation {
	public class SimJsonQuestMultiBattleParameter {
		public SimJsonBattleParameterData battleParameter = new SimJsonBattleParameterData();
		public int res = 0;
		public string msg = "";
		public int stat = 0;
		public int cp = 0;
	}
} // end namespace Simulation
