/*
 * Describes the tower quest open request to SimSeqHttpRequestBase. A caller sets towerQuestId,
 * setupField_ sends it as a form field, and Deserialize parses the reply into a
 * SimJsonTowerQuestOpen kept for jsonResult and the Get methods. Without a parsed result,
 * GetResCode and GetResStatus return -1 and GetErrorMessage returns an empty string.
 */
using UnityEngine;
using DRAROTEC;
using Simulation;

namespace Simulation
{
	public class SimSeqHttpRequestTowerQuestOpen : SimSeqHttpRequestBase
	{
		private int			__towerQuestId;
		/// <summary>
		/// Records whether the setter ran, so a deliberate 0 differs from never setting the id.
		/// </summary>
		private bool			__towerQuestId__set = false;
		private SimJsonTowerQuestOpen			__jsonResult;
		private SysCommandRequest			request_;

		public SimSeqHttpRequestTowerQuestOpen()
		{
		}
		public int	towerQuestId
		{
			get
			{
				return __towerQuestId;
			}
			set
			{
				__towerQuestId = value;
				__towerQuestId__set = true;
			}
		}
		public SimJsonTowerQuestOpen	jsonResult
		{
			get
			{
				return __jsonResult;
			}
		}

		protected override string	url { get { return "/socialsv/game/quest/TowerQuestOpen.do"; } }

		protected override void setupField_(SysHttpRequest httpRequest)
		{
			// The field is added only after towerQuestId was assigned. Setting it to 0 still sends
			// "0", while never setting it leaves the field out entirely.
			if( __towerQuestId__set ) httpRequest.AddField("towerQuestId", __towerQuestId.ToString());
		}

		protected override object	Deserialize(string __jsonText)
		{
			__jsonResult = SimJsonTowerQuestOpenSerializer.DeserializeJsonReader(new SysJsonReader(__jsonText));
			return			__jsonResult;
		}

		protected override void cmdDummyServer()
		{
			switch(phase)
			{
			// Phase 0 starts the dummy open server and waits on it, and phase 1 reads that
			// server's result through lastRequest.
			case 0:
				WaitSequence(setupDummyServer_(new SimSeqDummyServerTowerQuestOpen(this)));
				++phase;
				break;
			case 1:
				// A result of another type becomes null through the as cast, so GetResCode then
				// reports -1.
				__jsonResult = lastRequest.result as SimJsonTowerQuestOpen;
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
