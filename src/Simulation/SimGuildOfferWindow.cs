/*
 * Drives a window that lists guild scouts the player has received and join requests the player has
 * sent. From it the player can accept, reject or cancel these one at a time or all at once, or
 * open a guild's details. OnInitialize starts the list request, cmdCreate hands both arrays to the
 * view, and cmdInput loops: it wires the cell buttons, waits for a press or an external input
 * result, unwires them, then starts one phased sub-command through SelfCommand. The sub-commands
 * share scoutGuildDatas_, joinGuildDatas_, buttonNo_ and the request fields. Each one either ends
 * with a window change, which cmdInput passes on, or lets cmdInput wire the buttons again.
 */
namespace Simulation {
  public class SimGuildOfferWindow : SimWindowBase {
    /// <summary>
    /// Which button was pressed during input; the click handlers set it and cmdInput reads it once
    /// to choose a sub-command.
    /// </summary>
    private enum ButtonPress {
      None,Ok,Reject,Cancel,AllReject,AllCancel,Detail,DetailCancel
    }
    private SimGuildOfferView view_;
    private SimWindowInputResult inputResult_;
    private SimSeqHttpRequestGuildScoutList requestScoutList_;
    /// <summary>
    /// Scout entries from the latest list response; scout cells reach them through their listIndex,
    /// not through their position in the cell list.
    /// </summary>
    private SimJsonGuildData[] scoutGuildDatas_;
    /// <summary>
    /// Join-request entries from the latest list response, indexed the same way through the join
    /// cells.
    /// </summary>
    private SimJsonGuildData[] joinGuildDatas_;
    /// <summary>
    /// Guild info request shared by both detail commands; while it is non-null no new info request
    /// is created, so cmdInput clears it before each round.
    /// </summary>
    private SimSeqHttpRequestGuildInfo requestGuildIfo_;
    private SimSeqHttpRequestGuildScoutAccept requestScoutAccept_;
    private SimSeqHttpRequestGuildScoutDelete requestScoutDelete_;
    private SimSeqHttpRequestGuildJoinRequestCancel requestJoinCancel_;

