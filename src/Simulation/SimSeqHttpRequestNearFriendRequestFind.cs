/*
 * Sends a friend-search request to a fixed path with no form fields and parses the reply into a
 * SimJsonNearFriendRequestFind. The parsed reply is kept in __jsonResult and exposed through
 * jsonResult. GetResCode, GetErrorMessage and GetResStatus read it, returning -1, an empty string
 * or -1 while none is held.
 */
using DRAROTEC;

namespace Simulation
{
/// <summary>
/// フレンド検索 定期Http送受信クラス
/// </summary>
public class SimSeqHttpRequestNearFriendRequestFind : SimSeqHttpRequestBase
{
	
	private SimJsonNearFriendRequestFind __jsonResult = null;
	public SimJsonNearFriendRequestFind jsonResult {
		get { return __jsonResult; }
	}

	private SysCommandRequest request_;

	/// <summary>
	/// URI取得
	/// </summary>
	protected override string url{
		get { return "/socialsv/friend/NearFriendRequestFind.do"; }
	}

	/// <summary>
	/// リクエスト数値セット
	/// </summary>
	protected override void setupField_(SysHttpRequest httpRequest)
	{
	}

	/// <summary>
	/// Json parse
	/// </summary>
	protected override object Deserialize(string __jsonText){
		__jsonResult = SimJsonNearFriendRequestFindSerializer.DeserializeJsonReader(new SysJsonReader(__jsonText));
		return __jsonResult;
	}
	

	/// <summary>
	/// function: runServer
	/// </summary>
	protected override void cmdDummyServer()
	{
		// Phase 0 starts SimSeqDummyServerNearFriendRequestFind and advances the phase. Phase 1
		// takes lastRequest.result, which is null if it is not the expected type, and finishes
		// with it.
		switch (phase) {
		case 0:
			WaitSequence(setupDummyServer_(new SimSeqDummyServerNearFriendRequestFind(this)));
			++phase;
			break;
		case 1:
			__jsonResult = lastRequest.result as SimJsonNearFriendRequestFind;
			Done(__jsonResult);
			break;
		}
	}

	protected override int GetResCode(){
		if (__jsonResult == null){
			return -1;
		}
		return __jsonResult.res;
	}

	protected override string GetErrorMessage(){
		if (__jsonResult == null){
			return string.Empty;
		}
		return __jsonResult.msg;
	}

	protected override int GetResStatus(){
		if (__jsonResult == null){
			return -1;
		}
		return __jsonResult.stat;
	}
}

} // namespace Simulation
