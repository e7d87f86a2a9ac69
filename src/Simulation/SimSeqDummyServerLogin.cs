namespace Simulation
{
	public class SimSeqDummyServerLogin : DRAROTEC.SimSeqHttpDummyServerBase
	{
		private SimSeqHttpRequestLogin request_;
		public SimSeqDummyServerLogin(SimSeqHttpRequestLogin request)
		{
			request_ = request;
		}
		protected override void cmdEntry()
		{
			// Every field is left at its default: logged in, tutorial over, asset version kept.
			SimJsonLogin data = new SimJsonLogin();
			Done(data);
		}
	}
}
