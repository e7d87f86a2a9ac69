/*
 * Finishes a quest-list request without a network call, returning a default SimJsonGvGQuestList:
 * res and stat 0, an empty msg and empty arrays.
 */
namespace Simulation {
	public class SimSeqDummyServerGvGQuestList : DRAROTEC.SimSeqHttpDummyServerBase {
		private Simulation.SimSeqHttpRequestGvGQuestList request_;
		public SimSeqDummyServerGvGQuestList( Simulation.SimSeqHttpRequestGvGQuestList request )
		{
			request_ = request;
		}
	
		override protected void cmdEntry()
		{
			Simulation.SimJsonGvGQuestList __result = new Simulation.SimJsonGvGQuestList();
			Done( __result );
		}
	}

}
