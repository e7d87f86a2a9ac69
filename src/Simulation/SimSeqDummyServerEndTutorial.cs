/*
 * Dummy-server step built with a SimSeqHttpRequestEndTutorial that answers with a default
 * SimJsonEndTutorial.
 */
namespace Simulation
{
	public class SimSeqDummyServerEndTutorial : DRAROTEC.SimSeqHttpDummyServerBase
	{
		private SimSeqHttpRequestEndTutorial request_;
		public SimSeqDummyServerEndTutorial(SimSeqHttpRequestEndTutorial request)
		{
			request_ = request;
		}
		protected override void cmdEntry()
		{
			// The answer has res, stat and nextTutorialId 0 and msg empty.
			SimJsonEndTutorial data = new SimJsonEndTutorial();
			Done(data);
		}
	}
}
