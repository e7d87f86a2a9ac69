/*
 * Stands in for the tower quest reset endpoint. cmdEntry calls Done right away with a new
 * SimJsonTowerQuestReset whose res and stat are 0 and msg is empty.
 */
using DRAROTEC;

namespace Simulation
{
	public class SimSeqDummyServerTowerQuestReset : SimSeqHttpDummyServerBase
	{
		private SimSeqHttpRequestTowerQuestReset	request_;
		
		public SimSeqDummyServerTowerQuestReset(SimSeqHttpRequestTowerQuestReset request)
		{
			request_ = request;
		}
		
		protected override void cmdEntry()
		{
			var dummyData = new SimJsonTowerQuestReset();
			Done(dummyData);
		}
	}
}
