/*
 * Reports a multi-player quest battle result and parses the reply as
 * SimJsonResultQuestMultiBattle. No form fields are sent. In dummy-server mode, the reply comes
 * from SimSeqDummyServerResultQuestMultiBattle over two phases. The reply is kept in __jsonResult
 * for jsonResult and the Get methods.
 */
using System;
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
	public class SimSeqHttpRequestResultQuestMultiBattle : SimSeqHttpRequestBase
	{
		private SimJsonResultQuestMultiBattle 																__jsonResult;
		private DRAROTEC.SysCommandRequest												request_;

		public SimSeqHttpRequestResultQuestMultiBattle()
		{
		}

		public SimJsonResultQuestMultiBattle jsonResult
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
				return("/socialsv/game/result/ResultQuestMultiBattle.do");
			}
		}
		
		/// <summary>
		/// Empty body, so the request goes out with no form fields.
		/// </summary>
		protected override void setupField_(DRAROTEC.SysHttpRequest httpRequest)
		{
		}
		
		protected override object Deserialize(string __jsonText)
		{
			__jsonResult = SimJsonResultQuestMultiBattleSerializer.DeserializeJsonReader(new DRAROTEC.SysJsonReader(__jsonText));
			return(__jsonResult);
		}
		
		protected override void cmdDummyServer()
		{
			switch(phase)
			{
			case 0:
				{
					WaitSequence(setupDummyServer_(new SimSeqDummyServerResultQuestMultiBattle(this)));
					phase++;
				}
				break;
				
			case 1:
				{
					// Collects the dummy server's reply. A reply of another type becomes null
					// through the as cast.
					__jsonResult = lastRequest.result as SimJsonResultQuestMultiBattle;
					Done(__jsonResult);
				}
				break;
			}
		}
		
		protected override int GetResCode()
		{
			// Falls back to -1 before any reply is stored, and GetResStatus does the same.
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