    private DRAROTEC.SysCommandRequest cmdDialogRequest_;
    private ButtonPress buttonPress_;
    /// <summary>
    /// Position of the pressed cell in cellGuilds or cellJoinGuilds as numbered by addCallback_,
    /// e.g. the third scout cell gives 2.
    /// </summary>
    private int buttonNo_;
    public SimGuildOfferWindow() {}
    /// <summary>
    /// The scout list request starts here, so it can run while the view is being built; cmdCreate
    /// waits for it.
    /// </summary>
    public override SimViewBase OnInitialize() {
      menuTitle = DRAROTEC.SysTextData.GetText("guild_recruiting");
      requestScoutList_ = new SimSeqHttpRequestGuildScoutList();
      view_ = new SimGuildOfferView();
      return view_;
    }
    public override void cmdCreate() {
      switch(phase) {
      case 0:
        // The null check lets this phase pass straight through once the list has been consumed.
        if(requestScoutList_ != null) {
          if(!requestScoutList_.request.isDone) { break; }
          scoutGuildDatas_ = requestScoutList_.jsonResult.scoutGuildData;
          joinGuildDatas_ = requestScoutList_.jsonResult.joinRequestGuildData;
          // Both arrays reach the view before its own cmdCreate runs in the next phase, so its
          // cells can be built from them.
          view_.scoutGuildDatas = scoutGuildDatas_;
          view_.joinGuildDatas = joinGuildDatas_;
          // Clearing the field marks the first fetch as used; the refresh paths later reuse it for
          // new list requests.
          requestScoutList_ = null;
        }
        ++phase;
        break;
      case 1:
        if(view != null) { WaitCommand(view,view.cmdCreate); }
        ++phase;
        break;
      case 2:
        Done();
        break;
      }
    }
    /// <summary>
    /// Input loop: phase 0 prepares, phase 100 polls for a press or an external result, and phase
    /// 101 checks what the started sub-command produced.
    /// </summary>
    public override void cmdInput() {
      switch(phase) {
      case 0:
        phase = 0;
        // Every request field is cleared so each sub-command builds a fresh request;
        // GuildInfoRequest in particular returns early while requestGuildIfo_ is set.
        inputResult_ = null;
        requestGuildIfo_ = null;
        requestScoutAccept_ = null;
        requestScoutDelete_ = null;
        requestJoinCancel_ = null;
        cmdDialogRequest_ = null;
        // addCallback_ also resets buttonPress_ and buttonNo_, so a press from the previous round
        // is not acted on again.
        addCallback_();//コールバック処理追加
        SimUIManager.BeginAcceptButtonPress();
        phase = 100;
        break;
      case 100:
        // Once a result from the UI manager is seen it is kept, so later polls cannot overwrite it
        // with null.
        if(inputResult_ == null) { inputResult_ = SimUIManager.inputResult; }
        // 操作が無いか
        if(buttonPress_== ButtonPress.None && inputResult_ == null){ return; }
        // Handlers are detached before any sub-command runs, so further taps cannot change
        // buttonPress_ or buttonNo_ while the sub-command is using them.
        removeCallback_();//コールバック処理削除
        SimUIManager.EndAcceptButtonPress();
        // An external result takes priority over a button press and ends this command with that
        // result.
        if(inputResult_ != null) {
          Done(inputResult_);
          return;
        } else {
          switch(buttonPress_) {
          case ButtonPress.None:
          default:
            break;
          case ButtonPress.Ok:      SelfCommand(cmdGuildOk); break;
          case ButtonPress.Reject:  SelfCommand(cmdGuildReject); break;
          case ButtonPress.Cancel:  SelfCommand(cmdGuildCancel); break;
          case ButtonPress.Detail:  SelfCommand(cmdGuildDetail); break;
          case ButtonPress.DetailCancel:  SelfCommand(cmdGuildDetailCancel); break;
          case ButtonPress.AllCancel:  SelfCommand(cmdGuildAllCancel); break;
          case ButtonPress.AllReject:  SelfCommand(cmdGuildAllReject); break;
          }
        }
        // Phase 101 reads the sub-command's outcome from lastRequest.
        ++phase;
        break;
      case 101:
        // Only the accept and detail commands finish with a SimWindowInputResult; the others call
        // Done with no result, which gives null here.
        inputResult_ = lastRequest == null ? null : lastRequest.result as SimWindowInputResult;
        // With no window change the loop restarts at case 0, which wires the buttons again,
        // including those of any cells rebuilt by a refresh.
        if(inputResult_ != null) { Done(inputResult_); } else { goto case 0; }
        break;
      }
    }
    public override void cmdShow() {
      // Sets up the ticker entry, then passes args[0] on to the base show command.
      SimUIManager.ticker.Setup(10095);//ギルドオファー確認 を見ました
      SelfCommand(base.cmdShow,args[0]);
      Done();
    }

