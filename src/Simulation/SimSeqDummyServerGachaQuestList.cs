/*
 * Dummy server step for the gacha quest list. Its entry completes at once with a default
 * SimJsonGachaQuestList that holds no quests.
 */
using DRAROTEC;

namespace Simulation
{
	public class SimSeqDummyServerGachaQuestList : SimSeqHttpDummyServerBase
	{
		private SimSeqHttpRequestGachaQuestList request_;

		public SimSeqDummyServerGachaQuestList( SimSeqHttpRequestGachaQuestList request )
		{
			request_ = request;
		}
		protected override void cmdEntry()
		{
			var json = new SimJsonGachaQuestList();
			Done(json);
		}
	}
}
