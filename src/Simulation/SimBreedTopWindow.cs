/*
 * Runs the breeding top screen for one player's bred monsters as a phased window. cmdCreate
 * fetches equipment and breed data unless a breed entry was handed in, builds the view and picks
 * the monster to show. cmdInput works through any queued item-get, limit and reward dialogs, then
 * hooks the button callbacks and waits for a press or a global input result. Handlers only record
 * the press; cmdInput dispatches it and, unless that yields a window change, goes back to waiting.
 * An edited nickname is saved to the server before the window leaves, and shared state lives in
 * SimParamManager and the static selectMonsterId_.
 */
using System.Collections.Generic;

using UnityEngine;

using DRAROTEC;

namespace Simulation
{
  /// <summary>
  /// Carries the breed screen's options between windows; the info-taking constructors copy its
  /// flags, and cmdTestBattle fills one into SimParamManager.callOtherScene so the screen can be
  /// rebuilt after a test battle.
  /// </summary>
  public class SimBreedMonsterInfo
  {
    /// <summary>
    /// Breed entry to select first; cmdCreate phase 5 uses it instead of the main monster id
    /// whenever an info object was passed in.
    /// </summary>
    public int breedId = 0;
    public int playerId = 0;
    public bool isExceed = false;
    public bool isTopOnly = false;
    public bool isGuildMember = false;
    public bool isPvp = false;
  }

  public class SimBreedTopWindow : SimWindowBase
  {
    /// <summary>
    /// Set only by the info-taking constructors; when non-null, its breedId overrides the default
    /// selection in cmdCreate.
    /// </summary>
    private SimBreedMonsterInfo info_ = null;

    private SimSeqHttpRequestGetBreedMonsterData getBreedDataRequest_ = null;
    private SimSeqHttpRequestGetEquipData    getEquipDataRequest_ = null;
    private SimSeqHttpRequestChangeMainMonster changeMainRequest_ = null;
    private SimBreedTopView view_ = null;

    /// <summary>
    /// Window change taken from SimUIManager or from a sub-command's result; a non-null value makes
    /// cmdInput leave the screen once any nickname edit has been saved.
    /// </summary>
    private SimWindowInputResult    inputResult_ = null;
    /// <summary>
    /// Last press recorded by the OnPress handlers; None means there is nothing to dispatch, and
    /// addCallback_ resets it before each wait.
    /// </summary>
    private ButtonPress             buttonPress_ = ButtonPress.None;
    /// <summary>
    /// Argument for the recorded press: a tab or skill slot index, or a NextScene value cast to int
    /// for scene changes.
    /// </summary>
    private int                     buttonNo_    = 0;

    private int                     overLimit_ = 0;

    private enum ButtonPress
    {
      None,
      Tab,        // タブ変更
      Breed,      // 育成
      List,       // 一覧
      Main,       // メイン変更
      Explore,
      Skill,      // 技
      SkillSet,    // 技

      SkillMatch,  // 技相性
      TestBattle,  // テスト対戦
      TestBattleDisable,  // テスト対戦ボタン無効化中
      Formation,  // PVP配置変更
    }

    private int defaultTab_ = 0;

    /// <summary>
    /// Breed entry currently shown, either handed to a constructor or picked by SetMainMonster from
    /// jsonBreedMonsterDatas by id; every view setup and request about the selected monster reads
    /// it.
    /// </summary>
    private SimJsonBreedMonsterData selectBreedData_ = null;

    /// <summary>
    /// The scene handlers store these values in buttonNo_, and cmdSceneChange matches them back to
    /// pick the next window.
    /// </summary>
    private enum NextScene
    {
      None,
      Breed,
      List,
      Formation,
      Explore,
    }

    /// <summary>
    /// Result codes of the trial deck and single-trial dialogs, compared in cmdTestBattle; any
    /// other single-trial result is taken as the chosen position.
    /// </summary>
    private const int TrialDeckResultTeam   = 1;
    private const int TrialDeckResultCancel = 4;
    private const int TrialOnceResultCancel = 3;
    ////////////////////////////////////////////////////////////////////////////
    private int  playerId_       = 0;
    private bool isTeam_         = false;
    private int  position_       = 0;
    private bool isExceed_       = false;
    private bool isTopOnly_      = false;
    private bool isTest_         = false;
    private bool isPvp_          = false;
    private bool isGuildMember_  = false;
    private List< SimJsonRewardData > rewardData_ = null;

    /// <summary>
    /// Static, so the value outlives this window being covered by another; cmdShow reselects this
    /// id when the screen is returned to with Back.
    /// </summary>
    public static int selectMonsterId_ = 0;