    /// <summary>
    /// Accepts a scout: asks for confirmation in a dialog, sends the accept request, and on success
    /// shows a confirmation and replaces the top window with the guild home.
    /// </summary>
    private void cmdGuildOk() {
      switch(phase) {
      case 0:
        // buttonNo_ picks the cell and the cell's listIndex picks the data; e.g. cell 2 with
        // listIndex 5 reads scoutGuildDatas_[5].
        int listIndex = view_.cellGuilds[buttonNo_].listIndex;
        var data = scoutGuildDatas_[listIndex];
        cmdDialogRequest_ = new SimSeqMessageDialog(DRAROTEC.SysTextData.GetText("guild_offer_dialog01",data.name),
          new SimDialogButtonInfo{ text=DRAROTEC.SysTextData.GetText("common_no"),    color=SimDialogButtonColor.Red },
          new SimDialogButtonInfo{ text=DRAROTEC.SysTextData.GetText("common_yes"),    color=SimDialogButtonColor.Green },null
        ).request;
        ++phase;
        // Phase 1 reads the dialog's result once this wait has finished.
        WaitRequest(cmdDialogRequest_);
        break;
      case 1:
        // A result of 2 (the second, green button) sends the request and advances; 1 ends with no
        // result, so cmdInput wires the buttons again; any other value leaves the phase at 1.
        int res = (int)cmdDialogRequest_.result;
        if(res == 2){
          GuildScoutOkRequest(buttonNo_);
          ++phase;
        }else if(res == 1){
          Done();
        }
        break;
      case 2:
        // Returning here keeps the phase at 2, so the request is polled until it finishes.
        if(!requestScoutAccept_.request.isDone){ return; }
        if(requestScoutAccept_.isSuccess) {
          // Locals do not survive from one call to the next, so the entry is looked up again from
          // buttonNo_ to build the message.
          listIndex = view_.cellGuilds[buttonNo_].listIndex;
          data = scoutGuildDatas_[listIndex];
          //メッセージダイアログ閉じてください画面
          WaitSequence(SimSeqMessageDialog.CreateConfirm(DRAROTEC.SysTextData.GetText("guild_offer_answer_dialog01",data.name)));

          //「ギルド」モード内待機状態へ戻ります。
          SimParamManager.jsonGuildHome = null;  //情報破棄
          // ギルドに加入しました
          // ギルドに戻ります
          Done(new SimWindowInputResult(){ changeType = SimWindowChangeType.Top, nextWindow=new SimGuildWindow(null, SimGuildWinodwType.Home, true) });
        }else{
          // A failed request ends with no result, which returns control to the input loop.
          Done();
        }
        break;
      }
    }
    /// <summary>
    /// Rejects one scout: asks for confirmation, sends a delete request for that scout's id, shows
    /// a confirmation, then fetches both lists again and rebuilds the scout cells.
    /// </summary>
    private void cmdGuildReject() {
      switch(phase) {
      case 0:
        int listIndex = view_.cellGuilds[buttonNo_].listIndex;
        var data = scoutGuildDatas_[listIndex];
        cmdDialogRequest_ = new SimSeqMessageDialog(DRAROTEC.SysTextData.GetText("guild_offer_dialog02",data.name),
          new SimDialogButtonInfo{ text=DRAROTEC.SysTextData.GetText("common_no"),    color=SimDialogButtonColor.Red },
          new SimDialogButtonInfo{ text=DRAROTEC.SysTextData.GetText("common_yes"),    color=SimDialogButtonColor.Green },null
        ).request;
        ++phase;
        WaitRequest(cmdDialogRequest_);
        break;
      case 1:
        int res = (int)cmdDialogRequest_.result;
        if(res == 2){
          GuildScoutDeleteRequest(buttonNo_);
          ++phase;
        }else if(res == 1){
          Done();
        }
        break;
      case 2:
        if(!requestScoutDelete_.request.isDone){ return; }
        if(requestScoutDelete_.isSuccess) {
          listIndex = view_.cellGuilds[buttonNo_].listIndex;
          data = scoutGuildDatas_[listIndex];
          //完了ダイアログ + ギルドオファー一覧を更新
          WaitSequence(SimSeqMessageDialog.CreateConfirm(DRAROTEC.SysTextData.GetText("guild_offer_answer_dialog02",data.name)));
          // A new list request is started so the removed scout drops out of the list; phase 3
          // waits for it.
          requestScoutList_ = new SimSeqHttpRequestGuildScoutList();
          ++phase;
        }else{
          Done();
        }
        break;
      case 3:
        if(!requestScoutList_.request.isDone) { return; }
        // Both arrays are replaced from the new response, so the view and this window index the
        // same data.
        scoutGuildDatas_ = requestScoutList_.jsonResult.scoutGuildData;
        joinGuildDatas_ = requestScoutList_.jsonResult.joinRequestGuildData;
        view_.scoutGuildDatas = scoutGuildDatas_;
        view_.joinGuildDatas = joinGuildDatas_;
        requestScoutList_ = null;
        // Only the scout cells are rebuilt here; their buttons are wired when cmdInput returns to
        // case 0.
        WaitCommand(view_, view_.cmdCreateCell);
        Done();
        break;
      }
    }
    /// <summary>
    /// Cancels one sent join request; the flow matches cmdGuildReject but works on the join list
    /// and rebuilds the join cells.
    /// </summary>
    private void cmdGuildCancel() {
      switch(phase) {
      case 0:
        // Here buttonNo_ numbers the join cells, so it indexes cellJoinGuilds and, through
        // listIndex, joinGuildDatas_.
        int listIndex = view_.cellJoinGuilds[buttonNo_].listIndex;
        var data = joinGuildDatas_[listIndex];
        cmdDialogRequest_ = new SimSeqMessageDialog(DRAROTEC.SysTextData.GetText("guild_offer_dialog03",data.name),
          new SimDialogButtonInfo{ text=DRAROTEC.SysTextData.GetText("common_no"),    color=SimDialogButtonColor.Red },
          new SimDialogButtonInfo{ text=DRAROTEC.SysTextData.GetText("common_yes"),    color=SimDialogButtonColor.Green },null
        ).request;
        ++phase;
        WaitRequest(cmdDialogRequest_);
        break;
      case 1:
        int res = (int)cmdDialogRequest_.result;
        if(res == 2){
          GuildJoinCancelRequest(buttonNo_);
          ++phase;
        }else if(res == 1){
          Done();
        }
        break;
      case 2:
        if(!requestJoinCancel_.request.isDone){ return; }
        if(requestJoinCancel_.isSuccess) {
          listIndex = view_.cellJoinGuilds[buttonNo_].listIndex;
          data = joinGuildDatas_[listIndex];
          //完了ダイアログ + ギルドオファー一覧を更新
          WaitSequence(SimSeqMessageDialog.CreateConfirm(DRAROTEC.SysTextData.GetText("guild_offer_answer_dialog03",data.name)));
          requestScoutList_ = new SimSeqHttpRequestGuildScoutList();
          ++phase;
        }else{
          Done();
        }
        break;
      case 3:
        if(!requestScoutList_.request.isDone) { return; }
        scoutGuildDatas_ = requestScoutList_.jsonResult.scoutGuildData;
        joinGuildDatas_ = requestScoutList_.jsonResult.joinRequestGuildData;
        view_.scoutGuildDatas = scoutGuildDatas_;
        view_.joinGuildDatas = joinGuildDatas_;
        requestScoutList_ = null;
        // Join cells are rebuilt here instead of scout cells.
        WaitCommand(view_, view_.cmdCreateJoinCell);
        Done();
        break;
      }
    }
    /// <summary>
    /// Rejects every scout in a single delete request; the dialog text names no guild, since no
    /// single entry is chosen.
    /// </summary>
    private void cmdGuildAllReject() {
      switch(phase) {
      case 0:
        cmdDialogRequest_ = new SimSeqMessageDialog(DRAROTEC.SysTextData.GetText("guild_offer_dialog04"),
          new SimDialogButtonInfo{ text=DRAROTEC.SysTextData.GetText("common_no"),    color=SimDialogButtonColor.Red },
          new SimDialogButtonInfo{ text=DRAROTEC.SysTextData.GetText("common_yes"),    color=SimDialogButtonColor.Green },null
        ).request;
        ++phase;
        WaitRequest(cmdDialogRequest_);
        break;
      case 1:
        int res = (int)cmdDialogRequest_.result;
        if(res == 2){
          // Every entry in scoutGuildDatas_ is added to this one request.
          GuildScoutAllDeleteRequest(buttonNo_);
          ++phase;
        }else if(res == 1){
          Done();
        }
        break;
      case 2:
        // This command shares requestScoutDelete_ with the single reject, so the same completion
        // and success checks apply.
        if(!requestScoutDelete_.request.isDone){ return; }
        if(requestScoutDelete_.isSuccess) {
          //完了ダイアログ + ギルドオファー一覧を更新
          WaitSequence(SimSeqMessageDialog.CreateConfirm(DRAROTEC.SysTextData.GetText("guild_offer_answer_dialog04")));
          requestScoutList_ = new SimSeqHttpRequestGuildScoutList();
          ++phase;
        }else{
          Done();
        }
        break;
      case 3:
        if(!requestScoutList_.request.isDone) { return; }
        scoutGuildDatas_ = requestScoutList_.jsonResult.scoutGuildData;
        joinGuildDatas_ = requestScoutList_.jsonResult.joinRequestGuildData;
        view_.scoutGuildDatas = scoutGuildDatas_;
        view_.joinGuildDatas = joinGuildDatas_;
        requestScoutList_ = null;
        WaitCommand(view_, view_.cmdCreateCell);
        Done();
        break;
      }
    }
    /// <summary>
    /// Cancels every sent join request in a single request, then refreshes both lists and rebuilds
    /// the join cells.
    /// </summary>
    private void cmdGuildAllCancel() {
      switch(phase) {
      case 0:
        cmdDialogRequest_ = new SimSeqMessageDialog(DRAROTEC.SysTextData.GetText("guild_offer_dialog05"),
          new SimDialogButtonInfo{ text=DRAROTEC.SysTextData.GetText("common_no"),    color=SimDialogButtonColor.Red },
          new SimDialogButtonInfo{ text=DRAROTEC.SysTextData.GetText("common_yes"),    color=SimDialogButtonColor.Green },null
        ).request;
        ++phase;
        WaitRequest(cmdDialogRequest_);
        break;
      case 1:
        int res = (int)cmdDialogRequest_.result;
        if(res == 2){
          // All ids in joinGuildDatas_ go into one cancel request.
          GuildJoinAllCancelRequest(buttonNo_);
          ++phase;
        }else if(res == 1){
          Done();
        }
        break;
      case 2:
        if(!requestJoinCancel_.request.isDone){ return; }
        if(requestJoinCancel_.isSuccess) {
          //完了ダイアログ + ギルドオファー一覧を更新
          WaitSequence(SimSeqMessageDialog.CreateConfirm(DRAROTEC.SysTextData.GetText("guild_offer_answer_dialog05")));
          requestScoutList_ = new SimSeqHttpRequestGuildScoutList();
          ++phase;
        }else{
          Done();
        }
        break;
      case 3:
        if(!requestScoutList_.request.isDone) { return; }
        scoutGuildDatas_ = requestScoutList_.jsonResult.scoutGuildData;
        joinGuildDatas_ = requestScoutList_.jsonResult.joinRequestGuildData;
        view_.scoutGuildDatas = scoutGuildDatas_;
        view_.joinGuildDatas = joinGuildDatas_;
        requestScoutList_ = null;
        WaitCommand(view_, view_.cmdCreateJoinCell);
        Done();
        break;
      }
    }
    
