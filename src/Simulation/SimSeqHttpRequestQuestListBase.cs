/*
 * Builds the quest base data request. The hash, once assigned, is posted as a form field. The
 * server's JSON is parsed into jsonResult, and the result code and message are read from it;
 * before any result they are -1 and an empty string. Against the dummy server, cmdDummyServer runs
 * in two phases: it first waits on the dummy sequence, then takes lastRequest's result and
 * finishes with it.
 */
namespace Simulation
{
	/// <summary>
	/// Quest base data request; hash is the one of the data the client holds.
	/// </summary>
	public class SimSeqHttpRequestQuestListBase : SimSeqHttpRequestBase
	{
		private string __hash;
		/// <summary>
		/// Only the hash setter sets this, so setupField_ posts the hash field only after hash has
		/// been assigned.
		/// </summary>
		private bool __hash__set;
		private SimJsonQuestListBase __jsonResult;

		public SimSeqHttpRequestQuestListBase()
		{
		}

		public string hash
		{
			get
			{
				return __hash;
			}
			set
			{
				__hash = value;
				__hash__set = true;
			}
		}

		public SimJsonQuestListBase jsonResult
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
				return "/socialsv/game/QuestListBase.do";
			}
		}

		protected override void setupField_(DRAROTEC.SysHttpRequest httpRequest)
		{
			if (__hash__set)
			{
				httpRequest.AddField("hash", __hash.ToString());
			}
		}

		protected override object Deserialize(string __jsonText)
		{
			__jsonResult = SimJsonQuestListBaseSerializer.Deserialize(__jsonText);
			return __jsonResult;
		}

		protected override void cmdDummyServer()
		{
			// Phase 0 starts the dummy sequence and advances the phase. Phase 1 runs on a later
			// call, once that sequence is done.
			switch (phase)
			{
			case 0:
				WaitSequence(setupDummyServer_(new SimSeqDummyServerQuestListBase(this)));
				++phase;
				break;
			case 1:
				// The cast gives null if the result is another type, and then GetResCode reports
				// -1.
				__jsonResult = lastRequest.result as SimJsonQuestListBase;
				Done(__jsonResult);
				break;
			}
		}

		protected override int GetResCode()
		{
			if (__jsonResult == null) { return -1; }
			return __jsonResult.res;
		}

		protected override string GetErrorMessage()
		{
			if (__jsonResult == null) { return string.Empty; }
			return __jsonResult.msg;
		}
	}
}
