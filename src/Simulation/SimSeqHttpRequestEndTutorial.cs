/*
 * Sends a tutorial-end request with an optional tutorialId form field and keeps the parsed reply
 * for jsonResult and the status getters. In dummy-server mode, cmdDummyServer runs a local server
 * sequence and takes its result instead.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimSeqHttpRequestEndTutorial : SimSeqHttpRequestBase
	{
		private int __tutorialId;
		private bool __tutorialId__set = false;

		private SimJsonEndTutorial __jsonResult = null;

		private SysCommandRequest request_ = null;


		public SimSeqHttpRequestEndTutorial()
		{
		}
		public int tutorialId
		{
			get { return __tutorialId; }
			// Setting the property marks it as assigned, so setupField_ sends it even when the
			// value is 0, while an unassigned id is left out.
			set { __tutorialId = value; __tutorialId__set = true; }
		}
		public SimJsonEndTutorial jsonResult {
			get { return __jsonResult; }
		}
		protected override string url {
			get { return @"/socialsv/game/tutorial/EndTutorial.do"; }
		}
		protected override void setupField_(SysHttpRequest httpRequest) {
			if (__tutorialId__set) {
				httpRequest.AddField("tutorialId", __tutorialId.ToString());
			}
		}
		protected override object Deserialize(string __jsonText) {
			__jsonResult = SimJsonEndTutorialSerializer.DeserializeJsonReader(new SysJsonReader(__jsonText));
			return __jsonResult;
		}
		protected override void cmdDummyServer() {
			// Phase 0 starts the dummy server sequence and waits on it, and phase 1 reads its
			// result. The as cast yields null for any other result type, which makes GetResCode
			// and GetResStatus return -1.
			switch (phase) {
			case 0:
				WaitSequence(setupDummyServer_(new SimSeqDummyServerEndTutorial(this)));
				++phase;
				break;

			case 1:
				__jsonResult = lastRequest.result as SimJsonEndTutorial;
				Done(__jsonResult);
				break;
			}
		}
		protected override int GetResCode() {
			if (__jsonResult == null) return -1;
			return __jsonResult.res;
		}
		protected override string GetErrorMessage() {
			if (__jsonResult == null) return string.Empty;
			return __jsonResult.msg;
		}
		protected override int GetResStatus() {
			if (__jsonResult == null) return -1;
			return __jsonResult.stat;
		}
	}
}
