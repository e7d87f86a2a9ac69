/*
 * Request step for the DbgUserNameRegist path that sends user_name only once it has been assigned.
 * Deserialize turns response text into SimJsonDebugUserNameRegist through its serializer, while
 * cmdDummyServer gets the result from SimSeqDummyServerDebugUserNameRegist. Both store into
 * __jsonResult, which the public jsonResult and the three status getters read.
 */
namespace Simulation
{
	public class SimSeqHttpRequestDebugUserNameRegist : SimSeqHttpRequestBase
	{
		private string __user_name;
		private bool __user_name__set;
		private SimJsonDebugUserNameRegist __jsonResult;
		private DRAROTEC.SysCommandRequest request_;
		public SimSeqHttpRequestDebugUserNameRegist()
		{
		}
		public string user_name
		{
			get
			{
				return __user_name;
			}
			set
			{
				__user_name = value;
				// The flag tracks assignment, so user_name = "" still produces an empty
				// "user_name" field.
				__user_name__set = true;
			}
		}
		public SimJsonDebugUserNameRegist jsonResult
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
				return "/socialsv/dbg/DbgUserNameRegist.do";
			}
		}

		protected override void setupField_(DRAROTEC.SysHttpRequest httpRequest)
		{
			if (__user_name__set)
			{
				// A user_name assigned null throws NullReferenceException when ToString is called.
				httpRequest.AddField("user_name", __user_name.ToString());
			}
		}

		protected override object Deserialize(string __jsonText)
		{
			__jsonResult = SimJsonDebugUserNameRegistSerializer.DeserializeJsonReader(new DRAROTEC.SysJsonReader(__jsonText));
			return __jsonResult;
		}

		protected override void cmdDummyServer()
		{
			switch (phase)
			{
			case 0:
				// Phase 0 hands this request to the dummy server and waits; phase 1 casts
				// lastRequest.result with as and finishes with it, null included.
				WaitSequence(setupDummyServer_(new SimSeqDummyServerDebugUserNameRegist(this)));
				phase++;
				break;
			case 1:
				__jsonResult = (lastRequest.result as SimJsonDebugUserNameRegist);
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
				// With no result yet, or a dummy result of another type, the message is
				// string.Empty and the code and status are -1.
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
