/*
 * Sends the item-use request. itemId is posted only if it was assigned, and the JSON reply is
 * parsed into a SimJsonItemUse. In dummy-server mode the reply comes from SimSeqDummyServerItemUse
 * in two phases.
 */
using System;
using UnityEngine;
using DRAROTEC;
namespace Simulation
{
	public class SimSeqHttpRequestItemUse
		: SimSeqHttpRequestBase
	{
		public int itemId
		{
			get { return __itemId; }
			// Setting itemId raises the flag that makes setupField_ post it, even when the value
			// is 0.
			set
			{
				__itemId = value;
				__itemId__set = true;
			}
		}
		public SimJsonItemUse jsonResult
		{
			get { return __jsonResult; }
		}
		protected override string url
		{
			get { return "/socialsv/game/quest/ItemUse.do"; }
		}
		protected override void setupField_( SysHttpRequest httpRequest )
		{
			if ( this.__itemId__set )
			{
				// The id is posted as its decimal string form.
				httpRequest.AddField( "itemId", __itemId.ToString() );
			}
		}
		protected override object Deserialize( string __jsonText )
		{
			__jsonResult = SimJsonItemUseSerializer.DeserializeJsonReader( new SysJsonReader( __jsonText ) );
			return __jsonResult;
		}
		protected override void cmdDummyServer()
		{
			switch ( phase )
			{
			case 0:
				// Phase 0 waits on the dummy server and moves to phase 1, which collects the
				// result.
				WaitSequence( setupDummyServer_( new SimSeqDummyServerItemUse( this ) ) );
				phase++;
				break;
			case 1:
				// If the result is not a SimJsonItemUse, this is null and the getters return their
				// fallbacks.
				__jsonResult = lastRequest.result as SimJsonItemUse;
				Done( __jsonResult );
				break;
			}
		}

		// getters
		protected override int GetResCode()
		{
			// Until a reply is stored, the code and status read -1 and the message is empty.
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

		// params
		private int __itemId = 0;
		/// <summary>
		/// Distinguishes an id that was never set from one set to the default 0.
		/// </summary>
		private bool __itemId__set = false;
		private SimJsonItemUse __jsonResult = null;
		private SysCommandRequest request_ = null;
	}
}
