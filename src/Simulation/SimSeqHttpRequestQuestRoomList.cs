/*
 * Describes the quest room list HTTP call on SimSeqHttpRequestBase: its relative path, its
 * optional form fields and how the reply becomes a SimJsonQuestRoomList. Each parameter property
 * stores its value and marks it as set. setupField_ adds only marked fields, so a parameter never
 * assigned is left out rather than sent as 0. The parsed reply is kept in jsonResult, which the
 * code, message and status getters read; while there is no reply they return -1 or an empty
 * string. cmdDummyServer instead gets the reply from SimSeqDummyServerQuestRoomList in two phases.
 */
using DRAROTEC;

namespace Simulation {
public class SimSeqHttpRequestQuestRoomList : SimSeqHttpRequestBase {
    private SysCommandRequest request_;
    

    private float __pos_x;
    /// <summary>
    /// Set only by the pos_x setter; assigning any value, including 0, marks the field for sending,
    /// and nothing here clears the mark.
    /// </summary>
    private bool __pos_x__set;
    public float pos_x { get{ return __pos_x; } set{ __pos_x = value; __pos_x__set=true; } }
    
    private float __pos_y;
    private bool __pos_y__set;
    public float pos_y { get{ return __pos_y; } set{ __pos_y = value; __pos_y__set=true; } }
    
    private int __requirement;
    private bool __requirement__set;
    public int requirement { get{ return __requirement; } set{ __requirement = value; __requirement__set=true; } }
    
    private int __category;
    private bool __category__set;
    public int category { get{ return __category; } set{ __category = value; __category__set=true; } }
    
    private int __locked;
    private bool __locked__set;
    public int locked { get{ return __locked; } set{ __locked = value; __locked__set=true; } }
    
    private int __continueLimit;
    private bool __continueLimit__set;
    public int continueLimit { get{ return __continueLimit; } set{ __continueLimit = value; __continueLimit__set=true; } }
    
    private int __auto;
    private bool __auto__set;
    public int auto { get{ return __auto; } set{ __auto = value; __auto__set=true; } }
    
    private int __gvg;
    private bool __gvg__set;
    public int gvg { get{ return __gvg; } set{ __gvg = value; __gvg__set=true; } }

    private SimJsonQuestRoomList __jsonResult;
    public SimJsonQuestRoomList jsonResult {
        get { return __jsonResult; }
    }

    protected override string url {
        get { return "/socialsv/game/quest/QuestRoomList.do"; }
    }
    
    /// <summary>
    /// Adds one form field for each parameter that was assigned, in the order declared here;
    /// unassigned parameters add nothing.
    /// </summary>
    protected override void setupField_(SysHttpRequest httpRequest) {
        if (__pos_x__set) {
            // The invariant culture keeps the decimal separator a dot under every device locale.
            httpRequest.AddField("pos_x", __pos_x.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }
        if (__pos_y__set) {
            httpRequest.AddField("pos_y", __pos_y.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }
        if (__requirement__set) {
            httpRequest.AddField("requirement", __requirement.ToString());
        }
        if (__category__set) {
            httpRequest.AddField("category", __category.ToString());
        }
        if (__locked__set) {
            httpRequest.AddField("locked", __locked.ToString());
        }
        if (__continueLimit__set) {
            httpRequest.AddField("continueLimit", __continueLimit.ToString());
        }
        if (__auto__set) {
            httpRequest.AddField("auto", __auto.ToString());
        }
        if (__gvg__set) {
            httpRequest.AddField("gvg", __gvg.ToString());
        }
    }
    
    protected override object Deserialize (string __jsonText) {
        // Parses the reply text and stores it in jsonResult before returning it, so the getters
        // below report on this reply.
        return __jsonResult = SimJsonQuestRoomListSerializer.DeserializeJsonReader(new SysJsonReader(__jsonText));
    }
    
    protected override void cmdDummyServer() {
        // Phase 0 starts the local server sequence and waits on it. Phase 1, on the next call,
        // takes that sequence's result and finishes.
        switch(phase) {
        case 0:
            WaitSequence(setupDummyServer_(new SimSeqDummyServerQuestRoomList(this)));
            ++phase; break;
        case 1:
            // The as cast gives null if the result is not a SimJsonQuestRoomList, and then
            // GetResCode and GetResStatus report -1.
            __jsonResult = lastRequest.result as SimJsonQuestRoomList;
            Done(__jsonResult);
            break;
        }
    }
    
    protected override int GetResCode() {
        if (__jsonResult == null) {
            return -1;
        }
        return __jsonResult.res;
    }
    
    protected override string GetErrorMessage() {
        if (__jsonResult == null) {
            return string.Empty;
        }
        return __jsonResult.msg;
    }
    
    protected override int GetResStatus() {
        if (__jsonResult == null) {
            return -1;
        }
        return __jsonResult.stat;
    }

}
}
