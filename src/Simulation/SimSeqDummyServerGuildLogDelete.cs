/*
 * cmdEntry passes Done a newly created SimJsonGuildLogDelete carrying res 0, stat 0 and an empty
 * msg.
 */
namespace Simulation
{
/// @date 2017/10/01
public class SimSeqDummyServerGuildLogDelete : DRAROTEC.SimSeqHttpDummyServerBase
{
	private SimSeqHttpRequestGuildLogDelete request_;


	public SimSeqDummyServerGuildLogDelete(SimSeqHttpRequestGuildLogDelete request)
	{
		request_ = request;
	}

	protected override void cmdEntry()
	{
		SimJsonGuildLogDelete result;

        result = new SimJsonGuildLogDelete();

		Done(result);
	}
}

}
