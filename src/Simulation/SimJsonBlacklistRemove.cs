/*
 * Blacklist remove response: the result code, message and status that
 * SimSeqHttpRequestBlacklistRemove reads.
 */
namespace Simulation
{
	public class SimJsonBlacklistRemove
	{
		public int res;

		public string msg = string.Empty;

		public int stat;
	}
}
