/*
 * Answers a guild dissolve request locally by calling Done with a default-constructed
 * SimJsonGuildDissolve, which has res 0, stat 0 and an empty msg.
 */
namespace Simulation
{
public class SimSeqDummyServerGuildDissolve : DRAROTEC.SimSeqHttpDummyServerBase
{
	SimSeqHttpRequestGuildDissolve request_;

	public SimSeqDummyServerGuildDissolve( SimSeqHttpRequestGuildDissolve request )
	{
		request_ = request;
	}

	protected override void cmdEntry()
	{
		SimJsonGuildDissolve dummyResult = new SimJsonGuildDissolve();

		Done( dummyResult );
	}
}

}
