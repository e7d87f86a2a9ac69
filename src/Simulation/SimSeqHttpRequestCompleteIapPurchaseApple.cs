/*
 * HTTP request step for the Apple purchase-completion endpoint. Callers assign any of the seven
 * properties, and setupField_ adds a form field only for those assigned, in a fixed order,
 * converting each value with ToString. Deserialize parses the response into
 * SimJsonCompleteIapPurchaseApple and keeps it for jsonResult and the status getters.
 * cmdDummyServer obtains the same result from a stub server in two phases. Until a result exists,
 * the getters return -1, -1 and an empty message.
 */
using DRAROTEC;

namespace Simulation
{
	public class SimSeqHttpRequestCompleteIapPurchaseApple : SimSeqHttpRequestBase
	{
		/// <summary>
		/// Each value has a companion flag set by its property setter. A field assigned 0 or an
		/// empty string is still sent, while one never assigned is left out.
		/// </summary>
		int __lang; bool __lang__set = false;
		int __platform; bool __platform__set = false;
		int __store; bool __store__set = false;
		string __bundle_id; bool __bundle_id__set = false;
		string __transaction_id; bool __transaction_id__set = false;
		string __receipt_data; bool __receipt_data__set = false;
		int __presentbox; bool __presentbox__set = false;
		SimJsonCompleteIapPurchaseApple __jsonResult;

		SysCommandRequest request_;

		public SimSeqHttpRequestCompleteIapPurchaseApple()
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

		public SimJsonCompleteIapPurchaseApple jsonResult {
			get {
				return __jsonResult;
			}
		}
		
		protected override string url {
			get {
				return "/socialsv/iap/apple/CompleteIapPurchaseApple.do";
			}
		}
		
		protected override void setupField_(SysHttpRequest httpRequest)
		{
			// Flags are never cleared, so an assigned property is sent on every later call. String
			// properties must hold non-null values once assigned, since ToString is called on
			// them.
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
			__jsonResult = SimJsonCompleteIapPurchaseAppleSerializer.DeserializeJsonReader(new SysJsonReader(__jsonText));
			return __jsonResult;
		}

		protected override void cmdDummyServer()
		{
			// Phase 0 builds the stub server around this request and waits on the sequence
			// setupDummyServer_ returns. Phase 1 reads lastRequest.result, where the as cast
			// yields null for any other type, and Done then receives null.
			switch (phase) {
				case 0:
					{
						var request = new SimSeqDummyServerCompleteIapPurchaseApple( this );
						WaitSequence(setupDummyServer_( request ));
						++phase;
					}
					break;

				case 1:
					__jsonResult = lastRequest.result as SimJsonCompleteIapPurchaseApple;
					Done( __jsonResult );
					break;
			}
		}

		protected override int GetResCode()
		{
			// A null result makes this return -1, which keeps the code path clear of a
			// NullReferenceException before a response is parsed.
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
