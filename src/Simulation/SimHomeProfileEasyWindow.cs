/*
 * Shows a short profile for one character picked from the home view's character row, driven by
 * phase counters in cmdShow, cmdInput and cmdHide. cmdShow fills the profile panel and hunter
 * model and, when opened from the Ranking2 tab, hides the surrounding buttons and slides the other
 * characters outward. cmdHide undoes those steps when the target tab is Detail. cmdInput
 * subscribes press handlers, each of which only records a SimWindowInputResult in inputResult_,
 * then polls until some result exists and passes it to Done. The guild button instead runs
 * cmdGuildButton in parallel, which fetches guild info before recording its result.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
    public class SimHomeProfileEasyWindow : SimWindowBase
    {
        // view
        private SimHomeView view_ = null;

        /// <summary>
        /// Position of the selected character in view_.charas, used to reach its model, buttons,
        /// plates and open animation.
        /// </summary>
        private int index_ = 0;

        /// <summary>
        /// Index into the playerDatas array, read from the character's rankingIndex, so it can
        /// differ from index_.
        /// </summary>
        private int ranking_ = 0;

        /// <summary>
        /// Set by press handlers or polled from shared sources; cmdInput finishes as soon as it is
        /// non-null.
        /// </summary>
        private SimWindowInputResult inputResult_ = null;

        private SimJsonPlayerData jsonPlayerData_;

        /// <summary>
        /// playerDatas is indexed by the character's rankingIndex, not by index, so it must hold at
        /// least rankingIndex + 1 entries.
        /// </summary>
        public SimHomeProfileEasyWindow( SimHomeView view, int index, SimJsonPlayerData[] playerDatas ) // コンストラクタ
        {
            view_ = view;
            index_ = index;
            ranking_ = view.charas[index_].rankingIndex;

            jsonPlayerData_ = playerDatas[ranking_];
        }

        /// <summary>
        /// Each call runs the case for the current phase: phase 0 prepares the panel, phase 1
        /// starts the slide tweens and a wait, phase 2 completes.
        /// </summary>
        public override void cmdShow()
        {
			switch (phase)
			{
                case ( 0 ):
                    var easyProfile = view_.profileEasy;

                    // The rank is shown 1-based, so a rankingIndex of 0 is passed as 1.
                    easyProfile.Setup( jsonPlayerData_, ranking_ + 1 );
					easyProfile.gameObject.SetActive( true );

                    view_.charas[ index_ ].hunterModel.hideFace = false;
                    view_.charas[ index_ ].hunterModel.Setup( jsonPlayerData_, null, false, null, SimUIHunterModel.RelicsEffectType.Normal );

					// Leaving here skips the button hiding and the slide below, so the command
					// completes with only the panel and model prepared.
					if( (int)args[0] != (int)SimHomeTabType.Ranking2 ) // ランキングからの遷移じゃない
					{
                        Done(null);
                        return;
                    }

                    // Scrolling and wrapping are switched off so neither repositions the
                    // characters while the phase 1 tweens move them; cmdHide phase 2 turns them
                    // back on.
                    view_.homeRanking.scrollView.enabled = false;
                    view_.homeRanking.wrapContent.enabled = false; 
                    view_.homeRanking.centerOnChild.CenterOn(view_.charas[ index_ ].transform); // 拾ってきたパーティー編成タブがランキング時に5人分右からひょっこり出てくる演出を無くすためにジャンプ
                    view_.charas[ index_ ].showNamePlate = false; // 名前スキップ
                    view_.charas[ index_ ].showRanking = false; // ランキング
					view_.rankingButtons.button.isDisplay = false;
                    view_.rankingButtons.buttonMember.isDisplay = false;
                    view_.infoButton.isDisplay = false;
                    view_.friendButton.isDisplay = false;
                    view_.premiumButton.isDisplay = false;
                    view_.alchemyButton.isDisplay = false;
                    view_.profileEasy.buttonEdit.isDisplay = (jsonPlayerData_.userId == SimParamManager.jsonPlayerData.userId) ? true : false; // 自分のプロフィールの場合に編集ボタンを表示します
                    // A guildId of 0 is treated as no guild, so the button stays hidden for such a
                    // player.
                    view_.profileEasy.buttonGuild.isDisplay = (jsonPlayerData_.userId != SimParamManager.jsonPlayerData.userId && jsonPlayerData_.guildId != 0) ? true : false; // 自分以外のプロフィールを見た場合にギルドボタンを表示します

                    SysUIUtil.PlayForward( easyProfile.animeShow, "profile_detail_easy_name" );
                    SysUIUtil.PlayForward( view_.charas[ index_ ].animeOpen, "" );

					++phase;
					break;
                case ( 1 ):
                    // Characters left of the selected one move 180 units further left and those
                    // right of it 180 further right; any at exactly centerX, including the
                    // selected one, stay put. Example: with centerX 0, x -200 becomes -380 and x
                    // 200 becomes 380.
                    float centerX = view_.charas[ index_ ].transform.localPosition.x;
                    foreach( var chara in view_.charas )
                    {
                        var cPos = chara.transform.localPosition;
                        if( cPos.x < centerX )
                        {
                            cPos.x -= 180;
                        }
                        else if( cPos.x > centerX )
                        {
                            cPos.x += 180;
                        }
                        else {
                            continue;
                        }
                        TweenPosition.Begin( chara.gameObject, 0.083333336f, cPos );
                    }

                    // The 0.1 second wait outlasts the roughly 0.083 second tweens, so the row has
                    // settled before phase 2 completes the command.
                    WaitSequence( new SimSeqWaitForSeconds( 0.1f ) );
                    ++phase;
                    break;
                case ( 2 ):
                    Done( null );
					break;
            }
        }

        /// <summary>
        /// Phase 0 subscribes the handlers once; phase 1 runs on each later call until a result is
        /// found.
        /// </summary>
        public override void cmdInput()
        {
            switch (phase)
            {
                case 0:
                    {
                        inputResult_ = null;
                        addCallback_();
                        SimUIManager.BeginAcceptButtonPress();

                        ++phase;
                    }
                    break;
                case 1:
                    // A result recorded by a press handler takes precedence; the shared UI manager
                    // result and then the banner's result are checked only when no handler has
                    // fired.
                    if (inputResult_ == null)
                    {
                        inputResult_ = SimUIManager.inputResult; // ボタンタップで勝手に代入される値があるので、その値を取ってきます
                        if (inputResult_ == null)
                        {
                            if (view_.scrollBanner != null)
                            {
                                inputResult_ = view_.scrollBanner.inputResult;
                            }

                            if (inputResult_ == null)
                            {
                                // Nothing pressed yet: stay in phase 1 with the handlers still
                                // subscribed and check again on the next call.
                                return;
                            }
                        }
                    }

                    // Every subscription made by addCallback_ is removed before finishing;
                    // otherwise a later addCallback_ would add the same delegates again and one
                    // press would run a handler more than once.
                    removeCallback_();
                    SimUIManager.EndAcceptButtonPress();
                    Done(inputResult_);
                    return;
            }
        }


        /// <summary>
        /// Mirror of cmdShow, but only when the target tab is Detail; for any other tab it
        /// completes at once and leaves the row, buttons and panel as they are.
        /// </summary>
        public override void cmdHide()
        {
            switch( phase )
			{
                case ( 0 ):
                    if( (int)args[ 0 ] != (int)SimHomeTabType.Detail )
                    {
                        Done(null);
                        return;
                    }

                    var easyProfile = view_.profileEasy;
                    view_.charas[ index_ ].showNamePlate = true; // 名前表示
                    view_.charas[ index_ ].showRanking = true; // ランキング表示
                    view_.rankingButtons.button.isDisplay = true;
                    view_.rankingButtons.buttonMember.isDisplay = true;
                    view_.infoButton.isDisplay = true;
                    view_.friendButton.isDisplay = true;
                    view_.premiumButton.isDisplay = true;
                    view_.alchemyButton.isDisplay = true;
                    // The name and title are refreshed from jsonPlayerData_ as the character's
                    // plate and ranking become visible again.
                    view_.charas[index_].playerName = jsonPlayerData_.name; // ハンター名を書きます
                    view_.charas[ index_ ].degree.Setup( jsonPlayerData_.degreeData ); // ハンターの称号で表示する[〇〇(ポジション)]のやつです

                    SysUIUtil.PlayForward( easyProfile.animeShow, "profile_detail_easy_name_out" );
                    SysUIUtil.PlayReverse(view_.charas[index_].animeOpen, "");
                    ++phase;
					break;
                case ( 1 ):
                    // Reverses the cmdShow slide: characters left of the selected one move 180
                    // right and those right of it 180 left, so with centerX 0 an x of -380 returns
                    // to -200.
                    float centerX = view_.charas[ index_ ].transform.localPosition.x;
                    foreach( var chara in view_.charas )
                    {
                        var cPos = chara.transform.localPosition;
                        if( cPos.x < centerX )
                        {
                            cPos.x += 180;
                        }
                        else if( cPos.x > centerX )
                        {
                            cPos.x -= 180;
                        }
                        else {
                            continue;
                        }
                        TweenPosition.Begin( chara.gameObject, 0.083333336f, cPos );
                    }

                    WaitSequence( new SimSeqWaitForSeconds( 0.1f ) );
                    ++phase;
                    break;
                case ( 2 ):
                    // Scroll and wrap are re-enabled only after the return tweens and the wait, so
                    // they do not move the row while it is still tweening.
                    view_.homeRanking.scrollView.enabled = true;
                    view_.homeRanking.wrapContent.enabled = true;
                    view_.homeRanking.wrapContent.WrapContent(); // これが重要すぎる。ランキングに戻った時に、位置調整をしてくれます
                    // The panel is deactivated only here, after its out animation was started in
                    // phase 0 and the phase 1 wait has passed.
                    view_.profileEasy.gameObject.SetActive( false );

                    Done( null );
					break;
            }
        }


		/// <summary>
		/// Optional lead and top buttons and the banner are checked for null, while the profile
		/// panel buttons and every character button are assumed present. Both daily mission buttons
		/// share one handler, and any character button closes the window.
		/// </summary>
		private void addCallback_()
        {
            if (view_.leadButtons.buttonQuest != null)
            {
                view_.leadButtons.buttonQuest.onPressOn += OnPressQuest;
            }

            if (view_.leadButtons.buttonSearch != null)
            {
                view_.leadButtons.buttonSearch.onPressOn += OnPressRoomSearch;
            }

            if (view_.leadButtons.buttonDailyMission != null)
            {
                view_.leadButtons.buttonDailyMission.onPressOn += OnPressDailyMission;
            }

            if (view_.topButtons.buttonPresent != null)
            {
                view_.topButtons.buttonPresent.onPressOn += OnPressPresentBox;
            }

            if (view_.topButtons.buttonMiniMenu != null)
            {
                view_.topButtons.buttonMiniMenu.onPressOn += OnPressMiniMenu;
            }

            if (view_.topButtons.buttonDailyMission != null)
            {
                view_.topButtons.buttonDailyMission.onPressOn += OnPressDailyMission;
            }

            if (view_.scrollBanner != null)
            {
                // The banner keeps its own result, which cmdInput reads from
                // scrollBanner.inputResult.
                view_.scrollBanner.BeginAcceptButtonPress(null);
            }

            view_.profileEasy.button.onPressOn += OnPressDetail;
            view_.profileEasy.buttonEdit.onPressOn += OnPressEdit;
            view_.profileEasy.buttonGuild.onPressOn += OnPressGuild;

            int idx = 0;
            foreach( var chara in view_.charas )
            {
                foreach( var button in chara.buttons )
                {
                    button.onPressOn += OnPressChara;
                }
                ++idx;
            }
        }


        /// <summary>
        /// Must remove exactly what addCallback_ added, with the same null checks, so each
        /// subscription is undone once.
        /// </summary>
        private void removeCallback_()
        {
            if (view_.leadButtons.buttonQuest != null)
            {
                view_.leadButtons.buttonQuest.onPressOn -= OnPressQuest;
            }

            if (view_.leadButtons.buttonSearch != null)
            {
                view_.leadButtons.buttonSearch.onPressOn -= OnPressRoomSearch;
            }

            if (view_.leadButtons.buttonDailyMission != null)
            {
                view_.leadButtons.buttonDailyMission.onPressOn -= OnPressDailyMission;
            }

            if (view_.topButtons.buttonPresent != null)
            {
                view_.topButtons.buttonPresent.onPressOn -= OnPressPresentBox;
            }

            if (view_.topButtons.buttonMiniMenu != null)
            {
                view_.topButtons.buttonMiniMenu.onPressOn -= OnPressMiniMenu;
            }

            if (view_.topButtons.buttonDailyMission != null)
            {
                view_.topButtons.buttonDailyMission.onPressOn -= OnPressDailyMission;
            }

            if (view_.scrollBanner != null)
            {
                view_.scrollBanner.EndAcceptButtonPress();
            }

            view_.profileEasy.button.onPressOn -= OnPressDetail;
            view_.profileEasy.buttonEdit.onPressOn -= OnPressEdit;
            view_.profileEasy.buttonGuild.onPressOn -= OnPressGuild;

            foreach( var chara in view_.charas )
            {
                foreach( var button in chara.buttons)
                {
                    button.onPressOn -= OnPressChara;
                }
            }
        }

        /// <summary>
        /// Every handler only records a result; a press that arrives before cmdInput's next check
        /// replaces any earlier one.
        /// </summary>
        private void OnPressQuest(int buttonNo)
        {
            inputResult_ = new SimWindowInputResult { changeType = SimWindowChangeType.Top, nextWindow = new SimHomeQuestWindow( null ) };
        }

        private void OnPressRoomSearch(int buttonNo)
        {
			inputResult_ = new SimWindowInputResult { changeType = SimWindowChangeType.Next, nextWindow = new SimQuestRoomSearchWindow( false ) };
        }

        private void OnPressDetail(int buttonNo)
        {
            inputResult_ = new SimWindowInputResult { changeType = SimWindowChangeType.Next, nextWindow = new SimHunterDetailWindow( jsonPlayerData_, true ) };
        }

        private void OnPressEdit(int buttonNo) // プロフィールの編集です
        {
            // Uses the signed-in player's own hunter, not jsonPlayerData_; cmdShow displays the
            // edit button only when both user ids match.
            var nextWindow = new SimOptionProfileWindow( SimParamManager.jsonPlayerData.hunter );
            inputResult_ = new SimWindowInputResult { changeType = SimWindowChangeType.Next, nextWindow = nextWindow };
        }

        private void OnPressGuild( int buttonNo)
        {
            // No result is set here; cmdGuildButton sets inputResult_ once the guild request
            // finishes, and cmdInput keeps polling meanwhile.
            SelfCommandParallel( cmdGuildButton );
        }

        private void OnPressChara(int buttonNo)
        {
            // Pressing any character closes this window without opening another.
            inputResult_ = new SimWindowInputResult { changeType = SimWindowChangeType.Close };
        }

        private void OnPressPresentBox(int buttonNo)
        {
            inputResult_ = new SimWindowInputResult { changeType = SimWindowChangeType.Next, nextWindow = new SimPresentWindow() };
        }

        private void OnPressMiniMenu(int buttonNo)
        {
            inputResult_ = new SimWindowInputResult { changeType = SimWindowChangeType.Next, nextWindow = new SimHomeOptionListWindow() };
        }

        private void OnPressDailyMission(int buttonNo)
        {
            inputResult_ = new SimWindowInputResult { changeType = SimWindowChangeType.Next, nextWindow = new SimDailyMissionWindow( MissionType.Normal) };
        }

        /// <summary>
        /// Phase 0 starts a guild info request for the viewed player's guildId, and phase 1 returns
        /// until it is done, then records a guild window result only on success; phase 2 completes.
        /// After a failed request inputResult_ is left untouched, so cmdInput keeps waiting for
        /// another press.
        /// </summary>
        private void cmdGuildButton()
        {
            switch( phase )
            {
                case ( 0 ):
                    requestGuildIfo_ = new SimSeqHttpRequestGuildInfo { id = jsonPlayerData_.guildId };
                    ++phase;
                    break;
                case ( 1 ):
                    if( !requestGuildIfo_.request.isDone )
                    {
                        return;
                    }

                    if( requestGuildIfo_.isSuccess )
                    {
                        // A viewer in a guild (status 2) browses the other guild; else may request to join.
                        var type = SimParamManager.jsonPlayerData.guildStatus == 2 ? SimGuildWinodwType.Browse : SimGuildWinodwType.Request;

                        inputResult_ = new SimWindowInputResult { changeType = SimWindowChangeType.Next, nextWindow = new SimGuildWindow( requestGuildIfo_.jsonResult, type, true ) };
                    }
                    ++phase;
                    break; 
                case ( 2 ):
                    Done( null );
                    break;
            }
        }
        #region ギルド情報取得
        /// <summary>
        /// Kept between the phases of cmdGuildButton so that phase 1 can poll the request started
        /// in phase 0.
        /// </summary>
        private SimSeqHttpRequestGuildInfo requestGuildIfo_ = null;

        #endregion
    }
}
