/*
 * Reads and writes the reply record for the StartIapPurchaseGoogle call and sends that call,
 * either to its url or to a dummy server. The deserializer accepts the keys res, msg, stat,
 * need_parental_confirm, item_id and uniq_id in any order and leaves absent ones at their
 * defaults. The request keeps five optional parameters, each paired with a flag that its setter
 * raises. setupField_ sends only the flagged ones, and Deserialize stores the parsed reply where
 * jsonResult and the three status accessors read it.
 */
using System;
using DRAROTEC;

namespace Simulation
{
	public class SimJsonStartIapPurchaseGoogle
	{
		public string item_id = String.Empty;
		public string msg = String.Empty;
		public int need_parental_confirm;
		public Int32 res;
		public Int32 stat;
		public string uniq_id = String.Empty;
	}

	public class SimJsonStartIapPurchaseGoogleSerializer
	{
		public static string Serialize(SimJsonStartIapPurchaseGoogle __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		public static SimJsonStartIapPurchaseGoogle DeserializeJsonReader(SysJsonReader __reader)
		{
			SimJsonStartIapPurchaseGoogle __retval = new SimJsonStartIapPurchaseGoogle();
			for(;;) {
				var __p = __reader.GetToken();
				// Tokens are read until ObjectEnd or until the reader returns None.
				if(__p.type == SysJsonToken.Type.ObjectBegin) continue;
				if(__p.type == SysJsonToken.Type.ObjectEnd) break;
				if(__p.type == SysJsonToken.Type.None) break;
				switch(__p.GetString()) {
				case "res":
					__retval.res = (System.Int32)__reader.GetToken().GetLong();
					break;
				case "msg":
					__retval.msg = __reader.GetToken().GetString();
					break;
				case "stat":
					__retval.stat = (System.Int32)__reader.GetToken().GetLong();
					break;
				case "need_parental_confirm":
					// In the default unchecked context, a value beyond Int32 keeps only its low 32
					// bits; 2147483648 becomes -2147483648.
					__retval.need_parental_confirm = (System.Int32)__reader.GetToken().GetLong();
					break;
				case "item_id":
					__retval.item_id = __reader.GetToken().GetString();
					break;
				case "uniq_id":
					__retval.uniq_id = __reader.GetToken().GetString();
					break;
				default:
					SysJsonUtil.CheckOptionParams("SimJsonStartIapPurchaseGoogle", __p.GetString(), __reader);
					break;
				}
			}
			return __retval;
		}

		/// <summary>
		/// Always writes all six keys, so a default record still produces an empty item_id and
		/// uniq_id and zero numbers.
		/// </summary>
		public static SysJsonData SerializeJsonData(SimJsonStartIapPurchaseGoogle __data)
		{
			SysJsonData __retval = SysJsonData.CreateDictionary();
			__retval["res"] = (long)__data.res;
			__retval["msg"] = __data.msg;
			__retval["stat"] = (long)__data.stat;
			__retval["need_parental_confirm"] = (long)__data.need_parental_confirm;
			__retval["item_id"] = __data.item_id;
			__retval["uniq_id"] = __data.uniq_id;
			return __retval;
		}
	}

	public class SimSeqDummyServerStartIapPurchaseGoogle : SimSeqHttpDummyServerBase
	{
		private SimSeqHttpRequestStartIapPurchaseGoogle request_;

		public SimSeqDummyServerStartIapPurchaseGoogle(SimSeqHttpRequestStartIapPurchaseGoogle request)
		{
			this.request_ = request;
		}

		protected override void cmdEntry()
		{
			// Completes at once with a record whose fields are all zero or empty.
			SimJsonStartIapPurchaseGoogle __result = new SimJsonStartIapPurchaseGoogle();
			Done(__result);
		}
	}

	public class SimSeqHttpRequestStartIapPurchaseGoogle : SimSeqHttpRequestBase
	{
		/// <summary>
		/// Assigning any value, including null or 0, marks the parameter for sending.
		/// </summary>
		public string bundle_id { get { return __bundle_id; } set { __bundle_id = value; __bundle_id__set = true; } }
		public int lang { get { return __lang; } set { __lang = value; __lang__set = true; } }
		public string product_id { get { return __product_id; } set { __product_id = value; __product_id__set = true; } }
		public int platform { get { return __platform; } set { __platform = value; __platform__set = true; } }
		public int store { get { return __store; } set { __store = value; __store__set = true; } }

		public SimJsonStartIapPurchaseGoogle jsonResult { get { return __jsonResult; } }

		protected override string url {
			get { return "/socialsv/iap/google/StartIapPurchaseGoogle.do"; }
		}

		/// <summary>
		/// Each flagged value is sent as ToString text in a fixed order: lang, platform, store,
		/// bundle_id, product_id. A set string property must be non-null, since ToString is called
		/// on it. Example: setting only store = 2 sends the single field store=2.
		/// </summary>
		protected override void setupField_(SysHttpRequest httpRequest)
		{
			if(__lang__set) httpRequest.AddField("lang", __lang.ToString());
			if(__platform__set) httpRequest.AddField("platform", __platform.ToString());
			if(__store__set) httpRequest.AddField("store", __store.ToString());
			if(__bundle_id__set) httpRequest.AddField("bundle_id", __bundle_id.ToString());
			if(__product_id__set) httpRequest.AddField("product_id", __product_id.ToString());
		}

		protected override object Deserialize(string __jsonText)
		{
			__jsonResult = SimJsonStartIapPurchaseGoogleSerializer.DeserializeJsonReader(new SysJsonReader(__jsonText));
			return __jsonResult;
		}

		/// <summary>
		/// The base sequence calls this again after WaitSequence, and phase 1 then adopts
		/// lastRequest.result.
		/// </summary>
		protected override void cmdDummyServer()
		{
			switch(phase) {
			case 0:
				WaitSequence(setupDummyServer_(new SimSeqDummyServerStartIapPurchaseGoogle(this)));
				++phase;
				break;
			case 1:
				{
					__jsonResult = lastRequest.result as SimJsonStartIapPurchaseGoogle;
					Done(__jsonResult);
				}
				break;
			}
		}

		/// <summary>
		/// These three accessors give -1, an empty string and -1 until a record is held.
		/// </summary>
		protected override Int32 GetResCode()
		{
			if(__jsonResult == null) return -1;
			return __jsonResult.res;
		}
		protected override string GetErrorMessage()
		{
			if(__jsonResult == null) return String.Empty;
			return __jsonResult.msg;
		}
		protected override Int32 GetResStatus()
		{
			if(__jsonResult == null) return -1;
			return __jsonResult.stat;
		}

		#region Private members
		private Int32 __lang;
		private bool __lang__set;
		private Int32 __platform;
		private bool __platform__set;
		private Int32 __store;
		private bool __store__set;
		private string __bundle_id;
		private bool __bundle_id__set;
		private string __product_id;
		private bool __product_id__set;
		private SimJsonStartIapPurchaseGoogle __jsonResult;
		private SysCommandRequest request_;
		#endregion
	}
}
