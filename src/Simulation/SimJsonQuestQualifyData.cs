/*
 * Qualification data for a quest: nine int arrays, three bools and a message. Every array starts
 * empty rather than null, so callers can iterate a field that was never filled.
 */
using DRAROTEC;
#pragma warning disable 219 // 代入されたけど使用されない警告を無視
namespace Simulation {
	public class SimJsonQuestQualifyData {
		public int[] weapon = new int[0];
		public int[] multi = new int[0];
		public int[] rarity = new int[0];
		public int[] total = new int[0];
		public int[] playerLevel = new int[0];
		public bool weaponDiff = false;
		public int[] rui_class = new int[0];
		public int[] ka_family = new int[0];
		public int[] degree = new int[0];
		public int[] gearCategory = new int[0];
		public bool subHunter = false;
		public bool guild_only = false;
		public string message = "";
	}
} // end namespace Simulation