    /// <summary>
    /// Main monster id from the latest breed data fetch, or the handed-in entry's id; used as the
    /// default selection.
    /// </summary>
    private int initMainMonsterId_ = 0;
    private bool isMonsterDiaply_ = false;
    /// <summary>
    /// True while a test battle started here is open, so the next Back in cmdShow refetches data
    /// through cmdTestBattleBack instead of only reselecting.
    /// </summary>
    private bool isTestBattle_ = false;
    /// <summary>
    /// nickName_ is the name as last edited and initNickName_ the name last saved; they differ only
    /// between an edit and the end of the name request.
    /// </summary>
    private string nickName_ = string.Empty;
    private string initNickName_ = string.Empty;

    private SimSeqHttpRequestMonsterNameSet monsterNameRequest_ = null;
    ////////////////////////////////////////////////////////////////////////////

    public SimBreedTopWindow( int playerId,
                              bool isGuildMember,
                              bool isExceed  = true,
                              bool isTopOnly = false,
                              bool isTest    = true,
                              bool isPvp     = true )
    {
      // Flags come straight from the arguments; isTest and isPvp default to true here, whereas the
      // info-based constructors force isTest_ to true and take isPvp from the info.
      playerId_      = playerId;
      isExceed_      = isExceed;
      isTopOnly_     = isTopOnly;
      isGuildMember_ = isGuildMember;
      isTest_        = isTest;
      isPvp_         = isPvp;
      isMonsterDiaply_ = false;
    }

    public SimBreedTopWindow( SimBreedMonsterInfo info )
    {
      info_          = info;
      playerId_      = info.playerId;
      isExceed_      = info.isExceed;
      isTopOnly_     = info.isTopOnly;
      isTest_        = true;
      isPvp_         = info.isPvp;
      isGuildMember_ = info.isGuildMember;
      isMonsterDiaply_ = false;
    }

    public SimBreedTopWindow( SimJsonBreedMonsterData breedData, SimBreedMonsterInfo info )
    {
      // A handed-in breed entry makes cmdCreate skip both server fetches, and it makes
      // SetMainMonster skip its first-time reward setup.
      selectBreedData_  = breedData;

      info_          = info;
      playerId_      = info.playerId;
      isExceed_      = info.isExceed;
      isTopOnly_     = info.isTopOnly;
      isTest_        = true;
      isPvp_         = info.isPvp;
      isGuildMember_ = info.isGuildMember;
      isMonsterDiaply_ = false;
    }

    public SimBreedTopWindow( SimJsonBreedMonsterData breedData, SimBreedMonsterInfo info, bool isMonsterDiaply )
    {
      selectBreedData_  = breedData;

      info_          = info;
      playerId_      = info.playerId;
      isExceed_      = info.isExceed;
      isTopOnly_     = info.isTopOnly;
      isTest_        = true;
      isPvp_         = info.isPvp;
      isGuildMember_ = info.isGuildMember;
      // When set, SetMonsterOnly hides the name, edit and navigation controls after the view is
      // built.
      isMonsterDiaply_ = isMonsterDiaply;
    }

    public override SimViewBase OnInitialize()
    {
      // BGM変更
      SetBGM( "bgm_sim_common" );

      menuTitle = DRAROTEC.SysTextData.GetText( "   " );
      bgType    = SimBGType.BgBreed;

      view_ = new SimBreedTopView();

      // Created before cmdCreate runs because cmdCreate phase 2 polls this request's isDone; it
      // carries the window's player, exceed and PvP flags.
      getBreedDataRequest_ = new SimSeqHttpRequestGetBreedMonsterData() { playerId  = playerId_,
                                                                          isExceed  = isExceed_,
                                                                          isPvp     = isPvp_ };

      return view_;
    }

