/*
 * Reads, writes and requests a reply whose extra field is an integer array. The deserializer reads
 * scalar keys as single tokens. For stampIds it gathers integer tokens until the array closes,
 * then replaces the default empty array. The request class sends no fields, parses replies through
 * the serializer and, in dummy mode, returns an all-default record after a two-phase wait.
 */
using System;
using DRAROTEC;
using System.Collections.Generic;

namespace Simulation
{
	public class SimJsonStampList
	{
		public string msg = String.Empty;
		/// <summary>
		/// Starts as an empty array, not null, so the foreach in SerializeJsonData can run on a
		/// record that was never filled.
		/// </summary>
		public Int32[] stampIds = new Int32[0];
		public Int32 res;
		public Int32 stat;
	}

	public class SimJsonStampListSerializer
	{
		public static string Serialize(SimJsonStampList __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		public static SimJsonStampList DeserializeJsonReader(SysJsonReader __reader)
		{
			SimJsonStampList __retval = new SimJsonStampList();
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
				case "stampIds":
					{
						List<Int32> __array = new List<Int32>();
						for(;;) {
							var __q = __reader.GetToken();
							if(__q.type == SysJsonToken.Type.ArrayBegin) continue;
							if(__q.type == SysJsonToken.Type.ArrayEnd) break;
							if(__q.type == SysJsonToken.Type.None) break;
							__array.Add((System.Int32)__q.GetLong());
						}
						__retval.stampIds = __array.ToArray();
					}
					break;
				default:
					SysJsonUtil.CheckOptionParams("SimJsonStampList", __p.GetString(), __reader);
					break;
				}
			}
			return __retval;
		}

		public static SysJsonData SerializeJsonData(SimJsonStampList __data)
		{
			SysJsonData __retval = SysJsonData.CreateDictionary();
			__retval["res"] = (long)__data.res;
			__retval["msg"] = __data.msg;
			__retval["stat"] = (long)__data.stat;
			// The stampIds key is touched only inside this loop, so an empty array makes no Add
			// call on it.
			foreach(var __e in __data.stampIds) {
				__retval["stampIds"].Add((long)__e);
			}
			return __retval;
		}
	}

	public class SimSeqDummyServerStampList : SimSeqHttpDummyServerBase
	{
		private SimSeqHttpRequestStampList request_;

		public SimSeqDummyServerStampList(SimSeqHttpRequestStampList request)
		{
			this.request_ = request;
		}

		protected override void cmdEntry()
		{
			SimJsonStampList __result = new SimJsonStampList();
			Done(__result);
		}
	}

	public class SimSeqHttpRequestStampList : SimSeqHttpRequestBase
	{
		public SimJsonStampList jsonResult { get { return __jsonResult; } }

		protected override string url {
			get { return "/socialsv/game/StampList.do"; }
		}

		protected override void setupField_(SysHttpRequest httpRequest)
		{
		}

		protected override object Deserialize(string __jsonText)
		{
			__jsonResult = SimJsonStampListSerializer.DeserializeJsonReader(new SysJsonReader(__jsonText));
			return __jsonResult;
		}

		protected override void cmdDummyServer()
		{
			switch(phase) {
			case 0:
				WaitSequence(setupDummyServer_(new SimSeqDummyServerStampList(this)));
				++phase;
				break;
			case 1:
				{
					// The as cast gives null if the dummy result has another type.
					__jsonResult = lastRequest.result as SimJsonStampList;
					Done(__jsonResult);
				}
				break;
			}
		}

		/// <summary>
		/// Returns -1 while no record is held, which callers cannot tell apart from a reply whose
		/// own res is -1.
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
		private SimJsonStampList __jsonResult;
		private SysCommandRequest request_;
		#endregion
	}
}
