/*
 * Blacklist register response: the result code, message and status that
 * SimSeqHttpRequestBlacklistRegister reads.
 */
namespace Simulation
{
	public class SimJsonBlacklistRegister
	{
		public int res;

		public string msg = string.Empty;

		public int stat;
	}
}
