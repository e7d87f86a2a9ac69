/*
 * Sends the result of a solo ranking event quest, with six optional form fields, and parses the
 * reply as SimJsonResultEventQuestRankingSolo. Each property pairs a value with a __set flag, and
 * setupField_ sends only the fields whose flag is raised. Deserialize or the two-phase
 * cmdDummyServer stores the reply in __jsonResult. jsonResult and the Get methods read it, falling
 * back to -1 or an empty string when it is missing.
 */
using System;
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
	public class SimSeqHttpRequestResultEventQuestRankingSolo : SimSeqHttpRequestBase
	{
		/// <summary>
		/// Each value field is paired with a __set flag. A field assigned its default, such as 0,
		/// is still sent, while an unassigned one is left out.
		/// </summary>
		private int 																__result;
		private bool 																__result__set;
		private long 																__score;
		private bool 																__score__set;
		private int 																__clearTime;
		private bool 																__clearTime__set;
		private string 																__items;
		private bool 																__items__set;
		private string 																__roundResult;
		private bool 																__roundResult__set;
		private int 																__isContinue;
		private bool 																__isContinue__set;
		private SimJsonResultEventQuestRankingSolo 									__jsonResult;
		private DRAROTEC.SysCommandRequest												request_;

		public SimSeqHttpRequestResultEventQuestRankingSolo()
		{
		}

		public int result
		{
			get
			{
				return __result;
			}
			set
			{
				// Assigning raises the flag as well as storing the value. No member shown here
				// clears the flag again.
				__result = value;
				__result__set = true;
			}
		}
		
		public long score
		{
			get
			{
				return __score;
			}
			set
			{
				__score = value;
				__score__set = true;
			}
		}
		
		public int clearTime
		{
			get
			{
				return __clearTime;
			}
			set
			{
				__clearTime = value;
				__clearTime__set = true;
			}
		}
		
		public string items
		{
			get
			{
				return __items;
			}
			set
			{
				__items = value;
				__items__set = true;
			}
		}
		
		public string roundResult
		{
			get
			{
				return __roundResult;
			}
			set
			{
				__roundResult = value;
				__roundResult__set = true;
			}
		}
		
		public int isContinue
		{
			get
			{
				return __isContinue;
			}
			set
			{
				__isContinue = value;
				__isContinue__set = true;
			}
		}
		
		public SimJsonResultEventQuestRankingSolo jsonResult
		{
			get
			{
				return __jsonResult;
			}
		}
		
		protected override string url
		{
			get
			{
				return("/socialsv/game/result/ResultEventQuestRankingSolo.do");
			}
		}
		
		/// <summary>
		/// Each assigned field is added as text. For example, with only score set to 1200 and
		/// clearTime set to 45, the request carries score=1200 and clearTime=45 and none of the
		/// other four keys.
		/// </summary>
		protected override void setupField_(DRAROTEC.SysHttpRequest httpRequest)
		{
			if(__result__set)
			{
				httpRequest.AddField("result", __result.ToString());
			}
			if(__score__set)
			{
				httpRequest.AddField("score", __score.ToString());
			}
			if(__clearTime__set)
			{
				httpRequest.AddField("clearTime", __clearTime.ToString());
			}
			if(__items__set)
			{
				httpRequest.AddField("items", __items.ToString());
			}
			if(__roundResult__set)
			{
				httpRequest.AddField("roundResult", __roundResult.ToString());
			}
			if(__isContinue__set)
			{
				httpRequest.AddField("isContinue", __isContinue.ToString());
			}
		}
		
		protected override object Deserialize(string __jsonText)
		{
			// Parses the server text, stores the reply for jsonResult and the Get methods, and
			// returns it.
			__jsonResult = SimJsonResultEventQuestRankingSoloSerializer.DeserializeJsonReader(new DRAROTEC.SysJsonReader(__jsonText));
			return(__jsonResult);
		}
		
		protected override void cmdDummyServer()
		{
			switch(phase)
			{
			// Phase 0 starts the local server built with this request and waits. The increment
			// makes the next call take the phase 1 branch.
			case 0:
				{
					WaitSequence(setupDummyServer_(new SimSeqDummyServerResultEventQuestRankingSolo(this)));
					phase++;
				}
				break;
				
			case 1:
				{
					// The dummy reply is read from lastRequest. If it is not a
					// SimJsonResultEventQuestRankingSolo, the as cast leaves null and Done
					// receives null.
					__jsonResult = lastRequest.result as SimJsonResultEventQuestRankingSolo;
					Done(__jsonResult);
				}
				break;
			}
		}
		
		protected override int GetResCode()
		{
			// -1 stands for no parsed reply. GetResStatus matches it, and GetErrorMessage returns
			// an empty string in the same case.
			if(__jsonResult == null)
			{
				return(-1);
			}
			return(__jsonResult.res);
		}
		
		protected override string GetErrorMessage()
		{
			if(__jsonResult == null)
			{
				return(String.Empty);
			}
			return(__jsonResult.msg);
		}
		
		protected override int GetResStatus()
		{
			if(__jsonResult == null)
			{
				return(-1);
			}
			return(__jsonResult.stat);
		}
	}
}
