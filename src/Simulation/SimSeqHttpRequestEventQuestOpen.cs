/*
 * Sends the event quest open command with an eventQuestId and keeps the reply, which carries only
 * res, msg and stat. The reply is parsed by SimJsonEventQuestOpenSerializer. On the dummy-server
 * path, SimSeqDummyServerEventQuestOpen supplies a default object with res and stat at 0.
 */
using System;
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// コマンド EventQuestOpen
	/// </summary>
	public class SimSeqHttpRequestEventQuestOpen : SimSeqHttpRequestBase
	{
		// 引数
		private int __eventQuestId;
		/// <summary>
		/// eventQuestId is sent only after it is assigned. Because 0 is an ordinary int value, this
		/// flag, not the value, tells an unset id apart from an id of 0.
		/// </summary>
		private bool __eventQuestId__set = false;

		// 返ってきた値
		private SimJsonEventQuestOpen __jsonResult;
		public SimJsonEventQuestOpen jsonResult
		{
			get
			{
				return __jsonResult;
			}
		}
		/// <summary>
		/// 入場処理(param)
		/// </summary>
		public int eventQuestId
		{
			get
			{
				return __eventQuestId;
			}
			set
			{
				__eventQuestId = value;
				__eventQuestId__set = true;
			}
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public SimSeqHttpRequestEventQuestOpen() : base()
		{
		}

		private SysCommandRequest request_;

		protected override string url
		{
			get
			{
				return "/socialsv/game/quest/EventQuestOpen.do";
			}
		}

		protected override void setupField_( SysHttpRequest httpRequest )
		{
			if( __eventQuestId__set ) {
				httpRequest.AddField( "eventQuestId", __eventQuestId.ToString() );
			}
		}

		protected override object Deserialize( string __jsonText )
		{
			__jsonResult = SimJsonEventQuestOpenSerializer.DeserializeJsonReader( new SysJsonReader( __jsonText ) );
			return __jsonResult;
		}

		/// <summary>
		/// Phase 0 starts the dummy server and advances the phase. On a later call in phase 1, the
		/// result is taken with as, so a result of another type leaves jsonResult null and
		/// GetResCode then returns -1.
		/// </summary>
		protected override void cmdDummyServer()
		{
			switch( phase ) {
			case 0:
				WaitSequence( setupDummyServer_( new SimSeqDummyServerEventQuestOpen( this ) ) );
				phase++;
				break;
			case 1:
				// ダミーサーバー終わった
				__jsonResult = lastRequest.result as SimJsonEventQuestOpen;

				Done( __jsonResult );
				break;
			}
		}

		protected override int GetResCode()
		{
			if( jsonResult == null ) return -1;
			return __jsonResult.res;
		}

		protected override string GetErrorMessage()
		{
			if( jsonResult == null ) return String.Empty;
			return jsonResult.msg;
		}

		protected override int GetResStatus()
		{
			if( jsonResult == null ) return -1;
			return __jsonResult.stat;
		}
	}
}
