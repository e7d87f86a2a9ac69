/*
 * Shows a list of quest rooms near the device and turns the player's choice into a window change.
 * cmdShow first gets a location, then requests the room list for that position and builds one cell
 * per room. If the location fails, it builds empty cells instead. cmdInput attaches button
 * handlers, then polls until a handler or the UI produces a result. It then either reloads the
 * list, waits on a parallel sub-command, or finishes with that result. The handlers only record
 * state in inputResult_, reload_, subRequest_ and openDialog_, and read rooms from httpRequest_,
 * so the list request must have succeeded while the cells are live.
 */
namespace Simulation
{
    public class SimQuestRoomSearchWindow : SimWindowBase
    {
        private SimQuestRoomSearchView view_;

        private SimWindowInputResult inputResult_;

        /// <summary>
        /// Last room-list request; handlers index its jsonResult.room through each cell's
        /// listIndex.
        /// </summary>
        private SimSeqHttpRequestQuestRoomList httpRequest_;
        /// <summary>
        /// Set by the reload button or by a returning requirement dialog; cmdInput checks it before
        /// subRequest_ and inputResult_.
        /// </summary>
        private bool reload_;

        private SimSeqGetLocationAcceptUserDeny location_;
        private SimLocationResult locationResult_;

        /// <summary>
        /// Parallel command started for a questType 6 room; cmdInput waits on it in case 200.
        /// </summary>
        private DRAROTEC.SysCommandRequest subRequest_;

        /// <summary>
        /// Marks that the requirement dialog was opened, so the next pass through cmdInput phase 0
        /// reloads the list with the new filter.
        /// </summary>
        private bool openDialog_;
		private bool gvg_;
        /// <summary>
        /// The gvg flag goes to the view, to every list request, and to the call source of the deck
        /// select window.
        /// </summary>
        public SimQuestRoomSearchWindow(bool gvg = false)
        {
            this.gvg_ = gvg;
        }

        public override SimViewBase OnInitialize()
        {
            this.menuTitle = DRAROTEC.SysTextData.GetText("title_quest_room_select");
            this.bookmark = true;
            this.SetBGM("bgm_sim_quest");
            this.bgType = SimBGType.BgQuestEvent;

            // choice survives only if sustain_choice was also set, and sustain_choice is then
            // cleared, so a kept choice lasts for one initialisation. For example, choice true
            // with sustain_choice false gives choice false.
            SimQuestRequirement.choice          = (SimQuestRequirement.choice && SimQuestRequirement.sustain_choice);
            SimQuestRequirement.sustain_choice  = false;

            this.view_ = new SimQuestRoomSearchView(gvg_);
            return this.view_;
        }


        public override void cmdShow()
        {
            switch(this.phase){
            case 0:
                this.phase = 0;
                SimUIManager.ticker.Setup(10028);
                this.location_ = new SimSeqGetLocationAcceptUserDeny();
                // The phase advances after starting the sequence, so the next call reads the
                // location result in case 1.
                this.WaitSequence(this.location_);
                ++this.phase;
                return;

            case 1:
                this.locationResult_ = (SimLocationResult)(this.location_.request.result);
                if(!this.locationResult_.succeed){
                    // A failed location skips the list request and shows empty cells.
                    goto case 100;
                }
                goto case 200;
            
            case 200:
                // Reached by goto from case 1, so the phase is set explicitly before being
                // advanced to 201.
                this.phase = 200;
                this.httpRequest_ = this.CreateHttpRequest(this.locationResult_);
                ++this.phase;
                return;

            case 201:
                // Polled on every call until the request completes.
                if(!this.httpRequest_.request.isDone){
                    return;
                }
                // Response code 160004 abandons the list and replaces the stack with the guild
                // home window.
                if(SimHttpUtil.GetResCode(this.httpRequest_.request) == 160004){
                    this.Done(new SimWindowInputResult(){
                        changeType = SimWindowChangeType.Top,
                        nextWindow = new SimGuildWindow(null, SimGuildWinodwType.Home, false)
                    });
                    return;
                }
                if(this.httpRequest_.isFail){
                    // A failed request is recreated and the phase stays at 201, so the list is
                    // retried with no limit.
                    this.httpRequest_ = this.CreateHttpRequest(this.locationResult_);
                }else{
                    // The phase advances even when there is no view to fill.
                    if(this.view_ != null){
                        this.WaitCommand(this.view_, this.view_.cmdCreateCell, (object)this.httpRequest_.jsonResult.room);
                    }
                    ++this.phase;
                }
                return;

            case 202:
                // The base show runs only after the cells exist; case 203 then finishes.
                this.SelfCommand(base.cmdShow, this.args);
                ++this.phase;
                return;

            case 203:
                this.Done(null);
                return;


            case 100:
                this.phase = 100;
                if(this.view_ != null){
                    // The fallback path builds cells with no room data and then shows the window
                    // the same way as the success path.
                    this.WaitCommand(this.view_, this.view_.cmdCreateCell);
                }
                ++this.phase;
                return;
        
            case 101:
                this.SelfCommand(base.cmdShow, this.args);
                ++this.phase;
                return;
            
            case 102:
                this.Done(null);
                return;
            }
        }

