namespace Simulation
{
	/// <summary>
	/// Offline server of SimSeqHttpRequestMonsterNameSet: answers an empty reply (codes zero).
	/// </summary>
	public class SimSeqDummyServerMonsterNameSet : DRAROTEC.SimSeqHttpDummyServerBase
	{
		private SimSeqHttpRequestMonsterNameSet request_;

		public SimSeqDummyServerMonsterNameSet(SimSeqHttpRequestMonsterNameSet request)
		{
			request_ = request;
		}

		protected override void cmdEntry()
		{
			Done(new SimJsonMonsterNameSet());
		}
	}
}
