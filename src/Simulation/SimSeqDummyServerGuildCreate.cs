/*
 * Answers a guild create request locally by calling Done with a default-constructed
 * SimJsonGuildCreate: res 0, stat 0, msg empty.
 */
namespace Simulation
{
public class SimSeqDummyServerGuildCreate : DRAROTEC.SimSeqHttpDummyServerBase
{
	SimSeqHttpRequestGuildCreate request_;

	public SimSeqDummyServerGuildCreate( SimSeqHttpRequestGuildCreate request )
	{
		request_ = request;
	}

	protected override void cmdEntry()
	{
		SimJsonGuildCreate dummyResult = new SimJsonGuildCreate();

		Done( dummyResult );
	}
}

}