        public override void cmdInput()
        {
            switch(this.phase){
            case 0:
                this.phase = 0;
            
                // Plays a tutorial scenario when the multi-mission flag at index 1 is set.
                this.MultiTutorialSetup();

                this.inputResult_ = null;
                this.subRequest_  = null;
                // addCallback_ clears reload_, so the openDialog_ conversion below must come after
                // it or the reload would be lost.
                this.addCallback_();

                if(this.openDialog_){
                    this.openDialog_  = false;
                    this.reload_ = true;
                }

                SimUIManager.BeginAcceptButtonPress();
                ++this.phase;
                break;
            
            case 1:
                // The UI input is polled only while no handler has set a reload, a result or a
                // sub-request. Otherwise the recorded value is used directly.
                if(this.reload_ == false && this.inputResult_ == null && this.subRequest_ == null){
                    this.inputResult_ = SimUIManager.inputResult;
                    if(this.inputResult_ == null){
                        return;
                    }
                }
                // Runs before the handlers are removed and the button press ends. Every path below
                // leaves the handlers detached until phase 0 adds them again.
                this.MultiTutorialBack();
                this.removeCallback_();

                SimUIManager.EndAcceptButtonPress();

                // Priority is reload, then sub-request, then plain result.
                if(this.reload_){
                    goto case 100;
                }
                if(this.subRequest_ != null){
                    goto case 200;
                }
                this.Done(this.inputResult_);
                return;

            case 100:
                this.phase = 100;
                this.location_ = new SimSeqGetLocationAcceptUserDeny();
                this.WaitSequence(this.location_);
                ++this.phase;
                return;

            case 101:
                this.locationResult_ = (SimLocationResult)(this.location_.request.result);
                if(!this.locationResult_.succeed){
                    // On location failure, empty cells are built and the phase returns to 0, so
                    // handlers are attached to the new cells.
                    this.WaitCommand(this.view_, this.view_.cmdCreateCell);
                    this.phase = 0;
                    return;
                }
                this.httpRequest_ = this.CreateHttpRequest(this.locationResult_);
                ++this.phase;
                return;

            case 102:
                if(!this.httpRequest_.request.isDone){
                    return;
                }

                // Same guild redirect as in cmdShow.
                if(SimHttpUtil.GetResCode(this.httpRequest_.request) == 160004){
                    this.Done(new SimWindowInputResult(){
                        changeType = SimWindowChangeType.Top,
                        nextWindow = new SimGuildWindow(null, SimGuildWinodwType.Home, false)
                    });
                    return;
                }
                if(this.httpRequest_.isFail){
                    // On failure both the location and the list are fetched again.
                    goto case 100;
                }else{
                    this.WaitCommand(this.view_, this.view_.cmdCreateCell, (object)this.httpRequest_.jsonResult.room);
                    ++this.phase;
                }
                return;

            case 103:
                // New cells were built, so the phase restarts at 0 to attach handlers to them.
                goto case 0;

            case 200:
                this.phase = 200;
                this.WaitRequest(this.subRequest_);
                ++this.phase;
                return;

            case 201:
                // A null result, such as a declined dialog, returns to phase 0 and waits for input
                // again.
                this.inputResult_ = this.lastRequest.result as SimWindowInputResult;
                if(this.inputResult_ != null){
                    this.Done(this.inputResult_);
                    return;
                }
                goto case 0;
            }
        }

