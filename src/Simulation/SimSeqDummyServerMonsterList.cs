namespace Simulation
{
	/// <summary>
	/// Offline server of SimSeqHttpRequestMonsterList: answers an empty reply (codes zero).
	/// </summary>
	public class SimSeqDummyServerMonsterList : DRAROTEC.SimSeqHttpDummyServerBase
	{
		private SimSeqHttpRequestMonsterList request_;

		public SimSeqDummyServerMonsterList(SimSeqHttpRequestMonsterList request)
		{
			request_ = request;
		}

		protected override void cmdEntry()
		{
			Done(new SimJsonMonsterList());
		}
	}
}
