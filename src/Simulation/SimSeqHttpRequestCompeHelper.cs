/*
 * Sends the helper request to its fixed url and parses the reply into a SimJsonCompeHelper that
 * jsonResult exposes. In dummy-server mode, phase 0 starts a SimSeqDummyServerCompeHelper for this
 * request and waits, and phase 1 reads that sequence's result and finishes. Until a result exists,
 * the accessors return -1 for code and status and an empty message.
 */
using UnityEngine;

namespace Simulation
{
	public class SimSeqHttpRequestCompeHelper : SimSeqHttpRequestBase
	{
		private SimJsonCompeHelper __jsonResult = null;
		private DRAROTEC.SysCommandRequest request_;
		
		public SimJsonCompeHelper jsonResult { get { return __jsonResult; } }
		
		protected override string url { get { return "/socialsv/game/compe/CompeHelper.do"; } }
		
		protected override void setupField_( DRAROTEC.SysHttpRequest httpRequest )
		{
		}
		
		protected override object Deserialize( string __jsonText )
		{
			var json = new DRAROTEC.SysJsonReader( __jsonText );
			__jsonResult = SimJsonCompeHelperSerializer.DeserializeJsonReader(json);
			return __jsonResult;
		}
		
		protected override void cmdDummyServer()
		{
			switch(phase){
			case 0:
				// Phase is advanced right after the wait is set up, so the next call reads the
				// finished result instead of starting a second dummy server.
				WaitSequence( setupDummyServer_(new SimSeqDummyServerCompeHelper( this )) );
				phase++;
				break;
			case 1:
				__jsonResult = lastRequest.result as SimJsonCompeHelper;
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
