/*
 * Requests the blacklist register endpoint with an optional id field. setupField_ adds id only
 * after the id setter has run, and Deserialize parses the reply into __jsonResult. In dummy-server
 * mode, cmdDummyServer first waits on SimSeqDummyServerBlacklistRegister and takes its result on
 * the next call. GetResCode and GetResStatus return -1, and GetErrorMessage an empty string, until
 * a result exists.
 */
using DRAROTEC;

namespace Simulation
{
	public class SimSeqHttpRequestBlacklistRegister : SimSeqHttpRequestBase
	{
		private int __id;

		private bool __id__set;

		private SimJsonBlacklistRegister __jsonResult;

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
				// The flag separates an id set to 0 from one never set; only an id that was set is
				// sent.
				this.__id__set = true;
			}
		}

		public SimJsonBlacklistRegister jsonResult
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
				return "/socialsv/game/blacklist/BlacklistRegister.do";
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
			this.__jsonResult = SimJsonBlacklistRegisterSerializer.DeserializeJsonReader(new SysJsonReader(__jsonText));
			return this.__jsonResult;
		}

		protected override void cmdDummyServer()
		{
			switch (this.phase)
			{
			case 0:
				this.WaitSequence(this.setupDummyServer_(new SimSeqDummyServerBlacklistRegister(this)));
				this.phase++;
				break;
			case 1:
				// A result of another type becomes null through as, so the getters fall back to
				// their -1 and empty defaults.
				this.__jsonResult = (this.lastRequest.result as SimJsonBlacklistRegister);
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
