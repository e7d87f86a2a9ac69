/*
 * Reads and writes three small JSON reply records and runs two server calls, each of which can use
 * a dummy server. Each DeserializeJsonReader pulls tokens in a loop. It treats every token other
 * than ObjectBegin, ObjectEnd and None as a key and reads the token after it as that key's value,
 * so keys may arrive in any order. Each request class sends only the form fields whose setters ran
 * and stores the parsed reply in __jsonResult. In dummy mode, phase 0 starts a dummy server whose
 * cmdEntry finishes with a default-valued record, and phase 1 copies that record back as the
 * result. The result-code, message and status accessors return -1, an empty string and -1 while no
 * record is held.
 */
using System;
using DRAROTEC;

namespace Simulation
{
	public class SimJsonSoulDataSerializer
	{
		public static string Serialize(SimJsonSoulData __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		public static SimJsonSoulData DeserializeJsonReader(SysJsonReader __reader)
		{
			SimJsonSoulData __retval = new SimJsonSoulData();
			// The loop stops at ObjectEnd or at a None token, so input that ends early returns the
			// fields read so far instead of failing here. An ObjectBegin is skipped wherever it
			// appears.
			for(;;) {
				var __p = __reader.GetToken();
				if(__p.type == SysJsonToken.Type.ObjectBegin) continue;
				if(__p.type == SysJsonToken.Type.ObjectEnd) break;
				if(__p.type == SysJsonToken.Type.None) break;
				// The key is matched as an exact, case-sensitive string. The case that matches
				// reads the very next token as the value.
				switch(__p.GetString()) {
				case "id":
					// In C#'s default unchecked context the cast keeps only the low 32 bits of the
					// long, so 4294967297 becomes 1.
					__retval.id = (System.Int32)__reader.GetToken().GetLong();
					break;
				case "num":
					__retval.num = (System.Int32)__reader.GetToken().GetLong();
					break;
				case "isNew":
					__retval.isNew = __reader.GetToken().GetBool();
					break;
				// This loop does not read an unknown key's value token. The reader is passed to
				// CheckOptionParams at that position, together with the type name and the key.
				default:
					SysJsonUtil.CheckOptionParams("SimJsonSoulData", __p.GetString(), __reader);
					break;
				}
			}
			return __retval;
		}

		/// <summary>
		/// Writes all three keys every time, including zero and false values, with the integers
		/// widened to long.
		/// </summary>
		public static SysJsonData SerializeJsonData(SimJsonSoulData __data)
		{
			SysJsonData __retval = SysJsonData.CreateDictionary();
			__retval["id"] = (long)__data.id;
			__retval["num"] = (long)__data.num;
			__retval["isNew"] = __data.isNew;
			return __retval;
		}
	}

	/// <summary>
	/// Reply record holding only res, msg and stat. msg starts as an empty string rather than null.
	/// </summary>
	public class SimJsonSoulIsNewOff
	{
		public string msg = String.Empty;
		public Int32 res;
		public Int32 stat;
	}

	public class SimJsonSoulIsNewOffSerializer
	{
		public static string Serialize(SimJsonSoulIsNewOff __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		public static SimJsonSoulIsNewOff DeserializeJsonReader(SysJsonReader __reader)
		{
			SimJsonSoulIsNewOff __retval = new SimJsonSoulIsNewOff();
			for(;;) {
				var __p = __reader.GetToken();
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
				default:
					SysJsonUtil.CheckOptionParams("SimJsonSoulIsNewOff", __p.GetString(), __reader);
					break;
				}
			}
			return __retval;
		}

		public static SysJsonData SerializeJsonData(SimJsonSoulIsNewOff __data)
		{
			SysJsonData __retval = SysJsonData.CreateDictionary();
			__retval["res"] = (long)__data.res;
			__retval["msg"] = __data.msg;
			__retval["stat"] = (long)__data.stat;
			return __retval;
		}
	}

	public class SimSeqDummyServerSoulIsNewOff : SimSeqHttpDummyServerBase
	{
		private SimSeqHttpRequestSoulIsNewOff request_;

		public SimSeqDummyServerSoulIsNewOff(SimSeqHttpRequestSoulIsNewOff request)
		{
			this.request_ = request;
		}

		/// <summary>
		/// Finishes at once with a freshly built record, so the dummy reply always has res 0, stat
		/// 0 and an empty msg.
		/// </summary>
		protected override void cmdEntry()
		{
			SimJsonSoulIsNewOff __result = new SimJsonSoulIsNewOff();
			Done(__result);
		}
	}

	public class SimSeqHttpRequestSoulIsNewOff : SimSeqHttpRequestBase
	{
		/// <summary>
		/// Null until Deserialize runs or dummy phase 1 completes.
		/// </summary>
		public SimJsonSoulIsNewOff jsonResult { get { return __jsonResult; } }

		protected override string url {
			get { return "/socialsv/game/equip/SoulIsNewOff.do"; }
		}

		/// <summary>
		/// Adds no form fields, so the request goes out with no parameters of its own.
		/// </summary>
		protected override void setupField_(SysHttpRequest httpRequest)
		{
		}