    /// <summary>
    /// Opens a scouting guild's details: fetches its info and, on success, moves to a guild window
    /// of type Scout built from the response.
    /// </summary>
    private void cmdGuildDetail() {
      switch(phase) {
      case 0:
        // cmdInput cleared requestGuildIfo_ at the start of the round, so a fresh request is made
        // here each time.
        GuildInfoRequest(buttonNo_);
        ++phase;
        break;
      case 1:
        if(!requestGuildIfo_.request.isDone){ return; }
        if(requestGuildIfo_.isSuccess) {
          // 相手のギルド情報を表示する
          SimParamManager.jsonGuildHome = null;  //情報破棄
          // The result is stored in inputResult_ and also passed to Done; phase 101 of cmdInput
          // reads it back from lastRequest and passes it on.
          inputResult_ = new SimWindowInputResult{ changeType =SimWindowChangeType.Next,
            nextWindow = new SimGuildWindow(requestGuildIfo_.jsonResult, SimGuildWinodwType.Scout, true),
          };
          Done(inputResult_);
        } else {
          Done();
        }
        break;
      }
    }

    /// <summary>
    /// Works like cmdGuildDetail but for a guild the player has asked to join, and opens the guild
    /// window with type Cancel.
    /// </summary>
    private void cmdGuildDetailCancel() {
      switch(phase) {
      case 0:
        GuildInfoRequestCancel(buttonNo_);
        ++phase;
        break;
      case 1:
        if(!requestGuildIfo_.request.isDone){ return; }
        if(requestGuildIfo_.isSuccess) {
          // 相手のギルド情報を表示する
          SimParamManager.jsonGuildHome = null;  //情報破棄
          inputResult_ = new SimWindowInputResult{ changeType =SimWindowChangeType.Next,
            nextWindow = new SimGuildWindow(requestGuildIfo_.jsonResult, SimGuildWinodwType.Cancel, true),
          };
          Done(inputResult_);
        } else {
          Done();
        }
        break;
      }
    }