    public override void cmdCreate()
    {
      switch( phase )
      {
      case 0:
        // Phase 0 picks the path: 1 loads equipment data (skipped when SimParamManager already
        // holds it), 2 loads breed data, 4 builds the view and 5 fills it. A handed-in entry jumps
        // straight from 0 to 3.
        if( selectBreedData_ != null )
        {
          initMainMonsterId_ = selectBreedData_.id;
          phase = 3;
        }
        else
        {
          if( SimParamManager.jsonEquipDatas == null )
          {
            getEquipDataRequest_ = new SimSeqHttpRequestGetEquipData();
            ++phase;
          }
          else
          {
            phase = 2;
          }
        }
        break;

      case 1:
        if( getEquipDataRequest_.request.isDone == false )
        {
          break;
        }

        // On failure a new request replaces the old one and phase stays put, so the fetch repeats
        // on later calls until it succeeds.
        if( getEquipDataRequest_.isSuccess )
        {
          SimParamManager.jsonEquipDatas = getEquipDataRequest_.jsonResult;
          getEquipDataRequest_ = null;
        }
        else
        if( getEquipDataRequest_.isFail )
        {
          getEquipDataRequest_ = new SimSeqHttpRequestGetEquipData();
          break;
        }

        ++phase;
        break;

      case 2:
        if( getBreedDataRequest_.request.isDone == false )
        {
          break;
        }

        if( getBreedDataRequest_.isSuccess )
        {
          SimParamManager.jsonBreedMonsterDatas = getBreedDataRequest_.jsonResult;
          // The server's main id becomes the default selection and the reference that
          // SetMainMonster compares ids against.
          initMainMonsterId_ = SimParamManager.jsonBreedMonsterDatas.mainId;
          getBreedDataRequest_ = null;
        }
        else
        if( getBreedDataRequest_.isFail )
        {
          getBreedDataRequest_ = new SimSeqHttpRequestGetBreedMonsterData();
          break;
        }

        ++phase;
        break;

      case 3:
        ++phase;
        break;

      case 4:
        // The view must finish building before phase 5 touches its members.
        WaitCommand( view_, view_.cmdCreate );
        ++phase;
        break;

      case 5:
        // selectMonsterId_ takes the info's breedId when an info was given, but the view below is
        // set up for initMainMonsterId_; selectMonsterId_ is what cmdShow reselects on Back.
        selectMonsterId_ = ( info_ != null ) ? info_.breedId : initMainMonsterId_;
        // With isFirst, and only when no entry was handed in, this also builds rewardData_ from
        // new monsters and selects the entry whose id matches; with a handed-in entry it returns
        // at once and rewardData_ stays null.
        SetMainMonster( initMainMonsterId_, true );
        view_.monsterTitle.Setup( selectBreedData_.GetBaseData().monsterId );
        view_.profileBreed.Setup( selectBreedData_ );
        InitNickName( selectBreedData_ );
        view_.pvpPosition.Setup( selectBreedData_ );
        // The PvP position button is shown only when the data belongs to the signed-in user.
        view_.buttonPvpPosition.isDisplay = ( playerId_ == SimParamManager.jsonPlayerData.userId ) ? true : false;

        if( SimParamManager.jsonBreedMonsterDatas != null )
        {
          // exploreIconStatus is used as an index into buttonExplore, so only the icon at that
          // index is switched on here.
          view_.profileBreed.buttonExplore[ SimParamManager.jsonBreedMonsterDatas.exploreIconStatus ].isDisplay = true;
        }

        // Both run last; each returns at once unless its flag is set.
        SetTopOnly();
        SetMonsterOnly();

        // cmdInput phase 0 reactivates this object each time it starts waiting.
        goMenuTitle = view_.monsterTitle.gameObject;
        isTestBattle_ = false;

        Done();
        break;
      }
    }

