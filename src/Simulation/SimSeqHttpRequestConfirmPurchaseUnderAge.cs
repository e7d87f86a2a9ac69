/*
 * HTTP request step for the under-age purchase confirmation endpoint. Its single optional uuid
 * form field is sent only if assigned. Deserialize parses the response into
 * SimJsonConfirmPurchaseUnderAge and keeps it, and cmdDummyServer fills the same field from a stub
 * server. The getters report -1, -1 and an empty message while that field is null.
 */
using DRAROTEC;

namespace Simulation
{
	public class SimSeqHttpRequestConfirmPurchaseUnderAge : SimSeqHttpRequestBase
	{
		/// <summary>
		/// __uuid__set is raised only by the uuid setter, so assigning an empty string still sends
		/// the field and never assigning it omits the field.
		/// </summary>
		string __uuid; bool __uuid__set = false;
		SimJsonConfirmPurchaseUnderAge __jsonResult;

		SysCommandRequest request_;

		public SimSeqHttpRequestConfirmPurchaseUnderAge()
		{
		}
		
		public string uuid {
			set {
				__uuid = value;
				__uuid__set = true;
			}
			get {
				return __uuid;
			}
		}

		public SimJsonConfirmPurchaseUnderAge jsonResult {
			get {
				return __jsonResult;
			}
		}
		
		protected override string url {
			get {
				return "/socialsv/iap/ConfirmPurchaseUnderAge.do";
			}
		}
		
		protected override void setupField_(SysHttpRequest httpRequest)
		{
			if( __uuid__set ) {
				// Once assigned, uuid must be non-null, since ToString is called on it.
				httpRequest.AddField("uuid", __uuid.ToString());
			}
		}

		protected override object Deserialize(string __jsonText)
		{
			__jsonResult = SimJsonConfirmPurchaseUnderAgeSerializer.DeserializeJsonReader(new SysJsonReader(__jsonText));
			return __jsonResult;
		}

		protected override void cmdDummyServer()
		{
			// Phase 0 creates the stub server with this request and waits for it. Phase 1 stores
			// lastRequest.result, which the as cast turns into null for any other type, and passes
			// it to Done.
			switch (phase) {
				case 0:
					{
						var request = new SimSeqDummyServerConfirmPurchaseUnderAge( this );
						WaitSequence(setupDummyServer_( request ));
						++phase;
					}
					break;

				case 1:
					__jsonResult = lastRequest.result as SimJsonConfirmPurchaseUnderAge;
					Done( __jsonResult );
					break;
			}
		}

		protected override int GetResCode()
		{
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
