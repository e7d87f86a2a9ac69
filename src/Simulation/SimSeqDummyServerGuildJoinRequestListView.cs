/*
 * cmdEntry completes at once with a fresh SimJsonGuildJoinRequestListView, so the result passed to
 * Done has res 0, stat 0 and an empty msg.
 */
namespace Simulation
{
/// @date 2017/10/06
public class SimSeqDummyServerGuildJoinRequestListView : DRAROTEC.SimSeqHttpDummyServerBase
{
	private SimSeqHttpRequestGuildJoinRequestListView request_;


	public SimSeqDummyServerGuildJoinRequestListView(SimSeqHttpRequestGuildJoinRequestListView request)
	{
		request_ = request;
	}

	protected override void cmdEntry()
	{
		SimJsonGuildJoinRequestListView result;

        result = new SimJsonGuildJoinRequestListView();

		Done(result);
	}
}

}
