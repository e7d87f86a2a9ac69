/*
 * Runs the face-selection window as phased commands. It fetches the face list (and, outside the
 * tutorial, the main deck number) and hands the list to its view. It then loops on input, copying
 * the view's current face and gender each frame into the slot of the selected hunter. Pressing
 * decide opens a yes/no dialog; confirming sends one face-set request in the tutorial, or one
 * request per changed slot otherwise. On success it writes the choices into the locally held
 * player and deck data, while a failed request or a declined dialog returns to the input loop.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
    public class SimFaceSelectWindow : SimWindowBase
    {
        private SimFaceSelectView           view_           = null;
        private SimWindowInputResult        inputResult_    = null;
        private SysCommandRequest           cmdRequest_     = null;

        private SimSeqHttpRequestOptionFaceList equipRequest_ = null;
        private SimSeqHttpRequestFaceList   equipTutorialRequest_ = null;
        private SimSeqHttpRequestFaceSet    setTutorialRequest_ = null;
        /// <summary>
        /// One entry per deck position, created only for a position whose face or gender changed;
        /// null entries are skipped while waiting.
        /// </summary>
        SimSeqHttpRequestOptionFaceSet[]    setRequest_     = new SimSeqHttpRequestOptionFaceSet[SimConsts.MAX_DECK_NUM];    

        /// <summary>
        /// Index of the hunter slot being edited, taken from the pressed hunter button's buttonNo;
        /// slot 0 is the one copied to the player's own hunter data.
        /// </summary>
        int		                            selectHunter_   = 0;

        /// <summary>
        /// Per-slot face id and gender; outside the tutorial they start as the main deck's values
        /// and are compared against them when committing.
        /// </summary>
        int[]                               selectFace_     = new int[SimConsts.MAX_DECK_NUM];
        int[]                               selectGender_   = new int[SimConsts.MAX_DECK_NUM];

        private SimSeqHttpRequestGetDeckData	deckDataRequest_ = null;
	    /// <summary>
	    /// Deck number from the server, used 1-based as mainDeckNo_-1 when indexing jsonDeckDatas,
	    /// so a value of 1 reads the first deck.
	    /// </summary>
	    private int								mainDeckNo_ = 0;


        protected override void OnDestroy()
        {   
            base.OnDestroy();
        }


        public override SimViewBase OnInitialize()
        {
            menuTitle = SysTextData.GetText("title_face_select");
            if (SimParamManager.jsonLoginData.nextTutorialId != 0)
            {
                this.SetBGM("bgm_sim_common");
                equipTutorialRequest_ = new SimSeqHttpRequestFaceList();
            }
            else
            {
                equipRequest_ = new SimSeqHttpRequestOptionFaceList();
				deckDataRequest_	= new SimSeqHttpRequestGetDeckData();
            }

            view_ = new SimFaceSelectView();
            return view_;
        }

        public override void cmdCreate()
        {
            switch (phase)
            {
                case 0:
					// Each pending request is polled in turn. Returning early keeps phase at 0
					// until it is done, and nulling it afterwards stops later calls from waiting
					// on it again.
					if ( equipTutorialRequest_ != null )
					{
						if (!equipTutorialRequest_.request.isDone) return;

						view_.faceList = equipTutorialRequest_.jsonResult.faces;

						equipTutorialRequest_ = null;
					}

                    if (equipRequest_ != null)
                    {
                        if (!equipRequest_.request.isDone) return;

                        view_.faceList = equipRequest_.jsonResult.faces;

                        equipRequest_ = null;
                    }

					if( deckDataRequest_ != null )
					{
						if (!deckDataRequest_.request.isDone) return;
						
						mainDeckNo_ = deckDataRequest_.jsonResult.mainDeckNo;

						deckDataRequest_ = null;
					}
                    phase++;
                    break;
                case 1:
                    // The list is given to the view before its cmdCreate runs, because the view
                    // passes it to SimUIFaceChange.Setup.
                    WaitCommand(view_, view_.cmdCreate);
                    phase++;
                    break;
                case 2:
                    if (SimParamManager.jsonLoginData.nextTutorialId != 0)
                    {
                        SimUIManager.menuButtons.isEnable = false;
                    }
                    else
                    {
						// Seeds every slot from the main deck, so unchanged slots match and send
						// no request when committing.
						for( int i = 0; i < SimConsts.MAX_DECK_NUM; ++i )
						{
							selectFace_[i] = SimParamManager.jsonDeckDatas[mainDeckNo_-1].hunterData[i].face;
							selectGender_[i] = SimParamManager.jsonDeckDatas[mainDeckNo_-1].hunterData[i].gender;
						}
                    }
                    Done();
                    break;
            }
        }

        public override void cmdShow()
        {
            SimUIManager.ticker.Setup(TickerDef.TUTORIAL_FACE);

            SelfCommand(base.cmdShow, args[0]);
            Done();
        }

        public override void cmdInput()
        {
            switch (phase)
            {
                case 0:
                    // Phase is set explicitly because later phases reach this case by goto to
                    // restart input; the phase++ below then leaves it at 1.
                    phase = 0;
                    inputResult_ = null;
                    cmdRequest_ = null;

                    addCallback_();
                    SimUIManager.BeginAcceptButtonPress();
                    phase++;
                    break;
                case 1:
                    // Copied every frame, so the selected slot always holds what the view shows,
                    // including just before a hunter switch in OnPressHunter.
                    selectFace_[selectHunter_] = view_.faceChange.faceData.face_id;
                    selectGender_[selectHunter_] = view_.faceChange.nowGender;
                    
                    // A dialog request from the decide button takes precedence; otherwise any
                    // input result posted to SimUIManager ends the window with that result.
                    if (cmdRequest_ != null) goto case 100;
                    
                    if (inputResult_ == null)
                    {
                        inputResult_ = SimUIManager.inputResult;
                        if (inputResult_ == null) break;
                    }

                    removeCallback_();
                    SimUIManager.EndAcceptButtonPress();
                    Done(inputResult_);
                    break;
                case 100:
                    // Callbacks are removed before waiting, so presses cannot reach the window
                    // while the dialog is open. Case 0 adds them again if input resumes, keeping
                    // one subscription per handler.
                    phase = 100;
                    removeCallback_();
                    SimUIManager.EndAcceptButtonPress();

                    WaitRequest(cmdRequest_);
                    phase++;
                    break;
                case 101:
                    inputResult_ = cmdRequest_.result as SimWindowInputResult;
                    int result = (int)cmdRequest_.result;
                    // Result 2 commits the selection and result 1 goes back to input.
                    if (result == 2)
                    {
                        if (SimParamManager.jsonLoginData.nextTutorialId != 0)
                        {
                            setTutorialRequest_ = new SimSeqHttpRequestFaceSet();
                            setTutorialRequest_.face = view_.faceChange.faceData.face_id;
                            setTutorialRequest_.gender = view_.faceChange.nowGender;
                            goto case 300;
                        }

						// For example, if the main deck stores face 5 for position 2 and
						// selectFace_[2] is now 7, only position 2 gets a request, carrying face
						// 7, its gender and position 2.
						for( int i = 0; i < SimConsts.MAX_DECK_NUM; ++i )
						{
							int preFace 	= SimParamManager.jsonDeckDatas[mainDeckNo_-1].hunterData[i].face;
							int preGender 	= SimParamManager.jsonDeckDatas[mainDeckNo_-1].hunterData[i].gender;
	                        if (selectFace_[i] != preFace || selectGender_[i] != preGender)
	                        {
	                            setRequest_[i] = new SimSeqHttpRequestOptionFaceSet();
	                            setRequest_[i].face = selectFace_[i];
	                            setRequest_[i].gender = selectGender_[i];
								setRequest_[i].position = i;
	                        }
						}
                        goto case 200;
                    }
                    if (result == 1) goto case 0;
                    break;
                case 200:
                    // Set explicitly because case 101 jumps here by goto; later calls return to
                    // this case until every created request is done.
                    phase = 200;

                    for (int i = 0; i < SimConsts.MAX_DECK_NUM; i++)
                        if (setRequest_[i] != null)
                        {
                            if (!setRequest_[i].request.isDone) return;
                            // Any nonzero response code abandons the commit and restarts input.
                            // When no slot changed, no request exists and the commit completes at
                            // once.
                            if (setRequest_[i].resCode != 0) goto case 0;
                        }

                    // Local player data and every deck's hunter data are updated only after all
                    // requests succeed; the window then closes with Back.
                    SetHunterData();
                    SetUserData();
					inputResult_ = new SimWindowInputResult { changeType = SimWindowChangeType.Back };
                    Done(inputResult_);
                    break;
                case 300:
                    phase = 300;
                    if (!setTutorialRequest_.request.isDone) return;

                    // On success the player's hunter takes slot 0's face and gender, and the
                    // tutorial advances to the id returned by the server before the window exits.
                    if (setTutorialRequest_.resCode != 0) goto case 0;

                    {
                        SetHunterData();

						inputResult_ = new SimWindowInputResult { changeType = SimWindowChangeType.Exit };
						SimParamManager.jsonLoginData.nextTutorialId = setTutorialRequest_.jsonResult.nextTutorialId;

						Done(inputResult_);
                    }
                    break;
            }
        }

        public override void cmdRelease()
        {
            WaitCommand(view_, view_.cmdRelease);
            Done();
        }

        private void addCallback_()
        {
            view_.faceChange.decideButton.onPressOn += OnPressSelect;

            view_.faceChange.maleButton.onPressOn += OnPressGender;
            view_.faceChange.femaleButton.onPressOn += OnPressGender;

            view_.faceChange.lButton.onPressOn += OnPressLeft;
            view_.faceChange.rButton.onPressOn += OnPressRight;

            // Each hunter button's buttonNo is set to its index, so OnPressHunter receives the
            // slot to edit.
            for (int i = 0; i < view_.faceChange.hunterButton.Length; i++)
            {
                view_.faceChange.hunterButton[i].onPressOn += OnPressHunter;
                view_.faceChange.hunterButton[i].buttonNo = i;
            }
        }

        private void removeCallback_()
        {
            view_.faceChange.decideButton.onPressOn -= OnPressSelect;

            view_.faceChange.maleButton.onPressOn -= OnPressGender;
            view_.faceChange.femaleButton.onPressOn -= OnPressGender;

            view_.faceChange.lButton.onPressOn -= OnPressLeft;
            view_.faceChange.rButton.onPressOn -= OnPressRight;

            for (int i = 0; i < view_.faceChange.hunterButton.Length; i++)
            {
                view_.faceChange.hunterButton[i].onPressOn -= OnPressHunter;
            }
        }


        private void OnPressLeft(int buttonNo)
        {
            view_.faceChange.Scroll(-1);
        }

        private void OnPressRight(int buttonNo)
        {
            view_.faceChange.Scroll(1);
        }

        private void OnPressSelect(int buttonNo)
        {
            // Only stores the dialog request; phase 1 of cmdInput picks it up on its next run.
            cmdRequest_ = SimSeqMessageDialog.CreateYesNo(SysTextData.GetText("tutorial_face_dialog"), SysUIPanelId.Dialog).request;
        }

        private void OnPressGender(int buttonNo)
        {
            // The gender buttons carry GameDef gender values as buttonNo (set in
            // SimUIFaceChange.Setup), so they compare directly with nowGender; pressing the
            // current gender does nothing.
            if (view_.faceChange.nowGender == buttonNo) return;

            view_.faceChange.ModelChange(buttonNo);
        }

        private void OnPressHunter(int buttonNo)
        {
            if (selectHunter_ == buttonNo) return;

            selectHunter_ = buttonNo;

            // The view recentres on the face stored for the new slot and shows that slot's gender.
            view_.faceChange.HunterChange(selectHunter_, selectFace_[selectHunter_], selectGender_[selectHunter_]);
        }

        private void SetHunterData()
        {
            SimParamManager.jsonPlayerData.hunter.gender = selectGender_[0];
            SimParamManager.jsonPlayerData.hunter.face = selectFace_[0];
        }

        private void SetUserData()
        {
			// Every deck receives the same per-slot choices, not only the main deck, and slot 0 is
			// also copied to the player's hunter.
			foreach( SimJsonDeckData deckData in SimParamManager.jsonDeckDatas )
			{
				for( int i = 0; i < SimConsts.MAX_DECK_NUM; ++i )
				{
					deckData.hunterData[i].face		= selectFace_[i];
					deckData.hunterData[i].gender	= selectGender_[i];
				}
			}

            SimParamManager.jsonPlayerData.hunter.face = selectFace_[0];
            SimParamManager.jsonPlayerData.hunter.gender = selectGender_[0];
        }
    }
}
