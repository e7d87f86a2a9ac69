/*
 * Drives a submenu's sliding title bar through phased commands: cmdCreate loads and instantiates
 * the title prefab once, cmdShow fills in the title, an optional title object and the back-button
 * state and tweens the bar in, and cmdHide tweens it out. Between BeginAcceptButtonPress and
 * EndAcceptButtonPress, a back-button press or the Escape key leaves a SimWindowInputResult that
 * callers poll through inputResult. When the back button can't be used, Escape either asks whether
 * to quit or yields a jump to the home window.
 */
using UnityEngine;
using System;
using DRAROTEC;

namespace Simulation {
public class SimCtrlMenuTitle : DRAROTEC.SysCommandExecuter {
    /// <summary>
    /// The bar is placed at x = -60 and tweened to 0 when shown, and slides back out to -60 when
    /// hidden.
    /// </summary>
    public const float MovePosition = 60.0f;

    DRAROTEC.SysResourceRequest resRequest_;
    GameObject goMenuTitle_;
    SimUIMenuTitle menuTitle_;
    /// <summary>
    /// Set at the start of cmdShow and cleared when cmdHide begins or release_ runs; Escape only
    /// acts as a back press while it is true.
    /// </summary>
    bool isShow_;
    SimWindowInputResult  inputResult_;
    /// <summary>
    /// True only while OnPressBack is subscribed, so repeated Begin calls don't add the handler
    /// twice.
    /// </summary>
    bool                  isAcceptTap_;

    TweenPosition tweenPosition_;
    TweenAlpha tweenAlpha_;
    /// <summary>
    /// Optional object passed as args[0] instead of a title string; it is parented under the bar
    /// while shown, then hidden and dropped by cmdHide.
    /// </summary>
    string titleText_;
    GameObject goTitle_;
    bool enableClose_;
    bool enableBack_;

    int updatePhase_;
    DRAROTEC.SysCommandRequest cmdRequest_;
    bool isEscape_;
    /// <summary>
    /// True between BeginAcceptButtonPress and EndAcceptButtonPress even before the view exists, so
    /// cmdCreate can subscribe later; it also gates all of Update.
    /// </summary>
    bool isAcceptBack_;

    /////////////////////////////////////////////////////////////////////////
    // 外部からアクセス可能な公開プロパティ

    public string           text          {get{return menuTitle_.text;} set{menuTitle_.text = value;} }
    public SimUIButton      buttonBack    {get{return menuTitle_.buttonBack;} }

    /////////////////////////////////////////////////////////////////////////
    // 外部からアクセス可能な公開メソッド

    public void BeginAcceptButtonPress()
    {
        // Recorded before the null check so that a later cmdCreate attaches the handler; clearing
        // the result drops any stale press.
        isAcceptBack_ = true;
        inputResult_ = null;

        if (menuTitle_ == null) {
            return;
        }

        if (isAcceptTap_) {
            return;
        }

        buttonBack.onPressOn += OnPressBack;
        isAcceptTap_ = true;
    }

    public void EndAcceptButtonPress()
    {
        isAcceptBack_ = false;

        if (menuTitle_ == null) {
            return;
        }

        if (!isAcceptTap_) {
            return;
        }

        buttonBack.onPressOn -= OnPressBack;
        isAcceptTap_ = false;
    }

    // ユーザー入力イベントのリザルトを取得する
    public SimWindowInputResult inputResult {
        get {return inputResult_;}
    }

    /////////////////////////////////////////////////////////////////////////
    // 内部からアクセス可能な処理(アクションコマンド)

    public void cmdCreate()
    {
        switch (phase) {
        case 0:
            // A second create finishes at once when the view already exists.
            if (menuTitle_ != null) {
                Done();
                return;
            }

            resRequest_ = DRAROTEC.SysResourceLoader.Load(
                "Assets/Sim Assets/Interfaces/Prefabs/Top/SimMenuTitle.prefab",
                DRAROTEC.SysResourceLoadType.Async, false
            );
            ++phase;
            break;

        case 1:
            if (!resRequest_.isDone) {
                return;
            }

            goMenuTitle_ = DRAROTEC.SysUIPanelManager.Instantiate2d(
                DRAROTEC.SysUIPanelId.Main, DRAROTEC.SysUIAnchorType.TopLeft, resRequest_.prefab
            );
            // Created hidden; cmdShow activates it.
            goMenuTitle_.SetActive(false);
            isShow_ = false;
            menuTitle_ = goMenuTitle_.GetComponent<SimUIMenuTitle>();
            // Catches up on a BeginAcceptButtonPress that was made before the view existed.
            if (isAcceptBack_ && !isAcceptTap_) {
                buttonBack.onPressOn += OnPressBack;
                isAcceptTap_ = true;
            }

            Done();
            break;
        }
    }

