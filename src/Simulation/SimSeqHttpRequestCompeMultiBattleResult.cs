/*
 * Requests the battle result from the compe endpoint and keeps the parsed
 * SimJsonCompeMultiBattleResult. The reply comes either from Deserialize or, in dummy-server mode,
 * from SimSeqDummyServerCompeMultiBattleResult via cmdDummyServer. The header getters return -1,
 * empty or -1 until a reply is stored.
 */
using UnityEngine;

namespace Simulation
{
	public class SimSeqHttpRequestCompeMultiBattleResult : SimSeqHttpRequestBase
	{
		private SimJsonCompeMultiBattleResult __jsonResult;
		private DRAROTEC.SysCommandRequest request_;

		public SimSeqHttpRequestCompeMultiBattleResult()
		{
		}
		public SimJsonCompeMultiBattleResult jsonResult
		{
			get{ return __jsonResult; }
		}

		protected override string url
		{
			get {
				return "/socialsv/game/compe/CompeMultiBattleResult.do";
			}
		}

		/// <summary>
		/// No form fields are added for this request.
		/// </summary>
		protected override void setupField_( DRAROTEC.SysHttpRequest httpRequest )
		{
		}

		protected override object Deserialize( string __jsonText )
		{
			// A new SysJsonReader is built over the whole text, and the result is also returned to
			// the caller.
			__jsonResult = SimJsonCompeMultiBattleResultSerializer.DeserializeJsonReader( new DRAROTEC.SysJsonReader( __jsonText ) );
			return __jsonResult;
		}

		protected override void cmdDummyServer(){
			switch( phase ){
			case 0:
				// Waits on the dummy server sequence, then advances so the next call reads its
				// result.
				WaitSequence( setupDummyServer_( new SimSeqDummyServerCompeMultiBattleResult( this ) ) );
				phase++;
				break;
			case 1:
				// Null if the dummy result is of another type.
				__jsonResult = lastRequest.result as SimJsonCompeMultiBattleResult;
				Done( __jsonResult );
				break;
			}
		}
		protected override int GetResCode()
		{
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
