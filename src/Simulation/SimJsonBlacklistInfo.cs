/*
 * Blacklist info response. Its res, msg and stat feed the status getters of
 * SimSeqHttpRequestBlacklistInfo.
 */
namespace Simulation
{
	public class SimJsonBlacklistInfo
	{
		public int res;

		public string msg = string.Empty;

		public int stat;

		public SimJsonPlayerData[] black_list = new SimJsonPlayerData[0];
	}
}