    /// <summary>
    /// Numbers the cells by their position in each list, restarting at 0 for the join cells, and
    /// hooks every button to a handler that only records the press.
    /// </summary>
    private void addCallback_() {
      buttonPress_ = ButtonPress.None;
      buttonNo_ = 0;
      int noticeNo = 0;
      foreach(var cell in view_.cellGuilds){
        cell.buttonDetail.buttonNo = noticeNo;
        // Scout cell detail buttons lead to Detail, and join cell detail buttons lead to
        // DetailCancel.
        cell.buttonDetail.onClick += OnLongTapDetail;
        cell.buttonOk.buttonNo = noticeNo;
        cell.buttonOk.onClick += OnPressOk;
        cell.buttonReject.buttonNo = noticeNo;
        cell.buttonReject.onClick += OnPressReject;
        ++noticeNo;
      }
      noticeNo = 0;
      foreach(var cell in view_.cellJoinGuilds){
        cell.buttonDetail.buttonNo = noticeNo;
        cell.buttonDetail.onClick += OnClickDetail;
        cell.buttonCancel.buttonNo = noticeNo;
        cell.buttonCancel.onClick += OnPressCancel;
        ++noticeNo;
      }
      view_.allCancelButton.allButton.onPressOn += OnPressAllCancel;
      view_.allRejectButton.allButton.onPressOn += OnPressAllReject;
      // Tab buttons act at once through OnPressTab and never set buttonPress_, so switching tabs
      // does not end the input wait.
      foreach(var cell in view_.guildTab.tabButton){
        cell.button.onPressOn += OnPressTab;
      }
    }
    /// <summary>
    /// Detaches exactly what addCallback_ attached; if this were skipped, the next addCallback_
    /// would attach each handler a second time and a single press would fire twice.
    /// </summary>
    private void removeCallback_() {
      foreach(var cell in view_.cellGuilds){
        cell.buttonDetail.onClick -= OnLongTapDetail;
        cell.buttonOk.onClick -= OnPressOk;
        cell.buttonReject.onClick -= OnPressReject;
      }
      foreach(var cell in view_.cellJoinGuilds){
        cell.buttonDetail.onClick -= OnClickDetail;
        cell.buttonCancel.onClick -= OnPressCancel;
      }
      view_.allCancelButton.allButton.onPressOn -= OnPressAllCancel;
      view_.allRejectButton.allButton.onPressOn -= OnPressAllReject;
      foreach(var cell in view_.guildTab.tabButton){
        cell.button.onPressOn -= OnPressTab;
      }
    }
    /// <summary>
    /// Tab 0 shows the scout list with the all-reject button and tab 1 shows the join list with the
    /// all-cancel button; any other number only reaches guildTab.Setup.
    /// </summary>
    private void OnPressTab(int buttonNo) {
      if(buttonNo == 0){
        view_.scoutScrollView.gameObject.SetActive(true);
        view_.joinScrollView.gameObject.SetActive(false);
        view_.allRejectButton.allButton.isDisplay = true;
        view_.allCancelButton.allButton.isDisplay = false;
      }else if(buttonNo == 1){
        view_.scoutScrollView.gameObject.SetActive(false);
        view_.joinScrollView.gameObject.SetActive(true);
        view_.allRejectButton.allButton.isDisplay = false;
        view_.allCancelButton.allButton.isDisplay = true;
      }
      view_.guildTab.Setup(buttonNo);
    }
    /// <summary>
    /// These handlers only record the button and the cell; cmdInput acts on them the next time it
    /// polls.
    /// </summary>
    private void OnPressOk(int buttonNo) { buttonNo_ = buttonNo; buttonPress_ = ButtonPress.Ok; }
    private void OnPressReject(int buttonNo) { buttonNo_ = buttonNo; buttonPress_ = ButtonPress.Reject; }
    private void OnPressCancel(int buttonNo) { buttonNo_ = buttonNo; buttonPress_ = ButtonPress.Cancel; }

