/*
 * Implements the SimulationBattle call: a response type with its JSON reader and writer, a dummy
 * server that answers with a default response, and a request subclass of SimSeqHttpRequestBase.
 * The request sends only the parameters that were assigned and posts to its fixed path. It parses
 * the reply on the worker task into __jsonResult, from which the base class reads the code,
 * message and status that decide success, retry or error handling.
 */
using DRAROTEC;

namespace Simulation
{
    /// <summary>
    /// res, msg and stat are what GetResCode, GetErrorMessage and GetResStatus report to the base
    /// request; a default instance has res 0, which the base treats as success.
    /// </summary>
    public class SimJsonSimulationBattle
    {
        public int res = 0;
        public string msg = string.Empty;
        public int stat = 0;
        public SimJsonBattleParameterData battleParameter = new SimJsonBattleParameterData();
        public int cp = 0;
    }

    public class SimJsonSimulationBattleSerializer
    {
        public static string Serialize(SimJsonSimulationBattle __data)
        {
            return SerializeJsonData(__data).ToString(true, true);
        }

        public static SimJsonSimulationBattle DeserializeJsonReader(SysJsonReader __reader)
        {
            SimJsonSimulationBattle ret = new SimJsonSimulationBattle();
            while(true){
                SysJsonToken __token = __reader.GetToken();
                if(__token.type == SysJsonToken.Type.ObjectBegin){
                }
                else if(__token.type == SysJsonToken.Type.ObjectEnd){
                    break;
                }
                else if(__token.type == SysJsonToken.Type.End){
                    break;
                }                
                else
                switch(__token.GetString()){
                    case "res":
                    	ret.res = (int) __reader.GetToken().GetLong();
                        break;
                    
                    case "msg":
                    	ret.msg = __reader.GetToken().GetString();
                        break;
                    
                    case "stat":
                    	ret.stat = (int) __reader.GetToken().GetLong();
                        break;
                    
                    case "battleParameter":
                        // The nested object is parsed from the same reader, which then continues
                        // after it for the remaining keys.
                        ret.battleParameter = SimJsonBattleParameterDataSerializer.DeserializeJsonReader(__reader);
                        break;
                    
                    case "cp":
                    	ret.cp = (int) __reader.GetToken().GetLong();
                        break;
                    
                    default:
                        SysJsonUtil.CheckOptionParams("SimJsonSimulationBattle", __token.GetString(), __reader);
                        break;
                }
            }
            return ret;
        }

        public static SysJsonData SerializeJsonData(SimJsonSimulationBattle __data)
        {
            SysJsonData ret = SysJsonData.CreateDictionary();
            {
                ret["res"] = (SysJsonData) (long) __data.res;
            }
            
            {
                ret["msg"] = (SysJsonData) __data.msg;
            }
            
            {
                ret["stat"] = (SysJsonData) (long) __data.stat;
            }
            
            {
                ret["battleParameter"] = (SysJsonData) (SimJsonBattleParameterDataSerializer.Serialize(__data.battleParameter));
            }
            
            {
                ret["cp"] = (SysJsonData) (long) __data.cp;
            }
            
            return ret;
        }
    }

    public class SimSeqDummyServerSimulationBattle : SimSeqHttpDummyServerBase
    {
        public SimSeqDummyServerSimulationBattle(SimSeqHttpRequestSimulationBattle request){
            request_ = request;
        }

        /// <summary>
        /// Completes immediately with a fresh default response, whose res and stat are 0.
        /// </summary>
        protected override void cmdEntry()
        {
            SimJsonSimulationBattle __jsonResult = new SimJsonSimulationBattle();
            Done(__jsonResult);
        }

        private SimSeqHttpRequestSimulationBattle request_;
    }

