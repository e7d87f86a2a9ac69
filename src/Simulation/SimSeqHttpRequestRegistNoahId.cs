/*
 * Sends a noah_id registration and parses the reply as SimJsonRegistNoahId. The noah_id field goes
 * out only if the property was assigned. In dummy-server mode, cmdDummyServer gets the reply from
 * SimSeqDummyServerRegistNoahId instead. Deserialize and the dummy path both store the reply in
 * __jsonResult, which jsonResult and the three Get methods read.
 */
using System;
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
	public class SimSeqHttpRequestRegistNoahId : SimSeqHttpRequestBase
	{
		private string 																__noah_id;
		/// <summary>
		/// Only the setter raises this flag and nothing clears it, so an assigned value is sent on
		/// every later request from this instance.
		/// </summary>
		private bool 																__noah_id__set;
		private SimJsonRegistNoahId 												__jsonResult;
		private DRAROTEC.SysCommandRequest												request_;

		public SimSeqHttpRequestRegistNoahId()
		{
		}

		public string noah_id
		{
			get
			{
				return __noah_id;
			}
			set
			{
				__noah_id = value;
				__noah_id__set = true;
			}
		}
		
		public SimJsonRegistNoahId jsonResult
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
				return("/socialsv/game/account/RegistNoahId.do");
			}
		}
		
		protected override void setupField_(DRAROTEC.SysHttpRequest httpRequest)
		{
			if(__noah_id__set)
			{
				httpRequest.AddField("noah_id", __noah_id.ToString());
			}
		}
		
		protected override object Deserialize(string __jsonText)
		{
			// Storing before returning lets GetResCode, GetErrorMessage and GetResStatus see the
			// reply parsed from the response text.
			__jsonResult = SimJsonRegistNoahIdSerializer.DeserializeJsonReader(new DRAROTEC.SysJsonReader(__jsonText));
			return(__jsonResult);
		}
		
		protected override void cmdDummyServer()
		{
			// Two steps: phase 0 starts the local server sequence and waits for it, and phase 1
			// collects its reply.
			switch(phase)
			{
			case 0:
				{
					WaitSequence(setupDummyServer_(new SimSeqDummyServerRegistNoahId(this)));
					phase++;
				}
				break;
				
			case 1:
				{
					// The as cast yields null if the result is another type. The Get methods then
					// return their fallback values.
					__jsonResult = lastRequest.result as SimJsonRegistNoahId;
					Done(__jsonResult);
				}
				break;
			}
		}
		
		protected override int GetResCode()
		{
			// -1 marks that no reply has been parsed yet. The same holds for GetResStatus.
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
