/*
 * Requests a battle start, with an optional questId, pos_x and pos_y, and parses the host/port
 * reply. Each setter also raises a flag, and setupField_ sends only flagged values, so a field
 * that was never assigned is left out rather than sent as 0. The reply reaches __jsonResult
 * through Deserialize, or through cmdDummyServer and SimSeqDummyServerCompeMultiBattleStart, and
 * the status getters read it from there.
 */
using UnityEngine;
using System.Globalization;

namespace Simulation
{
	public class SimSeqHttpRequestCompeMultiBattleStart : SimSeqHttpRequestBase
	{
		/// <param name="optional">省略可能。</param>
		private int __questId;
		/// <summary>
		/// Only the questId setter sets this flag, and nothing clears it, so once assigned, questId
		/// is sent on every later setupField_ call.
		/// </summary>
		private bool __questId__set = false;

	/// <param name="optional">省略可能。</param>
		private float __pos_x;
		/// <summary>
		/// Set by the pos_x setter; assigning 0 still marks the field as present.
		/// </summary>
		private bool __pos_x__set = false;

	/// <param name="optional">省略可能。</param>
		private float __pos_y;
		private bool __pos_y__set = false;

		private SimJsonCompeMultiBattleStart __jsonResult;
		private DRAROTEC.SysCommandRequest request_;

		public SimSeqHttpRequestCompeMultiBattleStart()
		{
		}
		public int questId
		{
			get{ return __questId; }
			set{
				__questId = value;
				__questId__set = true;
			}
		}
		public float pos_x
		{
			get{ return __pos_x; }
			set{
				__pos_x = value;
				__pos_x__set = true;
			}
		}
		public float pos_y
		{
			get{ return __pos_y; }
			set{
				__pos_y = value;
				__pos_y__set = true;
			}
		}
		public SimJsonCompeMultiBattleStart jsonResult
		{
			get{ return __jsonResult; }
		}

		protected override string url
		{
			get {
				return "/socialsv/game/compe/CompeMultiBattleStart.do";
			}
		}

		protected override void setupField_( DRAROTEC.SysHttpRequest httpRequest )
		{
			// Example: setting only pos_x = 1.5f adds the single field pos_x=1.5, and questId and
			// pos_y are omitted.
			if ( __questId__set ){
				httpRequest.AddField( "questId", __questId.ToString() );
			}
			if ( __pos_x__set ){
				// Formatted with the invariant culture, so the decimal separator does not depend on
				// the device locale.
				httpRequest.AddField( "pos_x", __pos_x.ToString( CultureInfo.InvariantCulture ) );
			}
			if ( __pos_y__set ){
				// pos_y uses the same invariant formatting as pos_x.
				httpRequest.AddField( "pos_y", __pos_y.ToString( CultureInfo.InvariantCulture ) );
			}
		}

		protected override object Deserialize( string __jsonText )
		{
			// Parses the reply text with a fresh SysJsonReader and keeps it for the getters.
			__jsonResult = SimJsonCompeMultiBattleStartSerializer.DeserializeJsonReader( new DRAROTEC.SysJsonReader( __jsonText ) );
			return __jsonResult;
		}

		protected override void cmdDummyServer(){
			switch( phase ){
			case 0:
				// Phase 0 starts the dummy server and waits. Phase 1, on a later call, takes
				// lastRequest.result.
				WaitSequence( setupDummyServer_( new SimSeqDummyServerCompeMultiBattleStart( this ) ) );
				phase++;
				break;
			case 1:
				// The as cast gives null for any other result type, which leaves GetResCode at -1.
				__jsonResult = lastRequest.result as SimJsonCompeMultiBattleStart;
				Done( __jsonResult );
				break;
			}
		}
		protected override int GetResCode()
		{
			// Until a reply is stored, -1 is returned instead of res.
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
			// Returns -1 for the status until a reply exists.
			if ( __jsonResult == null ){
				return -1;
			}
			return __jsonResult.stat;
		}
	}
}
