/*
 * Reports a solo quest battle result with six optional form fields and parses the reply as
 * SimJsonResultQuestSoloBattle. Setters store the value and raise a matching __set flag, and
 * setupField_ sends only flagged fields. The reply arrives through Deserialize, or through
 * cmdDummyServer in two phases, and is kept in __jsonResult. The Get methods return -1 or an empty
 * string when it is missing.
 */
using System;
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
	public class SimSeqHttpRequestResultQuestSoloBattle : SimSeqHttpRequestBase
	{
		/// <summary>
		/// A __set flag beside each value tells setupField_ whether to send it. A value left at its
		/// default without being assigned is not sent.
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
		/// <summary>
		/// Filled by Deserialize or by phase 1 of cmdDummyServer. It stays null until one of them
		/// runs.
		/// </summary>
		private SimJsonResultQuestSoloBattle 																__jsonResult;
		private DRAROTEC.SysCommandRequest												request_;

		public SimSeqHttpRequestResultQuestSoloBattle()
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
				// Storing the value and raising the flag together means even isContinue = 0 is
				// sent.
				__isContinue = value;
				__isContinue__set = true;
			}
		}
		
		public SimJsonResultQuestSoloBattle jsonResult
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
				return("/socialsv/game/result/ResultQuestSoloBattle.do");
			}
		}
		
		/// <summary>
		/// Adds a field for every raised flag, in this fixed order. For example, with result set to
		/// 1 and isContinue set to 0, the request carries result=1 and isContinue=0 and omits the
		/// other four.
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
			// Keeps the parsed reply for jsonResult and the Get methods before returning it.
			__jsonResult = SimJsonResultQuestSoloBattleSerializer.DeserializeJsonReader(new DRAROTEC.SysJsonReader(__jsonText));
			return(__jsonResult);
		}
		
		protected override void cmdDummyServer()
		{
			switch(phase)
			{
			// Starts the local server with this request and waits for its sequence. The next call
			// then runs phase 1.
			case 0:
				{
					WaitSequence(setupDummyServer_(new SimSeqDummyServerResultQuestSoloBattle(this)));
					phase++;
				}
				break;
				
			case 1:
				{
					// The as cast leaves null when the dummy result is another type, and null is
					// what Done then receives.
					__jsonResult = lastRequest.result as SimJsonResultQuestSoloBattle;
					Done(__jsonResult);
				}
				break;
			}
		}
		
		protected override int GetResCode()
		{
			// -1 signals that no reply has been parsed. GetResStatus behaves the same, and
			// GetErrorMessage returns an empty string.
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
