/*
 * Dummy server for OrbEquip that answers with a default SimJsonOrbEquip: res and stat 0, msg
 * empty.
 */
namespace Simulation
{
	using DRAROTEC;

	public class SimSeqDummyServerOrbEquip : SimSeqHttpDummyServerBase
	{
		SimSeqHttpRequestOrbEquip request_;

		public SimSeqDummyServerOrbEquip(SimSeqHttpRequestOrbEquip request)
		{
			request_ = request;
		}

		override protected void cmdEntry()
		{
			var json = new SimJsonOrbEquip();
			Done(json);
		}
	}
}
