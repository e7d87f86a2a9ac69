/*
 * Describes the gacha quest list HTTP call, which sends no form fields. Live responses are parsed
 * into SimJsonGachaQuestList. In dummy-server mode, SimSeqDummyServerGachaQuestList supplies the
 * result in two phases.
 */
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
	public class SimSeqHttpRequestGachaQuestList : SimSeqHttpRequestBase
	{
		private SimJsonGachaQuestList __jsonResult;

		public SimJsonGachaQuestList jsonResult
		{
			get
			{
				return __jsonResult;
			}
		}

		private DRAROTEC.SysCommandRequest request_;

		public SimSeqHttpRequestGachaQuestList()
		{
		}


		protected override string url
		{
			get
			{
				return "/socialsv/game/quest/GachaQuestList.do";
			}
		}

		/// <summary>
		/// Adds no fields, so the call is identified by its path alone.
		/// </summary>
		protected override void setupField_( DRAROTEC.SysHttpRequest httpRequest )
		{
		}

		protected override object Deserialize( string __jsonText )
		{
			__jsonResult = SimJsonGachaQuestListSerializer.DeserializeJsonReader(new DRAROTEC.SysJsonReader(__jsonText));
			return __jsonResult;
		}

		protected override void cmdDummyServer()
		{
			switch(phase)
			{
			case 0:
					WaitSequence(setupDummyServer_( new SimSeqDummyServerGachaQuestList(this) ));
					phase++;
				break;
			case 1:
					__jsonResult = lastRequest.result as SimJsonGachaQuestList;
					Done(__jsonResult);
				break;
			}
		}

		/// <summary>
		/// Before any result is cached, or when the dummy result was not a SimJsonGachaQuestList,
		/// the code is -1 and the status is -1. Neither can then equal a server's 0.
		/// </summary>
		protected override int GetResCode()
		{
			if(__jsonResult == null){return -1;}
			return __jsonResult.res;
		}
		protected override string GetErrorMessage()
		{
			if(__jsonResult == null){return string.Empty;}
			return __jsonResult.msg;
		}
		protected override int GetResStatus()
		{
			if(__jsonResult == null){return -1;}
			return __jsonResult.stat;
		}
	}
}
