/*
 * Loads the player's notification settings from a server request, shows them as on/off buttons,
 * edits them in memory as buttons are pressed, and sends the whole set back when the window is
 * closed. SimNoticeSetupUtil converts between the server's key/value array, a dictionary keyed by
 * setting name, and a colon-separated string, and maps numeric setting ids to those names through
 * the optionSettingBase table. SimNoticeSetupView loads and instantiates two prefabs
 * asynchronously. SimNoticeSetupWindow runs in polled phases: OnInitialize creates the get
 * request, cmdCreate waits for it and for the view, and cmdInput wires the buttons, waits for a
 * close result, then saves and finishes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Simulation
{
    /// <summary>
    /// Static helpers shared by the window; the dictionary they work on is keyed by a setting's
    /// name, while callers address settings by numeric id.
    /// </summary>
    public class SimNoticeSetupUtil {

        //--------------------------------------------------------------------------------------
        /*!
        @brief  JsonからDictionaryへ変換
        */
        //--------------------------------------------------------------------------------------
        public static void GetOptionData(ref Dictionary<string,int> dict_,SimJsonOptionData[] params_)
        {
            // Clearing first means a null array leaves the dictionary empty, not holding values
            // from an earlier load.
            dict_.Clear();

            if(params_ != null)
            {
                foreach(SimJsonOptionData param in params_)
                {
                    // Indexer assignment rather than Add, so a key repeated in the array does not
                    // throw; the last entry with that key wins.
                    dict_[ param.key ] = param.val;
                }
            }
        }

        //--------------------------------------------------------------------------------------
        /*!
        @brief  Dictionaryからオプション設定文字列を作る
        */
        //--------------------------------------------------------------------------------------
        public static string CreateOptionSetString(Dictionary<string, int> dict_)
        {
            // Builds "key,value" pairs joined by ":", e.g. {"a":1,"b":0} gives "a,1:b,0"; an empty
            // dictionary gives an empty string, and pair order follows the dictionary's
            // enumeration order.
            string str = string.Empty;
            int cnt = 0;
            foreach (string key in dict_.Keys)
            {
                // cnt only decides whether a separator is needed, so ":" goes between pairs and
                // never before the first.
                if (cnt > 0)
                {
                    str += ":";
                }
                str += key + "," + dict_[key];
                cnt++;
            }
            return str;
        }

        //--------------------------------------------------------------------------------------
        /*!
        @brief  通知設定データを取得
        */
        //--------------------------------------------------------------------------------------
        public static int GetOptionData(Dictionary<string,int> dict_, int index_)
        {
            // Resolves the id to its base entry and reads the value under that entry's name.
            SimJsonOptionSettingBaseData json = SimNoticeSetupUtil.GetOptionSettingBaseData(index_);

            if(json == null)
            {
                // An unknown id and a name absent from the dictionary both read as 0, which
                // buttonSetup shows as Off.
                return 0;
            }

            int val;
            return dict_.TryGetValue(json.name, out val) ? val : 0;
        }

        //--------------------------------------------------------------------------------------
        /*!
        @brief  通知設定データを更新
        */
        //--------------------------------------------------------------------------------------
        public static bool UpdateOptionData(ref Dictionary<string, int> dict_, int index_, int val_)
        {
            // Writes through the same id-to-name lookup that GetOptionData reads through.
            SimJsonOptionSettingBaseData json = SimNoticeSetupUtil.GetOptionSettingBaseData(index_);

            if(json == null)
            {
                // An unknown id leaves the dictionary untouched; the window's press handlers use
                // this false to skip changing the button's look.
                return false;
            }

            // Adds the name if the server did not send it, so the next save includes it.
            dict_[json.name] = val_;

            return true;
        }

        //--------------------------------------------------------------------------------------
        /*!
        @brief  通知設定基礎データを取得
        @param[in] index_　: 通知設定ID
        @return 通知設定基礎データ
        */
        //--------------------------------------------------------------------------------------
        public static SimJsonOptionSettingBaseData GetOptionSettingBaseData(int index_)
        {
            // Array.Find yields null when no entry has this id and the first match when several
            // do; it throws if optionSettingBase itself is null.
            return Array.Find(SimParamManager.jsonGameBaseData.optionSettingBase,
                                                    (SimJsonOptionSettingBaseData t) => { return t.id == index_; });
        }
    }

    /// <summary>
    /// Owns the settings panel and its background object, created in cmdCreate and destroyed by
    /// release_.
    /// </summary>
    public class SimNoticeSetupView : SimPanelView
    {
        /// <summary>
        /// Indexed by ResourceType, so the order of these paths must match the order of the enum
        /// members.
        /// </summary>
        string[] ResourceNames = {
            "Assets/Sim Assets/Interfaces/Prefabs/Option/SimOptionNoticeSetup.prefab",
            "Assets/DLC/Bg/SimBg.prefab",
         };

        private enum ResourceType
        {
            NoticeSetup,
            BG,

            /// <summary>
            /// Num sizes the request array and bounds both loops; a new resource needs a path here
            /// and an enum member before Num.
            /// </summary>
            Num
        }

        public SimUINoticeSetup NoticeSetup { get { return noticeSetup_; } }

        // -------------------------------------------------
        // 内部関数
        // -------------------------------------------------

        public override void cmdCreate()
        {
            // Polled by phase: phase 0 starts every load at once, phase 1 returns early each poll
            // until all have finished.
            switch (phase)
            {
                case 0:
                    {
                        requests_ = new DRAROTEC.SysResourceRequest[(int)ResourceType.Num];
                        for (int i = 0; i < (int)ResourceType.Num; i++)
                        {
                            requests_[i] = DRAROTEC.SysResourceLoader.Load(ResourceNames[i], DRAROTEC.SysResourceLoadType.Async, false);
                        }
                    }
                    phase++;
                    break;

                case 1:
                    {
                        for (int i = 0; i < (int)ResourceType.Num; i++)
                        {
                            if (!requests_[i].isDone)
                            {
                                // Returning without changing phase keeps the view in phase 1, so
                                // the check repeats on the next poll.
                                return;
                            }
                        }
                        // The panel keeps its SimUINoticeSetup component, which the window reaches
                        // through NoticeSetup; the background is kept only as a GameObject.
                        noticeSetup_ = DRAROTEC.SysUIPanelManager.Instantiate2d(
                                                panelId,
                                                DRAROTEC.SysUIAnchorType.CenterScale,
                                                requests_[(int)ResourceType.NoticeSetup].prefab).
                                                GetComponent<SimUINoticeSetup>();

                        bgObject_ = DRAROTEC.SysUIPanelManager.Instantiate2d(
                                                panelId,
                                                DRAROTEC.SysUIAnchorType.Center,
                                                requests_[(int)ResourceType.BG].prefab);
                        Done();
                    }
                    break;
            }
        }

        // ---------------------------------------
        public override void cmdRelease()
        {
            // cmdRelease and OnDestroy both call release_; it nulls each field after destroying
            // it, so a second call does nothing.
            release_();
            Done();
        }

        // ---------------------------------------
        protected override void OnDestroy()
        {
            release_();

            base.OnDestroy();
        }

        // ---------------------------------------
        protected void release_()
        {
            if (noticeSetup_ != null)
            {
                Destroy(noticeSetup_.gameObject);
                noticeSetup_ = null;
            }

            if (bgObject_ != null)
            {
                Destroy(bgObject_);
                bgObject_ = null;
            }
        }

        // ---------------------------------------
        // メンバ
        // ---------------------------------------
        private DRAROTEC.SysResourceRequest[] requests_;
        private SimUINoticeSetup noticeSetup_;
        private GameObject bgObject_;
    }

    //-----------------------------------------------------------------------------
    /*!
     @brief  通知設定ウィンドウ
    */
    //-----------------------------------------------------------------------------
    public class SimNoticeSetupWindow : SimWindowBase
    {
        const int DEPTH_BACK = -100;

        // ---------------------------------------------------------
        public override SimViewBase OnInitialize()
        {
            // The dictionary is created before the request so reflectGetOption has a target once
            // the response arrives.
            menuTitle = DRAROTEC.SysTextData.GetText("option_notice");

            view_ = new SimNoticeSetupView();
            settingDict_ = new Dictionary<string, int>();

            // The request object exists from here on, so cmdCreate's phase 0 can poll it.
            requestGetOption();

            return view_;
        }

        // ---------------------------------------------------------
        public override void cmdCreate()
        {
            switch (phase)
            {
                case 0:
                    {
                        // With no get request, loading is skipped and the dictionary stays empty.
                        if (getData_ != null)
                        {
                            if (getData_.request.isDone == false)
                            {
                                // Leaving phase at 0 makes the next poll check the request again.
                                break;
                            }

                            // Only a success code fills the dictionary; otherwise every button is
                            // later shown Off.
                            reflectGetOption();
                        }

                        phase++;
                    }
                    break;

                // Runs the view's cmdCreate, which sets the NoticeSetup panel that phase 2 and the
                // callbacks dereference.
                case 1:
                    // 各パネルを操作可に
                    WaitCommand(view_, view_.cmdCreate);

                    phase++;
                    break;

                case 2:
                    {
                        // Button states are set from the dictionary once, here; afterwards only
                        // presses change them.
                        buttonSetup();

                        Done();
                    }
                    break;
            }
        }

        // ---------------------------------------------------------
        public override void cmdShow()
        {
            SimUIManager.ticker.Setup(10061);

            // Passes this command's first argument on to the base show.
            SelfCommand(base.cmdShow, args[0]);
            Done();
        }

        // -------------------------------------------------
        public override void cmdInput()
        {
            switch (phase)
            {
                // Resets per-input state each time input starts, including after a failed save
                // sends the phase back here.
                case 0:
                    phase = 0;
                    inputResult_ = null;
                    cmdRequest_ = null;
                    getData_ = null;
                    setData_ = null;

                    // Handlers are added here and removed in phase 1 before saving, so repeated
                    // input rounds do not stack duplicate handlers.
                    addCallback_();

                    SimUIManager.BeginAcceptButtonPress();

                    phase++;
                    break;

                case 1:
                    // cmdRequest_ is only ever set to null in this class, so the close path below
                    // is the one taken.
                    if (cmdRequest_ != null)
                    {
                        // コマンドで設定変更
                    }
                    else
                    {
                        // 閉じる
                        if (inputResult_ == null)
                        {
                            // Polls the UI manager each call until a result appears; returning
                            // keeps phase 1.
                            inputResult_ = SimUIManager.inputResult;
                            if (inputResult_ == null)
                            {
                                return;
                            }
                        }

                        // Button handlers are detached before the save so presses no longer change
                        // the dictionary being sent.
                        removeCallback_();

                        SimUIManager.EndAcceptButtonPress();

                        phase = 100;
                    }
                    break;

                case 100:
                    {
                        phase = 100;

                        // Sends every entry of the dictionary, not just changed ones.
                        requestSetOption();
                    }
                    phase++;
                    break;

                case 101:
                    // With no set request the window finishes at once.
                    if (setData_ != null)
                    {
                        if (setData_.request.isDone == false)
                        {
                            // Breaking without a phase change keeps polling in phase 101.
                            break;
                        }

                        if (setData_.request.isError == true)
                        {
                            // エラー
                            phase = 0;
                            break;
                        }

                        // A response that is not a transport error but lacks the success code
                        // still reaches Done.
                        reflectSetOption();
                    }

                    Done(inputResult_);
                    break;
            }
        }

        // -------------------------------------------------
        void addCallback_()
        {
            // ON/OFF
            int no = 0;
            {
                view_.NoticeSetup.staminaButton[no].onPressOn += OnPressOn;
                view_.NoticeSetup.compeButton[no].onPressOn += OnPressOn ;
                view_.NoticeSetup.friendButton[no].onPressOn += OnPressOn; 

                view_.NoticeSetup.gvgButton[no].onPressOn += OnPressOn;
                view_.NoticeSetup.contestButton[no].onPressOn += OnPressOn;
                view_.NoticeSetup.exploreButton[no].onPressOn += OnPressOn;
            }

            no = 1;
            {
                view_.NoticeSetup.staminaButton[no].onPressOn += OnPressOff;
                view_.NoticeSetup.compeButton[no].onPressOn += OnPressOff;
                view_.NoticeSetup.friendButton[no].onPressOn += OnPressOff;

                view_.NoticeSetup.gvgButton[no].onPressOn += OnPressOff;
                view_.NoticeSetup.contestButton[no].onPressOn += OnPressOff;
                view_.NoticeSetup.exploreButton[no].onPressOn += OnPressOff;
            }
        }

        // -------------------------------------------------
        void removeCallback_()
        {
            // ON/OFF
            int no = 0;
            {
                view_.NoticeSetup.staminaButton[no].onPressOn -= OnPressOn;
                view_.NoticeSetup.compeButton[no].onPressOn -= OnPressOn;
                view_.NoticeSetup.friendButton[no].onPressOn -= OnPressOn;

                view_.NoticeSetup.gvgButton[no].onPressOn -= OnPressOn;
                view_.NoticeSetup.contestButton[no].onPressOn -= OnPressOn;
                view_.NoticeSetup.exploreButton[no].onPressOn -= OnPressOn;
            }

            no = 1;
            {
                view_.NoticeSetup.staminaButton[no].onPressOn -= OnPressOff;
                view_.NoticeSetup.compeButton[no].onPressOn -= OnPressOff;
                view_.NoticeSetup.friendButton[no].onPressOn -= OnPressOff;

                view_.NoticeSetup.gvgButton[no].onPressOn -= OnPressOff;
                view_.NoticeSetup.contestButton[no].onPressOn -= OnPressOff;
                view_.NoticeSetup.exploreButton[no].onPressOn -= OnPressOff;
            }
        }

        // -------------------------------------------------
        void OnPressOn(int buttonNo)
        {
            // The button's look changes only if the id is in the base table, keeping display and
            // dictionary in step.
            if (setOptionData(buttonNo, 1) == true)
            {
                view_.NoticeSetup.SetupButton(buttonNo, SimNoticeSetupButton.On);
            }
        }

        // -------------------------------------------------
        void OnPressOff(int buttonNo)
        {
            // Mirrors OnPressOn with value 0, which GetOptionData also returns for a missing
            // setting.
            if (setOptionData(buttonNo, 0) == true)
            {
                view_.NoticeSetup.SetupButton(buttonNo, SimNoticeSetupButton.Off);
            }
        }

        // -------------------------------------------------
        void requestGetOption()
        {
            // Stores the request so cmdCreate can poll its request state and result.
            getData_ = new SimSeqHttpRequestOptionGet();

            getData_.account = DRAROTEC.SysAccount.accountId;
        }

        // -------------------------------------------------
        void reflectGetOption()
        {
            // The parsed result is read before the code check but used only when the response
            // succeeded.
            SimJsonOptionGet json = getData_.jsonResult;
            if (SimHttpUtil.GetResCode(getData_.request) == (int)SimHttpResflag.SUCCESS)
            {
                //パースして現在の通知設定をセット
                SimNoticeSetupUtil.GetOptionData(ref settingDict_, json.param_array);
            }
        }

        // -------------------------------------------------
        void requestSetOption()
        {
            setData_ = new SimSeqHttpRequestOptionSet();

            setData_.account = DRAROTEC.SysAccount.accountId;
            // The string built from the whole dictionary, e.g. "a,1:b,0".
            setData_.p = SimNoticeSetupUtil.CreateOptionSetString(settingDict_);
        }

        // -------------------------------------------------
        void reflectSetOption()
        {
            // The dictionary already holds the saved values, so success needs no further work
            // here.
            if(SimHttpUtil.GetResCode(setData_.request) == (int)SimHttpResflag.SUCCESS)
            {
                //更新完了
            }
        }

        // -------------------------------------------------
        int getOptionData(int index_)
        {
            return SimNoticeSetupUtil.GetOptionData(settingDict_, index_);
        }

        // -------------------------------------------------
        bool setOptionData(int index_, int val_)
        {
            return SimNoticeSetupUtil.UpdateOptionData(ref settingDict_, index_, val_);

        }


        // -------------------------------------------------
        void buttonSetup()
        {
            // Ids 1 to 6 are each shown On for any nonzero stored value and Off for zero or a
            // missing setting.
            if (SimNoticeSetupUtil.GetOptionData(settingDict_, 1) != 0)
            {
                view_.NoticeSetup.SetupButton(1, SimNoticeSetupButton.On);
            }
            else
            {
                view_.NoticeSetup.SetupButton(1, SimNoticeSetupButton.Off);
            }
            //2
            if (SimNoticeSetupUtil.GetOptionData(settingDict_, 2) != 0)
            {
                view_.NoticeSetup.SetupButton(2, SimNoticeSetupButton.On);
            }
            else
            {
                view_.NoticeSetup.SetupButton(2, SimNoticeSetupButton.Off);
            }
            //3
            if (SimNoticeSetupUtil.GetOptionData(settingDict_, 3) != 0)
            {
                view_.NoticeSetup.SetupButton(3, SimNoticeSetupButton.On);
            }
            else
            {
                view_.NoticeSetup.SetupButton(3, SimNoticeSetupButton.Off);
            }
            //4
            if (SimNoticeSetupUtil.GetOptionData(settingDict_, 4) != 0)
            {
                view_.NoticeSetup.SetupButton(4, SimNoticeSetupButton.On);
            }
            else
            {
                view_.NoticeSetup.SetupButton(4, SimNoticeSetupButton.Off);
            }
            //5
            if (SimNoticeSetupUtil.GetOptionData(settingDict_, 5) != 0)
            {
                view_.NoticeSetup.SetupButton(5, SimNoticeSetupButton.On);
            }
            else
            {
                view_.NoticeSetup.SetupButton(5, SimNoticeSetupButton.Off);
            }
            //6
            if (SimNoticeSetupUtil.GetOptionData(settingDict_, 6) != 0)
            {
                view_.NoticeSetup.SetupButton(6, SimNoticeSetupButton.On);
            }
            else
            {
                view_.NoticeSetup.SetupButton(6, SimNoticeSetupButton.Off);
            }


            // Called after all six buttons are set, so whatever it changes on the panel is applied
            // last.
            view_.NoticeSetup.noneCompe();
        }

        // -------------------------------------------------
        // メンバー
        // -------------------------------------------------
        SimNoticeSetupView view_;

        DRAROTEC.SysCommandRequest cmdRequest_;
        SimWindowInputResult inputResult_;

        /// <summary>
        /// Null means no request has been made; cmdCreate and cmdInput test these before polling.
        /// </summary>
        SimSeqHttpRequestOptionGet getData_;
        SimSeqHttpRequestOptionSet setData_;

        /// <summary>
        /// Shared by loading, button presses and saving; it exists from OnInitialize on.
        /// </summary>
        private Dictionary<string, int> settingDict_;
    }
}
