/*
 * Stands in for the tower quest list endpoint. cmdEntry finishes at once with a default
 * SimJsonTowerQuestList: res 0, empty msg, stat 0 and no quests.
 */
using DRAROTEC;

namespace Simulation
{
	public class SimSeqDummyServerTowerQuestList : SimSeqHttpDummyServerBase
	{
		private SimSeqHttpRequestTowerQuestList	request_;
		
		public SimSeqDummyServerTowerQuestList(SimSeqHttpRequestTowerQuestList request)
		{
			request_ = request;
		}
		
		protected override void cmdEntry()
		{
			var dummyData = new SimJsonTowerQuestList();
			Done(dummyData);
		}
	}
}