    public override void cmdInput()
    {
      switch( phase )
      {
      case 0:
        // Resets the phase for entries through goto case 0 from phases 100 and 501, so the next
        // run starts again from the top.
        phase = 0;
        inputResult_ = null;
        goMenuTitle.SetActive( true );

        // 職導
        view_.profileBreed.inputMonsterName.enabled = true;
        // When this tutorial applies and the screen is not top-only, the name field is disabled
        // and the window opens the tutorial dialog instead; phase stays 0, so the check runs again
        // on the next cmdInput.
        if( SimTutorialUtil.IsOptionTutorial( 119 ) && 
            !isTopOnly_ )
        {
          view_.profileBreed.inputMonsterName.enabled = false;
          inputResult_ = new SimWindowInputResult()
                        {
                          changeType = SimWindowChangeType.Open,
                          nextWindow = new SimTutorialDialogWindow( 119 ),
                        };

          Done( inputResult_ );
          return;
        }

        // With no pending rewards, the limit text is shown before the reward text, and only in
        // exceed mode; otherwise callbacks are hooked and phase 1 waits. Pending rewards go
        // through case 200 first, which reaches the same texts afterwards.
        if( rewardData_ == null || rewardData_.Count <= 0 )
        {
          if( isExceed_ )
          {
            if( SimParamManager.jsonBreedMonsterDatas.exceedText != string.Empty )
            {
              goto case 300;
            }

            if( SimParamManager.jsonBreedMonsterDatas.rewardText != string.Empty )
            {
              goto case 400;
            }
          }

          addCallback_();
          SimUIManager.BeginAcceptButtonPress();
          phase = 1;
          break;
        }

        goto case 200;

      case 1:
        if( inputResult_ == null )
        {
          // A global input result is read only while none is held; the field keeps it until
          // cmdInput returns to phase 0.
          inputResult_ = SimUIManager.inputResult;
        }

        // Nothing pressed and no global result, so polling continues on the next call.
        if( buttonPress_ == ButtonPress.None && inputResult_ == null )
        {
          break;
        }

        // Handlers are removed before any dispatch so presses during a dialog or sub-command are
        // not recorded; case 0 adds them back.
        removeCallback_();
        SimUIManager.EndAcceptButtonPress();

        if( inputResult_ != null )
        {
          // A changed nickname is saved first through case 500; the window change held in
          // inputResult_ is completed only after that request succeeds.
          if( CheckNickName( view_.profileBreed.inputMonsterName.value ) )
          {
            goto case 500;
          }

          Done( inputResult_ );
          break;
        }

        switch( buttonPress_ )
        {
        case ButtonPress.Tab:
          SelfCommand( cmdTabChange, buttonNo_ );
          break;

        case ButtonPress.Breed:
          SelfCommand( cmdSceneChange, buttonNo_ );
          break;

        case ButtonPress.List:
        case ButtonPress.Formation:
          SelfCommand( cmdSceneChange, buttonNo_ );
          break;

        case ButtonPress.Main:
          SelfCommand( cmdSetMainMonster, buttonNo_ );
          break;

        case ButtonPress.Explore:
          SelfCommand( cmdSceneChange, buttonNo_ );
          break;

        case ButtonPress.Skill:
          // buttonNo_ is the skill slot index that addCallback_ stored on each skill button.
          WaitSequence( new SimMonsterSkillDetailDialog( view_.profileBreed.skillSets[buttonNo_].skillData ) );
          break;

        case ButtonPress.SkillSet:
          // The callback refreshes the skill display with the selection made in the dialog.
          WaitSequence( new SimMonsterSkillSelectDialog( selectBreedData_, p => { view_.profileBreed.SetupSkill( p ); } ) );
          break;

        case ButtonPress.SkillMatch:
          WaitSequence( new SimMonsterSkillPossibilityDialog02( selectBreedData_ ) );
          break;

        case ButtonPress.TestBattle:
          SelfCommand( cmdTestBattle );
          break;

        case ButtonPress.TestBattleDisable:
          WaitSequence( SimSeqMessageDialog.CreateConfirm( DRAROTEC.SysTextData.GetText( "breed_dialog_simulation_battle_disable" ) ) );
          break;
        }
        // After any dispatch, case 100 reads the finished sub-command's result.
        phase = 100;
        break;

      case 100:
        // Scene-change and test-battle commands can end with a SimWindowInputResult; a null or
        // other result sends the loop back to case 0 to wait for the next press.
        inputResult_ = ( lastRequest == null ) ? null : lastRequest.result as SimWindowInputResult;
        if( inputResult_ != null )
        {
          if( CheckNickName( view_.profileBreed.inputMonsterName.value ) )
          {
            goto case 500;
          }

          Done( inputResult_ );
          break;
        }

        goto case 0;

      case 200:
        // Set so the stored phase matches this step when it is entered by goto.
        phase = 200;
        // Each run opens one item-get dialog: the first reward still marked isFirst is cleared and
        // the window returns with an Open result. Example: two new eggs give two runs with one
        // dialog each, and the third run moves on to the limit and reward texts.
        foreach( var _reward in rewardData_ )
        {
          if( _reward.isFirst )
          {
            _reward.isFirst = false;
            Done( new SimWindowInputResult()
                  {
                    changeType = SimWindowChangeType.Open,
                    nextWindow = new SimItemGetDialogWindow( _reward, DRAROTEC.SysTextData.GetText( "item_get_dialog", SimItemUtil.GetItemName( _reward.itemId ), SimItemUtil.GetItemNum( _reward.itemId, _reward.num ) ) ),
                  } );
            return;
          }
        }

        if( SimParamManager.jsonBreedMonsterDatas.exceedText != string.Empty )
        {
          goto case 300;
        }

        if( SimParamManager.jsonBreedMonsterDatas.rewardText != string.Empty )
        {
          goto case 400;
        }

        addCallback_();
        SimUIManager.BeginAcceptButtonPress();
        phase = 1;
        break;

      case 300:
        phase = 300;
        // Cleared right after being queued so the limit text appears once per fetch; any reward
        // text follows through case 400.
        WaitSequence( SimSeqMessageDialog.CreateConfirm( DRAROTEC.SysTextData.GetText( "breed_limit_level_up" ) + SimParamManager.jsonBreedMonsterDatas.exceedText, DRAROTEC.SysUIPanelId.Dialog ) );
        SimParamManager.jsonBreedMonsterDatas.exceedText = string.Empty;

        if( SimParamManager.jsonBreedMonsterDatas.rewardText != string.Empty )
        {
          goto case 400;
        }

        addCallback_();
        SimUIManager.BeginAcceptButtonPress();
        phase = 1;
        break;

      case 400:
        phase = 400;
        // Also cleared after queuing so it shows once; the screen then hooks callbacks and waits
        // for input.
        WaitSequence( SimSeqMessageDialog.CreateConfirm( SimParamManager.jsonBreedMonsterDatas.rewardText, DRAROTEC.SysUIPanelId.Dialog ) );
        SimParamManager.jsonBreedMonsterDatas.rewardText = string.Empty;

        addCallback_();
        SimUIManager.BeginAcceptButtonPress();
        phase = 1;
        break;

      case 500:
        phase = 500;
        // Builds the name request from nickName_ and the selected entry's id; case 501 polls it.
        MonsterNameRequest();
        ++phase;
        break;

      case 501:
        if( monsterNameRequest_.request.isDone == false )
        {
          break;
        }

        // On failure the last saved name is restored and the screen goes back to waiting; case 0
        // clears inputResult_, so the pending window change is dropped.
        if( !monsterNameRequest_.isSuccess )
        {
          // 失敗
          ErrorNickName();
          goto case 0;
        }

        // 成功
        initNickName_ = nickName_;
        Done( inputResult_ );
        break;
      }
    }

