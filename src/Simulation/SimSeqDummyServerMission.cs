namespace Simulation
{
	public class SimSeqDummyServerMission : DRAROTEC.SimSeqHttpDummyServerBase
	{
		private SimSeqHttpRequestMission request_;
		public SimSeqDummyServerMission(SimSeqHttpRequestMission request)
		{
			request_ = request;
		}
		protected override void cmdEntry()
		{
			// Every field is left at its default: no missions.
			SimJsonMission data = new SimJsonMission();
			Done(data);
		}
	}
}
