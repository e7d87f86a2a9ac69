// CP商品一覧取得リクエスト

namespace Simulation
{
	/// <summary>
	/// Request sequence for the CP product list; optional platform and store values become form
	/// fields.
	/// </summary>
	public class SimSeqHttpRequestCpProductList : SimSeqHttpRequestBase
	{
		public SimSeqHttpRequestCpProductList()
		{
		}
		
		/// <summary>
		/// Each field has a flag that only its setter sets, so a field is sent only once assigned,
		/// even if it is assigned 0.
		/// </summary>
		private int __platform = 0;
		private bool __platform__set = false;
		public int platform
		{
			get{ return __platform; }
			set
			{
				__platform = value;
				__platform__set = true;
			}
		}
		
		private int __store = 0;
		private bool __store__set = false;
		public int store
		{
			get{ return __store; }
			set
			{
				__store = value;
				__store__set = true;
			}
		}
		
		private SimJsonCpProductList __jsonResult = null;
		public SimJsonCpProductList jsonResult{get{return __jsonResult;}}
		
		private DRAROTEC.SysCommandRequest request_ = null;
		
		protected override string url
		{
			get
			{
				return "/socialsv/iap/CpProductList.do";
			}
		}
		
		protected override void setupField_(DRAROTEC.SysHttpRequest httpRequest)
		{
			// Example: setting platform = 2 and leaving store alone adds the field platform with
			// value "2" and no store field.
			if( __platform__set )
			{
			httpRequest.AddField("platform",__platform.ToString());
			}
			if( __store__set )
			{
			httpRequest.AddField("store",__store.ToString());
			}
		}
		
		protected override object Deserialize(string __jsonText)
		{
			// Stores the parsed list so jsonResult and the result accessors can use it.
			__jsonResult = (SimJsonCpProductListSerializer.DeserializeJsonReader( new DRAROTEC.SysJsonReader(__jsonText) ));
			return __jsonResult;
		}
		
		/// <summary>
		/// Phase 0 builds the dummy server with this request and waits on it; phase 1 picks up the
		/// result on a later call and finishes.
		/// </summary>
		protected override void cmdDummyServer()
		{
			// ダミーサーバークラス
			switch(phase)
			{
			case 0:
				{
					SimSeqDummyServerCpProductList __seq = new SimSeqDummyServerCpProductList( this );
					
					WaitSequence( setupDummyServer_(__seq) );
					
					++phase;
				}
				break;
			case 1:
				{
					// A result of any other type becomes null here.
					__jsonResult = lastRequest.result as SimJsonCpProductList;
					
					Done(__jsonResult);
				}
				break;
			}
		}
		
		protected override int GetResCode()
		{
			// Before any response is stored, code and status are -1 and the message is empty.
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