    public override void cmdShow()
    {
      SimUIManager.ticker.Setup( 10111 );
      // args[0] says how this window became visible; only Back triggers a refresh.
      SimWindowChangeType changeType = (SimWindowChangeType)(int)( args[0] );
      if( changeType == SimWindowChangeType.Back )
      {
        // Returning from another screen rebuilds the view from SimParamManager's breed data for
        // selectMonsterId_, while returning from a test battle refetches through cmdTestBattleBack
        // instead.
        if( !isTestBattle_ )
        {
          ChangeSelectMonster( selectMonsterId_ );
        }
        else
        {
          SelfCommand( cmdTestBattleBack );
        }
      }

      SelfCommand( base.cmdShow, args[0] );
      Done();
    }

    private void cmdTabChange()
    {
      switch( phase )
      {
      case 0:
        // buttonNo_ holds the tab index recorded by OnPressTab.
        view_.profileBreed.ChnageTab( buttonNo_ );
        ++phase;
        break;

      case 1:
        Done();
        break;
      }
    }

    private void cmdSceneChange()
    {
      switch( phase )
      {
      case 0:
        // Each NextScene value maps to one window; Explore opens with the Top change type while
        // the others use Next, and Breed passes the selected entry on.
        if( buttonNo_ == (int)NextScene.Breed )
        {
          Done( new SimWindowInputResult()
          {
            changeType = SimWindowChangeType.Next,
            nextWindow = new SimStrengthBreedWindow( selectBreedData_, true ),
          } );
        }
        else
        if( buttonNo_ == (int)NextScene.List )
        {
          Done( new SimWindowInputResult()
          {
            changeType = SimWindowChangeType.Next,
            nextWindow = new SimBreedSelectWindow(),
          } );
        }
        else
        if( buttonNo_ == (int)NextScene.Formation )
        {
          Done( new SimWindowInputResult()
          {
            changeType = SimWindowChangeType.Next,
            nextWindow = new SimPvpFormationWindow(),
          } );
        }
        else
        if( buttonNo_ == (int)NextScene.Explore )
        {
          Done( new SimWindowInputResult()
          {
            changeType = SimWindowChangeType.Top,
            nextWindow = new SimExploreSelectWindow(),
          } );
        }

        ++phase;
        break;

      case 1:
        Done();
        break;
      }
    }

