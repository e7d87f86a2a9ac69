/*
 * cmdEntry passes a new SimJsonGuildLeave to Done, leaving res and stat at 0 and msg empty.
 */
namespace Simulation
{
/// @date 2017/10/01
public class SimSeqDummyServerGuildLeave : DRAROTEC.SimSeqHttpDummyServerBase
{
	private SimSeqHttpRequestGuildLeave request_;


	public SimSeqDummyServerGuildLeave(SimSeqHttpRequestGuildLeave request)
	{
		request_ = request;
	}

	protected override void cmdEntry()
	{
		SimJsonGuildLeave result;

        result = new SimJsonGuildLeave();

		Done(result);
	}
}

}
