/*
 * Sends the compe continue request to its fixed url and turns the JSON reply into a
 * SimJsonCompeContinue. In dummy-server mode, cmdDummyServer runs in two phases. Phase 0 starts a
 * SimSeqDummyServerCompeContinue built with this request and waits on it, and a later call in
 * phase 1 takes that sequence's result and finishes with it. The result accessors report -1 codes
 * and an empty message until a result is set.
 */
using UnityEngine;

namespace Simulation
{
	public class SimSeqHttpRequestCompeContinue : SimSeqHttpRequestBase
	{
		private SimJsonCompeContinue __jsonResult = null;
		private DRAROTEC.SysCommandRequest request_;
		
		public SimJsonCompeContinue jsonResult { get { return __jsonResult; } }
		
		protected override string url { get { return "/socialsv/game/compe/CompeContinue.do"; } }
		
		protected override void setupField_( DRAROTEC.SysHttpRequest httpRequest )
		{
		}
		
		protected override object Deserialize( string __jsonText )
		{
			var json = new DRAROTEC.SysJsonReader( __jsonText );
			// The parsed record is stored before it is returned, so the result accessors see it.
			__jsonResult = SimJsonCompeContinueSerializer.DeserializeJsonReader(json);
			return __jsonResult;
		}
		
		protected override void cmdDummyServer()
		{
			switch(phase){
			case 0:
				WaitSequence( setupDummyServer_(new SimSeqDummyServerCompeContinue( this )) );
				phase++;
				break;
			case 1:
				// The as cast yields null if the dummy result has another type, and GetResCode and
				// GetResStatus then return -1.
				__jsonResult = lastRequest.result as SimJsonCompeContinue;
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