    private void cmdTestBattle()
    {
      switch( phase )
      {
      case 0:
        WaitSequence( new SimSeqMonsterTrialDeckDialog() );
        ++phase;
        break;

      case 1:
        // Cancel ends without a result, so cmdInput case 100 goes back to waiting; choosing a team
        // skips the single-trial dialog and goes to phase 3.
        if( (int)lastRequest.result == TrialDeckResultCancel )
        {
          Done();
          break;
        }

        if( (int)lastRequest.result == TrialDeckResultTeam )
        {
          isTeam_ = true;
          phase = 3;
        }
        else
        {
          // The single-trial dialog starts from the entry's current position; it returns either
          // the cancel code or the chosen position.
          WaitSequence( new SimSeqMonsterTrialOnceDialog( selectBreedData_.position ) );
          ++phase;
        }
        break;

      case 2:
        if( (int)lastRequest.result == TrialOnceResultCancel )
        {
          Done();
          break;
        }

        position_ = (int)lastRequest.result;
        isTeam_ = false;
        ++phase;
        break;

      case 3:
        // Stored so the screen can be rebuilt with the same monster and flags after the battle
        // flow.
        SimParamManager.callOtherScene.callFrom = SimCallFrom.BreedMonster;
        SimParamManager.callOtherScene.breedInfo = new SimBreedMonsterInfo()
                                                   {
                                                     breedId = selectBreedData_.id,
                                                     playerId = playerId_,
                                                     isExceed = isExceed_,
                                                     isTopOnly = isTopOnly_,
                                                     isGuildMember = isGuildMember_
                                                   };
        // Makes the next Back seen by cmdShow run cmdTestBattleBack.
        isTestBattle_ = true;
        Done( new SimWindowInputResult()
              {
                changeType = SimWindowChangeType.Next,
                nextWindow = new SimQuestHelperListWindow( selectBreedData_.id, playerId_, position_, isTeam_ ),
              } );

        break;
      }
    }

    private void cmdTestBattleBack()
    {
      switch( phase )
      {
      case 0:
        // Ends at once when no test battle is pending.
        if( !isTestBattle_ )
        {
          Done();
          break;
        }
        isTestBattle_ = false;

        // Refetches breed data with exceed off; phase 1 polls it and, on failure, replaces it and
        // polls again.
        getBreedDataRequest_ = new SimSeqHttpRequestGetBreedMonsterData() { playerId  = playerId_,
                                                                            isExceed  = false,
                                                                            isPvp     = isPvp_ };
        ++phase;
        break;

      case 1:
        if( getBreedDataRequest_.request.isDone == false )
        {
          break;
        }

        if( getBreedDataRequest_.isSuccess )
        {
          SimParamManager.jsonBreedMonsterDatas = getBreedDataRequest_.jsonResult;
          initMainMonsterId_ = SimParamManager.jsonBreedMonsterDatas.mainId;
          getBreedDataRequest_ = null;
        }
        else
        if( getBreedDataRequest_.isFail )
        {
          getBreedDataRequest_ = new SimSeqHttpRequestGetBreedMonsterData();
          break;
        }

        // After the refetch the selection returns to the main monster, not to the one shown before
        // the battle.
        selectMonsterId_ = initMainMonsterId_;
        ChangeSelectMonster( selectMonsterId_ );

        Done();
        break;
      }
    }

    private void cmdSetMainMonster()
    {
      switch( phase )
      {
      case 0:
        // けしかけ中であれば変更不可
        if( SimParamManager.jsonBreedMonsterDatas.isStart )
        {
          phase = 2;
          break;
        }

        // The request sends the base data's monsterId as breedId, and on success the same id is
        // written to mainId locally.
        changeMainRequest_ = new SimSeqHttpRequestChangeMainMonster() { breedId = selectBreedData_.GetBaseData().monsterId };
        ++phase;
        break;

      case 1:
        if( changeMainRequest_.request.isDone == false )
        {
          break;
        }

        if( changeMainRequest_.isSuccess )
        {
          changeMainRequest_ = null;
          SimParamManager.jsonBreedMonsterDatas.mainId = selectBreedData_.GetBaseData().monsterId;
          view_.mainSelect.Setup( SimParamManager.jsonBreedMonsterDatas.mainId, SimParamManager.jsonBreedMonsterDatas.mainId );
          view_.mainSelect.buttonMain.isDisplay = isTopOnly_ ? false : true;
          view_.profileBreed.buttonTest.isEnable = true;
        }

        // On failure nothing changes locally and the command still ends.
        Done();
        break;

      case 2:
        WaitSequence( SimSeqMessageDialog.CreateConfirm( DRAROTEC.SysTextData.GetText( "breed_is_start" ) ) );
        Done();
        break;
      }
    }

    public override void cmdRelease()
    {
      // Clears the shared item-get data before the base cleanup.
      SimParamManager.jsonItemGet = null;
      base.cmdRelease();
    }

