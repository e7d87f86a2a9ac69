/*
 * Request step for the DegreeRead path under /game/option that sends degreeId only after it has
 * been assigned. Deserialize parses response text with SimJsonDegreeReadSerializer, and
 * cmdDummyServer obtains the result from SimSeqDummyServerDegreeRead. Whichever runs stores the
 * result in __jsonResult, which jsonResult and the three status getters return from.
 */
namespace Simulation
{
	public class SimSeqHttpRequestDegreeRead : SimSeqHttpRequestBase
	{
		private int __degreeId;
		private bool __degreeId__set;
		private SimJsonDegreeRead __jsonResult;
		private DRAROTEC.SysCommandRequest request_;
		public SimSeqHttpRequestDegreeRead()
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
				// Setting degreeId to 0 still marks it as set, so "0" is sent; an unassigned id is
				// left out entirely.
				__degreeId__set = true;
			}
		}
		public SimJsonDegreeRead jsonResult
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
				return "/socialsv/game/option/DegreeRead.do";
			}
		}

		protected override void setupField_(DRAROTEC.SysHttpRequest httpRequest)
		{
			if (__degreeId__set)
			{
				httpRequest.AddField("degreeId", __degreeId.ToString());
			}
		}

		protected override object Deserialize(string __jsonText)
		{
			__jsonResult = SimJsonDegreeReadSerializer.DeserializeJsonReader(new DRAROTEC.SysJsonReader(__jsonText));
			return __jsonResult;
		}

		protected override void cmdDummyServer()
		{
			switch (phase)
			{
			case 0:
				// The dummy server is given this request; once phase becomes 1, the next run takes
				// lastRequest.result as SimJsonDegreeRead.
				WaitSequence(setupDummyServer_(new SimSeqDummyServerDegreeRead(this)));
				phase++;
				break;
			case 1:
				// If lastRequest.result is not a SimJsonDegreeRead, the cast gives null, so Done
				// gets null and GetResCode reports -1.
				__jsonResult = (lastRequest.result as SimJsonDegreeRead);
				Done(__jsonResult);
				break;
			}
		}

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
				// Status -1 means no result is stored; a parsed response missing "stat" reports 0.
				return -1;
			}
			return __jsonResult.stat;
		}
	}
}
