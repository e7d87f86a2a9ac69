/*
 * Fetches the mission list with an empty form. Deserialize stores the parsed reply for jsonResult.
 * The dummy-server path runs a canned sequence and takes its result. The status getters fall back
 * to -1 or an empty message while no result exists.
 */
namespace Simulation
{
	/// <summary>
	/// Mission list request; it posts no form fields.
	/// </summary>
	public class SimSeqHttpRequestMission : SimSeqHttpRequestBase
	{
		private SimJsonMission __jsonResult;
		private DRAROTEC.SysCommandRequest request_;
		public SimSeqHttpRequestMission()
		{
		}
		public SimJsonMission jsonResult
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
				return "/socialsv/game/mission/Mission.do";
			}
		}

		protected override void setupField_(DRAROTEC.SysHttpRequest httpRequest)
		{
		}

		protected override object Deserialize(string __jsonText)
		{
			// The parsed object is kept for jsonResult and also returned.
			__jsonResult = SimJsonMissionSerializer.DeserializeJsonReader(new DRAROTEC.SysJsonReader(__jsonText));
			return __jsonResult;
		}

		protected override void cmdDummyServer()
		{
			switch (phase)
			{
			case 0:
				WaitSequence(setupDummyServer_(new SimSeqDummyServerMission(this)));
				phase++;
				break;
			case 1:
				// The as cast yields null for a result of another type. The getters then report -1
				// and an empty message.
				__jsonResult = (lastRequest.result as SimJsonMission);
				Done(__jsonResult);
				break;
			}
		}

		protected override int GetResCode()
		{
			// -1 means no response has been parsed.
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
