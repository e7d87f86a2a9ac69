/*
 * Pairs a JSON response of res, stat, msg and a nested quest result with its serializer, and with
 * a request sequence that sends up to three optional form fields. Each request property records
 * both its value and whether it was ever assigned, and setupField_ adds only the assigned ones.
 * The reply text is parsed into __jsonResult, which feeds jsonResult and the three status
 * accessors. In dummy mode the request waits on a dummy server whose default-filled reply becomes
 * the result.
 */
using System;


namespace Simulation
{
	public class SimJsonGvGResultQuestSoloBattle
	{
		public int res = 0;
		public int stat = 0;
		public string msg = string.Empty;
		public SimJsonGvGQuestResultData questResult = new SimJsonGvGQuestResultData();

	}

	
	// Serializer.
	public class SimJsonGvGResultQuestSoloBattleSerializer
	{
		public static string Serialize(SimJsonGvGResultQuestSoloBattle __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		public static SimJsonGvGResultQuestSoloBattle DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			var data = new SimJsonGvGResultQuestSoloBattle();
			// A key token is read first and the matching case pulls its value, so each case must
			// consume exactly one value or one whole nested object to keep the reader aligned on
			// the next key.
			for (;;)
			{
				var tk = __reader.GetToken();
				if (tk.type == DRAROTEC.SysJsonToken.Type.ObjectBegin)
				{
					continue;
				}
				else if (tk.type == DRAROTEC.SysJsonToken.Type.ObjectEnd)
				{
					break;
				}
				else if (tk.type == DRAROTEC.SysJsonToken.Type.Error)
				{
					break;
				}

				switch (tk.GetString())
				{
					case "res":
						data.res = (int)__reader.GetToken().GetLong();
						break;
					case "msg":
						data.msg = __reader.GetToken().GetString();
						break;
					case "stat":
						data.stat = (int)__reader.GetToken().GetLong();
						break;
					case "questResult":
						data.questResult = SimJsonGvGQuestResultDataSerializer.DeserializeJsonReader(__reader);
						break;
					default:
						DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonGvGResultQuestSoloBattle", tk.GetString(), __reader);
						break;
				}
			}
			return data;
		}

		public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonGvGResultQuestSoloBattle __data)
		{
			var result = DRAROTEC.SysJsonData.CreateDictionary();
			result["res"] = __data.res;
			result["msg"] = __data.msg;
			result["stat"] = __data.stat;
			result["questResult"] = SimJsonGvGQuestResultDataSerializer.Serialize(__data.questResult);
			return result;
		}
 }

    public class SimSeqDummyServerGvGResultQuestSoloBattle : DRAROTEC.SimSeqHttpDummyServerBase 
    {
        private SimSeqHttpRequestGvGResultQuestSoloBattle request_;
        public SimSeqDummyServerGvGResultQuestSoloBattle(SimSeqHttpRequestGvGResultQuestSoloBattle request)
        {
            request_ = request;
        }
        protected override void cmdEntry()
        {
            var json = new SimJsonGvGResultQuestSoloBattle();
			Done(json);
        }
    }


    public class SimSeqHttpRequestGvGResultQuestSoloBattle : SimSeqHttpRequestBase
    {
		/// <summary>result</summary>
        public int result { get { return __result; } set { __result = value; __result__set = true; } }
        private int __result;
        private bool __result__set = false;

		/// <summary>roundResult</summary>
        public string roundResult { get { return __roundResult; } set { __roundResult = value; __roundResult__set = true; } }
        private string __roundResult;
        private bool __roundResult__set = false;

		/// <summary>クリア時間</summary>
        public int clearTime { get { return __clearTime; } set { __clearTime = value; __clearTime__set = true; } }
        private int __clearTime;
        private bool __clearTime__set = false;

        /// HTTPリクエストで使用するUrlPath
        protected override string url { get { return "/socialsv/game/result/GvGResultQuestSoloBattle.do"; } }
        /// <summary>
        /// Fields are added in the order result, roundResult, clearTime; ints are sent as their
        /// ToString text and the string as it is, and with nothing assigned the request carries no
        /// fields.
        /// </summary>
        protected override void setupField_(DRAROTEC.SysHttpRequest httpRequest)
        {
            if (__result__set)
			{
				httpRequest.AddField("result", __result.ToString());
			}
			if (__roundResult__set)
			{
				httpRequest.AddField("roundResult", __roundResult.ToString());
			}
			if (__clearTime__set)
			{
				httpRequest.AddField("clearTime", __clearTime.ToString());
			}
        }
        protected override object Deserialize(string __jsonText)
        {
            __jsonResult = SimJsonGvGResultQuestSoloBattleSerializer.DeserializeJsonReader(new DRAROTEC.SysJsonReader(__jsonText));
            return __jsonResult;
        }
        /// <summary>
        /// Two passes are needed: phase 0 launches the dummy server sequence and waits on it, and
        /// phase 1 takes that sequence's result and completes.
        /// </summary>
        protected override void cmdDummyServer()
        {
            switch (phase)
            {
                case 0:
                    WaitSequence(setupDummyServer_(new SimSeqDummyServerGvGResultQuestSoloBattle(this)));
                    ++phase;
                    break;
                case 1:
                    // If the as-cast gives null, GetErrorMessage returns an empty string and the
                    // other two accessors return -1.
                    __jsonResult = (lastRequest.result as SimJsonGvGResultQuestSoloBattle);
                    Done(__jsonResult);
                    break;
            }
        }

		private	DRAROTEC.SysCommandRequest	request_;

        public SimJsonGvGResultQuestSoloBattle jsonResult { get { return __jsonResult; } }
        private SimJsonGvGResultQuestSoloBattle				__jsonResult;

        /// <summary>
        /// APIの処理から取得できるresを返します。
        /// </summary>
        protected override int GetResCode()
        {
            // Until Deserialize or the dummy reply has set __jsonResult, this returns -1 rather
            // than the 0 that res starts with.
            if (__jsonResult == null)
            {
                return -1;
            }
            return __jsonResult.res;
        }

        /// <summary>
        /// APIの処理から取得できるmsgを返します。
        /// </summary>
        protected override string GetErrorMessage()
        {
            if (__jsonResult == null)
            {
                return string.Empty;
            }
            return __jsonResult.msg;
        }

        /// <summary>
        /// APIの処理から取得できるstatを返します。
        /// </summary>
        protected override int GetResStatus()
        {
            if (__jsonResult == null)
            {
                return -1;
            }
            return __jsonResult.stat;
        }
    }
}
