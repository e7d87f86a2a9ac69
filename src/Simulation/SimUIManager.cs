/*
 * Singleton hub for the shared UI controllers. Start creates all of them and marks the manager
 * ready. The static accessors return them, or null or a default value when there is no instance.
 * release_ destroys them and clears readiness, both from ReleaseAll and when the singleton is
 * destroyed. Between BeginAcceptButtonPress and EndAcceptButtonPress the manager passes that
 * window on to the menu buttons, title and resources controllers, and inputResult reports the
 * first non-null result among them.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
    public class SimUIManager : SysSingletonBase<SimUIManager>
    {
        /// <summary>
        /// These return null when there is no instance, before Start and after release_, so callers
        /// must check.
        /// </summary>
        public static SimCtrlResources resources { get { return instance != null ? instance.resources_ : null; } }
        public static SimCtrlTicker ticker { get { return instance != null ? instance.ticker_ : null; } }
        public static SimCtrlMenuButtons menuButtons { get { return instance != null ? instance.menuButtons_ : null; } }
        public static SimCtrlMenuTitle menuTitle { get { return instance != null ? instance.menuTitle_ : null; } }
        public static SimCtrlBG bg { get { return instance != null ? instance.bg_ : null; } }
        public static SimQuestMapBG questMap { get { return instance != null ? instance.questMap_ : null; } }
        public static SimWindowManager windowManager { get { return instance != null ? instance.windowManager_ : null; } }
        public static SimCtrlTutorialArrow tutorialArrow { get { return instance != null ? instance.tutorialArrow_ : null; } }
        public static SimCtrlTutorialArea tutorialArea { get { return instance != null ? instance.tutorialArea_ : null; } }
        public static SimWindowCompositionType compositionType
        {
            // Without an instance, get returns FadeBG and set is silently dropped.
            get { return instance != null ? instance.compositionType_ : SimWindowCompositionType.FadeBG; }
            set { if (instance != null) instance.compositionType_ = value; }
        }

        public static void BeginAcceptButtonPress()
        {
            if (instance == null)
            {
                return;
            }
            instance.isAcceptButtonPress_ = true;
            // Controllers that have been released are skipped, but the flag is still set.
            if (menuButtons != null) menuButtons.BeginAcceptButtonPress();
            if (menuTitle != null) menuTitle.BeginAcceptButtonPress();
            if (resources != null) resources.BeginAcceptButtonPress();
        }

        public static void EndAcceptButtonPress()
        {
            if (instance == null)
            {
                return;
            }
            instance.isAcceptButtonPress_ = false;
            if (menuButtons != null) menuButtons.EndAcceptButtonPress();
            if (menuTitle != null) menuTitle.EndAcceptButtonPress();
            if (resources != null) resources.EndAcceptButtonPress();
        }

        public static SimWindowInputResult inputResult
        {
            get
            {
                if (instance == null)
                {
                    return null;
                }
                // Outside the acceptance window this returns null, even if a controller holds a
                // result.
                if (instance.isAcceptButtonPress_ == false)
                {
                    return null;
                }
                // Priority runs menu buttons, then title, then resources; if both the buttons and
                // the title have results, the buttons win.
                if (menuButtons != null && menuButtons.inputResult != null) return menuButtons.inputResult;
                if (menuTitle != null && menuTitle.inputResult != null) return menuTitle.inputResult;
                if (resources != null && resources.inputResult != null) return resources.inputResult;
                return null;
            }
        }

        public static bool isReady
        {
            get
            {
                if (instance == null)
                {
                    return false;
                }
                // The && relies on UnityEngine.Object's bool conversion, which is false for a
                // destroyed object.
                return instance && instance.isReady_;
            }
        }

        public static void ReleaseAll()
        {
            if (instance == null)
            {
                return;
            }
            instance.release_();
        }

        void Start()
        {
            // The controllers are created in Start, so they exist only from the first frame;
            // isReady lets callers wait for them.
            ticker_ = new SimCtrlTicker();
            resources_ = new SimCtrlResources();
            menuButtons_ = new SimCtrlMenuButtons();
            menuTitle_ = new SimCtrlMenuTitle();
            bg_ = new SimCtrlBG();
            questMap_ = new SimQuestMapBG();
            windowManager_ = new SimWindowManager();
            tutorialArrow_ = new SimCtrlTutorialArrow();
            tutorialArea_ = new SimCtrlTutorialArea();
            isReady_ = true;
        }

        protected override void OnSingletonDestroy()
        {
            release_();
        }

        void release_()
        {
            // Each controller is destroyed and nulled separately, so running release_ twice, as
            // ReleaseAll followed by singleton destruction would, destroys nothing twice.
            if (resources_ != null)
            {
                resources_.Destroy();
                resources_ = null;
            }
            if (ticker_ != null)
            {
                ticker_.Destroy();
                ticker_ = null;
            }
            if (menuButtons_ != null)
            {
                menuButtons_.Destroy();
                menuButtons_ = null;
            }
            if (menuTitle_ != null)
            {
                menuTitle_.Destroy();
                menuTitle_ = null;
            }
            if (bg_ != null)
            {
                bg_.Destroy();
                bg_ = null;
            }
            if (questMap_ != null)
            {
                questMap_.Destroy();
                questMap_ = null;
            }
            if (windowManager_ != null)
            {
                windowManager_.Destroy();
                windowManager_ = null;
            }
            if (tutorialArrow_ != null)
            {
                tutorialArrow_.Destroy();
                tutorialArrow_ = null;
            }
            if (tutorialArea_ != null)
            {
                tutorialArea_.Destroy();
                tutorialArea_ = null;
            }
            // Nothing in this class recreates the controllers after a release.
            isReady_ = false;
        }

        SimCtrlResources resources_;
        SimCtrlTicker ticker_;
        SimCtrlMenuButtons menuButtons_;
        SimCtrlMenuTitle menuTitle_;
        SimCtrlBG bg_;
        SimQuestMapBG questMap_;
        SimWindowManager windowManager_;
        SimCtrlTutorialArrow tutorialArrow_;
        SimCtrlTutorialArea tutorialArea_;
        bool isReady_;
        /// <summary>
        /// release_ does not reset this field, so it keeps its value.
        /// </summary>
        SimWindowCompositionType compositionType_;
        bool isAcceptButtonPress_;
    }
}
