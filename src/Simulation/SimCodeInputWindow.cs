/*
 * Window that titles itself from the text table and drives creation and code entry through
 * SimCodeInputView. cmdCreate waits for the view's own cmdCreate before finishing. cmdInput
 * subscribes OnPressOK to the view's OK button and opens button acceptance, then polls on each
 * call. If a command request is stored, it waits on the request and finishes with the request's
 * result. Otherwise it finishes once SimUIManager offers an input result. On both paths the
 * callback is removed and acceptance is ended before finishing.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation {
public class SimCodeInputWindow : SimWindowBase {
  const int DEPTH_BACK = -100;

  private SimCodeInputView view_;
  private SysCommandRequest cmdRequest_;
  private SimWindowInputResult inputResult_;
  
  private SimSeqHttpRequestGetEquipData equipData_;

  // 初期化.
  public override SimViewBase OnInitialize(){
    // OnInitialize must run before cmdCreate and cmdInput, since both reach the view through the
    // view_ created here.
    menuTitle = SysTextData.GetText("option_inputcode");
    
    view_ = new SimCodeInputView();
    return view_;
  }
  
  // 作成.
  public override void cmdCreate(){
    switch (phase) {
    case 0:
      WaitCommand(view_, view_.cmdCreate);
      ++phase;
      break;
      
    case 1:
      Done();
      break;
    }
  }

  // 入力実行.
  public override void cmdInput(){
    switch (phase) {
    case 0:
      // Results from an earlier input are cleared so that a stale result or request cannot end
      // this run at once.
      phase = 0;
      inputResult_ = null;
      cmdRequest_ = null;
    addCallback_();
    SimUIManager.BeginAcceptButtonPress();
      ++phase;
      break;
      
    case 1:
    case 100:
      // A stored request takes priority over the button result. This branch sets phase to 100 and
      // then 101, so the next call reads the request's result in case 101.
      if (phase == 100 || cmdRequest_ != null) {
        phase = 100;
        removeCallback_();		//OK押下後なので.
        SimUIManager.EndAcceptButtonPress();
        WaitRequest(cmdRequest_);
        ++phase;
        break;
      }
      if (inputResult_ == null) {
        // 入力結果が無ければボタン待ち.
        inputResult_ = SimUIManager.inputResult;
        if (inputResult_ == null) {
          return;
        }
      }
      removeCallback_();    //OK押下後なので.
    SimUIManager.EndAcceptButtonPress();
      Done(inputResult_);
      break;
      
    case 101:
      // If the result is not a SimWindowInputResult, Done is not called and phase stays at 101, so
      // this check repeats on the next call.
      inputResult_ = cmdRequest_.result as SimWindowInputResult;
      if (inputResult_ != null) {
        Done(inputResult_);
      }
      break;
    }
  }

  // 表示.
  public override void cmdShow(){
    SimUIManager.ticker.Setup(10018);
    SelfCommand(base.cmdShow, args[0]);
    Done();
  }

  // ボタンを押したときのコールバック追加.
  private void addCallback_(){
    // Must be paired with removeCallback_; otherwise OnPressOK stays subscribed to the button
    // after the input step ends.
    view_.codeInput.okButton.onPressOn += OnPressOK;
  }

  // ボタンを押したときのコールバック除去.
  private void removeCallback_(){
    view_.codeInput.okButton.onPressOn -= OnPressOK;
  }

  // OKボタンが押された時.
  private void OnPressOK(int buttonNo){
    
  }
}
}
