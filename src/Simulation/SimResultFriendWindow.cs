#define ARMS

using UnityEngine;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation
{
	public	class	SimResultFriendWindow : SimWindowBase
	{
		public class HunterStatus
		{
			public bool frind;
			public bool guild;
			public bool black;
		}
		
		private SimJsonPlayerData				playerData_ = null;

		private SimResultFriendView				view_            = null;
		private SimWindowInputResult			inputResult_     = null;
		private SimJsonQuestResultData 			questResult_ 	 = null;
		private SimWindowInputResult			dialogResult_    = null;
		private SysCommandRequest				cmdRequest_      = null;
		private bool							friendRequest_   = false;
		private int								listIndex_       = 0;
		private SimSeqHttpRequestBlacklistInfo	blackListInfo_   = null;
		
		private HunterStatus[] 					hunterStatus_ 	 = new HunterStatus[3];
		private bool							isRetryOK_ 		 = false;
		
		private List<SimJsonFirstFaceBonusData> getReward_       = new List<SimJsonFirstFaceBonusData>();
		
		private bool							isMulti_		 = false;
		
		private SimJsonQuestBaseData			questBaseData_   = null; 
		
		private bool							isHost_			 = false;
		
		private SimSeqHttpRequestShopBuy		requestShopBuy_	 = null;
		
		private SimQuestKind					questKind_ 		 = null;
		
		private SimLocationResult				location_ 		 = null;

		private SimJsonRegionQuestList			regionList_ 	 = null;
		
		private SimSeqHttpRequestGuildInfo		requestGuildInfo_ = null;

		public	SimResultFriendWindow( SimJsonQuestResultData questResult, SimJsonQuestBaseData questBaseData )
		{
			questResult_ 	= questResult;
			questBaseData_ 	= questBaseData;

			for( int i = 0; i < questResult_.firstFaceBonus.Length; ++i)
			{
				if( questResult_.firstFaceBonus[i].reward.itemId != 0)
				{
					getReward_.Add (questResult_.firstFaceBonus[i]);
				}
			}
			
			questKind_ = SimParamManager.GetQuestKind( questResult_.questId );
			isRetryOK_ = questKind_.questType == (int)SimQuestType.Gacha ||
							questKind_.questType == (int)SimQuestType.Event;
			
			if( ( SimParamManager.jsonEventQuestData != null ) && ( SimParamManager.jsonEventQuestData.unlockCount > 0 ) )
			{
				isRetryOK_ = false;
			}
			
			isMulti_ = SimParamManager.battleParameter.isMulti;
			isHost_  = ( SimParamManager.battleParameter.battleData.battlePlayer[0].userId == SimParamManager.jsonPlayerData.userId );
		}

		public override SimViewBase OnInitialize()
		{
			view_       = new SimResultFriendView();
			return      view_;
		}

		public override void cmdCreate()
		{
			// 各フェーズごとの処理.
			switch(phase)
			{
			case 0:
				WaitSequence( new SimSeqUpdateHome(1, true) );
				phase++;
				break;
			case 1:
				WaitCommand(view_, view_.cmdCreate, questResult_ );
				phase++;
				break;
			case 2:
				setupScreen_();
				phase++;
				break;
			case 3:
				Done();
				break;
			}
		}

		public override void cmdInput()
		{
			// 各フェーズごとの処理.
			switch(phase)
			{
			case 0:
				phase       = 0;
				inputResult_= null;
				cmdRequest_ = null;
				dialogResult_ = null;
				friendRequest_ = false;
				view_.resultFriend.buttonClose.disableCollider = false;
				view_.resultFriend.buttonRetry.disableCollider = false;
				addCallback_();
				SimUIManager.BeginAcceptButtonPress();
				view_.resultFriend.gameObject.SetActive(true);
				if( getReward_.Count > 0 )
				{
					dialogResult_ = new SimWindowInputResult
					{
						changeType = SimWindowChangeType.Open,
						nextWindow = new SimItemGetDialogWindow(getReward_[0].reward, getReward_[0].firstFaceNum), 
					};
					SysUIPanelManager.PushRaycastPriority(SysUILayerId.Dialog);
					getReward_.Remove(getReward_[0]);
					goto case 200;
				}
				phase++;
				break;
			case 1:
				if( cmdRequest_ != null ) goto case 100;
				if( friendRequest_ ) goto case 300;
			
				if(Input.GetKeyDown(KeyCode.Escape)) OnClickClose(0);
			
				if (inputResult_ == null) inputResult_ = SimUIManager.inputResult;
			
				if (inputResult_ == null) break;
				
				removeCallback_();
				SimUIManager.EndAcceptButtonPress();
				view_.resultFriend.gameObject.SetActive(false);
				
				// ひとまずブラックリスト情報はとっておく
				blackListInfo_ = new SimSeqHttpRequestBlacklistInfo();
				phase++;
				break;

			case 2:
				if( !blackListInfo_.request.isDone ) break;
				
				if( blackListInfo_.isFail )
				{
					blackListInfo_ = new SimSeqHttpRequestBlacklistInfo();
					break;
				}
				
				SimParamManager.jsonBlackList = blackListInfo_.jsonResult;
				Done( inputResult_ );
				return;


				// ここから初撃ボーナスダイアログの動作.
			case 200:
				phase = 200;
				
				if( dialogResult_ == null ) 
				{
					dialogResult_ = SimUIManager.inputResult;
					if( dialogResult_ == null ) break;
				}
				
				removeCallback_();
				SimUIManager.EndAcceptButtonPress();
				phase++;
				break;
				
			case 201:
				
				if( dialogResult_ != null )
				{
					Done( dialogResult_ );
					return;
				}
				goto case 0;
				
				
				// リクエスト.
			case 100:
				phase = 100;
				removeCallback_();
				SimUIManager.EndAcceptButtonPress();
				WaitRequest( cmdRequest_ );
				phase++;
				break;
			case 101:
				inputResult_ = cmdRequest_.result as SimWindowInputResult;
				if (inputResult_ != null ) 
				{
					Done( inputResult_ );
					return;
				}
				goto case 0;

				// フレンドオファーダイアログ
			case 300:
				phase = 300;
				removeCallback_();
				SimUIManager.EndAcceptButtonPress();
				
				view_.offerDialog.BeginAcceptButtonPress();
				view_.offerDialog.gameObject.SetActive( true );
				
				SysUIUtil.PlayForward(view_.offerDialog.anim);
				phase++;
				break;
			case 301:
				if( view_.offerDialog.anim.isPlaying             ) break;
				
				if( view_.offerDialog.selectNo == 0 ) goto case 500;
				if( view_.offerDialog.selectNo == 1 ) goto case 600;
				if( view_.offerDialog.selectNo == 2 ) goto case 700;
				if( view_.offerDialog.isClose                    ) goto case 400;
				break;
				
				// 閉じる
			case 400:
				phase = 400;
				SysUIUtil.PlayReverse(view_.offerDialog.anim);
				view_.offerDialog.EndAcceptButtonPress();
				phase++;
				break;
			case 401:
				if( view_.offerDialog.anim.isPlaying             ) break;
				
				view_.offerDialog.gameObject.SetActive( false );
				goto case 0;
				
				// フレンド
			case 500:
				phase = 500;
				SysUIUtil.PlayReverse(view_.offerDialog.anim);
				view_.offerDialog.EndAcceptButtonPress();
				phase++;
				break;
			case 501:
				if( view_.offerDialog.anim.isPlaying             ) break;
					
				view_.offerDialog.gameObject.SetActive( false );

				WaitSequence( SimSeqMessageDialog.CreateYesNo( SysTextData.GetText( "friend_request", playerData_.name ), SysUIPanelId.Dialog ) );
				phase++;
				break;
			case 502:
				switch (SimUtil.Cast<int>(lastRequest.result))
				{
				case (int)SimUIDialog.Event.Yes:
					phase = 0;
					return;
				case (int)SimUIDialog.Event.No:
					phase++;
					break;
				}
				break;
			case 503:
				WaitSequence( new SimSeqHttpRequestFriendOffer{
					fid 	 = playerData_.userId,
					isResult = 1
				});
				phase++;
				break;
			case 504:
				if( SimHttpUtil.IsFail( lastRequest ) ) 
				{
					phase = 0;
					break;
				}
				
				SimJsonFriendOffer friendOffer = SimUtil.Cast<SimJsonFriendOffer>( lastRequest.result );
				
				if( friendOffer.res != 0 ) 
				{
					phase = 0;
					break;
				}
				
				switch( friendOffer.offer_result )
				{
				case 0:
					WaitSequence( SimSeqMessageDialog.CreateConfirm( SysTextData.GetText("friend_request_send", playerData_.name), SysUIPanelId.Dialog)  );
					break;
				case 1:
					WaitSequence( SimSeqMessageDialog.CreateConfirm( SysTextData.GetText("friend_make_friend", playerData_.name), SysUIPanelId.Dialog)  );
					break;
				case 2:
					WaitSequence( SimSeqMessageDialog.CreateConfirm( SysTextData.GetText("friend_make_real_friend", playerData_.name), SysUIPanelId.Dialog)  );
					break;
				}
				phase++;
				break;
			case 505:
				hunterStatus_[listIndex_].frind  = true;
				hunterStatus_[listIndex_].black  = true;
				
				if(hunterStatus_[listIndex_].guild)
				{
					view_.cellFriends[listIndex_].FriendButton( SimFriendOfferedButton.Pending );
				}
				
				goto case 0;
				// フレンド
				
				// ギルド
			case 600:
				phase = 600;
				SysUIUtil.PlayReverse(view_.offerDialog.anim);
				view_.offerDialog.EndAcceptButtonPress();
				phase++;
				break;
			case 601:
				if( view_.offerDialog.anim.isPlaying             ) break;

				view_.offerDialog.gameObject.SetActive( false );

				WaitSequence( SimSeqMessageDialog.CreateYesNo( SysTextData.GetText( "guild_request", playerData_.name ), SysUIPanelId.Dialog ) );
				phase++;
				break;
			case 602:
				switch (SimUtil.Cast<int>(lastRequest.result))
				{
				case (int)SimUIDialog.Event.Yes:
					phase = 0;
					return;
				case (int)SimUIDialog.Event.No:
					phase++;
					break;
				}
				break;
			case 603:
				WaitSequence( new SimSeqHttpRequestGuildScoutRequest{
					id 	 = playerData_.userId,
				});
				phase++;
				break;
			case 604:
				if( SimHttpUtil.IsFail( lastRequest ) )
				{
					phase = 0;
					break;
				}
				
				if( SimUtil.Cast<SimJsonGuildScoutRequest>(lastRequest.result).res != 0 )
				{
					phase = 0;
					break;
				}
				phase++;
				break;
			case 605:
				hunterStatus_[listIndex_].guild  = true;
				
				if(hunterStatus_[listIndex_].frind && hunterStatus_[listIndex_].black)
				{
					view_.cellFriends[listIndex_].FriendButton( SimFriendOfferedButton.Pending );
				}
				
				goto case 0;
				// ギルド

				// ぶらっくりすと
			case 700:
				phase = 700;
				SysUIUtil.PlayReverse(view_.offerDialog.anim);
				view_.offerDialog.EndAcceptButtonPress();
				phase++;
				break;
			case 701:
				if( view_.offerDialog.anim.isPlaying             ) break;
				
				view_.offerDialog.gameObject.SetActive( false );
				
				WaitSequence( SimSeqMessageDialog.CreateYesNo( SysTextData.GetText( "blacklist_request", playerData_.name ), SysUIPanelId.Dialog ) );
				phase++;
				break;
			case 702:
				switch (SimUtil.Cast<int>(lastRequest.result))
				{
				case (int)SimUIDialog.Event.Yes:
					phase = 0;
					return;
				case (int)SimUIDialog.Event.No:
					phase++;
					break;
				}
				break;
			case 703:
				WaitSequence( new SimSeqHttpRequestBlacklistRegister{
					id 	 = playerData_.userId,
				});
				phase++;
				break;
			case 704:
				if( SimHttpUtil.IsFail( lastRequest ) )
				{
					phase = 0;
					break;
				}
				
				if( SimUtil.Cast<SimJsonBlacklistRegister>(lastRequest.result).res != 0 )
				{
					phase = 0;
					break;
				}
				phase++;
				break;
			case 705:
				hunterStatus_[listIndex_].frind = true;
				hunterStatus_[listIndex_].black = true;

				if(hunterStatus_[listIndex_].guild)
				{
					view_.cellFriends[listIndex_].FriendButton( SimFriendOfferedButton.Pending );
				}
				
				goto case 0;
				// ぶらっくりすと
				
			}
		}

		private void cmdDialog()
		{
			switch(phase)
			{
			case 0:
				phase        = 0;
				listIndex_   = SimUtil.Cast<int>(args[0]);
				friendRequest_ = SimUtil.Cast<bool>(args[1]);
				playerData_  = questResult_.stranger[listIndex_];

				if( friendRequest_ )
				{
					goto case 100;
				}
				else
				{
					goto case 200;
				}
				
			case 100:
				phase = 100;
				WaitSequence( SimSeqMessageDialog.CreateYesNo( SysTextData.GetText( "friend_request", playerData_.name ), SysUIPanelId.Dialog ) );
				phase++;
				break;
				
			case 101:
				switch (SimUtil.Cast<int>(lastRequest.result))
				{
				case (int)SimUIDialog.Event.Yes:
					Done();
					return;
				case (int)SimUIDialog.Event.No:
					phase++;
					break;
				}
				break;
				
			case 102:
				WaitSequence( new SimSeqHttpRequestFriendOffer{
					fid 	 = playerData_.userId,
					isResult = 1
				});
				phase++;
				break;
				
			case 103:
				if( SimHttpUtil.IsFail( lastRequest ) ) 
				{
					Done();
					break;
				}
				
				SimJsonFriendOffer friendOffer = SimUtil.Cast<SimJsonFriendOffer>( lastRequest.result );

				if( friendOffer.res != 0 ) 
				{
					Done();
					break;
				}
				
				switch( friendOffer.offer_result )
				{
				case 0:
					WaitSequence( SimSeqMessageDialog.CreateConfirm( SysTextData.GetText("friend_request_send", playerData_.name), SysUIPanelId.Dialog)  );
					break;
				case 1:
					WaitSequence( SimSeqMessageDialog.CreateConfirm( SysTextData.GetText("friend_make_friend", playerData_.name), SysUIPanelId.Dialog)  );
					break;
				case 2:
					WaitSequence( SimSeqMessageDialog.CreateConfirm( SysTextData.GetText("friend_make_real_friend", playerData_.name), SysUIPanelId.Dialog)  );
					break;
				}
				goto case 999;
				
			case 200:
				phase = 200;
				WaitSequence( SimSeqMessageDialog.CreateYesNo( SysTextData.GetText( "friend_cancel", playerData_.name ), SysUIPanelId.Dialog ) );
				phase++;
				break;
				
			case 201:
				switch (SimUtil.Cast<int>(lastRequest.result))
				{
				case (int)SimUIDialog.Event.Yes:
					Done();
					return;
				case (int)SimUIDialog.Event.No:
					phase++;
					break;
				}
				break;
				
			case 202:
				goto case 999;

			case 999:
				view_.cellFriends[listIndex_].FriendButton( SimFriendOfferedButton.Pending );
				Done();
				break;
			}
		}
		
		private void cmdRetry()
		{
			switch( phase )
			{
			case 0:
				phase = 0;
				view_.resultFriend.buttonClose.disableCollider = true;
				view_.resultFriend.buttonRetry.disableCollider = true;
				if( isMulti_ && !isHost_ )
				{
					WaitSequence( SimSeqMessageDialog.CreateYesNo( SysTextData.GetText("quest_retry_guest"), SysUIPanelId.Dialog ) );
				}
				else
				{
					if( SimParamManager.jsonQuestData.stamina <= SimParamManager.jsonHome.userParam.stamina )
					{
						WaitSequence( SimSeqMessageDialog.CreateYesNo( 
								SysTextData.GetText("quest_retry", SimQuestUtil.GetQuestTitleTwoLine(questBaseData_),
													SimParamManager.jsonQuestData.stamina.ToString(),
													SimParamManager.jsonHome.userParam.stamina.ToString(),
													SimParamManager.jsonHome.userParam.potStamina.ToString(),
													SimParamManager.jsonHome.userParam.cp.ToString()
													),
								SysUIPanelId.Dialog ) );
					}
					else
					{
						goto case 400;
					}
				}
				
				phase++;
				break;
			case 1:
				switch (SimUtil.Cast<int>(lastRequest.result))
				{
				case (int)SimUIDialog.Event.Yes:
					Done();
					return;
				case (int)SimUIDialog.Event.No:
					phase++;
					break;
				}
				break;
			case 2:
				if( isMulti_ )
				{
					if( isHost_ )
					{
						goto case 200;
					}
					else
					{
						goto case 300;
					}
				}
				else
				{
					goto case 100;
				}
				
			case 100:
				phase = 100;
				int questHelperUserId = 0;
				if( SimParamManager.questHelper != null ) questHelperUserId = SimParamManager.questHelper.userId;
				WaitSequence( new SimSeqHttpRequestQuestSoloBattleParameter{
								questId 	 = questResult_.questId,
								helperUserId = questHelperUserId,
								deckNo 		 = SimParamManager.questDeckId,
								isRetry 	 = true
							});
				phase++;
				break;
			case 101:
				if( !lastRequest.isDone ) break;
				
				if( SimHttpUtil.IsFail( lastRequest ) )
				{
					SimParamManager.questRetry = false;
					Done( SimWindowInputResult.Exit );
					break;
				}
				
				SimJsonQuestSoloBattleParameter soloBattleParameter = SimUtil.Cast<SimJsonQuestSoloBattleParameter>( lastRequest.result );
				SimBattleParameter battleParameter = new SimBattleParameter();
				battleParameter.battleData = soloBattleParameter.battleParameter;
				battleParameter.difficulty = 1;
				battleParameter.cp         = soloBattleParameter.cp;
				battleParameter.questName  = questBaseData_ != null ? SimQuestUtil.GetQuestTitleTwoLine( questBaseData_ ) : string.Empty;
				battleParameter.isMulti    = false;

				SimParamManager.battleParameter = battleParameter;
				SimParamManager.jsonHome.userParam.stamina -= SimParamManager.jsonQuestData.stamina;
				SimUserParamUtil.ApplyToUI();
				Done( SimWindowInputResult.Exit );
				break;
				
			case 200:
				phase = 200;
				inputResult_ = new SimWindowInputResult{
					changeType = SimWindowChangeType.Top,
					nextWindow = new SimQuestDeckSelectMultiWindow( SimParamManager.jsonQuestData, SimParamManager.questFriendOnry, SimParamManager.questURLMulti )
				};
				SimUIManager.resources.isDisplay = true;
				WaitCommand( SimUIManager.resources, SimUIManager.resources.cmdCreate );
				SimUIManager.ticker.isDisplay = true;
				WaitCommand( SimUIManager.ticker, SimUIManager.ticker.cmdCreate );
				SimUIManager.menuButtons.isDisplay = true;
				WaitCommand( SimUIManager.menuButtons, SimUIManager.menuButtons.cmdCreate );
				Done( inputResult_ );
				break;
			case 300:
				phase = 300;
				SimQuestRequirement.sustain_choice = true;
				SimParamManager.questRetry = false;
				Done( SimWindowInputResult.Exit );
				break;
				
			case 400:
				phase = 400;
				if( SimParamManager.jsonHome.userParam.potStamina > 0 )
				{
					WaitSequence( SimSeqChargeDialog.CreateYesNoWithItemId( SysTextData.GetText("quest_retry_charge", SimParamManager.jsonQuestData.stamina.ToString(),
												SimParamManager.jsonHome.userParam.stamina.ToString(),
												SimParamManager.jsonHome.userParam.potStamina.ToString(),
												"1"
												), 20000001, SysUIPanelId.Dialog ) );
				}
				else
				{
					WaitSequence( SimSeqChargeDialog.CreateYesNoWithItemId( SysTextData.GetText("quest_retry_charge_cp", SimParamManager.jsonQuestData.stamina.ToString(),
												SimParamManager.jsonHome.userParam.stamina.ToString(),
												SimParamManager.jsonHome.userParam.potStamina.ToString(),
												"1"
												), 10000002, SysUIPanelId.Dialog ) );
				}
				phase++;
				break;
				
			case 401:
				switch (SimUtil.Cast<int>(lastRequest.result))
				{
				case (int)SimUIDialog.Event.Yes:
					Done();
					return;
				case (int)SimUIDialog.Event.No:
					phase++;
					break;
				}
				break;
			case 402:
				if( SimParamManager.jsonHome.userParam.potStamina == 0 && SimParamManager.jsonHome.userParam.cp == 0)
				{
					WaitSequence( SimSeqMessageDialog.CreateConfirm(SysTextData.GetText("quest_retry_no_stamina"), SysUIPanelId.Dialog) );
					Done();
				}
				else
				{
					phase++;
				}
				break;
				
			case 403:
				requestShopBuy_ = new SimSeqHttpRequestShopBuy(){ id = 2000 };
				phase++;
				break;
				
			case 404:
				if( requestShopBuy_ != null )
				{
					if( !requestShopBuy_.request.isDone ) break;

					if( requestShopBuy_.isSuccess )
					{
						WaitSequence( SimSeqMessageDialog.CreateConfirm( requestShopBuy_.jsonResult.effect_msg, SysUIPanelId.Dialog ) );
						SimParamManager.jsonHome.userParam.stamina = requestShopBuy_.jsonResult.new_val;
						if( SimParamManager.jsonHome.userParam.potStamina > 0 )
						{
							SimParamManager.jsonHome.userParam.potStamina--;
						}
						else
						{
							SimParamManager.jsonHome.userParam.cp--;
#if ARMS
							if(SimParamManager.jsonHome.userParam.rainbowGearFree >= 1)
							{
								SimParamManager.jsonHome.userParam.rainbowGearFree--;
							}
							else
							{
								SimParamManager.jsonHome.userParam.rainbowGearPaid--;
								SimParamManager.jsonHome.userParam.rainbowGearFree = 0;
							}
#endif
						}
						
					}
					requestShopBuy_ = null;
				}
				phase++;
				break;
				
			case 405:
				goto case 0;
			}
		}
		
		private void addCallback_()
		{
			int index = 0;


			foreach (SimUICellFriend cell in view_.cellFriends) {
				cell.buttonConfirm.buttonNo = index;
				cell.buttonConfirm.onClick += OnClickFriendConfirm;
				cell.buttonCancel.buttonNo = index;
				cell.buttonCancel.onClick += OnClickFriendCancel;
				cell.button.buttonNo = index;
				cell.button.onClick += OnClickFriend;
				cell.button.onLongTap += OnLongTapFriend;
				cell.buttonGuildInfo.buttonNo = index;
				cell.buttonGuildInfo.onClick += OnClickGuild;
				index++;
			}
			view_.resultFriend.buttonClose.onClick += OnClickClose;
			if( isRetryOK_ )
			{
				view_.resultFriend.buttonRetry.onClick += OnClickRetry;
			}
		}

		private void removeCallback_()
		{
			foreach (SimUICellFriend cell in view_.cellFriends) {
				cell.buttonConfirm.onClick -= OnClickFriendConfirm;
				cell.buttonCancel.onClick -= OnClickFriendCancel;
				cell.button.onClick -= OnClickFriend;
				cell.button.onLongTap -= OnLongTapFriend;
				cell.buttonGuildInfo.onClick -= OnClickGuild;
			}
			view_.resultFriend.buttonClose.onClick -= OnClickClose;
			if( isRetryOK_ )
			{
				view_.resultFriend.buttonRetry.onClick -= OnClickRetry;
			}
			
		}
		
		private void OnClickFriendConfirm(int buttonNo)
		{
			int listIndex = view_.cellFriends[buttonNo].listIndex;
			cmdRequest_ = SelfCommand( cmdDialog, listIndex, true);
		}

		private void OnClickFriendCancel(int buttonNo)
		{
			int listIndex = view_.cellFriends[buttonNo].listIndex;
			cmdRequest_ = SelfCommand( cmdDialog, listIndex, false);
		}

		private void OnClickFriend(int buttonNo)
		{
			listIndex_ = view_.cellFriends[buttonNo].listIndex;
			view_.offerDialog.Setup( hunterStatus_[buttonNo] );
			playerData_ = questResult_.stranger[listIndex_];
			friendRequest_ = true;
		}
		
		private void OnLongTapFriend(int buttonNo)
		{
			int listIndex = view_.cellFriends[buttonNo].listIndex;
			inputResult_ = new SimWindowInputResult{
				changeType = SimWindowChangeType.Next,
				nextWindow = new SimHunterDetailWindow( questResult_.stranger[listIndex], true )
			};
		}
		
		private void OnClickClose(int buttonNo)
		{
			SimParamManager.questRetry = false;
			inputResult_ = new SimWindowInputResult{ changeType = SimWindowChangeType.Exit };
		}

		private void OnClickRetry(int buttonNo)
		{
			SimParamManager.questRetry = true;
			cmdRequest_ = SelfCommand( cmdRetry );
		}
		
		private void OnClickGuild(int buttonNo)
		{
			int listIndex = view_.cellFriends[buttonNo].listIndex;
			int guildId = questResult_.stranger[listIndex].guildId;

			
			SelfCommandParallel( cmdGuildButton, guildId );
		}
		
		private void cmdGuildButton()
		{
			switch( phase )
			{
			case 0:
				int guildId = SimUtil.Cast<int>( args[0] );
				requestGuildInfo_ = new SimSeqHttpRequestGuildInfo(){
					id = guildId
				};
				phase ++;
				break;
				
			case 1:
				if( !requestGuildInfo_.request.isDone ) break;
				
				if( requestGuildInfo_.isSuccess )
				{
					inputResult_ = new SimWindowInputResult{
						changeType = SimWindowChangeType.Next,
						nextWindow = new SimGuildWindow( requestGuildInfo_.jsonResult, SimGuildWinodwType.Browse, true )
					};
				}
				phase ++;
				break;
				
			case 2:
				Done();
				break;
			}
		}
		
		private void setupScreen_()
		{
			if( view_.cellFriends.Count > 0 )
			{
				int restSpace = SimParamManager.jsonHome.userParam.friendMax - SimParamManager.jsonHome.userParam.friendNum;
				view_.resultFriend.labelTitle.text = SysTextData.GetText("friend_rest", restSpace.ToString() );
			}
			else
			{
				view_.resultFriend.labelTitle.text = SysTextData.GetText("friend_no_match");
			}
			
			for(int i = 0; i < view_.cellFriends.Count; i++)
			{
				view_.cellFriends[i].firstFace = ( questResult_.stranger[i].firstface == (int)SimNotifyInfoMessage.FirstFace ) ? true : false;
				
				hunterStatus_[i] = new HunterStatus();
				hunterStatus_[i].frind = ( questResult_.stranger[i].friend == GameDef.FRIEND_RELATION_NOT_FRIEND ) ? false : true;
				hunterStatus_[i].guild = ( questResult_.stranger[i].isGuildMember == true ) ||
						!( ( SimParamManager.jsonPlayerData.guildPosition == GuildPositionDef.LEADER )
						||( SimParamManager.jsonPlayerData.guildPosition == GuildPositionDef.SUB_LEADER ) ) ? true : false;
						
				hunterStatus_[i].black = ( SimParamManager.jsonBlackList.black_list.Find
					( (p) 
						=>
						{
							return p.userId == questResult_.stranger[i].userId;
						}
					)
					== null ) ? false : true;
				
			}
			view_.resultFriend.isRetry = isRetryOK_;
		}
	}
}
