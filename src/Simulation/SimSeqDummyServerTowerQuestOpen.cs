/*
 * Stands in for the tower quest open endpoint. cmdEntry finishes immediately with a new
 * SimJsonTowerQuestOpen holding res 0, stat 0 and an empty msg.
 */
using DRAROTEC;

namespace Simulation
{
	public class SimSeqDummyServerTowerQuestOpen : SimSeqHttpDummyServerBase
	{
		private SimSeqHttpRequestTowerQuestOpen	request_;
		
		public SimSeqDummyServerTowerQuestOpen(SimSeqHttpRequestTowerQuestOpen request)
		{
			request_ = request;
		}
		
		protected override void cmdEntry()
		{
			var dummyData = new SimJsonTowerQuestOpen();
			Done(dummyData);
		}
	}
}