        private void cmdAdventSuper()
        {
            switch(this.phase){
            case 0:
                // Asks a yes/no question. args[0] is the room passed by OnPressFriend.
                this.WaitSequence(
                    SimSeqMessageDialog.CreateYesNo(
                        DRAROTEC.SysTextData.GetText("advent_dialog_advent_super"),
                        panelId: DRAROTEC.SysUIPanelId.Dialog
                    )
                );
                ++this.phase;
                break;

            case 1:
                // A result of 2 opens deck select for the room. Any other result finishes with
                // null, which sends cmdInput back to phase 0.
                if((int)this.lastRequest.result == 2)
                {
                    this.Done(
                        new SimWindowInputResult(){
                            changeType = SimWindowChangeType.Next,
                            nextWindow = new SimQuestDeckSelectGuestWindow((SimJsonQuestRoomData)this.args[0], false, SimCallFrom.AdventQuest)
                        }
                    );
                }
                else
                {
                    this.Done(null);
                }
                break;
            }
        }

        private void addCallback_()
        {
            // buttonNo is the cell's position in cellFriends. The handlers map it to the room
            // through listIndex.
            int index = 0;
            foreach(var info in this.view_.cellFriends)
            {
                info.button.buttonNo = index;
                info.button.onClick += this.OnPressFriend;
                info.button.onLongTap += this.OnLongTapFriend;

                info.buttonRoomGuildInfo.buttonNo = index;
                info.buttonRoomGuildInfo.onClick += this.OnClickGuild;
                ++index;
            }

            if(this.view_.requirement != null){
                this.view_.requirement.button.onPressOn += this.OnPressRequirement;
                this.view_.requirement.buttonCheck.onPressOn+=this.OnPressRequirementCheck;
            }
            
            this.view_.buttonReload.onPressOn += this.OnPressReload;

            // Cleared here so a reload flag left over from earlier input does not trigger again.
            this.reload_ = false;
        }

        /// <summary>
        /// Must unsubscribe exactly what addCallback_ subscribed, or handlers would fire more than
        /// once after the next phase 0.
        /// </summary>
        private void removeCallback_()
        {
            foreach(var info in this.view_.cellFriends){
                info.button.onClick -= this.OnPressFriend;
                info.button.onLongTap -= this.OnLongTapFriend;
                info.buttonRoomGuildInfo.onClick -= this.OnClickGuild;
            }

            if(this.view_.requirement != null){
                this.view_.requirement.button.onPressOn -= this.OnPressRequirement;
                this.view_.requirement.buttonCheck.onPressOn-=this.OnPressRequirementCheck;
            }
            
            this.view_.buttonReload.onPressOn -= this.OnPressReload;
        }

        private void OnPressFriend(int buttonNo)
        {
            // The cell position is translated to the room index, since the two can differ.
            var cellIndex = this.view_.cellFriends[buttonNo].listIndex;
            SimJsonQuestRoomData room = this.httpRequest_.jsonResult.room[cellIndex];

            if(room.questType == 6){             // Adventure Super
                this.subRequest_ = this.SelfCommandParallel(this.cmdAdventSuper, room);
            }else{
                this.inputResult_ = new SimWindowInputResult(){
                    changeType = SimWindowChangeType.Next,
                    nextWindow = new SimQuestDeckSelectGuestWindow(room, false, this.gvg_ ? SimCallFrom.GvG : SimCallFrom.FriendQuest)
                };
                // Leaving for deck select clears the multi-mission tutorial flag at index 1.
                if(SimParamManager.isSelectMultiMission != null) {
                    SimParamManager.isSelectMultiMission[1] = false;
                }
            }
        }

        private void OnLongTapFriend(int buttonNo)
        {
            var cellIndex = this.view_.cellFriends[buttonNo].listIndex;
            SimJsonQuestRoomData room = this.httpRequest_.jsonResult.room[cellIndex];

            // A long tap opens the room owner's detail window instead of joining the room.
            this.inputResult_ = new SimWindowInputResult(){
                changeType = SimWindowChangeType.Next,
                nextWindow = new SimHunterDetailWindow(room.player ,true)
            };

        }

        private void OnPressReload(int buttonNo)
        {
            this.reload_ = true;
        }

        private void OnPressRequirement(int buttonNo)
        {
            if(view_.requirement != null){
				view_.requirement.check = true;
            }
            
            // The recorded open result makes cmdInput finish. When this window runs phase 0 again,
            // openDialog_ turns into a reload.
            this.openDialog_ = true;
            
            this.inputResult_ = new SimWindowInputResult(){
                changeType  = SimWindowChangeType.Open,
                nextWindow  = new SimQuestRequirementSelectDialogWindow()
            };
        }

