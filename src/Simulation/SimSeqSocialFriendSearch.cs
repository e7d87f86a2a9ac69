/*
 * Handles friend lookup by friend code. The request sends friend_code when it has been assigned,
 * and the response carries one player record alongside res, stat and msg. The player object is
 * parsed by calling SimJsonPlayerDataSerializer right at the key's value, and it is written back
 * through that serializer's Serialize. In dummy-server mode a stub returns a default-valued result
 * over the same two-phase flow, and the GetRes* overrides read whatever result is stored.
 */
namespace Simulation
{
    public class SimJsonFriendSearch
    {
        public int res;
        public int stat;
        public string msg = string.Empty;
        /// <summary>
        /// Non-null by default, so a response without a player key keeps this empty instance rather
        /// than null.
        /// </summary>
        public SimJsonPlayerData player = new SimJsonPlayerData();
    }
    public class SimJsonFriendSearchSerializer
    {

        public static string Serialize(SimJsonFriendSearch __data)
        {
            return SerializeJsonData(__data).ToString(true, true);
        }
        public static SimJsonFriendSearch DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
        {
            var data = new SimJsonFriendSearch();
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
                    case "player":
                        // No token is read before the nested call, unlike array elements, so the
                        // player reader meets the opening brace itself and skips it.
                        data.player = (SimJsonPlayerDataSerializer.DeserializeJsonReader(__reader));
                        break;
                        
                    default:
                        // An unrecognised key is passed on with its value token not yet read.
                        DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonFriendSearch" , token.GetString(), __reader);
                        break;
                }
            }
        }
        static System.Collections.Generic.Dictionary<string, int> s__SimJsonFriendSearch_hashmap = null;
        public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonFriendSearch __data)
        {
            var result = DRAROTEC.SysJsonData.CreateDictionary();
            result["res"] = __data.res;
            result["msg"] = __data.msg;
            result["stat"] = __data.stat;
            result["player"] = SimJsonPlayerDataSerializer.Serialize(__data.player);
            return result;
        }
    }
}
namespace Simulation
{
    public class SimSeqDummyServerFriendSearch : DRAROTEC.SimSeqHttpDummyServerBase
    {
        private SimSeqHttpRequestFriendSearch request_;
        public SimSeqDummyServerFriendSearch(SimSeqHttpRequestFriendSearch request)
        {
            request_ = request;

        }

        protected override void cmdEntry()
        {
            var result = new SimJsonFriendSearch{};

            Done(result);
        }
    }
    public class SimSeqHttpRequestFriendSearch : SimSeqHttpRequestBase
    {
        private int __friend_code;
        /// <summary>
        /// Distinguishes an assigned 0 from no value; only an assigned code is added to the
        /// request.
        /// </summary>
        private bool __friend_code__set;
        private SimJsonFriendSearch __jsonResult;
        private DRAROTEC.SysCommandRequest request_;

        public int friend_code { get {return __friend_code;} set {__friend_code = value;__friend_code__set=true;} }
        public SimJsonFriendSearch jsonResult { get {return __jsonResult;} }

        protected override string url { get { return "/socialsv/friend/FriendSearch.do"; } }


        protected override void setupField_(DRAROTEC.SysHttpRequest httpRequest)
        {
            if(__friend_code__set)
            {
                // Example: friend_code = 1234 adds the field friend_code with the text "1234".
                httpRequest.AddField("friend_code", __friend_code.ToString());
            }
        }

        protected override object Deserialize(string __jsonText)
        {
            __jsonResult = SimJsonFriendSearchSerializer.DeserializeJsonReader(new DRAROTEC.SysJsonReader(__jsonText));
            return __jsonResult;
        }

        /// <summary>
        /// Phase 0 creates the stub for this request and waits; the next call, in phase 1, takes
        /// lastRequest.result.
        /// </summary>
        protected override void cmdDummyServer()
        {
            switch(phase)
            {
                // 0
                case 0:
                    WaitSequence(setupDummyServer_(new SimSeqDummyServerFriendSearch(this)));
                    ++phase;
                break;
                case 1:
                    // The as cast gives null when the result type differs, which leaves GetResCode
                    // at -1 and GetErrorMessage empty.
                    __jsonResult = lastRequest.result as SimJsonFriendSearch;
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
        protected override string GetErrorMessage()
        {
            if(__jsonResult == null)
            {
                return string.Empty;
            }
            return __jsonResult.msg;
        }
        /// <summary>
        /// Returns -1 when no result is held; otherwise returns stat, which is 0 if the response
        /// omitted it.
        /// </summary>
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
