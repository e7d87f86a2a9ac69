/*
 * Requests the battle parameters from the compe endpoint and keeps the parsed reply. A live
 * response goes through Deserialize into __jsonResult. In dummy-server mode, cmdDummyServer runs
 * SimSeqDummyServerCompeMultiBattleParameter and takes its result instead. The three status
 * getters read the header from __jsonResult.
 */
using UnityEngine;

namespace Simulation
{
	public class SimSeqHttpRequestCompeMultiBattleParameter : SimSeqHttpRequestBase
	{
		private SimJsonCompeMultiBattleParameter __jsonResult;
		private DRAROTEC.SysCommandRequest request_;

		public SimSeqHttpRequestCompeMultiBattleParameter()
		{
		}
		public SimJsonCompeMultiBattleParameter jsonResult
		{
			get{ return __jsonResult; }
		}

		protected override string url
		{
			get {
				return "/socialsv/game/compe/CompeMultiBattleParameter.do";
			}
		}

		/// <summary>
		/// This request sends no form fields.
		/// </summary>
		protected override void setupField_( DRAROTEC.SysHttpRequest httpRequest )
		{
		}

		protected override object Deserialize( string __jsonText )
		{
			__jsonResult = SimJsonCompeMultiBattleParameterSerializer.DeserializeJsonReader( new DRAROTEC.SysJsonReader( __jsonText ) );
			return __jsonResult;
		}

		protected override void cmdDummyServer(){
			// Phase 0 starts the dummy server and waits on it. On a later call, phase 1 takes
			// lastRequest.result and finishes with it.
			switch( phase ){
			case 0:
				WaitSequence( setupDummyServer_( new SimSeqDummyServerCompeMultiBattleParameter( this ) ) );
				phase++;
				break;
			case 1:
				// The as cast stores null if the result is not this type, and the getters then
				// report -1 or an empty message.
				__jsonResult = lastRequest.result as SimJsonCompeMultiBattleParameter;
				Done( __jsonResult );
				break;
			}
		}
		protected override int GetResCode()
		{
			// Before any reply is stored, -1 is returned in place of res.
			if ( __jsonResult == null ){
				return -1;
			}
			return __jsonResult.res;
		}

		protected override string GetErrorMessage()
		{
			if ( __jsonResult == null ){
				return string.Empty;
			}
			return __jsonResult.msg;
		}

		protected override int GetResStatus ()
		{
			if ( __jsonResult == null ){
				return -1;
			}
			return __jsonResult.stat;
		}
	}
}
