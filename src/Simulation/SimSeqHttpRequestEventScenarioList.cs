/*
 * Sends the event scenario list command, which takes no arguments, and keeps its parsed reply.
 * setupField_ therefore adds no fields. The reply comes from SimJsonEventScenarioListSerializer
 * or, on the dummy-server path, from SimSeqDummyServerEventScenarioList, which supplies a default
 * list with an empty scenario array.
 */
using System;
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// コマンド EventScenarioList
	/// </summary>
	public class SimSeqHttpRequestEventScenarioList : SimSeqHttpRequestBase
	{
		// 返ってきた値
		private SimJsonEventScenarioList __jsonResult;
		public SimJsonEventScenarioList jsonResult
		{
			get
			{
				return __jsonResult;
			}
		}
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public SimSeqHttpRequestEventScenarioList() : base()
		{
		}

		private SysCommandRequest request_;

		protected override string url
		{
			get
			{
				return "/socialsv/game/scenario/EventScenarioList.do";
			}
		}

		protected override void setupField_( SysHttpRequest httpRequest )
		{
		}

		protected override object Deserialize( string __jsonText )
		{
			__jsonResult = SimJsonEventScenarioListSerializer.DeserializeJsonReader( new SysJsonReader( __jsonText ) );
			return __jsonResult;
		}

		protected override void cmdDummyServer()
		{
			switch( phase ) {
			case 0:
				WaitSequence( setupDummyServer_( new SimSeqDummyServerEventScenarioList( this ) ) );
				phase++;
				break;
			case 1:
				// ダミーサーバー終わった
				__jsonResult = lastRequest.result as SimJsonEventScenarioList;

				Done( __jsonResult );
				break;
			}
		}

		/// <summary>
		/// -1 from this method and from GetResStatus, and an empty message from GetErrorMessage,
		/// all mean that no reply object is held.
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