    public void cmdShow()
    {
        switch (phase) {
        case 0:
            // 表示中の場合は一度非表示にしてから表示し直す
            if (isShow_) {
                // cmdHide runs as a sub-command, and phase 1 continues the refill and entrance on
                // a later pass.
                SelfCommand(cmdHide);
                ++phase;
                break;
            }
            goto case 1;

        case 1:
            isShow_    = true;
            // args[0] is either a GameObject or a string, and the as casts leave the other one
            // null; args[3], when present, supplies the text alongside a GameObject. args[1] and
            // args[2] must be bools.
            goTitle_   = args[0] as GameObject;
            titleText_ = args[0] as String;
            enableClose_ = (bool)args[1];
            enableBack_ = (bool)args[2];
            if (args.Length >= 4) { 
                titleText_ = args[3] as String; 
            }

            if (goTitle_ != null) {
                goTitle_.SetActive(false);
            }

            if (menuTitle_ == null) {
                // タイトルUIリソースの生成処理を実施する
                SelfCommand(cmdCreate);
                ++phase;
                break;
            }
            goto case 2;

        case 2:
            // Set explicitly because this case is also reached by goto from phases 0 and 1; the
            // ++phase below then moves to 3.
            phase = 2;

            goMenuTitle_.SetActive(true);
            // タイトル情報の書き換え
            menuTitle_.text = titleText_ == null ? String.Empty : titleText_;
            if (goTitle_ != null) {
                // 暗転クリアとボタンの親入れ替え
                goTitle_.transform.parent = goMenuTitle_.transform;
                goTitle_.transform.Initialize();
                goTitle_.SetActive(true);
            }
            // Shown if close or back was requested, and always re-enabled and undimmed, which
            // clears a cmdDim left from an earlier show.
            menuTitle_.buttonBack.isDisplay = enableClose_ || enableBack_;
            menuTitle_.buttonBack.isEnable  = true;
            menuTitle_.buttonBack.isDim     = false;

            // アニメーションを停止して初期位置に戻して再生
            menuTitle_.animation.Stop();
            // Slides from x = -60, alpha 0 to x = 0, alpha 1 over MoveTime; phase 3 polls both
            // tweens until they disable.
            menuTitle_.transform.SetLocalPosition(-MovePosition, 0.0f, 0.0f);
            tweenPosition_ = TweenPosition.Begin(menuTitle_.gameObject, SimSeqWindowAnimation.MoveTime, new Vector3(0.0f, 0.0f));
            menuTitle_.widgetRoot.alpha = 0.0f;
            tweenAlpha_ = TweenAlpha.Begin(menuTitle_.widgetRoot.gameObject, SimSeqWindowAnimation.MoveTime, 1.0f);

            //NEXT_TUTORIALIDが0以上のときは、戻るボタンは暗転状態にして表示のみする
            if (SimParamManager.jsonLoginData.nextTutorialId > 0)
            {
                // With the button disabled here, Escape in Update falls through to the escape
                // sequence.
                cmdDim();
            }
            ++phase;
            break;

        case 3:
            if (tweenPosition_.enabled) { return; }
            if (tweenAlpha_.enabled)    { return; }

            Done();
            break;
        }
    }

    public void cmdHide()
    {
        switch (phase) {
        case 0:
            if (!isShow_) {
                Done();
                return;
            }
            isShow_ = false;

            // Reverse of cmdShow: x goes from 0 to -60 and alpha from 1 to 0.
            menuTitle_.transform.SetLocalPosition(0.0f, 0.0f, 0.0f);
            tweenPosition_ = TweenPosition.Begin(menuTitle_.gameObject, SimSeqWindowAnimation.MoveTime, new Vector3(-MovePosition, 0.0f, 0.0f));
            menuTitle_.widgetRoot.alpha = 1.0f;
            tweenAlpha_ = TweenAlpha.Begin(menuTitle_.widgetRoot.gameObject, SimSeqWindowAnimation.MoveTime, 0.0f);
            ++phase;
            break;

        case 1:
            if (tweenPosition_.enabled) { return; }
            if (tweenAlpha_.enabled)    { return; }

            // Cleanup waits for both tweens to finish; clearing both flags makes OnPressBack do
            // nothing until the next cmdShow.
            goMenuTitle_.SetActive(false);
            if (goTitle_ != null) {
                goTitle_.SetActive(false);
                goTitle_ = null;
            }
            enableClose_ = false;
            enableBack_ = false;

            Done();
            break;
        }
    }

