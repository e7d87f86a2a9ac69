/*
 * Describes the tower quest reset request to SimSeqHttpRequestBase. setupField_ forwards
 * towerQuestId only once the caller has set it, url names the reset endpoint, and Deserialize
 * parses the reply into a SimJsonTowerQuestReset stored for jsonResult. The three Get methods read
 * res, msg and stat from it, falling back to -1, an empty string and -1 when nothing has been
 * parsed.
 */
using UnityEngine;
using DRAROTEC;
using Simulation;

namespace Simulation
{
	public class SimSeqHttpRequestTowerQuestReset : SimSeqHttpRequestBase
	{
		private int			__towerQuestId;
		/// <summary>
		/// Set by the property setter and never cleared, so once assigned the id is sent on every
		/// later setupField_ call.
		/// </summary>
		private bool			__towerQuestId__set = false;
		private SimJsonTowerQuestReset			__jsonResult;
		private SysCommandRequest			request_;

		public SimSeqHttpRequestTowerQuestReset()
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
		public SimJsonTowerQuestReset	jsonResult
		{
			get
			{
				return __jsonResult;
			}
		}

		protected override string	url { get { return "/socialsv/game/quest/TowerQuestReset.do"; } }

		protected override void setupField_(SysHttpRequest httpRequest)
		{
			// An unset id sends no towerQuestId field, while an explicit 0 sends "0".
			if( __towerQuestId__set ) httpRequest.AddField("towerQuestId", __towerQuestId.ToString());
		}

		protected override object	Deserialize(string __jsonText)
		{
			__jsonResult = SimJsonTowerQuestResetSerializer.DeserializeJsonReader(new SysJsonReader(__jsonText));
			return			__jsonResult;
		}

		protected override void cmdDummyServer()
		{
			switch(phase)
			{
			// Phase 0 launches the dummy reset server and waits on its sequence. A later call in
			// phase 1 takes the result, and other phase values fall through with no action.
			case 0:
				WaitSequence(setupDummyServer_(new SimSeqDummyServerTowerQuestReset(this)));
				++phase;
				break;
			case 1:
				// If the dummy result is not a SimJsonTowerQuestReset, the as cast leaves null
				// here, and Done receives null.
				__jsonResult = lastRequest.result as SimJsonTowerQuestReset;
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
