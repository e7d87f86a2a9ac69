/*
 * Sends the item-get request with no form fields. It parses the reply into a SimJsonItemGet, or in
 * dummy-server mode waits for SimSeqDummyServerItemGet and takes its result.
 */
using System;
using UnityEngine;
using DRAROTEC;
namespace Simulation
{
	public class SimSeqHttpRequestItemGet
		: SimSeqHttpRequestBase
	{
		public SimJsonItemGet jsonResult
		{
			get { return __jsonResult; }
		}
		protected override string url
		{
			get { return "/socialsv/game/ItemGet.do"; }
		}
		protected override void setupField_( SysHttpRequest httpRequest )
		{
		}
		protected override object Deserialize( string __jsonText )
		{
			__jsonResult = SimJsonItemGetSerializer.DeserializeJsonReader( new SysJsonReader( __jsonText ) );
			return __jsonResult;
		}
		protected override void cmdDummyServer()
		{
			switch ( phase )
			{
			case 0:
				// Phase 0 starts the dummy server and advances the phase, so the next call takes
				// its result.
				WaitSequence( setupDummyServer_( new SimSeqDummyServerItemGet( this ) ) );
				phase++;
				break;
			case 1:
				// The as cast yields null if the result has another type; the getters below then
				// report -1 and an empty message.
				__jsonResult = lastRequest.result as SimJsonItemGet;
				Done( __jsonResult );
				break;
			}
		}

		// getters
		protected override int GetResCode()
		{
			// -1 marks "no reply parsed yet".
			if ( __jsonResult == null )
			{
				return -1;
			}
			return __jsonResult.res;
		}
		protected override string GetErrorMessage()
		{
			if ( __jsonResult == null )
			{
				return String.Empty;
			}
			return __jsonResult.msg;
		}
		protected override int GetResStatus()
		{
			if ( __jsonResult == null )
			{
				return -1;
			}
			return __jsonResult.stat;
		}

		private SimJsonItemGet __jsonResult = null;
		private SysCommandRequest request_ = null;
	}
}
