/*
 * Dummy server for OrbRecipeIsNewOff whose cmdEntry finishes at once with a default
 * SimJsonOrbRecipeIsNewOff: res and stat 0, msg empty.
 */
namespace Simulation
{
	using DRAROTEC;

	public class SimSeqDummyServerOrbRecipeIsNewOff : SimSeqHttpDummyServerBase
	{
		SimSeqHttpRequestOrbRecipeIsNewOff request_;

		public SimSeqDummyServerOrbRecipeIsNewOff(SimSeqHttpRequestOrbRecipeIsNewOff request)
		{
			request_ = request;
		}

		override protected void cmdEntry()
		{
			var json = new SimJsonOrbRecipeIsNewOff();
			Done(json);
		}
	}
}