    public class SimSeqHttpRequestSimulationBattle : SimSeqHttpRequestBase
    {
        /// <summary>
        /// Each setter also records that the value was assigned, and setupField_ sends only
        /// assigned parameters, so an untouched property is left out of the request instead of
        /// being sent as 0 or false.
        /// </summary>
        public int breedId {
            set {
                __breedId = value;
                __breedId__set = true;
            }
            get {
                return __breedId;
            }
        }

        public int ownerId {
            set {
                __ownerId = value;
                __ownerId__set = true;
            }
            get {
                return __ownerId;
            }
        }

        public int helperUserId {
            set {
                __helperUserId = value;
                __helperUserId__set = true;
            }
            get {
                return __helperUserId;
            }
        }

        public int deckNo {
            set {
                __deckNo = value;
                __deckNo__set = true;
            }
            get {
                return __deckNo;
            }
        }

        public int position {
            set {
                __position = value;
                __position__set = true;
            }
            get {
                return __position;
            }
        }

        public bool isTeam {
            set {
                __isTeam = value;
                __isTeam__set = true;
            }
            get {
                return __isTeam;
            }
        }

        public SimJsonSimulationBattle jsonResult {
            get {
                return __jsonResult;
            }
        }

        /// <summary>
        /// Appended to the server base address by the base class.
        /// </summary>
        protected override string url { get { return "/socialsv/game/breed/SimulationBattle.do"; } }

        protected override void setupField_(SysHttpRequest httpRequest)
        {
            if(__breedId__set)
                httpRequest.AddField("breedId", __breedId.ToString());
            if(__ownerId__set)
                httpRequest.AddField("ownerId", __ownerId.ToString());
            if(__helperUserId__set)
                httpRequest.AddField("helperUserId", __helperUserId.ToString());
            if(__deckNo__set)
                httpRequest.AddField("deckNo", __deckNo.ToString());
            if(__position__set)
                httpRequest.AddField("position", __position.ToString());
            // bool.ToString sends True or False.
            if(__isTeam__set)
                httpRequest.AddField("isTeam", __isTeam.ToString());
        }

        /// <summary>
        /// Runs on the thread-pool task; storing into __jsonResult as well as returning it lets the
        /// code, message and status accessors read the same object.
        /// </summary>
        protected override object Deserialize(string __jsonText)
        {
            __jsonResult = SimJsonSimulationBattleSerializer.DeserializeJsonReader(new SysJsonReader(__jsonText));
            return __jsonResult;
        }

        /// <summary>
        /// Two phases: start the dummy server prepared by setupDummyServer_, then on the next step
        /// take its result as this request's response and finish.
        /// </summary>
        protected override void cmdDummyServer()
        {
            switch(phase){
            case 0:
                WaitSequence(setupDummyServer_(new SimSeqDummyServerSimulationBattle(this)));
                phase++;
                break;
            
            case 1:
                __jsonResult = lastRequest.result as SimJsonSimulationBattle;
                Done(__jsonResult);
                break;
            }
        }

        /// <summary>
        /// Before a reply is parsed, or if parsing yields null, the code is -1, a nonzero value the
        /// base treats as an error.
        /// </summary>
        protected override int GetResCode()
        {
            if(__jsonResult == null){
                return -1;
            }
            return __jsonResult.res;
        }

        protected override string GetErrorMessage()
        {
            if(__jsonResult == null){
                return string.Empty;
            }
            return __jsonResult.msg;
        }

        protected override int GetResStatus()
        {
            // The same -1 fallback applies to status; it matches neither 2 nor 3, so it causes no
            // reload and no silent retry.
            if(__jsonResult == null){
                return -1;
            }
            return __jsonResult.stat;
        }

        private int __breedId;
        private bool __breedId__set;
        private int __ownerId;
        private bool __ownerId__set;
        private int __helperUserId;
        private bool __helperUserId__set;
        private int __deckNo;
        private bool __deckNo__set;
        private int __position;
        private bool __position__set;
        private bool __isTeam;
        private bool __isTeam__set;
        private SimJsonSimulationBattle __jsonResult;
        private SysCommandRequest request_;
    }
}
