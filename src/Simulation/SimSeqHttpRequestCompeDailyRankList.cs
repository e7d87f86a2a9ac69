/*
 * Sends the daily rank list request to its fixed url and parses the reply into a
 * SimJsonCompeDailyRankList that jsonResult exposes. In dummy-server mode, phase 0 starts a
 * SimSeqDummyServerCompeDailyRankList and waits on it, and phase 1 takes its result and finishes.
 * The code, message and status accessors return -1, an empty string and -1 while no result is set.
 */
using UnityEngine;

namespace Simulation
{
	public class SimSeqHttpRequestCompeDailyRankList : SimSeqHttpRequestBase
	{
		private SimJsonCompeDailyRankList __jsonResult = null;
		private DRAROTEC.SysCommandRequest request_;
		
		public SimJsonCompeDailyRankList jsonResult { get { return __jsonResult; } }
		
		protected override string url { get { return "/socialsv/game/compe/CompeDailyRankList.do"; } }
		
		protected override void setupField_( DRAROTEC.SysHttpRequest httpRequest )
		{
		}
		
		protected override object Deserialize( string __jsonText )
		{
			var json = new DRAROTEC.SysJsonReader( __jsonText );
			__jsonResult = SimJsonCompeDailyRankListSerializer.DeserializeJsonReader(json);
			return __jsonResult;
		}
		
		protected override void cmdDummyServer()
		{
			switch(phase){
			case 0:
				WaitSequence( setupDummyServer_(new SimSeqDummyServerCompeDailyRankList( this )) );
				phase++;
				break;
			case 1:
				// The dummy server's default record has res and stat at 0, so the accessors return
				// 0 rather than -1 after this step.
				__jsonResult = lastRequest.result as SimJsonCompeDailyRankList;
				Done( __jsonResult );
				break;
			}
		}

		protected override int GetResCode()
		{
			if( jsonResult == null )
			{
				return -1;
			}
			return jsonResult.res;
		}

		protected override string GetErrorMessage()
		{
			if( jsonResult == null )
			{
				return string.Empty;
			}
			return jsonResult.msg;
		}

		protected override int GetResStatus()
		{
			if( jsonResult == null )
			{
				return -1;
			}
			return jsonResult.stat;
		}
	}
}
