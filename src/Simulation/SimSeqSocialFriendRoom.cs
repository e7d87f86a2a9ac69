/*
 * Handles the friend-room request on the home endpoint, which sends an optional position and
 * receives a list of quest rooms plus a wait value. pos_x and pos_y each have their own set flag
 * and are sent independently. Responses are parsed into SimJsonFriendRoom, with each room passed
 * to SimJsonQuestRoomDataSerializer, and stored for the GetRes* overrides. In dummy-server mode a
 * stub supplies a default result through the same two-phase flow.
 */
namespace Simulation
{
    public class SimJsonFriendRoom
    {
        public int res;
        public int stat;
        /// <summary>
        /// Parsed as a double and narrowed to float, so it keeps only about seven significant
        /// digits.
        /// </summary>
        public float wait;
        public string msg = string.Empty;
        /// <summary>
        /// Starts empty, so a response with no room key gives a zero-length array.
        /// </summary>
        public SimJsonQuestRoomData[] room = new SimJsonQuestRoomData[0];
    }
    public class SimJsonFriendRoomSerializer
    {

        public static string Serialize(SimJsonFriendRoom __data)
        {
            return SerializeJsonData(__data).ToString(true, true);
        }
        public static SimJsonFriendRoom DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
        {
            var data = new SimJsonFriendRoom();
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
                    case "room":
                    {
                        var __array = new System.Collections.Generic.List<SimJsonQuestRoomData>();
                        while (true)
                        {
                            // This consumes each room's opening brace; the room reader then reads
                            // through that room's closing brace.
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
                                    __array.Add(SimJsonQuestRoomDataSerializer.DeserializeJsonReader(__reader));
                                    continue;
                            }
                            // Reached only on ArrayEnd or End; element tokens continue the loop.
                            break;
                        }
                        data.room = __array.ToArray();
                        break;
                    }
                    case "wait": 
                        // Example: 2.5 is kept exactly, while 0.1 becomes the nearest float,
                        // 0.100000001490116.
                        data.wait = (float)__reader.GetToken().GetDouble();
                        break;
                        
                    default:
                        DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonFriendRoom" , token.GetString(), __reader);
                        break;
                }
            }
        }
        static System.Collections.Generic.Dictionary<string, int> s__SimJsonFriendRoom_hashmap = null;
        public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonFriendRoom __data)
        {
            var result = DRAROTEC.SysJsonData.CreateDictionary();
            result["res"] = __data.res;
            result["msg"] = __data.msg;
            result["stat"] = __data.stat;
            // One Add per room in array order; with no rooms the room key gets no Add call.
            foreach (var __element in __data.room)
            {
                result["room"].Add(SimJsonQuestRoomDataSerializer.Serialize(__element));
            }
            result["wait"] = __data.wait;
            return result;
        }
    }
}
namespace Simulation
{
    public class SimSeqDummyServerFriendRoom : DRAROTEC.SimSeqHttpDummyServerBase
    {
        private SimSeqHttpRequestFriendRoom request_;
        public SimSeqDummyServerFriendRoom(SimSeqHttpRequestFriendRoom request)
        {
            request_ = request;

        }

        protected override void cmdEntry()
        {
            var result = new SimJsonFriendRoom{};

            Done(result);
        }
    }
    public class SimSeqHttpRequestFriendRoom : SimSeqHttpRequestBase
    {
        private float __pos_x;
        /// <summary>
        /// Each coordinate has its own flag, so one can be sent without the other, and an assigned
        /// 0 is still sent.
        /// </summary>
        private bool __pos_x__set;
        private float __pos_y;
        private bool __pos_y__set;
        private SimJsonFriendRoom __jsonResult;
        private DRAROTEC.SysCommandRequest request_;

        /// <summary>
        /// Assigning a coordinate marks it for sending.
        /// </summary>
        public float pos_x { get {return __pos_x;} set {__pos_x = value;__pos_x__set=true;} }
        public float pos_y { get {return __pos_y;} set {__pos_y = value;__pos_y__set=true;} }
        public SimJsonFriendRoom jsonResult { get {return __jsonResult;} }

        protected override string url { get { return "/socialsv/game/home/FriendRoom.do"; } }


        /// <summary>
        /// Each position is sent only if it was assigned. The float is formatted with the invariant
        /// culture, so 1.5 is sent as "1.5" under every locale.
        /// </summary>
        protected override void setupField_(DRAROTEC.SysHttpRequest httpRequest)
        {
            if(__pos_x__set)
            {
                httpRequest.AddField("pos_x", __pos_x.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
            if(__pos_y__set)
            {
                httpRequest.AddField("pos_y", __pos_y.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
        }

        protected override object Deserialize(string __jsonText)
        {
            __jsonResult = SimJsonFriendRoomSerializer.DeserializeJsonReader(new DRAROTEC.SysJsonReader(__jsonText));
            return __jsonResult;
        }

        /// <summary>
        /// Phase 0 starts the stub and waits on it; the call after that, in phase 1, collects the
        /// result.
        /// </summary>
        protected override void cmdDummyServer()
        {
            switch(phase)
            {
                // 0
                case 0:
                    WaitSequence(setupDummyServer_(new SimSeqDummyServerFriendRoom(this)));
                    ++phase;
                break;
                case 1:
                    // Null if the stub produced another type, in which case GetResStatus and
                    // GetResCode return -1.
                    __jsonResult = lastRequest.result as SimJsonFriendRoom;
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
