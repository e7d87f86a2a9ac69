/*
 * Sends the event quest list command and keeps its parsed reply. The optional potato argument
 * becomes a form field only once it is assigned. The reply text is parsed by
 * SimJsonEventQuestListSerializer; on the dummy-server path, SimSeqDummyServerEventQuestList
 * supplies a default-constructed list instead.
 */
using System;
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// コマンド EventQuestList
	/// </summary>
	public class SimSeqHttpRequestEventQuestList : SimSeqHttpRequestBase
	{
		// 引数
		private string __potato;
		/// <summary>
		/// Set by the potato setter, so that even an assigned empty string is sent, while a value
		/// never assigned is left out of the request.
		/// </summary>
		private bool __potato__set = false;

		// 返ってきた値
		private SimJsonEventQuestList __jsonResult;
		public SimJsonEventQuestList jsonResult
		{
			get
			{
				return __jsonResult;
			}
		}
		public string potato
		{
			get
			{
				return __potato;
			}
			set
			{
				__potato = value;
				__potato__set = true;
			}
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public SimSeqHttpRequestEventQuestList() : base()
		{
		}

		private SysCommandRequest request_;

		protected override string url
		{
			get
			{
				return "/socialsv/game/quest/EventQuestList.do";
			}
		}

		protected override void setupField_( SysHttpRequest httpRequest )
		{
			if( __potato__set ) {
				httpRequest.AddField( "potato", __potato.ToString() );
			}
		}

		protected override object Deserialize( string __jsonText )
		{
			__jsonResult = SimJsonEventQuestListSerializer.DeserializeJsonReader( new SysJsonReader( __jsonText ) );
			return __jsonResult;
		}

		/// <summary>
		/// Phase 0 starts the dummy server and advances the phase. On a later call in phase 1, the
		/// result is taken with as, so a result of another type leaves jsonResult null.
		/// </summary>
		protected override void cmdDummyServer()
		{
			switch( phase ) {
			case 0:
				WaitSequence( setupDummyServer_( new SimSeqDummyServerEventQuestList( this ) ) );
				phase++;
				break;
			case 1:
				// ダミーサーバー終わった
				__jsonResult = lastRequest.result as SimJsonEventQuestList;

				Done( __jsonResult );
				break;
			}
		}

		/// <summary>
		/// -1 here, and in GetResStatus, means no reply object is held.
		/// </summary>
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