    private void addCallback_()
    {
      // Cleared first so a press handled before the last wait is not dispatched again.
      buttonPress_ = ButtonPress.None;
      buttonNo_    = 0;

      // Must stay paired with removeCallback_: subscribing twice without a removal makes each
      // handler run twice per press.
      view_.profileBreed.buttonBreed.onPressOn += OnPressBreed;
      view_.profileBreed.buttonList.onPressOn += OnPressSceneList;
      view_.profileBreed.buttonSkillSet.onPressOn += OnPressSkillSet;
      view_.profileBreed.buttonTest.onPressOn += OnPressTestBattle;
      view_.profileBreed.buttonTest.onPressOnDisable += OnPressDisableTestBattle;
      view_.mainSelect.buttonMain.onPressOn += OnPressMain;
      view_.buttonSkillMatch.onPressOn += OnPressSkillMatch;
      view_.buttonPvpPosition.onPressOn += OnPressSceneFormatrion;

      for( int i = 0; i < view_.profileBreed.buttonTab.Length; ++i )
      {
        view_.profileBreed.buttonTab[i].button.onPressOn += OnPressTab;
      }

      for( int i = 0; i < view_.profileBreed.skillSets.Length; ++i )
      {
        // The index stored here comes back to OnPressSkill as buttonNo and selects the skill in
        // cmdInput.
        view_.profileBreed.skillSets[i].button.buttonNo = i;
        view_.profileBreed.skillSets[i].button.onClick += OnPressSkill;
      }

      foreach( var _iconExplore in view_.profileBreed.buttonExplore )
      {
        _iconExplore.onPressOn += OnPressSceneExplore;
      }
    }

    private void removeCallback_()
    {
      view_.profileBreed.buttonBreed.onPressOn -= OnPressBreed;
      view_.profileBreed.buttonList.onPressOn -= OnPressSceneList;
      view_.profileBreed.buttonSkillSet.onPressOn -= OnPressSkillSet;
      view_.profileBreed.buttonTest.onPressOn -= OnPressTestBattle;
      view_.profileBreed.buttonTest.onPressOnDisable -= OnPressDisableTestBattle;
      view_.mainSelect.buttonMain.onPressOn -= OnPressMain;
      view_.buttonSkillMatch.onPressOn -= OnPressSkillMatch;
      view_.buttonPvpPosition.onPressOn -= OnPressSceneFormatrion;

      for( int i = 0; i < view_.profileBreed.buttonTab.Length; ++i )
      {
        view_.profileBreed.buttonTab[i].button.onPressOn -= OnPressTab;
      }

      for( int i = 0; i < view_.profileBreed.skillSets.Length; ++i )
      {
        view_.profileBreed.skillSets[i].button.onClick -= OnPressSkill;
      }

      foreach( var _iconExplore in view_.profileBreed.buttonExplore )
      {
        _iconExplore.onPressOn -= OnPressSceneExplore;
      }
    }

    private void OnPressTab( int buttonNo )
    {
      buttonPress_ = ButtonPress.Tab;
      buttonNo_    = buttonNo;
    }

    private void OnPressMain( int buttonNo )
    {
      buttonPress_ = ButtonPress.Main;
      buttonNo_    = buttonNo;
    }

    /// <summary>
    /// Handlers that leave buttonNo_ alone belong to presses whose dispatch does not read it.
    /// </summary>
    private void OnPressSkillMatch( int buttonNo )
    {
      buttonPress_ = ButtonPress.SkillMatch;
    }

    private void OnPressBreed( int buttonNo )
    {
      buttonPress_ = ButtonPress.Breed;
      // The button's own number is ignored; storing the NextScene value lets cmdSceneChange pick
      // the window.
      buttonNo_ = (int)NextScene.Breed;
    }

    private void OnPressSceneList( int buttonNo )
    {
      buttonPress_ = ButtonPress.List;
      buttonNo_    = (int)NextScene.List;
    }

    private void OnPressSceneFormatrion( int buttonNo )
    {
      buttonPress_ = ButtonPress.Formation;
      buttonNo_ = (int)NextScene.Formation;
    }

    private void OnPressSceneExplore( int buttonNo )
    {
      buttonPress_ = ButtonPress.Explore;
      buttonNo_    = (int)NextScene.Explore;
    }

    private void OnPressHelp( int buttonNo )
    {
      inputResult_ = SimWebViewWindow.Create( buttonNo );
    }

    private void OnPressSkill( int buttonNo )
    {
      buttonPress_ = ButtonPress.Skill;
      buttonNo_ = buttonNo;
    }

    private void OnPressSkillSet( int buttonNo )
    {
      buttonPress_ = ButtonPress.SkillSet;
    }

    private void OnPressTestBattle( int buttonNo )
    {
      buttonPress_ = ButtonPress.TestBattle;
    }

    private void OnPressDisableTestBattle( int buttonNo )
    {
      buttonPress_ = ButtonPress.TestBattleDisable;
    }

