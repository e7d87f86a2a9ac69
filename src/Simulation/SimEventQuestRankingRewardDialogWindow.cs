/*
 * Runs the event quest ranking reward dialog: it hands the point, time and guild reward lists to
 * its view, waits for the view to build, then runs an input loop. Each loop subscribes to the OK
 * and tab buttons and polls for a press, Escape or a global input result, then unsubscribes. It
 * then either runs a tab change and loops again, or plays the closing animation and finishes with
 * a Close result.
 */
using UnityEngine;

namespace Simulation
{
public class SimEventQuestRankingRewardDialogWindow : SimWindowBase
{
  private SimJsonGvGRewardData[]			pointRewardData_;
  private SimJsonGvGRewardData[]			timeRewardData_;
  private SimJsonGvGRewardData[]			guildRewardData_;
  private SimEventQuestRankingRewardDialogView view_;
  private SimWindowInputResult				inputResult_;
  private ButtonPress						buttonPress_;
  private int								buttonNo_;
  
	/// <summary>
	/// コンストラクタ.
	/// </summary>
	public SimEventQuestRankingRewardDialogWindow(SimJsonGvGRewardData[] pointRewardData, SimJsonGvGRewardData[] timeRewardData, SimJsonGvGRewardData[] guildRewardData)
  {
	pointRewardData_					= pointRewardData;
	timeRewardData_						= timeRewardData;
	guildRewardData_					= guildRewardData;
  }
  
  /// <summary>
  /// 初期化.
  /// </summary>
  public override SimViewBase OnInitialize()
  {
    // The view is created here and filled in cmdCreate, so cmdCreate must follow OnInitialize.
    view_								= new SimEventQuestRankingRewardDialogView();
    return  view_;
  }
  
  /// <summary>
  /// 作成.
  /// </summary>
  public override void cmdCreate()
  {
    switch(phase)
    {
      case 0:
      {
		// Data goes to the view before its cmdCreate runs, because that command's setup phase
		// reads the point list.
		view_.pointRewardData		    = pointRewardData_;
        view_.timeRewardData		    = timeRewardData_;
        view_.guildRewardData		    = guildRewardData_;
		
        phase++;
      }
      break;

      case 1:
      {
        // Hands off to the view's cmdCreate through WaitCommand before moving to phase 2.
        WaitCommand(view_, view_.cmdCreate);
        phase++;
      }
      break;
      
      case 2:
      {
        Done();
      }
      break;
    }
  }
  
  /// <summary>
  /// 入力.
  /// </summary>
  public override void cmdInput()
  {
    switch(phase)
    {
      case 0:
      {
        phase						    = 0;
        inputResult_				    = null;
        
        // addCallback_ also resets the last press to None, so a press from the previous loop
        // cannot fire again.
        addCallback_();
        
        SimUIManager.BeginAcceptButtonPress();
        view_.ResetScroll();
        phase++;
      }
      break;

      case 1:
      {
        // 戻るキーを押した？
        if(Input.GetKeyDown(KeyCode.Escape))
        {
          // Escape is handled as an OK press with button number 0, so it closes the dialog the
          // same way.
          OnPressOk(0);
        }
        
        // 入力受付.
        if(inputResult_ == null)
        {
          // A result already taken is kept; only a null result is refreshed from SimUIManager.
          inputResult_				    = SimUIManager.inputResult;
        }
        
        // ボタンが押されていない.
        if(buttonPress_ == ButtonPress.None && inputResult_ == null)
        {
          // Nothing has happened yet, so stay in phase 1 and poll again on the next call.
          return;
        }
        
        // Callbacks are removed before acting, pairing with addCallback_ so each loop holds
        // exactly one subscription per button.
        removeCallback_();
        SimUIManager.EndAcceptButtonPress();
        
        // A global input result wins over a button press in the same call and ends the command at
        // once.
        if(inputResult_ != null)
        {
          Done(inputResult_);
          return;
        }
        
        switch(buttonPress_)
        {
          case ButtonPress.None:
          {
          }
          break;
          
          case ButtonPress.Tab:
          {
            // buttonNo_ is forwarded as the tab number that the view's cmdTabChange switches on.
            SelfCommand(cmdTabChange, buttonNo_);
          }
          break;
        
          case ButtonPress.Ok:
          {
            SelfCommand(cmdDiaLogEnd, buttonNo_);
          }
          break;
        }
        
        phase							= 100;
      }
      break;

      case 100:
      {
        // Only cmdDiaLogEnd produces a result, the Close result. A tab change finishes with none,
        // so phase returns to 0 and a new input loop starts.
        inputResult_					= (lastRequest == null ? null : lastRequest.result as SimWindowInputResult);
		if(inputResult_ != null)
        {
          Done(inputResult_);
          return;
        }
        
        phase							= 0;
      }
      break;
    }
  }
  
