/*
 * HTTP request step for the competition top endpoint that sends no form fields. Deserialize parses
 * the response text into SimJsonCompeTop and keeps it for jsonResult and the status getters.
 * cmdDummyServer fills the same field from a stub server instead.
 */
using DRAROTEC;

namespace Simulation
{
	public class SimSeqHttpRequestCompeTop : SimSeqHttpRequestBase
	{
		SimJsonCompeTop __jsonResult;

		SysCommandRequest request_;

		public SimSeqHttpRequestCompeTop()
		{
		}
		
		public SimJsonCompeTop jsonResult {
			get {
				return __jsonResult;
			}
		}
		
		protected override string url {
			get {
				return "/socialsv/game/compe/CompeTop.do";
			}
		}

		protected override void setupField_(SysHttpRequest httpRequest)
		{
		}

		protected override object Deserialize(string __jsonText)
		{
			__jsonResult = SimJsonCompeTopSerializer.DeserializeJsonReader(new SysJsonReader(__jsonText));
			return __jsonResult;
		}

		protected override void cmdDummyServer()
		{
			// Phase 0 starts the stub server step built around this request and waits on it. Phase
			// 1 takes its result; an as cast to any other type leaves __jsonResult null.
			switch (phase) {
				case 0:
					{
						var request = new SimSeqDummyServerCompeTop( this );
						WaitSequence(setupDummyServer_( request ));
						++phase;
					}
					break;

				case 1:
					__jsonResult = lastRequest.result as SimJsonCompeTop;
					Done( __jsonResult );
					break;
			}
		}

		protected override int GetResCode()
		{
			// Until a result exists, the code and status read -1 and the message reads empty.
			if (__jsonResult == null) {
				return -1;
			}
			return __jsonResult.res;
		}

		protected override string GetErrorMessage()
		{
			if (__jsonResult == null) {
				return string.Empty;
			}
			return __jsonResult.msg;
		}

		protected override int GetResStatus()
		{
			if (__jsonResult == null) {
				return -1;
			}
			return __jsonResult.stat;
		}
	}
}
