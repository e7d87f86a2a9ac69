/*
 * Handles the friend-remove endpoint: a result with res, stat and msg, its serializer, a stub
 * server and the request sequence. The request sends fid only when the caller has assigned it. The
 * response is parsed into SimJsonFriendRemove and kept for the GetRes* overrides. In dummy-server
 * mode the stub's default result (res 0, stat 0, empty msg) is taken instead, over two phases.
 */
namespace Simulation
{
    public class SimJsonFriendRemove
    {
        public int res;
        public int stat;
        public string msg = string.Empty;
    }
    public class SimJsonFriendRemoveSerializer
    {

        public static string Serialize(SimJsonFriendRemove __data)
        {
            return SerializeJsonData(__data).ToString(true, true);
        }
        /// <summary>
        /// Only three keys are recognised; any other key goes to CheckOptionParams with its value
        /// token still unread.
        /// </summary>
        public static SimJsonFriendRemove DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
        {
            var data = new SimJsonFriendRemove();
            while (true)
            {
                var token = __reader.GetToken();
                switch (token.type)
                {
                case DRAROTEC.SysJsonToken.Type.ObjectBegin:
                    continue;
                case DRAROTEC.SysJsonToken.Type.ObjectEnd:
                    return data;
                case DRAROTEC.SysJsonToken.Type.End:
                    return data;
                }


                switch (token.GetString())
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
                        
                    default:
                        DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonFriendRemove" , token.GetString(), __reader);
                        break;
                }
            }
        }
        static System.Collections.Generic.Dictionary<string, int> s__SimJsonFriendRemove_hashmap = null;
        /// <summary>
        /// The reader accepts keys in any order, so the order written here is not significant to
        /// it.
        /// </summary>
        public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonFriendRemove __data)
        {
            var result = DRAROTEC.SysJsonData.CreateDictionary();
            result["res"] = __data.res;
            result["msg"] = __data.msg;
            result["stat"] = __data.stat;
            return result;
        }
    }
}
namespace Simulation
{
    public class SimSeqDummyServerFriendRemove : DRAROTEC.SimSeqHttpDummyServerBase
    {
        private SimSeqHttpRequestFriendRemove request_;
        public SimSeqDummyServerFriendRemove(SimSeqHttpRequestFriendRemove request)
        {
            request_ = request;

        }

        protected override void cmdEntry()
        {
            var result = new SimJsonFriendRemove{};

            Done(result);
        }
    }
    public class SimSeqHttpRequestFriendRemove : SimSeqHttpRequestBase
    {
        private int __fid;
        /// <summary>
        /// Records whether fid was assigned, so an explicit 0 is sent while a fid that was never
        /// assigned is left out.
        /// </summary>
        private bool __fid__set;
        private SimJsonFriendRemove __jsonResult;
        private DRAROTEC.SysCommandRequest request_;

        /// <summary>
        /// Any assignment marks fid for sending, even one that repeats the current value.
        /// </summary>
        public int fid { get {return __fid;} set {__fid = value;__fid__set=true;} }
        public SimJsonFriendRemove jsonResult { get {return __jsonResult;} }

        protected override string url { get { return "/socialsv/friend/FriendRemove.do"; } }


        protected override void setupField_(DRAROTEC.SysHttpRequest httpRequest)
        {
            if(__fid__set)
            {
                // Example: fid = 42 adds the field fid with the text "42", formatted by ToString()
                // with no explicit culture.
                httpRequest.AddField("fid", __fid.ToString());
            }
        }

        protected override object Deserialize(string __jsonText)
        {
            __jsonResult = SimJsonFriendRemoveSerializer.DeserializeJsonReader(new DRAROTEC.SysJsonReader(__jsonText));
            return __jsonResult;
        }

        /// <summary>
        /// Phase 0 starts the stub and waits; the following call, in phase 1, takes
        /// lastRequest.result.
        /// </summary>
        protected override void cmdDummyServer()
        {
            switch(phase)
            {
                // 0
                case 0:
                    WaitSequence(setupDummyServer_(new SimSeqDummyServerFriendRemove(this)));
                    ++phase;
                break;
                case 1:
                    __jsonResult = lastRequest.result as SimJsonFriendRemove;
                    Done(__jsonResult);
                break;
            }
        }
        protected override int GetResCode()
        {
            if(__jsonResult == null)
            {
                return -1;
            }
            return __jsonResult.res;
        }
        /// <summary>
        /// Returns an empty string, not null, when no result is held.
        /// </summary>
        protected override string GetErrorMessage()
        {
            if(__jsonResult == null)
            {
                return string.Empty;
            }
            return __jsonResult.msg;
        }
        protected override int GetResStatus()
        {
            if(__jsonResult == null)
            {
                return -1;
            }
            return __jsonResult.stat;
        }
    }
}
