/*
 * HTTP request step for the total-ranking endpoint that adds no form fields. The parsed
 * SimJsonCompeTotalRankList, from either Deserialize or the stub server path, is kept in one
 * field. jsonResult and the code, status and message getters all read that field.
 */
using DRAROTEC;

namespace Simulation
{
	public class SimSeqHttpRequestCompeTotalRankList : SimSeqHttpRequestBase
	{
		SimJsonCompeTotalRankList __jsonResult;

		SysCommandRequest request_;

		public SimSeqHttpRequestCompeTotalRankList()
		{
		}
		
		public SimJsonCompeTotalRankList jsonResult {
			get {
				return __jsonResult;
			}
		}
		
		protected override string url {
			get {
				return "/socialsv/game/compe/CompeTotalRankList.do";
			}
		}

		protected override void setupField_(SysHttpRequest httpRequest)
		{
		}

		protected override object Deserialize(string __jsonText)
		{
			__jsonResult = SimJsonCompeTotalRankListSerializer.DeserializeJsonReader(new SysJsonReader(__jsonText));
			return __jsonResult;
		}

		protected override void cmdDummyServer()
		{
			// Phase 0 builds the stub server with this request and waits on the sequence from
			// setupDummyServer_. Phase 1 reads lastRequest.result, which becomes null through the
			// as cast if it has another type.
			switch (phase) {
				case 0:
					{
						var request = new SimSeqDummyServerCompeTotalRankList( this );
						WaitSequence(setupDummyServer_( request ));
						++phase;
					}
					break;

				case 1:
					__jsonResult = lastRequest.result as SimJsonCompeTotalRankList;
					Done( __jsonResult );
					break;
			}
		}

		protected override int GetResCode()
		{
			// A null result gives -1 here and from GetResStatus, and an empty message from
			// GetErrorMessage.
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