    private void OnLongTapDetail(int buttonNo) { buttonNo_ = buttonNo; buttonPress_ = ButtonPress.Detail; }
    private void OnClickDetail(int buttonNo) { buttonNo_ = buttonNo; buttonPress_ = ButtonPress.DetailCancel; }

    /// <summary>
    /// The number from the all buttons is stored, but the all-commands do not use it to index any
    /// cell.
    /// </summary>
    private void OnPressAllCancel(int buttonNo) { buttonNo_ = buttonNo; buttonPress_ = ButtonPress.AllCancel; }
    private void OnPressAllReject(int buttonNo) { buttonNo_ = buttonNo; buttonPress_ = ButtonPress.AllReject; }

    /// <summary>
    /// Finds the scout guild id through the cell's listIndex; the null guard stops a pending
    /// request from being replaced.
    /// </summary>
    private void GuildInfoRequest(int buttonNo) {
      if(requestGuildIfo_ != null){ return; }
      //guild id
      int listIndex = view_.cellGuilds[buttonNo].listIndex;
      requestGuildIfo_ = new SimSeqHttpRequestGuildInfo(){ id=scoutGuildDatas_[listIndex].id };
    }
    /// <summary>
    /// Same lookup as GuildInfoRequest, but through the join cells and joinGuildDatas_.
    /// </summary>
    private void GuildInfoRequestCancel(int buttonNo) {
      if(requestGuildIfo_ != null){ return; }
      int listIndex = view_.cellJoinGuilds[buttonNo].listIndex;
      requestGuildIfo_ = new SimSeqHttpRequestGuildInfo(){ id=joinGuildDatas_[listIndex].id };
    }
    private void GuildScoutOkRequest(int buttonNo) {
      //guild id
      int listIndex = view_.cellGuilds[buttonNo].listIndex;
      requestScoutAccept_ = new SimSeqHttpRequestGuildScoutAccept(){ id=scoutGuildDatas_[listIndex].id };
    }
    private void GuildScoutDeleteRequest(int buttonNo) {
      //guild id
      int listIndex = view_.cellGuilds[buttonNo].listIndex;
      // The id is sent as a string form field, so one request can carry several ids, as the
      // all-reject variant does.
      requestScoutDelete_ = new SimSeqHttpRequestGuildScoutDelete();
      requestScoutDelete_.AddField("id",scoutGuildDatas_[listIndex].id.ToString());
    }
    /// <summary>
    /// With an empty scout list the request carries no id field at all.
    /// </summary>
    private void GuildScoutAllDeleteRequest(int buttonNo) {
      requestScoutDelete_ = new SimSeqHttpRequestGuildScoutDelete();
      foreach(var guildData in scoutGuildDatas_){
        requestScoutDelete_.AddField("id",guildData.id.ToString());
      }
    }
    private void GuildJoinCancelRequest(int buttonNo) {
      //guild id
      int listIndex = view_.cellJoinGuilds[buttonNo].listIndex;
      requestJoinCancel_ = new SimSeqHttpRequestGuildJoinRequestCancel();
      requestJoinCancel_.AddField("id",joinGuildDatas_[listIndex].id.ToString());
    }
    /// <summary>
    /// With an empty join list the request carries no id field at all.
    /// </summary>
    private void GuildJoinAllCancelRequest(int buttonNo) {
      requestJoinCancel_ = new SimSeqHttpRequestGuildJoinRequestCancel();
      foreach(var guildData in joinGuildDatas_){
        requestJoinCancel_.AddField("id",guildData.id.ToString());
      }
    }
  }
}
