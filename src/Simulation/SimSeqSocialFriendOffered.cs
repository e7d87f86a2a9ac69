/*
 * Handles the friend-offers endpoint: a result type with status fields and two player lists, its
 * serializer, a stub server and the request sequence. The request sends no fields. Its response
 * text goes through SimJsonFriendOfferedSerializer, and each list element is parsed by
 * SimJsonPlayerDataSerializer. In dummy-server mode the request runs
 * SimSeqDummyServerFriendOffered over two phases and takes that stub's default result instead. The
 * GetRes* overrides read res, msg and stat from the stored result, returning -1 or an empty string
 * when none is held.
 */
namespace Simulation
{
    public class SimJsonFriendOffered
    {
        public int res;
        public int stat;
        public string msg = string.Empty;
        /// <summary>
        /// Both lists start empty, so a response without either key still yields zero-length
        /// arrays.
        /// </summary>
        public SimJsonPlayerData[] offerList = new SimJsonPlayerData[0];
        public SimJsonPlayerData[] friendList = new SimJsonPlayerData[0];
    }
    public class SimJsonFriendOfferedSerializer
    {

        public static string Serialize(SimJsonFriendOffered __data)
        {
            return SerializeJsonData(__data).ToString(true, true);
        }
        /// <summary>
        /// Keys may arrive in any order. Each list key replaces its array wholesale, so a
        /// duplicated key keeps only the last list.
        /// </summary>
        public static SimJsonFriendOffered DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
        {
            var data = new SimJsonFriendOffered();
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
                    case "offerList":
                    {
                        var __array = new System.Collections.Generic.List<SimJsonPlayerData>();
                        while (true)
                        {
                            // Each element's opening token is consumed here before the player
                            // reader is called. That reader then reads up to and including the
                            // element's closing brace.
                            var elementToken = __reader.GetToken();
                            switch (elementToken.type)
                            {
                                case DRAROTEC.SysJsonToken.Type.ArrayBegin:
                                    continue;
                                case DRAROTEC.SysJsonToken.Type.ArrayEnd:
                                    break;
                                case DRAROTEC.SysJsonToken.Type.End:
                                    break;
                                default:
                                    __array.Add(SimJsonPlayerDataSerializer.DeserializeJsonReader(__reader));
                                    continue;
                            }
                            // Reached only on ArrayEnd or End, since elements and ArrayBegin
                            // continue the loop.
                            break;
                        }
                        data.offerList = __array.ToArray();
                        break;
                    }
                    case "friendList":
                    {
                        var __array = new System.Collections.Generic.List<SimJsonPlayerData>();
                        while (true)
                        {
                            var elementToken = __reader.GetToken();
                            switch (elementToken.type)
                            {
                                case DRAROTEC.SysJsonToken.Type.ArrayBegin:
                                    continue;
                                case DRAROTEC.SysJsonToken.Type.ArrayEnd:
                                    break;
                                case DRAROTEC.SysJsonToken.Type.End:
                                    break;
                                default:
                                    __array.Add(SimJsonPlayerDataSerializer.DeserializeJsonReader(__reader));
                                    continue;
                            }
                            break;
                        }
                        data.friendList = __array.ToArray();
                        break;
                    }
                        
                    default:
                        // An unrecognised key is passed on with its value token still unread.
                        DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonFriendOffered" , token.GetString(), __reader);
                        break;
                }
            }
        }
        static System.Collections.Generic.Dictionary<string, int> s__SimJsonFriendOffered_hashmap = null;
        public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonFriendOffered __data)
        {
            var result = DRAROTEC.SysJsonData.CreateDictionary();
            result["res"] = __data.res;
            result["msg"] = __data.msg;
            result["stat"] = __data.stat;
            // Lists are written with one Add per element, in array order; an empty list makes no
            // Add call for its key.
            foreach (var __element in __data.offerList)
            {
                result["offerList"].Add(SimJsonPlayerDataSerializer.Serialize(__element));
            }
            foreach (var __element in __data.friendList)
            {
                result["friendList"].Add(SimJsonPlayerDataSerializer.Serialize(__element));
            }
            return result;
        }
    }
}
namespace Simulation
{
    /// <summary>
    /// Stub server that completes at once with a default-valued result: res and stat 0, msg empty,
    /// both lists empty.
    /// </summary>
    public class SimSeqDummyServerFriendOffered : DRAROTEC.SimSeqHttpDummyServerBase
    {
        private SimSeqHttpRequestFriendOffered request_;
        public SimSeqDummyServerFriendOffered(SimSeqHttpRequestFriendOffered request)
        {
            request_ = request;

        }

        protected override void cmdEntry()
        {
            var result = new SimJsonFriendOffered{};

            Done(result);
        }
    }
    public class SimSeqHttpRequestFriendOffered : SimSeqHttpRequestBase
    {
        private SimJsonFriendOffered __jsonResult;
        private DRAROTEC.SysCommandRequest request_;

        public SimJsonFriendOffered jsonResult { get {return __jsonResult;} }

        /// <summary>
        /// Relative path of the endpoint. The request has no parameters, so setupField_ adds
        /// nothing.
        /// </summary>
        protected override string url { get { return "/socialsv/friend/FriendOffered.do"; } }


        protected override void setupField_(DRAROTEC.SysHttpRequest httpRequest)
        {
        }

        /// <summary>
        /// The parsed result is stored before it is returned, so the GetRes* overrides can read it
        /// afterwards.
        /// </summary>
        protected override object Deserialize(string __jsonText)
        {
            __jsonResult = SimJsonFriendOfferedSerializer.DeserializeJsonReader(new DRAROTEC.SysJsonReader(__jsonText));
            return __jsonResult;
        }

        /// <summary>
        /// The phase value splits the work across calls. Phase 0 starts the stub and waits on it,
        /// and phase is advanced so that the next call lands in case 1 to collect the result.
        /// </summary>
        protected override void cmdDummyServer()
        {
            switch(phase)
            {
                // 0
                case 0:
                    WaitSequence(setupDummyServer_(new SimSeqDummyServerFriendOffered(this)));
                    ++phase;
                break;
                case 1:
                    // The as cast yields null if the stub's result is not a SimJsonFriendOffered,
                    // and GetResCode then reports -1.
                    __jsonResult = lastRequest.result as SimJsonFriendOffered;
                    Done(__jsonResult);
                break;
            }
        }
        /// <summary>
        /// Returns -1 until Deserialize or dummy phase 1 has stored a result. After that it returns
        /// res, which is 0 when the response omitted it.
        /// </summary>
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