    public void cmdDim()
    {
        if (menuTitle_ != null) {
            menuTitle_.buttonBack.isEnable  = false;
            menuTitle_.buttonBack.isDisplay = true;
            menuTitle_.buttonBack.isDim     = true;
            menuTitle_.spriteDark.alpha     = 150.0f/255.0f; //色の付いた背景をUIに設定されている通常カラーにする。
            menuTitle_.labelBack.alpha      = 1f; //文字色を通常カラーにする。
            menuTitle_.spriteBack.alpha     = 1f; //ボタンのアイコンを通常カラーにする。
        }
    }

    /// <summary>
    /// Leaves the alpha values set by cmdDim unchanged.
    /// </summary>
    public void cmdDimOff()
    {
        if (menuTitle_ != null) {
            menuTitle_.buttonBack.isEnable  = true;
            menuTitle_.buttonBack.isDisplay = true;
            menuTitle_.buttonBack.isDim     = false;
        }
    }

    public void cmdDestroy()
    {
        release_();
        Done();
    }

    public override void Update()
    {
        if (!isAcceptBack_)
        {
            return;
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // A visible, enabled back button turns Escape into a press; otherwise the escape
            // sequence starts, unless one is already running.
            if (isShow_ && menuTitle_ != null && menuTitle_.buttonBack.isEnable && menuTitle_.buttonBack.isDisplay)
            {
                OnPressBack(0);
            }
            else if (!isEscape_)
            {
                isEscape_ = true;
                updatePhase_ = 0;
            }
        }

        if (isEscape_)
        {
            switch (updatePhase_)
            {
                case 0:
                    // Pushed once per sequence; case 1 and case 2 each pop it.
                    DRAROTEC.SysUIPanelManager.PushRaycastPriority(DRAROTEC.SysUILayerId.System);

                    // On the home screen, or while nextTutorialId is nonzero, ask whether to quit;
                    // elsewhere go to case 2 on the next Update.
                    if (isHomeDiaply())
                    {
                        cmdRequest_ = SimSeqMessageDialog.CreateYesNo(DRAROTEC.SysTextData.GetText("top_escape_dialog"), DRAROTEC.SysUIPanelId.System).request;
                        updatePhase_++;
                    }
                    else
                    {
                        updatePhase_ = 2;
                    }
                    break;

                case 1:
                    if (!cmdRequest_.isDone)
                    {
                        break;
                    }

                    // Only Yes quits. updatePhase_ stays 1 here and is reset when the next Escape
                    // starts a sequence.
                    if ((int)cmdRequest_.result == (int)SimSeqMessageDialog.Result.Yes)
                    {
                        Application.Quit();
                    }

                    DRAROTEC.SysUIPanelManager.PopRaycastPriority(DRAROTEC.SysUILayerId.System);
                    isEscape_ = false;
                    break;

                case 2:
                    // Requests a top-level switch to the home quest window with Home selected.
                    inputResult_ = new SimWindowInputResult(){
                        changeType = SimWindowChangeType.Top,
                        nextWindow = new SimHomeQuestWindow(),
                        select = SimMenuButtonSelect.Home
                    };
                    DRAROTEC.SysUIPanelManager.PopRaycastPriority(DRAROTEC.SysUILayerId.System);
                    isEscape_ = false;
                    updatePhase_ = 0;
                    break;
            }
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
    /// Used by cmdDestroy and OnDestroy, and the null checks mean a second call changes nothing.
    /// isAcceptBack_ is kept, so a cmdCreate inside an accept period subscribes again.
    /// </summary>
    void release_()
    {
        if (goMenuTitle_ != null) {
            Destroy(goMenuTitle_);
            goMenuTitle_ = null;
        }
        menuTitle_ = null;
        isAcceptTap_ = false;

        if (resRequest_ != null) {
            resRequest_.UnloadAsset();
            resRequest_ = null;
        }
        isShow_ = false;
    }

    void OnPressBack(int buttonNo)
    {
        // Close wins when both flags are set; with neither, the result is left as it was. buttonNo
        // is unused, so Update passes 0.
        if (enableClose_) {
            inputResult_ = new SimWindowInputResult() { changeType = SimWindowChangeType.Close };
        }
        else if (enableBack_) {
            inputResult_ = new SimWindowInputResult() { changeType = SimWindowChangeType.Back };
        }
    }

    bool isHomeDiaply()
    {
        // Missing menu buttons or login data count as not home; otherwise the result is true on
        // the Home tab or while nextTutorialId is nonzero.
        if (SimUIManager.menuButtons == null)
        {
            return false;
        }

        if (SimParamManager.jsonLoginData == null)
        {
            return false;
        }

        if (SimUIManager.menuButtons.select == SimMenuButtonSelect.Home
            || SimParamManager.jsonLoginData.nextTutorialId != 0)
        {
            return true;
        }

        return false;
    }
}

} // Simulation
