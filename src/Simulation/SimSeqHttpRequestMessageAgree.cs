/*
 * Posts a single optional id field, sent only once the property has been assigned. The reply is
 * parsed into jsonResult. The dummy-server path runs a canned sequence that receives this request,
 * then takes its result. The status getters return -1, or an empty message, while nothing has been
 * parsed.
 */
namespace Simulation
{
	/// <summary>
	/// Tells the server that the player read a notice (gmMessageList id).
	/// </summary>
	public class SimSeqHttpRequestMessageAgree : SimSeqHttpRequestBase
	{
		private int __id;
		private bool __id__set;
		private SimJsonMessageAgree __jsonResult;

		public SimSeqHttpRequestMessageAgree()
		{
		}

		public int id
		{
			get
			{
				return __id;
			}
			set
			{
				// Any assignment, including 0, marks id for sending.
				__id = value;
				__id__set = true;
			}
		}

		public SimJsonMessageAgree jsonResult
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
				return "/socialsv/game/home/MessageAgree.do";
			}
		}

		protected override void setupField_(DRAROTEC.SysHttpRequest httpRequest)
		{
			if (__id__set)
			{
				// An unassigned id posts no field at all rather than "0".
				httpRequest.AddField("id", __id.ToString());
			}
		}

		protected override object Deserialize(string __jsonText)
		{
			__jsonResult = SimJsonMessageAgreeSerializer.DeserializeJsonReader(new DRAROTEC.SysJsonReader(__jsonText));
			return __jsonResult;
		}

		protected override void cmdDummyServer()
		{
			switch (phase)
			{
			case 0:
				WaitSequence(setupDummyServer_(new SimSeqDummyServerMessageAgree(this)));
				++phase;
				break;
			case 1:
				// The as cast gives null for a result of another type, and the getters then report
				// -1.
				__jsonResult = lastRequest.result as SimJsonMessageAgree;
				Done(__jsonResult);
				break;
			}
		}

		protected override int GetResCode()
		{
			// -1 means no parsed response.
			if (__jsonResult == null) { return -1; }
			return __jsonResult.res;
		}

		protected override string GetErrorMessage()
		{
			if (__jsonResult == null) { return string.Empty; }
			return __jsonResult.msg;
		}

		protected override int GetResStatus()
		{
			if (__jsonResult == null) { return -1; }
			return __jsonResult.stat;
		}
	}
}
