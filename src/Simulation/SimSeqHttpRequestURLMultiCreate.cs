#pragma warning disable 0109
namespace Simulation
{
    public class SimSeqHttpRequestURLMultiCreate : SimSeqHttpRequestBase
    {
        private int __questId;
        /// <summary>
        /// Each value field has a paired __set flag. The property setter raises the flag, and
        /// setupField_ sends the value only when it is raised, so an unassigned property is left
        /// out of the request rather than sent as 0 or null.
        /// </summary>
        private bool __questId__set;

        private int __deckNo;
        private bool __deckNo__set;

        private int __rec;
        private bool __rec__set;

        private int __invite;
        private bool __invite__set;

        private string __campaign_id;
        private bool __campaign_id__set;

        private int __platform;
        private bool __platform__set;

        private int __isPassword;
        private bool __isPassword__set;

        private int __password;
        private bool __password__set;

        private int __requirement;
        private bool __requirement__set;

        private string __comment;
        private bool __comment__set;

        private int __continueLimit;
        private bool __continueLimit__set;

        private int __auto;
        private bool __auto__set;

        private int __premium;
        private bool __premium__set;

        /// <summary>
        /// Holds the parsed reply. It stays null until Deserialize or the dummy-server path fills
        /// it, and the Get* overrides turn that null into fallback values.
        /// </summary>
        private SimJsonURLMultiCreate __jsonResult;

        DRAROTEC.SysCommandRequest request_;

        public SimSeqHttpRequestURLMultiCreate()
        {

        }

        /// <summary>
        /// Assigning any value, including the default 0, marks the field for sending. Nothing here
        /// clears the flag afterwards, so a field stays included once it has been set.
        /// </summary>
        public int questId
        {
            get
            {
                return __questId;
            }
            set
            {
                __questId = value;
                __questId__set = true;
            }
        }

        public int deckNo
        {
            get
            {
                return __deckNo;
            }
            set
            {
                __deckNo = value;
                __deckNo__set = true;
            }
        }

        public int rec
        {
            get
            {
                return __rec;
            }
            set
            {
                __rec = value;
                __rec__set = true;
            }
        }

        public int invite
        {
            get
            {
                return __invite;
            }
            set
            {
                __invite = value;
                __invite__set = true;
            }
        }

        public string campaign_id
        {
            get
            {
                return __campaign_id;
            }
            set
            {
                __campaign_id = value;
                __campaign_id__set = true;
            }
        }

        public int platform
        {
            get
            {
                return __platform;
            }
            set
            {
                __platform = value;
                __platform__set = true;
            }
        }

        public int isPassword
        {
            get
            {
                return __isPassword;
            }
            set
            {
                __isPassword = value;
                __isPassword__set = true;
            }
        }

        public int password
        {
            get
            {
                return __password;
            }
            set
            {
                __password = value;
                __password__set = true;
            }
        }

        public int requirement
        {
            get
            {
                return __requirement;
            }
            set
            {
                __requirement = value;
                __requirement__set = true;
            }
        }

        public string comment
        {
            get
            {
                return __comment;
            }
            set
            {
                __comment = value;
                __comment__set = true;
            }
        }

        public int continueLimit
        {
            get
            {
                return __continueLimit;
            }
            set
            {
                __continueLimit = value;
                __continueLimit__set = true;
            }
        }

        public int auto
        {
            get
            {
                return __auto;
            }
            set
            {
                __auto = value;
                __auto__set = true;
            }
        }

        public int premium
        {
            get
            {
                return __premium;
            }
            set
            {
                __premium = value;
                __premium__set = true;
            }
        }

        /// <summary>
        /// Read-only view of the cached reply. It is null before a reply has been parsed or
        /// received from the dummy server.
        /// </summary>
        public SimJsonURLMultiCreate jsonResult
        {
            get
            {
                return __jsonResult;
            }
        }

        protected override string url
        {
            get
            {
                // Path relative to the server root that the base class uses for this request.
                return "/socialsv/game/quest/URLMultiCreate.do";
            }
        }

        /// <summary>
        /// Adds one form field per raised flag, in a fixed order, with the same name as the
        /// property. For example, setting only questId = 12 and deckNo = 3 produces the fields
        /// questId=12 and deckNo=3 and nothing else.
        /// </summary>
        protected override void setupField_(DRAROTEC.SysHttpRequest httpRequest)
        {
            if (__questId__set) { httpRequest.AddField("questId", __questId.ToString()); }
            if (__deckNo__set) { httpRequest.AddField("deckNo", __deckNo.ToString()); }
            if (__rec__set) { httpRequest.AddField("rec", __rec.ToString()); }
            if (__invite__set) { httpRequest.AddField("invite", __invite.ToString()); }
            if (__campaign_id__set) { httpRequest.AddField("campaign_id", __campaign_id.ToString()); }
            if (__platform__set) { httpRequest.AddField("platform", __platform.ToString()); }
            if (__isPassword__set) { httpRequest.AddField("isPassword", __isPassword.ToString()); }
            if (__password__set) { httpRequest.AddField("password", __password.ToString()); }
            if (__requirement__set) { httpRequest.AddField("requirement", __requirement.ToString()); }
            if (__comment__set) { httpRequest.AddField("comment", __comment.ToString()); }
            if (__continueLimit__set) { httpRequest.AddField("continueLimit", __continueLimit.ToString()); }
            if (__auto__set) { httpRequest.AddField("auto", __auto.ToString()); }
            if (__premium__set) { httpRequest.AddField("premium", __premium.ToString()); }
        }

        /// <summary>
        /// Reads the JSON text through a SysJsonReader and the generated serializer. It caches the
        /// result so that jsonResult and the Get* methods see it, then returns it as object.
        /// </summary>
        protected override object Deserialize(string __jsonText)
        {
            __jsonResult = SimJsonURLMultiCreateSerializer.DeserializeJsonReader(new DRAROTEC.SysJsonReader(__jsonText));
            return __jsonResult;
        }

        /// <summary>
        /// Stands in for the network exchange in two steps chosen by phase. Step 0 starts a
        /// dummy-server sequence built around this request, waits on it and advances phase. A later
        /// call in step 1 takes that sequence's result.
        /// </summary>
        protected override void cmdDummyServer()
        {
            switch (phase)
            {
                case 0:
                    WaitSequence(setupDummyServer_(new SimSeqDummyServerURLMultiCreate(this)));
                    phase++;
                    break;

                case 1:
                    // The `as` cast yields null when the result is not a SimJsonURLMultiCreate.
                    // Done then receives null, and GetResCode and GetResStatus report -1.
                    __jsonResult = lastRequest.result as SimJsonURLMultiCreate;
                    Done(__jsonResult);
                    break;
            }
        }

        /// <summary>
        /// Returns -1 when no reply has been parsed, otherwise the reply's res value.
        /// </summary>
        protected override int GetResCode()
        {
            if (__jsonResult == null) return -1;
            return __jsonResult.res;
        }

        protected override string GetErrorMessage()
        {
            // Returns an empty string rather than null when no reply exists, so callers can use
            // the message without a null check.
            if (__jsonResult == null) return string.Empty;
            return __jsonResult.msg;
        }

        protected override int GetResStatus()
        {
            // Returns -1 when no reply has been parsed, otherwise the reply's stat value.
            if (__jsonResult == null) return -1;
            return __jsonResult.stat;
        }
    }
}
