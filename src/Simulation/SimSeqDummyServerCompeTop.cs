/*
 * Stub server step for the competition top request: cmdEntry passes Done a freshly constructed,
 * default-valued SimJsonCompeTop.
 */
using DRAROTEC;

namespace Simulation
{
	public class SimSeqDummyServerCompeTop : SimSeqHttpDummyServerBase {
		SimSeqHttpRequestCompeTop request_;

		public SimSeqDummyServerCompeTop(SimSeqHttpRequestCompeTop request)
		{
			this.request_ = request;
		}
		
		protected override void cmdEntry()
		{
			SimJsonCompeTop res = new SimJsonCompeTop();
			Done( res );
		}
	}
}