        private void OnPressRequirementCheck(int buttonNo)
        {
            if(view_.requirement != null){
            	// Only flips the view's check flag; no request is made until a reload.
            	view_.requirement.check = !view_.requirement.check;
			}
        }
        
        //  専用の呼び出し
        private void MultiTutorialSetup()
        {
            // Does nothing unless the multi-mission flag at index 1 is set.
            if(SimParamManager.isSelectMultiMission == null || !SimParamManager.isSelectMultiMission[1]) { return; }

            // The scenario depends on whether a room list exists and has at least one room. Before
            // any list is fetched, the second scenario is used.
            if(this.httpRequest_ != null && this.httpRequest_.jsonResult.room.Length > 0) {
                this.WaitSequence(new SimSeqScenario(302000));
            }else {
                this.WaitSequence(new SimSeqScenario(301000));
            }
        }

        //  次に進んでいない場合専用呼び出し解除
        private void MultiTutorialBack()
        {
            // Without a result, for example on reload, the flag is left as is.
            if(inputResult_ == null) { return; }

            // The flag is cleared unless the result moves to the next window with select equal to
            // 0.
            if(!(inputResult_.changeType == SimWindowChangeType.Next && (int)inputResult_.select == 0)) {
                if(SimParamManager.isSelectMultiMission != null) {
                    SimParamManager.isSelectMultiMission[1] = false;
                }
            }
        }

        private SimSeqHttpRequestQuestRoomList CreateHttpRequest(SimLocationResult location)
        {
			// Without requirement filtering, or in GvG mode, only the position and the gvg flag
			// are sent. Latitude goes into pos_x and longitude into pos_y.
			if(!view_.useRequirement || this.gvg_){
                return new SimSeqHttpRequestQuestRoomList{
                    pos_x = this.locationResult_.latitude,
                    pos_y = this.locationResult_.longitude,
					gvg = this.gvg_ ? 1 : 0,
                };
			}

            var request = new SimSeqHttpRequestQuestRoomList{
                pos_x           = this.locationResult_.latitude,
                pos_y           = this.locationResult_.longitude,
                locked          = SimQuestRequirement.GetLockedExclude()        ? 1 : 0,
                continueLimit   = SimQuestRequirement.GetContinueLimitExclude() ? 1 : 0,
                auto            = SimQuestRequirement.GetAutoExclude()          ? 1 : 0,
				gvg = this.gvg_ ? 1 : 0,
            };

            // Adds one field per chosen id under a repeated name. For example, chosen requirements
            // 3 and 7 add two "requirement" fields.
            if(SimQuestRequirement.choice){
                foreach(var requirementData in SimParamManager.jsonGameBaseData.requirementBase){
                    if(SimQuestRequirement.GetRequirementChoice(requirementData.id)){
                        request.AddField("requirement", requirementData.id.ToString());
                    }
                }

                foreach(var requirementData in SimParamManager.jsonGameBaseData.questCategoryBase){
                    if(SimQuestRequirement.GetCategoryChoice(requirementData.id)){
                        request.AddField("category", requirementData.id.ToString());
                    }
                }
            }

            return request;
        }

        private void OnClickGuild(int buttonNo)
        {
            var listIndex = this.view_.cellFriends[buttonNo].listIndex;
            var guildId = this.httpRequest_.jsonResult.room[listIndex].player.guildId;

            // The guild lookup runs in parallel with the input loop.
            this.SelfCommandParallel(cmdGuildButton, guildId);
        }

        private SimSeqHttpRequestGuildInfo requestGuildInfo_;
        private void cmdGuildButton()
        {
            switch(this.phase){
            case 0:
                var guildId = (int)this.args[0];

                this.requestGuildInfo_ = new SimSeqHttpRequestGuildInfo{
                    id = guildId
                };

                ++this.phase;
                break;

            case 1:
                // Polled until the guild info request completes.
                if(!requestGuildInfo_.request.isDone){
                    return;
                }
                // On success, the browse window becomes the input result that cmdInput phase 1
                // picks up. On failure, nothing is recorded and input continues.
                if(requestGuildInfo_.isSuccess){
                    this.inputResult_ = new SimWindowInputResult(){
                        changeType = SimWindowChangeType.Next,
                        nextWindow = new SimGuildWindow(this.requestGuildInfo_.jsonResult, SimGuildWinodwType.Browse, true)
                    };    
                }
                ++this.phase;
                break;

            case 2:
                // Done(null) finishes only this parallel command, not the window.
                this.Done(null);
                break;
            }
        }
    }
}
