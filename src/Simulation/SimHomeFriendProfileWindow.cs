/*
 * Shows an enlarged profile for one character of the home ranking carousel, waits for a button
 * press, then puts the carousel back when the window hides. The constructor picks the character by
 * its slot in the view and reads that slot's ranking index to choose the player data. cmdShow,
 * cmdInput and cmdHide are phase-driven: show hides the top-view buttons and spreads the other
 * characters aside, input registers press handlers and returns the first result found, and hide
 * undoes what show did. The press handlers fill inputResult_ and may clear hasTopView_, which
 * decides whether show, hide, release and OnDestroy also drive or destroy the top view.
 */
using DRAROTEC;
using UnityEngine;
namespace Simulation
{
  public class SimHomeFriendProfileWindow : SimWindowBase
  {
    /// <summary>
    /// Shared panel with the carousel, profile panel and ranking buttons; this window changes its
    /// state but never destroys it.
    /// </summary>
    private SimHomeFriendView view_;
    private SimHomeTopView    topView_;
    /// <summary>
    /// False until cmdInput first runs; the friend and character presses set it false again, so
    /// hide, release and destroy then leave the top view alone.
    /// </summary>
    private bool              hasTopView_;

    /// <summary>
    /// index_ is the slot in view_.charas; ranking_ is the zero-based ranking position that slot
    /// shows, used to index the player data array.
    /// </summary>
    private int               index_;
    private int               ranking_;

    /// <summary>
    /// Null means no choice yet; cmdInput keeps polling until a handler or a manager supplies one.
    /// </summary>
    private SimWindowInputResult inputResult_;

    private SimJsonPlayerData jsonPlayerData_;

    private SimSeqHttpRequestGuildInfo requestGuildIfo_;

    public SimHomeFriendProfileWindow(SimHomeFriendView view, SimHomeTopView topView, int index, SimJsonPlayerData[] playerDatas)
    {
      view_          = view;
      topView_       = topView;
      index_         = index;
      // Example: if slot 2 shows rankingIndex 7, playerDatas[7] is the profile shown and rank 8 is
      // displayed.
      ranking_       = view_.charas[index_].rankingIndex;
      jsonPlayerData_= playerDatas[ranking_];
    }

    public override void cmdShow()
    {
      switch (phase) {
        case 0: {
          bgType = SimBGType.BgBlack;

          var detail = view_.profileEasy;
          // The zero-based index plus one is the rank shown on the panel.
          detail.Setup(jsonPlayerData_, ranking_ + 1);
          detail.gameObject.SetActive(true);

          view_.charas[index_].hunterModel.hideFace = false;
          view_.charas[index_].hunterModel.Setup(jsonPlayerData_, null, false, null, SimUIHunterModel.RelicsEffectType.Only);

          // On the first show hasTopView_ is still false, so the top view is only driven after
          // cmdInput has set it.
          if (hasTopView_) {
            WaitCommand(topView_, topView_.cmdShow, args);
          }

          // Scrolling stays off while the profile is open so the chosen character stays centered;
          // cmdHide phase 2 turns it back on, but only on a Back change.
          view_.homeRanking.scrollView.enabled = false;
          view_.homeRanking.wrapContent.enabled= false;
          view_.homeRanking.centerOnChild.CenterOn( view_.charas[index_].transform );

          view_.charas[index_].showNamePlate= false;
          view_.charas[index_].showRanking = false;
          view_.rankingButtons.button.isDisplay = false;
          view_.rankingButtons.buttonMember.isDisplay = false;

          // Edit appears only on the player's own profile; Guild appears only for other players
          // whose guildId is nonzero.
          view_.profileEasy.buttonEdit.isDisplay = (jsonPlayerData_.userId == SimParamManager.jsonPlayerData.userId);
          view_.profileEasy.buttonGuild.isDisplay = (jsonPlayerData_.userId != SimParamManager.jsonPlayerData.userId) && (jsonPlayerData_.guildId != 0);

          topView_.infoButton.isDisplay = false;
          topView_.friendButton.isDisplay = false;
          topView_.premiumButton.isDisplay = false;
          topView_.alchemyButton.isDisplay = false;
          topView_.breedButton.isDisplay = false;
          topView_.rankingButton.isDisplay = false;
          topView_.widgetButton.isDisplay = false;

          foreach (var button in topView_.exploreButtons.button) {
            button.isDisplay = false;
          }

          // Only a Next change plays the open animation and spreads the characters; any other
          // change type finishes here with the controls already hidden.
          if ((int) args[0] != (int)SimWindowChangeType.Next) {
            Done();
            break;
          }

          SysUIUtil.PlayForward(detail.animeShow, "profile_detail_easy_name");
          SysUIUtil.PlayForward(view_.charas[index_].animeOpen, string.Empty);

          phase++;
          break;
        }
        case 1: {
          // Each character left of the selected one moves 180 further left and each one right
          // moves 180 further right; the selected one is skipped. Example: x of -200, 0, 200 with
          // center 0 become -380, 0, 380.
          var center = view_.charas[index_].transform.localPosition.x;
          foreach (var chara in view_.charas) {
            var v = chara.transform.localPosition;
            if (v.x < center) {
              v.x -= 180f;
            } else if (v.x > center) {
              v.x += 180f;
            } else {
              continue;
            }
            TweenPosition.Begin(chara.gameObject, 0.083333336f, v);
          }
          
          // The 0.1 second wait outlasts the tween of about 0.083 seconds, so phase 2 starts once
          // the characters have stopped.
          WaitSequence(new SimSeqWaitForSeconds(0.1f));

          phase++;
          break;
        }
        case 2: {
          Done();
          break;
        }
      }
    }

