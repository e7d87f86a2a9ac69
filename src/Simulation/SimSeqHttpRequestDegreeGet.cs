/*
 * Request step for the DegreeGet path that sends degreeId only after it has been assigned.
 * Deserialize parses response text into SimJsonDegreeGet, while the dummy path runs
 * SimSeqDummyServerDegreeGet and reads back its result. Both routes store into __jsonResult, which
 * feeds jsonResult and the res, msg and stat getters.
 */
namespace Simulation
{
	public class SimSeqHttpRequestDegreeGet : SimSeqHttpRequestBase
	{
		private int __degreeId;
		private bool __degreeId__set;
		private SimJsonDegreeGet __jsonResult;
		private DRAROTEC.SysCommandRequest request_;
		public SimSeqHttpRequestDegreeGet()
		{
		}
		public int degreeId
		{
			get
			{
				return __degreeId;
			}
			set
			{
				__degreeId = value;
				// The flag, not the value, decides sending: degreeId = 0 sends "0", while leaving
				// it unassigned sends nothing.
				__degreeId__set = true;
			}
		}
		public SimJsonDegreeGet jsonResult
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
				return "/socialsv/game/home/DegreeGet.do";
			}
		}

		protected override void setupField_(DRAROTEC.SysHttpRequest httpRequest)
		{
			if (__degreeId__set)
			{
				// The int is formatted with ToString, for example 12 becomes "12".
				httpRequest.AddField("degreeId", __degreeId.ToString());
			}
		}

		protected override object Deserialize(string __jsonText)
		{
			__jsonResult = SimJsonDegreeGetSerializer.DeserializeJsonReader(new DRAROTEC.SysJsonReader(__jsonText));
			return __jsonResult;
		}

		protected override void cmdDummyServer()
		{
			switch (phase)
			{
			case 0:
				// Phase 0 starts the dummy sequence and advances; phase 1 reads lastRequest.result
				// and calls Done, and other phase values do nothing.
				WaitSequence(setupDummyServer_(new SimSeqDummyServerDegreeGet(this)));
				phase++;
				break;
			case 1:
				__jsonResult = (lastRequest.result as SimJsonDegreeGet);
				Done(__jsonResult);
				break;
			}
		}

		protected override int GetResCode()
		{
			if (__jsonResult == null)
			{
				// -1 marks that no result is stored; a stored response keeps its own res, which
				// defaults to 0.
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
