/*
 * Calls the blacklist remove endpoint, sending id only if it was assigned. Deserialize turns the
 * reply into __jsonResult. Without a server, cmdDummyServer starts
 * SimSeqDummyServerBlacklistRemove in phase 0 and takes its result in phase 1. The three getters
 * read that result, and fall back to -1 or an empty message while it is null.
 */
using DRAROTEC;

namespace Simulation
{
	public class SimSeqHttpRequestBlacklistRemove : SimSeqHttpRequestBase
	{
		private int __id;

		private bool __id__set;

		private SimJsonBlacklistRemove __jsonResult;

		private SysCommandRequest request_;

		public int id
		{
			get
			{
				return this.__id;
			}
			set
			{
				this.__id = value;
				// Setting the flag lets setupField_ tell an explicit 0 apart from an unset id.
				this.__id__set = true;
			}
		}

		public SimJsonBlacklistRemove jsonResult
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
				return "/socialsv/game/blacklist/BlacklistRemove.do";
			}
		}

		protected override void setupField_(SysHttpRequest httpRequest)
		{
			if (this.__id__set)
			{
				httpRequest.AddField("id", this.__id.ToString());
			}
		}

		protected override object Deserialize(string __jsonText)
		{
			this.__jsonResult = SimJsonBlacklistRemoveSerializer.DeserializeJsonReader(new SysJsonReader(__jsonText));
			return this.__jsonResult;
		}

		protected override void cmdDummyServer()
		{
			switch (this.phase)
			{
			case 0:
				this.WaitSequence(this.setupDummyServer_(new SimSeqDummyServerBlacklistRemove(this)));
				// After this step, later calls take case 1, so the dummy server is started only
				// once and the next call collects its result.
				this.phase++;
				break;
			case 1:
				this.__jsonResult = (this.lastRequest.result as SimJsonBlacklistRemove);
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