    public override void cmdInput()
    {
      switch (phase) {
        case 0:
          // Set here so later show, hide, release and destroy calls also drive the top view.
          hasTopView_ = true;

          inputResult_ = null;
          // Handlers are added before accepting presses so a press cannot be missed;
          // removeCallback_ must take off the same set.
          addCallback_();

          SimUIManager.BeginAcceptButtonPress();
          topView_.BeginAcceptButtonPress();
          phase++;
          break;
        case 1:
          // Poll order: a result set by a handler wins, then SimUIManager, then the top view; the
          // method returns each frame while all are null.
          if (inputResult_ == null) {
            inputResult_ = SimUIManager.inputResult;
            if (inputResult_ == null) {
              inputResult_ = topView_.inputResult;
              if (inputResult_ == null) {
                return;
              }
            }
          }

          // Handlers are removed before finishing so later presses cannot overwrite the result
          // already returned.
          removeCallback_();

          SimUIManager.EndAcceptButtonPress();
          topView_.EndAcceptButtonPress();
          
          Done(inputResult_);
          break;
      }
    }

    public override void cmdHide()
    {
      switch (phase) {
        case 0: {
          
          topView_.infoButton.isDisplay = true;
          topView_.friendButton.isDisplay = true;
          topView_.premiumButton.isDisplay = true;
          topView_.alchemyButton.isDisplay = true;
          topView_.breedButton.isDisplay = true;
          topView_.rankingButton.isDisplay = true;
          topView_.widgetButton.isDisplay = true;

          // Show hid every explore button, but only the one indexed by exploreIconStatus comes
          // back, and only when home data exists.
          if(SimParamManager.jsonHome != null) {
            topView_.exploreButtons.button[SimParamManager.jsonHome.exploreIconStatus].isDisplay = true;
          }
          
          if (hasTopView_) {
            WaitCommand(topView_, topView_.cmdHide, args);
          }
          
          // Only a Back change restores the name plate, ranking buttons and animations and, in
          // phase 2, the scroll view; other change types finish here.
          if ((int) args[0] != (int)SimWindowChangeType.Back) {
            Done();
            break;
          }

          var detail= view_.profileEasy;
          view_.charas[index_].showNamePlate= true;
          view_.charas[index_].showRanking  = true;
          view_.rankingButtons.button.isDisplay = true;
          view_.rankingButtons.buttonMember.isDisplay = true;

          // Name and degree are written again from the player data before the name plate shows.
          view_.charas[index_].playerName   = jsonPlayerData_.name;
          view_.charas[index_].degree.Setup(jsonPlayerData_.degreeData);

          SysUIUtil.PlayForward(detail.animeShow, "profile_detail_easy_name_out");
          SysUIUtil.PlayReverse(view_.charas[index_].animeOpen, string.Empty);
          phase++;
          break;
        }
        case 1: {
          // Mirror of the show step: the characters move 180 back toward the selected one, so
          // positions return to where show found them.
          var center = view_.charas[index_].transform.localPosition.x;
          foreach (var chara in view_.charas) {
            var v = chara.transform.localPosition;
            if (v.x < center) {
              v.x += 180f;
            } else if (v.x > center) {
              v.x -= 180f;
            } else {
              continue;
            }
            TweenPosition.Begin(chara.gameObject, 0.083333336f, v);
          }
          
          WaitSequence(new SimSeqWaitForSeconds(0.1f));

          phase++;
          break;
        }
        case 2: {
          view_.homeRanking.scrollView.enabled = true;
          view_.homeRanking.wrapContent.enabled = true;
          // WrapContent is run after scrolling is re-enabled so the cells are laid out again
          // around the current scroll position.
          view_.homeRanking.wrapContent.WrapContent();
          view_.profileEasy.gameObject.SetActive(false);
          Done();
          break;
        }
      }
    }

