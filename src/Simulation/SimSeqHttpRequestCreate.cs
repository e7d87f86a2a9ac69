// アカウント作成リクエスト

namespace Simulation
{
	/// <summary>
	/// Request sequence for account creation; it adds no form fields.
	/// </summary>
	public class SimSeqHttpRequestCreate : SimSeqHttpRequestBase
	{
		public SimSeqHttpRequestCreate()
		{
		}
		
		private SimJsonCreate __jsonResult = null;
		public SimJsonCreate jsonResult{get{return __jsonResult;}}
		
		private DRAROTEC.SysCommandRequest request_ = null;
		
		protected override string url
		{
			get
			{
				return "/socialsv/game/account/Create.do";
			}
		}
		
		protected override void setupField_(DRAROTEC.SysHttpRequest httpRequest)
		{
		}
		
		protected override object Deserialize(string __jsonText)
		{
			// Keeps the parsed SimJsonCreate so account and uuid are available through jsonResult.
			__jsonResult = (SimJsonCreateSerializer.DeserializeJsonReader( new DRAROTEC.SysJsonReader(__jsonText) ));
			return __jsonResult;
		}
		
		/// <summary>
		/// Phase 0 starts SimSeqDummyServerCreate and advances phase; phase 1, on a later call,
		/// reads lastRequest.result and calls Done.
		/// </summary>
		protected override void cmdDummyServer()
		{
			// ダミーサーバークラス
			switch(phase)
			{
			case 0:
				{
					SimSeqDummyServerCreate __seq = new SimSeqDummyServerCreate( this );
					
					WaitSequence( setupDummyServer_(__seq) );
					
					++phase;
				}
				break;
			case 1:
				{
					__jsonResult = lastRequest.result as SimJsonCreate;
					
					Done(__jsonResult);
				}
				break;
			}
		}
		
		protected override int GetResCode()
		{
			// Returns -1 when no response has been stored, otherwise res.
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
