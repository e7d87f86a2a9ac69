// GVGのtop情報リクエスト

namespace Simulation
{
	/// <summary>
	/// Request sequence for the contest top endpoint; it sends no form fields and exposes the
	/// parsed response through jsonResult.
	/// </summary>
	public class SimSeqHttpRequestContestTop : SimSeqHttpRequestBase
	{
		public SimSeqHttpRequestContestTop()
		{
		}
		
		private SimJsonContestTop __jsonResult = null;
		public SimJsonContestTop jsonResult{get{return __jsonResult;}}
		
		private DRAROTEC.SysCommandRequest request_ = null;
		
		protected override string url
		{
			get
			{
				return "/socialsv/game/contest/ContestTop.do";
			}
		}
		
		protected override void setupField_(DRAROTEC.SysHttpRequest httpRequest)
		{
		}
		
		/// <summary>
		/// Parses the response text with a new SysJsonReader and keeps the result, so jsonResult
		/// and the GetRes methods read it afterwards.
		/// </summary>
		protected override object Deserialize(string __jsonText)
		{
			__jsonResult = (SimJsonContestTopSerializer.DeserializeJsonReader( new DRAROTEC.SysJsonReader(__jsonText) ));
			return __jsonResult;
		}
		
		/// <summary>
		/// Each call runs one phase. Phase 0 starts the dummy server and advances phase, and phase
		/// 1, reached on a later call, takes its result.
		/// </summary>
		protected override void cmdDummyServer()
		{
			// ダミーサーバークラス
			switch(phase)
			{
			case 0:
				{
					SimSeqDummyServerContestTop __seq = new SimSeqDummyServerContestTop( this );
					
					WaitSequence( setupDummyServer_(__seq) );
					
					++phase;
				}
				break;
			case 1:
				{
					// The as cast yields null if the result is not a SimJsonContestTop, and
					// GetResCode then reports -1.
					__jsonResult = lastRequest.result as SimJsonContestTop;
					
					Done(__jsonResult);
				}
				break;
			}
		}
		
		protected override int GetResCode()
		{
			// -1 means no response has been stored yet.
			if( __jsonResult == null ){return -1;}
			return __jsonResult.res;
		}
		
		protected override string GetErrorMessage()
		{
			if( __jsonResult == null ){return string.Empty;}
			return __jsonResult.msg;
		}
		
		protected override int GetResStatus()
		{
			if( __jsonResult == null ){return -1;}
			return __jsonResult.stat;
		}
	}
}