    public override void cmdRelease()
    {
      if (hasTopView_) {
        WaitCommand(topView_, topView_.cmdRelease, args);
      }
      Done();
    }

    /// <summary>
    /// The top view is destroyed only while hasTopView_ holds, so after a friend or character press
    /// it is left in place.
    /// </summary>
    protected override void OnDestroy()
    {
      if (hasTopView_) {
        topView_.Destroy();
        topView_ = default(SimHomeTopView);
      }

      base.OnDestroy();
    }

#region Local

    /// <summary>
    /// Every handler added here needs the matching removal in removeCallback_, or presses after the
    /// window closes would still write inputResult_.
    /// </summary>
    private void addCallback_()
    {
      topView_.leadButtons.buttonQuest.onPressOn += OnPressFriend;
      view_.profileEasy.button.onPressOn += OnPressDetail;
      view_.profileEasy.buttonEdit.onPressOn += OnPressEdit;
      view_.profileEasy.buttonGuild.onPressOn += OnPressGuild;

      foreach (var chara in view_.charas) {
        foreach (var button in chara.buttons) {
          button.onPressOn += OnPressChara;
        }
      }
    }

    private void removeCallback_()
    {
      topView_.leadButtons.buttonQuest.onPressOn -= OnPressFriend;
      view_.profileEasy.button.onPressOn -= OnPressDetail;
      view_.profileEasy.buttonEdit.onPressOn -= OnPressEdit;
      view_.profileEasy.buttonGuild.onPressOn -= OnPressGuild;

      foreach (var chara in view_.charas) {
        foreach (var button in chara.buttons) {
          button.onPressOn -= OnPressChara;
        }
      }
    }

    /// <summary>
    /// Goes Back and clears hasTopView_, so hide and release skip the top view.
    /// </summary>
    private void OnPressFriend(int buttonNo)
    {
      inputResult_ = new SimWindowInputResult {
        changeType = SimWindowChangeType.Back
      };
      hasTopView_ = false;
    }

    private void OnPressDetail(int buttonNo)
    {
      inputResult_ = new SimWindowInputResult {
        changeType = SimWindowChangeType.Next,
        nextWindow = new SimHunterDetailWindow(jsonPlayerData_, true),
      };
    }

    private void OnPressEdit(int buttonNo)
    {
      inputResult_ = new SimWindowInputResult {
        changeType = SimWindowChangeType.Next,
        nextWindow = new SimOptionProfileWindow(SimParamManager.jsonPlayerData.hunter),
      };
    }

    private void OnPressGuild(int buttonNo)
    {
      // Runs cmdGuildButton alongside the input command; its result lands in inputResult_, which
      // cmdInput picks up on its next poll.
      SelfCommandParallel(cmdGuildButton);
    }

    /// <summary>
    /// Closes the window; any character button in the carousel triggers it, whatever its number.
    /// </summary>
    private void OnPressChara(int buttonNo)
    {
      inputResult_ = new SimWindowInputResult {
        changeType = SimWindowChangeType.Close
      };
      hasTopView_ = false;
    }

    private void cmdGuildButton()
    {
      switch (phase) {
        case 0: {
          requestGuildIfo_ = new SimSeqHttpRequestGuildInfo{
            id = jsonPlayerData_.guildId,
          };
          phase++;
          break;
        }
        case 1: {
          // Phase 1 waits for the request; on failure no result is set, so cmdInput keeps waiting
          // for another press.
          if (!requestGuildIfo_.request.isDone) {
            return;
          }

          if (requestGuildIfo_.isSuccess) {
            // A guildStatus of 2 for the local player opens the guild in Browse mode; any other
            // value opens it in Request mode.
            var type = (SimParamManager.jsonPlayerData.guildStatus == 2) ? SimGuildWinodwType.Browse : SimGuildWinodwType.Request;

            inputResult_ = new SimWindowInputResult
            {
              changeType = SimWindowChangeType.Next,
              nextWindow = new SimGuildWindow(requestGuildIfo_.jsonResult, type, true)
            };
          }
          phase++;
          break;
        }
        case 2: {
          Done();
          break;
        }
      }
    }

#endregion
  }
}
