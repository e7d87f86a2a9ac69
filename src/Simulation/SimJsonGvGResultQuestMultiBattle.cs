/*
 * Models a JSON response with res, stat, msg and a nested quest result, converts it to and from
 * the DRAROTEC JSON types, and provides a request sequence that can also run against a dummy
 * server. The request adds no form fields and parses the reply through the serializer into
 * __jsonResult. That object then backs jsonResult and the res, msg and stat accessors. In dummy
 * mode the request first waits on a dummy server that answers with a default-filled response, then
 * adopts that object as its result.
 */
using System;


namespace Simulation
{
	public class SimJsonGvGResultQuestMultiBattle
	{
		/// <summary>
		/// These initial values remain whenever the reply omits a key, so a missing questResult
		/// still yields a default-filled object rather than null.
		/// </summary>
		public int res = 0;
		public int stat = 0;
		public string msg = string.Empty;
		public SimJsonGvGQuestResultData questResult = new SimJsonGvGQuestResultData();

	}

	
	// Serializer.
	public class SimJsonGvGResultQuestMultiBattleSerializer
	{
		public static string Serialize(SimJsonGvGResultQuestMultiBattle __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		public static SimJsonGvGResultQuestMultiBattle DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			var data = new SimJsonGvGResultQuestMultiBattle();
			// Each pass reads one key token and then consumes its value; a leading ObjectBegin is
			// skipped, and ObjectEnd or an Error token ends the loop, returning whatever fields
			// were filled so far.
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
						// The reader returns a long that is cast to int; under the default
						// unchecked context, a value outside the int range keeps only its low 32
						// bits.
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
						// Keys not matched above are handed to CheckOptionParams together with the
						// reader, labelled with this type's name.
						DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonGvGResultQuestMultiBattle", tk.GetString(), __reader);
						break;
				}
			}
			return data;
		}

		public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonGvGResultQuestMultiBattle __data)
		{
			var result = DRAROTEC.SysJsonData.CreateDictionary();
			result["res"] = __data.res;
			result["msg"] = __data.msg;
			result["stat"] = __data.stat;
			result["questResult"] = SimJsonGvGQuestResultDataSerializer.SerializeJsonData(__data.questResult);
			return result;
		}
 }

    public class SimSeqDummyServerGvGResultQuestMultiBattle : DRAROTEC.SimSeqHttpDummyServerBase 
    {
        private SimSeqHttpRequestGvGResultQuestMultiBattle request_;
        public SimSeqDummyServerGvGResultQuestMultiBattle(SimSeqHttpRequestGvGResultQuestMultiBattle request)
        {
            request_ = request;
        }
        /// <summary>
        /// Answers with a brand-new instance, so the dummy reply has res and stat of 0, an empty
        /// msg and a default questResult.
        /// </summary>
        protected override void cmdEntry()
        {
            var json = new SimJsonGvGResultQuestMultiBattle();
			Done(json);
        }
    }


    public class SimSeqHttpRequestGvGResultQuestMultiBattle : SimSeqHttpRequestBase
    {
        /// HTTPリクエストで使用するUrlPath
        protected override string url { get { return "/socialsv/game/result/GvGResultQuestMultiBattle.do"; } }
        protected override void setupField_(DRAROTEC.SysHttpRequest httpRequest)
        {

        }
        protected override object Deserialize(string __jsonText)
        {
            __jsonResult = SimJsonGvGResultQuestMultiBattleSerializer.DeserializeJsonReader(new DRAROTEC.SysJsonReader(__jsonText));
            return __jsonResult;
        }
        /// <summary>
        /// Phase 0 starts the dummy server and waits on it; a later pass in phase 1 picks up its
        /// reply and finishes.
        /// </summary>
        protected override void cmdDummyServer()
        {
            switch (phase)
            {
                case 0:
                    WaitSequence(setupDummyServer_(new SimSeqDummyServerGvGResultQuestMultiBattle(this)));
                    ++phase;
                    break;
                case 1:
                    // The as-cast yields null when the last result is not this response type, and
                    // GetResCode and GetResStatus then report -1.
                    __jsonResult = (lastRequest.result as SimJsonGvGResultQuestMultiBattle);
                    Done(__jsonResult);
                    break;
            }
        }

		private	DRAROTEC.SysCommandRequest	request_;

        public SimJsonGvGResultQuestMultiBattle jsonResult { get { return __jsonResult; } }
        private SimJsonGvGResultQuestMultiBattle				__jsonResult;

        /// <summary>
        /// APIの処理から取得できるresを返します。
        /// </summary>
        protected override int GetResCode()
        {
            // -1 marks that no response has been parsed or adopted yet.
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
