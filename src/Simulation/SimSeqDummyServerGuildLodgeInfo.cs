/*
 * cmdEntry hands Done a new SimJsonGuildLodgeInfo whose lodge is a default SimJsonGuildLodgeData
 * with zero counts and no members.
 */
namespace Simulation
{
/// @date 2017/09/29
public class SimSeqDummyServerGuildLodgeInfo : DRAROTEC.SimSeqHttpDummyServerBase
{
	private SimSeqHttpRequestGuildLodgeInfo request_;


	public SimSeqDummyServerGuildLodgeInfo(SimSeqHttpRequestGuildLodgeInfo request)
	{
		request_ = request;
	}

	protected override void cmdEntry()
	{
		SimJsonGuildLodgeInfo result;

        result = new SimJsonGuildLodgeInfo();

		Done(result);
	}
}

}
