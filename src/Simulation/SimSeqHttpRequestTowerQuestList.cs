/*
 * Describes the tower quest list request to SimSeqHttpRequestBase. url gives the endpoint path,
 * setupField_ adds no fields, and Deserialize parses the reply into the SimJsonTowerQuestList
 * exposed by jsonResult. GetResCode, GetErrorMessage and GetResStatus read res, msg and stat from
 * that result, or give -1, empty and -1 while there is none.
 */
using UnityEngine;
using DRAROTEC;
using Simulation;

namespace Simulation
{
	public class SimSeqHttpRequestTowerQuestList : SimSeqHttpRequestBase
	{
		private SimJsonTowerQuestList			__jsonResult;
		private SysCommandRequest			request_;

		public SimSeqHttpRequestTowerQuestList()
		{
		}
		public SimJsonTowerQuestList	jsonResult
		{
			get
			{
				return __jsonResult;
			}
		}

		protected override string	url { get { return "/socialsv/game/quest/TowerQuestList.do"; } }

		protected override void setupField_(SysHttpRequest httpRequest)
		{
		}

		protected override object	Deserialize(string __jsonText)
		{
			__jsonResult = SimJsonTowerQuestListSerializer.DeserializeJsonReader(new SysJsonReader(__jsonText));
			return			__jsonResult;
		}

		protected override void cmdDummyServer()
		{
			// In phase 0 it starts a dummy server and waits on its sequence. A later call in phase
			// 1 collects that server's result, and other phases do nothing.
			switch(phase)
			{
			case 0:
				WaitSequence(setupDummyServer_(new SimSeqDummyServerTowerQuestList(this)));
				++phase;
				break;
			case 1:
				// The as cast yields null if the result is not a SimJsonTowerQuestList, and the
				// Get methods then return their fallbacks.
				__jsonResult = lastRequest.result as SimJsonTowerQuestList;
				Done(__jsonResult);
				break;
			}
		}

		protected override int GetResCode() 
		{
			if( __jsonResult == null ) return -1;
			return	 __jsonResult.res;
		}
		
		protected override string GetErrorMessage()
		{
			if( __jsonResult == null ) return string.Empty;
			return	 __jsonResult.msg;
		}
		
		protected override int GetResStatus()
		{
			if( __jsonResult == null ) return -1;
			return	 __jsonResult.stat;
		}
	}
}
