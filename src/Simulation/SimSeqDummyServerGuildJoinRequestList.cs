/*
 * When cmdEntry runs, it finishes with a new SimJsonGuildJoinRequestList whose res and stat are 0,
 * whose msg is empty and whose player arrays are both empty.
 */
namespace Simulation
{
/// @date 2017/10/05
public class SimSeqDummyServerGuildJoinRequestList : DRAROTEC.SimSeqHttpDummyServerBase
{
	private SimSeqHttpRequestGuildJoinRequestList request_;


	public SimSeqDummyServerGuildJoinRequestList(SimSeqHttpRequestGuildJoinRequestList request)
	{
		request_ = request;
	}

	protected override void cmdEntry()
	{
		SimJsonGuildJoinRequestList result;

        result = new SimJsonGuildJoinRequestList();

		Done(result);
	}
}

}
