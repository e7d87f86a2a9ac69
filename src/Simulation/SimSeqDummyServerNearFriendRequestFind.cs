/*
 * Completes the friend-search dummy-server step: cmdEntry passes a new
 * SimJsonNearFriendRequestFind to Done, giving res 0, stat 0, found 0 and an empty user_list.
 */
using DRAROTEC;

namespace Simulation
{
/// <summary>
/// フレンド検索 ダミーサーバ
/// </summary>
public class SimSeqDummyServerNearFriendRequestFind : SimSeqHttpDummyServerBase
{
	private SimSeqHttpRequestNearFriendRequestFind request_;
	
	public SimSeqDummyServerNearFriendRequestFind(SimSeqHttpRequestNearFriendRequestFind request){
		this.request_ = request;
	}

	protected override void cmdEntry()
	{
		var json = new SimJsonNearFriendRequestFind();
		Done(json);
	}
};

} // namespace Simulation