    /// <summary>
    /// Sets the main selector and test button for id and selects the entry with that id; if none
    /// matches, selectBreedData_ keeps its previous value. Example: mainId 5 and id 7 disable the
    /// test button, so a press fires onPressOnDisable and cmdInput shows the disabled message.
    /// </summary>
    private void SetMainMonster( int id, bool isFirst = false )
    {
      if( isFirst )
      {
        // With a handed-in entry, the first call returns before touching the view or the reward
        // list.
        if( selectBreedData_ != null )
        {
          return;
        }
        rewardData_ = new List<SimJsonRewardData>();
        rewardData_.Clear();
      }
      view_.mainSelect.Setup( SimParamManager.jsonBreedMonsterDatas.mainId, id );
      view_.mainSelect.buttonMain.isDisplay = isTopOnly_ ? false : true;
      // Dimmed while isStart is set, matching cmdSetMainMonster's refusal to change the main
      // monster in that state.
      view_.mainSelect.buttonMain.isDim = SimParamManager.jsonBreedMonsterDatas.isStart;
      view_.profileBreed.buttonTest.isEnable = ( SimParamManager.jsonBreedMonsterDatas.mainId == id );

      foreach( var breedData in SimParamManager.jsonBreedMonsterDatas.breedData )
      {
        // Only the first call turns new monsters into pending egg rewards, one per monster with
        // num 1, which cmdInput case 200 shows.
        if( breedData.isNew && isFirst )
        {
          SimJsonRewardData reward = new SimJsonRewardData()
                                   {
                                     itemId  = breedData.GetBaseData().eggId,
                                     num     = 1,
                                     isFirst = true
                                   };

          rewardData_.Add( reward );
        }

        if( breedData.id == id )
        {
          selectBreedData_ = breedData;
        }
      }
    }

    private void ChangeSelectMonster( int id )
    {
      // Unlike the cmdCreate call, isFirst is false here, so no rewards are queued; InitNickName
      // resets the name baseline to the entry's stored name.
      SetMainMonster( id );
      view_.monsterTitle.Setup( selectBreedData_.GetBaseData().monsterId );
      view_.profileBreed.Setup( selectBreedData_ );
      InitNickName( selectBreedData_ );
      view_.pvpPosition.Setup( selectBreedData_ );
    }

    private void SetTopOnly()
    {
      // Top-only mode hides the name and edit controls; the test button stays visible only for
      // guild members when testing is allowed.
      if( isTopOnly_ == false )
      {
        return;
      }
 
      view_.profileBreed.objectMonsterName.SetActive( false );
      view_.profileBreed.buttonBreed.isDisplay     = false;
      view_.profileBreed.buttonSkillSet.isDisplay = false;

      view_.profileBreed.buttonTest.isDisplay      = ( isGuildMember_ && isTest_ ) ? true : false;
      view_.buttonSkillMatch.isDisplay             = false;
      view_.buttonPvpPosition.isDisplay            = false;
      foreach( var _iconExplore in view_.profileBreed.buttonExplore )
      {
        _iconExplore.isDisplay = false;
      }
    }

    private void SetMonsterOnly()
    {
      // Also hides the list button, which SetTopOnly leaves alone, but keeps the skill match
      // button.
      if( isMonsterDiaply_ == false )
      {
        return;
      }

      view_.profileBreed.objectMonsterName.SetActive( false );
      view_.profileBreed.buttonList.isDisplay         = false;
      view_.profileBreed.buttonBreed.isDisplay        = false;
      view_.profileBreed.buttonSkillSet.isDisplay     = false;

      view_.profileBreed.buttonTest.isDisplay         = false;
      view_.buttonPvpPosition.isDisplay               = false;
      foreach( var _iconExplore in view_.profileBreed.buttonExplore )
      {
        _iconExplore.isDisplay = false;
      }
    }

    // ニックネーム
    // ニックネームを初期化
    private void InitNickName( SimJsonBreedMonsterData breedData )
    {
      nickName_ = breedData.name;
      initNickName_ = breedData.name;
    }

    // ニックネームチェック(変更があるかチェック)
    private bool CheckNickName( string name )
    {
      // Example: saved name "A" and field text "B" make nickName_ and the entry's name "B" and
      // return true, so cmdInput sends the name request; identical text returns false.
      if( nickName_ != name )
      {
        nickName_ = name;
        selectBreedData_.name = name;
        return true;
      }
      return false;
    }

    // ニックネーム変更リクエスト
    private void MonsterNameRequest()
    {
      monsterNameRequest_ = null;

      monsterNameRequest_ = new SimSeqHttpRequestMonsterNameSet()
      {
        breedId = selectBreedData_.id,
        name = nickName_,
      };
    }

    // リクエスト失敗戻し処理
    private void ErrorNickName()
    {
      // Restores the field, the entry and nickName_ to the last saved name, so a later
      // CheckNickName compares against it again.
      view_.profileBreed.inputMonsterName.value = initNickName_;
      selectBreedData_.name = initNickName_;
      nickName_ = initNickName_;
    }

  }
}
