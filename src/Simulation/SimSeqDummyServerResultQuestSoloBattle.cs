namespace Simulation
{
	/// <summary>
	/// Offline server of SimSeqHttpRequestResultQuestSoloBattle: answers an empty result (codes zero).
	/// </summary>
	public class SimSeqDummyServerResultQuestSoloBattle : DRAROTEC.SimSeqHttpDummyServerBase
	{
		private SimSeqHttpRequestResultQuestSoloBattle request_;

		public SimSeqDummyServerResultQuestSoloBattle(SimSeqHttpRequestResultQuestSoloBattle request)
		{
			request_ = request;
		}

		protected override void cmdEntry()
		{
			Done(new SimJsonResultQuestSoloBattle());
		}
	}
}
