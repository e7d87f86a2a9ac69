/*
 * Answers a guild config request locally by calling Done with a default-constructed
 * SimJsonGuildConfig: res 0, stat 0, msg empty.
 */
namespace Simulation
{
public class SimSeqDummyServerGuildConfig : DRAROTEC.SimSeqHttpDummyServerBase
{
	SimSeqHttpRequestGuildConfig request_;

	public SimSeqDummyServerGuildConfig( SimSeqHttpRequestGuildConfig request )
	{
		request_ = request;
	}

	protected override void cmdEntry()
	{
		SimJsonGuildConfig dummyResult = new SimJsonGuildConfig();

		Done( dummyResult );
	}
}

}
