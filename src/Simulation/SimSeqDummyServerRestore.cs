/*
 * Answers the restore call locally. cmdEntry finishes at once with a default SimJsonRestore, so
 * res and stat are 0 and every string is empty.
 */
using DRAROTEC;

namespace Simulation
{
	public class SimSeqDummyServerRestore : SimSeqHttpDummyServerBase
	{
		/// <summary>
		/// Set by the constructor; cmdEntry doesn't read it.
		/// </summary>
		private SimSeqHttpRequestRestore												request_;
		
		public SimSeqDummyServerRestore(SimSeqHttpRequestRestore request)
		{
			request_ = request;
		}

		protected override void cmdEntry()
		{
			SimJsonRestore __instanceSimJsonRestore = new SimJsonRestore();
			Done(__instanceSimJsonRestore);
		}
	}
}