		/// <summary>
		/// Keeps the parsed record as well as returning it, because GetResCode, GetErrorMessage and
		/// GetResStatus read from this field.
		/// </summary>
		protected override object Deserialize(string __jsonText)
		{
			__jsonResult = SimJsonSoulIsNewOffSerializer.DeserializeJsonReader(new SysJsonReader(__jsonText));
			return __jsonResult;
		}

		/// <summary>
		/// This is called again after the wait. Phase 0 registers the dummy server and bumps phase,
		/// so the next call takes the result. The as cast gives null if lastRequest.result has
		/// another type, and the accessors then report -1.
		/// </summary>
		protected override void cmdDummyServer()
		{
			switch(phase) {
			case 0:
				WaitSequence(setupDummyServer_(new SimSeqDummyServerSoulIsNewOff(this)));
				++phase;
				break;
			case 1:
				{
					__jsonResult = lastRequest.result as SimJsonSoulIsNewOff;
					Done(__jsonResult);
				}
				break;
			}
		}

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
		private SimJsonSoulIsNewOff __jsonResult;
		private SysCommandRequest request_;
		#endregion
	}

	/// <summary>
	/// Sell reply: the res, msg and stat fields plus a gold amount.
	/// </summary>
	public class SimJsonSoulSell
	{
		public int gold;
		public string msg = String.Empty;
		public Int32 res;
		public Int32 stat;
	}

	public class SimJsonSoulSellSerializer
	{
		public static string Serialize(SimJsonSoulSell __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		public static SimJsonSoulSell DeserializeJsonReader(SysJsonReader __reader)
		{
			SimJsonSoulSell __retval = new SimJsonSoulSell();
			for(;;) {
				var __p = __reader.GetToken();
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
				case "gold":
					__retval.gold = (System.Int32)__reader.GetToken().GetLong();
					break;
				default:
					SysJsonUtil.CheckOptionParams("SimJsonSoulSell", __p.GetString(), __reader);
					break;
				}
			}
			return __retval;
		}

		public static SysJsonData SerializeJsonData(SimJsonSoulSell __data)
		{
			SysJsonData __retval = SysJsonData.CreateDictionary();
			__retval["res"] = (long)__data.res;
			__retval["msg"] = __data.msg;
			__retval["stat"] = (long)__data.stat;
			__retval["gold"] = (long)__data.gold;
			return __retval;
		}
	}

	public class SimSeqDummyServerSoulSell : SimSeqHttpDummyServerBase
	{
		private SimSeqHttpRequestSoulSell request_;

		public SimSeqDummyServerSoulSell(SimSeqHttpRequestSoulSell request)
		{
			this.request_ = request;
		}

		/// <summary>
		/// Default record: gold, res and stat are 0 and msg is empty.
		/// </summary>
		protected override void cmdEntry()
		{
			SimJsonSoulSell __result = new SimJsonSoulSell();
			Done(__result);
		}
	}

	public class SimSeqHttpRequestSoulSell : SimSeqHttpRequestBase
	{
		/// <summary>
		/// Each setter also raises its __set flag, which is what setupField_ checks, so assigning 0
		/// still causes the field to be sent.
		/// </summary>
		public Int32 soulId { get { return __soulId; } set { __soulId = value; __soulId__set = true; } }
		public Int32 num { get { return __num; } set { __num = value; __num__set = true; } }
		public Int32 estimateGold { get { return __estimateGold; } set { __estimateGold = value; __estimateGold__set = true; } }

		public SimJsonSoulSell jsonResult { get { return __jsonResult; } }

		protected override string url {
			get { return "/socialsv/game/equip/SoulSell.do"; }
		}

		/// <summary>
		/// Fields go out in the fixed order soulId, num, estimateGold, as decimal ToString text. A
		/// property that was never assigned is left out rather than sent as 0; for example, setting
		/// only num = 3 sends the single field num=3.
		/// </summary>
		protected override void setupField_(SysHttpRequest httpRequest)
		{
			if(__soulId__set) httpRequest.AddField("soulId", __soulId.ToString());
			if(__num__set) httpRequest.AddField("num", __num.ToString());
			if(__estimateGold__set) httpRequest.AddField("estimateGold", __estimateGold.ToString());
		}

		protected override object Deserialize(string __jsonText)
		{
			__jsonResult = SimJsonSoulSellSerializer.DeserializeJsonReader(new SysJsonReader(__jsonText));
			return __jsonResult;
		}

		/// <summary>
		/// The two-phase flow waits for the dummy server and then adopts its record, which has gold
		/// 0.
		/// </summary>
		protected override void cmdDummyServer()
		{
			switch(phase) {
			case 0:
				WaitSequence(setupDummyServer_(new SimSeqDummyServerSoulSell(this)));
				++phase;
				break;
			case 1:
				{
					__jsonResult = lastRequest.result as SimJsonSoulSell;
					Done(__jsonResult);
				}
				break;
			}
		}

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
		private Int32 __soulId;
		private bool __soulId__set;
		private Int32 __num;
		private bool __num__set;
		private Int32 __estimateGold;
		private bool __estimateGold__set;
		private SimJsonSoulSell __jsonResult;
		private SysCommandRequest request_;
		#endregion
	}
}
