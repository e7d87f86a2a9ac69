namespace Simulation
{
// ------------------------------------------------------------
//	SimSeqHttpRequestNearFriendRequestRegist
//	↓を送信、サーバ側で全ユーザの位置を確認して近くに可能性があるユーザがいたら、近くの人としてサーバに登録される。
// ------------------------------------------------------------
public class SimSeqHttpRequestNearFriendRequestRegist : SimSeqHttpRequestBase
{
	public SimSeqHttpRequestNearFriendRequestRegist()
	{
	}
	
	// 位置情報X(見つけた周囲12m内の人のものが送られる);
	// This field is set optional.
	private float __pos_x;
	/// <summary>
	/// Each coordinate is sent only after being assigned; setting one without the other sends a
	/// single coordinate.
	/// </summary>
	public float pos_x{get{return __pos_x;} set{ __pos_x = value; __pos_x__set = true;}}
	// __pos_x has been set?
	private bool __pos_x__set = false;
	
	// 位置情報Y(見つけた周囲12m内の人のものが送られる);
	// This field is set optional.
	private float __pos_y;
	public float pos_y{get{return __pos_y;} set{ __pos_y = value; __pos_y__set = true;}}
	// __pos_y has been set?
	private bool __pos_y__set = false;
	
	// Json result
	private SimJsonNearFriendRequestRegist __jsonResult = null;
	
	public SimJsonNearFriendRequestRegist jsonResult{get{return __jsonResult;}}
	
	// /socialsv/friend/NearFriendRequestRegist.do
	protected override string url{get{return "/socialsv/friend/NearFriendRequestRegist.do";}}
	
	// setup SysHttpRequest.fields
	protected override void setupField_(DRAROTEC.SysHttpRequest httpRequest)
	{
		// Values are formatted with the invariant culture, so the decimal separator in the form does
		// not depend on the device locale.
		if(__pos_x__set){ httpRequest.AddField("pos_x", __pos_x.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
		if(__pos_y__set){ httpRequest.AddField("pos_y", __pos_y.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
	}
	
	// Convert json string to JsonResult data and return it.
	protected override object Deserialize(string __jsonText)
	{
		__jsonResult = Simulation.SimJsonNearFriendRequestRegistSerializer.DeserializeJsonReader(new DRAROTEC.SysJsonReader(__jsonText));
		return __jsonResult;
	}
	
	// Emulate actual server sequence
	private DRAROTEC.SysCommandRequest request_ = null;
	protected override void cmdDummyServer()
	{
		// Phase 0 launches the dummy server and waits; phase 1 stores its reply as the result and
		// finishes.
		switch(phase)
		{
			case 0:
				
				WaitSequence(setupDummyServer_( new SimSeqDummyServerNearFriendRequestRegist(this) ));
				phase ++;//goto next;
				break;
				
			case 1:
				// A null from the cast leaves the getters returning -1 and an empty message.
				__jsonResult = lastRequest.result as SimJsonNearFriendRequestRegist;
				Done(__jsonResult);
				break;
		}
	}
	
	/// [Implement] result.res
	protected override int GetResCode()
	{
		if(__jsonResult == null){ return -1; }
		return __jsonResult.res;
	}
	
	/// [Implement] result.msg
	protected override string GetErrorMessage()
	{
		if(__jsonResult == null){ return string.Empty; }
		return __jsonResult.msg;
	}
	
	/// [Implement] result.stat
	protected override int GetResStatus()
	{
		if(__jsonResult == null){ return -1; }
		return __jsonResult.stat;
	}
}
}
