/*
 * Keeps the player's header values (level, name, experience, stamina, licenses, gold, gear and
 * support-item state) in cached fields and mirrors each assignment onto the SimUIResources view
 * when it exists. Values can be set before the view is created: cmdCreate loads the prefab
 * asynchronously, instantiates it at the top of the main panel and then replays the cached fields
 * through their setters. cmdAnimationIn slides the bar down into place over a fixed number of
 * passes. Between BeginAcceptButtonPress and EndAcceptButtonPress, a press on the support button
 * leaves a result that opens the support item window.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation {
public class SimCtrlResources : DRAROTEC.SysCommandExecuter {
    /// <summary>
    /// Number of passes cmdAnimationIn takes. FROM is the starting Y offset, so each pass moves the
    /// bar 300 / 15 = 20 units.
    /// </summary>
    const float   SPAN = 15.0f;
    const float   FROM = 300.0f;

    /// <summary>
    /// Pass count of cmdAnimationIn, clamped to 0..SPAN.
    /// </summary>
    float counter_;

    DRAROTEC.SysResourceRequest resRequest_;
    GameObject goResources_;
    SimUIResources resources_;

    /// <summary>
    /// Each property below stores into its field first and forwards to the view only when the view
    /// exists, so values set early are kept for cmdCreate to apply.
    /// </summary>
    bool          isDisplay_; public bool isDisplay {
        get { return isDisplay_; }
        set {
            isDisplay_ = value;
            if (goResources_ != null) {
                goResources_.SetActive(isDisplay_);
            }
        }
    }
    int           level_; public int level {
        get { return level_; }
        set {
            level_ = value;
            if (resources_ != null) {
                resources_.level = level_;
            }
        }
    }
    string        name_; public string name {
        get { return name_; }
        set {
            name_ = value;
            if (resources_ != null) {
                resources_.name = name_;
            }
        }
    }
    /// <summary>
    /// exp and expMax are pushed together, so whichever one changes, the view receives the current
    /// pair; stamina and staminaMax work the same way.
    /// </summary>
    int           exp_; public int exp {
        get { return exp_; }
        set {
            exp_ = value;
            if (resources_ != null) {
                resources_.SetExp(exp_, expMax_);
            }
        }
    }
    int           expMax_; public int expMax {
        get { return expMax_; }
        set {
            expMax_ = value;
            if (resources_ != null) {
                resources_.SetExp(exp_, expMax_);
            }
        }
    }
    float         expBar_; public float expBar {
        get { return expBar_; }
        set {
            expBar_ = value;
            if (resources_ != null) {
                resources_.expBar = expBar_;
            }
        }
    }
    int           stamina_; public int stamina {
        get { return stamina_; }
        set {
            stamina_ = value;
            if (resources_ != null) {
                resources_.SetStamina(stamina_, staminaMax_);
            }
        }
    }
    int           staminaMax_; public int staminaMax {
        get { return staminaMax_; }
        set {
            staminaMax_ = value;
            if (resources_ != null) {
                resources_.SetStamina(stamina_, staminaMax_);
            }
        }
    }
    float         staminaBar_; public float staminaBar {
        get { return staminaBar_; }
        set {
            staminaBar_ = value;
            if (resources_ != null) {
                resources_.staminaBar = staminaBar_;
            }
        }
    }
    int           staminaTime_;  public int staminaTime {
        get { return staminaTime_; }
        set {
            staminaTime_ = value;
            if (resources_ != null) {
                resources_.staminaTime = staminaTime_;
            }
        }
    }
    /// <summary>
    /// Both license values go through updateLicense_, which recomputes all three slots.
    /// </summary>
    int           license_; public int license {
        get { return license_; }
        set {
            license_ = value;
            if (resources_ != null) {
                updateLicense_();
            }
        }
    }
    int           licenseMax_; public int licenseMax {
        get { return licenseMax_; }
        set {
            licenseMax_ = value;
            if (resources_ != null) {
                updateLicense_();
            }
        }
    }
    int           gold_; public int gold {
        get { return gold_; }
        set {
            gold_ = value;
            if (resources_ != null) {
                resources_.gold = gold_;
            }
        }
    }
    int           gear_; public int gear {
        get { return gear_; }
        set {
            gear_ = value;
            if (resources_ != null) {
                resources_.gear = gear_;
            }
        }
    }

    bool          isSupportDisplay_; public bool isSupportDisplay {
        get { return isSupportDisplay_; }
        set {
            isSupportDisplay_ = value;
            if (resources_ != null) {
                resources_.buttonSupport.isDisplay = isSupportDisplay_;
            }
        }
    }
    bool          isSupportActive_;   public bool isSupportActive {
        get { return isSupportActive_; }
        set {
            isSupportActive_ = value;
            if (resources_ != null) {
                resources_.isSupportActive = isSupportActive_;
            }
        }
    }
    int           supportItem_; public int supportItem{
        get { return supportItem_; }
        set {
            supportItem_ = value;
            if (resources_ != null) {
                resources_.setSupportItem(supportItem_);
            }
        }
    }
    int           supportTime_;   public int supportTime{
        get { return supportTime_; }
        set {
            supportTime_ = value;
            if (resources_ != null) {
                resources_.setSupportTime = supportTime_;
            }
        }
    }
    int           supportNum_;    public int supportNum{
        get { return supportNum_; }
        set {
            supportNum_ = value;
            if (resources_ != null) {
                resources_.setSupportNum = supportNum_;
            }
        }
    }

    /// <summary>
    /// Null until cmdCreate has instantiated the view.
    /// </summary>
    public SimUIButton buttonSupport
    {
        get {return resources_ != null ? resources_.buttonSupport : null;}
    }

    /////////////////////////////////////////////////////////////////////////
    // 外部からアクセス可能な公開プロパティ

    SimWindowInputResult  inputResult_;

    /////////////////////////////////////////////////////////////////////////
    // 外部からアクセス可能な公開メソッド

    public void BeginAcceptButtonPress()
    {
        // The earlier result is cleared even when the view is missing, but without a view no
        // handler is attached and nothing attaches it later. Each call with a view adds the
        // handler once more, so calls pair one-to-one with EndAcceptButtonPress.
        inputResult_ = null;

        if (resources_ == null) {
            return;
        }

        resources_.buttonSupport.onPressOn += onPressResource_;
    }

    public void EndAcceptButtonPress()
    {
        if (resources_ == null) {
            return;
        }

        resources_.buttonSupport.onPressOn -= onPressResource_;
    }

    // ユーザー入力イベントのリザルトを取得する
    public SimWindowInputResult inputResult {
        get {return inputResult_;}
    }

    /////////////////////////////////////////////////////////////////////////
    // 内部からアクセス可能な処理(アクションコマンド)

    void onPressResource_(int buttonNo)
    {
        // Every press overwrites the result with a request to open the support item window;
        // buttonNo is unused.
        inputResult_ = new SimWindowInputResult(){
            nextWindow = new SimSupportItemWindow(),
            changeType = SimWindowChangeType.Open
        };
    }

    public void cmdCreate()
    {
        switch (phase) {
        case 0:
            // Already created, so the command finishes at once.
            if (resources_ != null) {
                Done();
                return;
            }

            resRequest_ = DRAROTEC.SysResourceLoader.Load(
                "Assets/Sim Assets/Interfaces/Prefabs/Top/SimMainResources.prefab",
                DRAROTEC.SysResourceLoadType.Async, false
            );
            ++phase;
            break;

        case 1:
            if (!resRequest_.isDone) {
                return;
            }
            // The view is anchored to the top of the main panel; its active state comes from the
            // isDisplay replay below.
            goResources_ = DRAROTEC.SysUIPanelManager.Instantiate2d(
                DRAROTEC.SysUIPanelId.Main, DRAROTEC.SysUIAnchorType.Top, resRequest_.prefab
            );
            resources_ = goResources_.GetComponent<SimUIResources>();

            // Replays each cached value through its setter now that resources_ is set, so anything
            // assigned before creation shows up.
            isDisplay    = isDisplay_;
            level        = level_;
            name         = name_;
            exp          = exp_;
            expMax       = expMax_;
            expBar       = expBar_;
            stamina      = stamina_;
            staminaMax   = staminaMax_;
            staminaBar   = staminaBar_;
            staminaTime  = staminaTime_;
            gold         = gold_;
            gear         = gear_;
            isSupportDisplay = isSupportDisplay_;
            isSupportActive  = isSupportActive_;
            supportItem      = supportItem_;
            // Time and count share one label, so only the one in use is applied.
            if (supportNum_ > 0) {
                supportNum   = supportNum_;
            } else {
                supportTime  = supportTime_;
            }

            // Licenses aren't replayed through their setters; this single call applies both
            // values.
            updateLicense_();

            Done();
            break;
        }
    }

    public void cmdDestroy()
    {
        release_();
        Done();
    }

    public void cmdAnimationIn()
    {
        // Read before the switch, so resources_ must exist: cmdCreate has to finish first or this
        // throws.
        GameObject goBar = resources_.inAnimation.gameObject; 
        switch (phase) {
        case 0:
            // Shows the bar if it is hidden, then falls into the first step on the same pass.
            if (!isDisplay) {
                isDisplay = true;
            }
            counter_ = 0.0f;
            goto case 1;
            
        case 1:
            // Set explicitly because the first pass arrives via goto from phase 0.
            phase = 1;
            
            counter_ = Mathf.Clamp(counter_ + 1, 0.0f, SPAN);
            
            // Y = 300 * (15 - counter) / 15. That gives 280 after the first pass, 140 at counter 8
            // and 0 at counter 15, when the command finishes.
            goBar.transform.SetLocalPositionY(FROM * (SPAN - counter_) / SPAN);
            
            if (counter_ >= SPAN) {
                Done();
            }
            break;
        }
    }


    /////////////////////////////////////////////////////////////////////////
    // 内部で使用するメソッド

    protected override void OnDestroy()
    {
        release_();
        base.OnDestroy();
    }

    /// <summary>
    /// Used by cmdDestroy and OnDestroy. The cached values are kept, so a later cmdCreate shows
    /// them again.
    /// </summary>
    void release_()
    {
        if (goResources_ != null) {
            Destroy(goResources_);
            goResources_ = null;
        }
        resources_ = null;

        if (resRequest_ != null) {
            resRequest_.UnloadAsset();
            resRequest_ = null;
        }
    }

    void updateLicense_()
    {
        if (resources_ == null) {
            return;
        }
        // Each slot n (0, 1, 2) gets state 0 when licenseMax <= n, 1 when license <= n, and 2
        // otherwise, cast to SimUIResources.LICENSE. Example: licenseMax 2 and license 1 give slot
        // 1 state 2, slot 2 state 1 and slot 3 state 0.
        resources_.license1 = (SimUIResources.LICENSE)(licenseMax <= 0 ? 0 : license <= 0 ? 1 : 2);
        resources_.license2 = (SimUIResources.LICENSE)(licenseMax <= 1 ? 0 : license <= 1 ? 1 : 2);
        resources_.license3 = (SimUIResources.LICENSE)(licenseMax <= 2 ? 0 : license <= 2 ? 1 : 2);
    }
}

} // Simulation
