/*
 * Makes the scenario request. The id is sent only when it has been set. Reading fills jsonResult
 * through SimJsonScenarioSerializer. In dummy-server mode, two phases run
 * SimSeqDummyServerScenario and take its result. The result code, message and status getters read
 * from the stored result, and return -1 or an empty string when there is none.
 */
using UnityEngine;

namespace Simulation
{
	public class SimSeqHttpRequestScenario : SimSeqHttpRequestBase
	{
		private int	__id;
		/// <summary>
		/// Marks that id was assigned, so that an id of 0 is still sent once it has been set.
		/// </summary>
		private bool	__id__set;
		
		private SimJsonScenario __jsonResult;
		
		private DRAROTEC.SysCommandRequest	request_;
		
		public SimSeqHttpRequestScenario()
		{
		}
		
		public int id
		{
			get { return __id; }
			set { __id = value; __id__set = true; }
		}
		
		public SimJsonScenario jsonResult
		{
			get { return __jsonResult; }
		}

		protected override string url
		{
			get
			{
				return "/socialsv/game/scenario/Scenario.do";
			}
		}
		
		protected override void setupField_(DRAROTEC.SysHttpRequest httpRequest)
		{
			// If id was never set, the field is left out of the request entirely.
			if (__id__set)
			{
				httpRequest.AddField("id", __id.ToString());
			}
		}

		/// <summary>
		/// Stores the parsed reply as well as returning it, so jsonResult and the getters below can
		/// see it.
		/// </summary>
		protected override object Deserialize(string __jsonText)
		{
			__jsonResult = SimJsonScenarioSerializer.DeserializeJsonReader(new DRAROTEC.SysJsonReader(__jsonText));
			return __jsonResult;
		}

		protected override void cmdDummyServer()
		{
			// Phase 0 starts the dummy server and waits on it, then moves to phase 1. Phase 1
			// takes the result of the last request and finishes with it.
			switch (phase)
			{
			case 0:
				WaitSequence(setupDummyServer_(new SimSeqDummyServerScenario(this)));
				++phase;
				break;

			case 1:
				// The as cast gives null if the result is not a SimJsonScenario, and GetResCode
				// and GetResStatus then return -1.
				__jsonResult = lastRequest.result as SimJsonScenario;
				Done(__jsonResult);
				break;
			}
		}
		
		/// <summary>
		/// -1 means no reply has been stored yet. Otherwise the reply's res is returned, which is 0
		/// for the dummy server's empty reply.
		/// </summary>
		protected override int GetResCode()
		{
			if (__jsonResult == null)
			{
				return -1;
			}
			
			return __jsonResult.res;
		}
		
		protected override string GetErrorMessage()
		{
			if (__jsonResult == null)
			{
				return string.Empty;
			}
			
			return __jsonResult.msg;
		}

		protected override int GetResStatus()
		{
			if (__jsonResult == null)
			{
				return -1;
			}
			
			return __jsonResult.stat;
		}
	}
}
