/*
 * Holds the monster-registration response, which carries only res, stat and msg.
 */
namespace Simulation {
	/// <summary>探索に行かせるモンスターを登録する</summary>
	public class SimJsonExploreMonsterSet
	{
		public int		res;
		public int		stat;
		public string	msg = string.Empty;
	}
}