  /// <summary>
  /// 表示.
  /// </summary>
  public override void cmdShow()
  {
    SelfCommand(base.cmdShow, args[0]);
    
    Done();
  }
  
  /// <summary>
  /// タブ変更.
  /// </summary>
  private void cmdTabChange()
  {
    switch(phase)
    {
      case 0:
      {
        WaitCommand(view_, view_.cmdTabChange, args[0]);
        phase						= 1;
      }
      break;
      
      case 1:
      {
        Done();
      }
      break;
    }
  }
  
  /// <summary>
  /// ダイアログ終了.
  /// </summary>
  private void cmdDiaLogEnd()
  {
    switch(phase)
    {
      case 0:
      {
        // Plays the dialog animation backwards; phase 1 waits for it to stop before closing.
        DRAROTEC.SysUIUtil.PlayReverse(view_.rewardDialog.anime, string.Empty);

        phase						= 1;
      }
      break;

      case 1:
      {
        if(view_.rewardDialog.anime.isPlaying)
        {
          return;
        }

        // The result is stored in inputResult_ as well as passed to Done.
        var result					= inputResult_ = new SimWindowInputResult();
        result.changeType			= SimWindowChangeType.Close;          
          
        Done(result);
      }
      break;
    }
  }

	/// <summary>
	/// 解放.
	/// </summary>
	public override void cmdRelease()
	{
		// Clears the shared SimParamManager.jsonItemGet before the base release runs.
		SimParamManager.jsonItemGet	= null;
		base.cmdRelease();
	}
  
  //------------------------------------------------------------.
  //	タブ.
  //------------------------------------------------------------.
  private enum ButtonPress
  {
    None,
    
    Tab,
    Ok,
  }
  
  private void addCallback_()
  {
    // Press state is reset here and not in removeCallback_, so the value read after unsubscribing
    // is still the press that ended the loop.
    buttonPress_						= ButtonPress.None;
    buttonNo_							= 0;
    
    view_.rewardDialog.buttonOk.onPressOn	+= OnPressOk;
    for(int i = 0; i < view_.rewardDialog.buttonTab.Length; i ++ )
    {
      view_.rewardDialog.buttonTab[i].button.onPressOn += OnPressTab;
    }
  }
  
  private void removeCallback_()
  {
    view_.rewardDialog.buttonOk.onPressOn	-= OnPressOk;
    for(int i = 0; i < view_.rewardDialog.buttonTab.Length; i ++ )
    {
      view_.rewardDialog.buttonTab[i].button.onPressOn-= OnPressTab;
    }
  }
  
  /// <summary>
  /// タブ押された.
  /// </summary>
  private void OnPressTab(int buttonNo)
  {
    buttonPress_						= ButtonPress.Tab;
    buttonNo_							= buttonNo;
  }
  
  /// <summary>
  /// オーケー押された.
  /// </summary>
  private void OnPressOk(int buttonNo)
  {
    buttonPress_						= ButtonPress.Ok;
    buttonNo_							= buttonNo;
  }
}
}
