/*
 * Requests the blacklist info endpoint with no form fields. A real response body goes through
 * Deserialize into __jsonResult. In dummy-server mode, cmdDummyServer waits on
 * SimSeqDummyServerBlacklistInfo and then takes its result. The status getters read __jsonResult.
 */
using DRAROTEC;

namespace Simulation
{
	public class SimSeqHttpRequestBlacklistInfo : SimSeqHttpRequestBase
	{
		private SimJsonBlacklistInfo __jsonResult;

		private SysCommandRequest request_;

		public SimJsonBlacklistInfo jsonResult
		{
			get
			{
				return this.__jsonResult;
			}
		}

		protected override string url
		{
			get
			{
				return "/socialsv/game/blacklist/BlacklistInfo.do";
			}
		}

		protected override void setupField_(SysHttpRequest httpRequest)
		{
		}

		protected override object Deserialize(string __jsonText)
		{
			this.__jsonResult = SimJsonBlacklistInfoSerializer.DeserializeJsonReader(new SysJsonReader(__jsonText));
			return this.__jsonResult;
		}

		protected override void cmdDummyServer()
		{
			switch (this.phase)
			{
			case 0:
				this.WaitSequence(this.setupDummyServer_(new SimSeqDummyServerBlacklistInfo(this)));
				// Moving to phase 1 makes the next cmdDummyServer call collect the result instead
				// of starting another dummy server.
				this.phase++;
				break;
			case 1:
				// The as cast yields null for any other result type, which the getters below
				// report as -1, an empty message and -1.
				this.__jsonResult = (this.lastRequest.result as SimJsonBlacklistInfo);
				this.Done(this.__jsonResult);
				break;
			}
		}

		protected override int GetResCode()
		{
			if (this.__jsonResult == null)
			{
				return -1;
			}
			return this.__jsonResult.res;
		}

		protected override string GetErrorMessage()
		{
			if (this.__jsonResult == null)
			{
				return string.Empty;
			}
			return this.__jsonResult.msg;
		}

		protected override int GetResStatus()
		{
			if (this.__jsonResult == null)
			{
				return -1;
			}
			return this.__jsonResult.stat;
		}
	}
}
