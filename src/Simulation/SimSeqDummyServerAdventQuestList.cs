namespace Simulation
{
	/// <summary>
	/// Offline server of SimSeqHttpRequestAdventQuestList: answers an empty reply (codes zero).
	/// </summary>
	public class SimSeqDummyServerAdventQuestList : DRAROTEC.SimSeqHttpDummyServerBase
	{
		private SimSeqHttpRequestAdventQuestList request_;

		public SimSeqDummyServerAdventQuestList(SimSeqHttpRequestAdventQuestList request)
		{
			request_ = request;
		}

		protected override void cmdEntry()
		{
			Done(new SimJsonAdventQuestList());
		}
	}
}
