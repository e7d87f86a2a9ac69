/*
 * HTTP request step for the Google purchase-completion endpoint. Each of the seven properties
 * records that it was assigned, and setupField_ sends only the assigned ones, in a fixed order,
 * each converted with ToString. The response, parsed by Deserialize or produced by the stub server
 * path, is stored as SimJsonCompleteIapPurchaseGoogle for jsonResult and the status getters. Those
 * getters return -1, -1 and an empty message while no result is stored.
 */
using DRAROTEC;

namespace Simulation
{
	public class SimSeqHttpRequestCompleteIapPurchaseGoogle : SimSeqHttpRequestBase
	{
		/// <summary>
		/// The bool beside each value is set only by its property setter, so an explicit 0 or empty
		/// string is still sent and an untouched property is omitted.
		/// </summary>
		int __lang; bool __lang__set = false;
		int __platform; bool __platform__set = false;
		int __store; bool __store__set = false;
		string __bundle_id; bool __bundle_id__set = false;
		string __transaction_id; bool __transaction_id__set = false;
		string __receipt_data; bool __receipt_data__set = false;
		int __presentbox; bool __presentbox__set = false;
		SimJsonCompleteIapPurchaseGoogle __jsonResult;

		SysCommandRequest request_;

		public SimSeqHttpRequestCompleteIapPurchaseGoogle()
		{
		}
		
		public int lang {
			set {
				__lang = value;
				__lang__set = true;
			}
			get {
				return __lang;
			}
		}

		public int platform {
			set {
				__platform = value;
				__platform__set = true;
			}
			get {
				return __platform;
			}
		}

		public int store {
			set {
				__store = value;
				__store__set = true;
			}
			get {
				return __store;
			}
		}

		public string bundle_id {
			set {
				__bundle_id = value;
				__bundle_id__set = true;
			}
			get {
				return __bundle_id;
			}
		}

		public string transaction_id {
			set {
				__transaction_id = value;
				__transaction_id__set = true;
			}
			get {
				return __transaction_id;
			}
		}

		public string receipt_data {
			set {
				__receipt_data = value;
				__receipt_data__set = true;
			}
			get {
				return __receipt_data;
			}
		}

		public int presentbox {
			set {
				__presentbox = value;
				__presentbox__set = true;
			}
			get {
				return __presentbox;
			}
		}

		public SimJsonCompleteIapPurchaseGoogle jsonResult {
			get {
				return __jsonResult;
			}
		}
		
		protected override string url {
			get {
				return "/socialsv/iap/google/CompleteIapPurchaseGoogle.do";
			}
		}
		
		protected override void setupField_(SysHttpRequest httpRequest)
		{
			// Flags stay set once assigned, so repeat calls send the same fields again. An
			// assigned string property must not be null, because ToString is called on it here.
			if( __lang__set ) {
				httpRequest.AddField("lang", __lang.ToString());
			}
			if( __platform__set ) {
				httpRequest.AddField("platform", __platform.ToString());
			}
			if( __store__set ) {
				httpRequest.AddField("store", __store.ToString());
			}
			if( __bundle_id__set ) {
				httpRequest.AddField("bundle_id", __bundle_id.ToString());
			}
			if( __transaction_id__set ) {
				httpRequest.AddField("transaction_id", __transaction_id.ToString());
			}
			if( __receipt_data__set ) {
				httpRequest.AddField("receipt_data", __receipt_data.ToString());
			}
			if( __presentbox__set ) {
				httpRequest.AddField("presentbox", __presentbox.ToString());
			}
		}

		protected override object Deserialize(string __jsonText)
		{
			__jsonResult = SimJsonCompleteIapPurchaseGoogleSerializer.DeserializeJsonReader(new SysJsonReader(__jsonText));
			return __jsonResult;
		}

		protected override void cmdDummyServer()
		{
			// Phase 0 wraps this request in the stub server and waits on setupDummyServer_'s
			// sequence before advancing. Phase 1 casts lastRequest.result with as, so a result of
			// another type reaches Done as null.
			switch (phase) {
				case 0:
					{
						var request = new SimSeqDummyServerCompleteIapPurchaseGoogle( this );
						WaitSequence(setupDummyServer_( request ));
						++phase;
					}
					break;

				case 1:
					__jsonResult = lastRequest.result as SimJsonCompleteIapPurchaseGoogle;
					Done( __jsonResult );
					break;
			}
		}

		protected override int GetResCode()
		{
			// Returning -1 when nothing was parsed lets callers read a code before any response
			// arrives.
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
