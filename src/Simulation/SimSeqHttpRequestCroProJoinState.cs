/*
 * Request step for the CroProJoinState path whose cpn parameter is sent only after it has been
 * assigned. Deserialize parses response text into SimJsonCroProJoinState, while cmdDummyServer
 * takes the result from SimSeqDummyServerCroProJoinState. Both paths store into __jsonResult,
 * which jsonResult and the res, msg and stat getters read.
 */
namespace Simulation
{
	public class SimSeqHttpRequestCroProJoinState : SimSeqHttpRequestBase
	{
		private string __cpn;
		private bool __cpn__set;
		private SimJsonCroProJoinState __jsonResult;
		private DRAROTEC.SysCommandRequest request_;
		public SimSeqHttpRequestCroProJoinState()
		{
		}
		public string cpn
		{
			get
			{
				return __cpn;
			}
			set
			{
				__cpn = value;
				// The flag records assignment, not value, so cpn = "" still sends an empty field,
				// while never assigning it omits the field.
				__cpn__set = true;
			}
		}
		public SimJsonCroProJoinState jsonResult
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
				return "/socialsv/cropro/CroProJoinState.do";
			}
		}

		protected override void setupField_(DRAROTEC.SysHttpRequest httpRequest)
		{
			if (__cpn__set)
			{
				// If cpn was assigned null, this ToString call throws NullReferenceException.
				httpRequest.AddField("cpn", __cpn.ToString());
			}
		}

		protected override object Deserialize(string __jsonText)
		{
			__jsonResult = SimJsonCroProJoinStateSerializer.DeserializeJsonReader(new DRAROTEC.SysJsonReader(__jsonText));
			return __jsonResult;
		}

		protected override void cmdDummyServer()
		{
			// Phase 0 starts the dummy server and waits; when this runs again with phase 1, the
			// as-cast yields null if the result has another type, and Done receives that null.
			switch (phase)
			{
			case 0:
				WaitSequence(setupDummyServer_(new SimSeqDummyServerCroProJoinState(this)));
				phase++;
				break;
			case 1:
				__jsonResult = (lastRequest.result as SimJsonCroProJoinState);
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
				return -1;
			}
			return __jsonResult.stat;
		}
	}
}
