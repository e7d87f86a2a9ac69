/*
 * Lets a guest pick a deck before joining a quest room, lets them swap hunters within a deck, and
 * syncs any changed equipment with the server before moving on. cmdCreate loads the deck list into
 * SimParamManager, and the lists, requestChangeDeck_ flags and the views all index decks as deckId
 * - 1. cmdInput is a phase machine: phase 100 registers button callbacks, and phase 101 polls for
 * input or for state set by those callbacks (inputResult_, isInitTrade_, cmdRequest_). From there
 * it branches to the server equipment update (300, 400), confirmation dialogs (102, 200) or the
 * bonus dialog (500) before calling Done.
 */
using System.Collections.Generic;
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimQuestDeckSelectGuestWindow : SimWindowBase
	{
		SimQuestDeckSelectGuestView		view_				= null;
		SimWindowInputResult			inputResult_		= null;
		protected SimJsonQuestRoomData	roomInfo_			= null;
		protected bool					urlMulti_			= false;	//!< URLからの起動
		/// <summary>
		/// Set in OnInitialize and cleared once its result has been copied into SimParamManager, so
		/// phase 0 of cmdCreate reads it only once.
		/// </summary>
		SimSeqHttpRequestGetDeckData	deckDataRequest_	= null;		//!< デッキリクエスト
		SimCallFrom						callFrom_			= SimCallFrom.Home;
		SimSeqHttpRequestChangeEquip	changeRequest_		= null;
		/// <summary>
		/// Set by OnPressChange when a swap leaves a fixed starter weapon in either swapped slot;
		/// phase 101 then sends the equipment at once through phase 400.
		/// </summary>
		bool							isInitTrade_		= false;
		/// <summary>
		/// Set only by OnPressOK; it decides whether the recommended-power check runs before Done.
		/// </summary>
		bool							battleStart_		= false;
		SysCommandRequest				cmdRequest_			= null;
		/// <summary>
		/// One flag per deck, in the same order as SimParamManager.jsonDeckDatas;
		/// requestChangeEquip sends the flagged decks and clears their flags.
		/// </summary>
		List<bool>						requestChangeDeck_	= new List<bool>();	//!< 交換要求チェック

		public SimQuestDeckSelectGuestWindow( SimJsonQuestRoomData roomInfo, bool urlMulti = false, SimCallFrom callFrom = SimCallFrom.Home )
		{
			roomInfo_					= roomInfo;
			urlMulti_					= urlMulti;
			callFrom_					= callFrom;
		}

		public override SimViewBase OnInitialize()
		{
			menuTitle				= SysTextData.GetText( "title_quest_deck_select" );

			view_					= new SimQuestDeckSelectGuestView( false, roomInfo_ );
			deckDataRequest_		= new SimSeqHttpRequestGetDeckData(){ questId = roomInfo_.questId };

			isInitTrade_			= false;

			return view_;
		}

		public override void cmdCreate()
		{
			switch ( phase )
			{
				case 0 :	// デッキデータ要求待ち
					if ( deckDataRequest_ != null )
					{
						// Returns every frame with phase still 0 until the deck request finishes.
						if ( deckDataRequest_.request.isDone == false ) break;
						SimParamManager.jsonDeckDatas	= deckDataRequest_.jsonResult.deckData;
						SimParamManager.mainDeckNo		= deckDataRequest_.jsonResult.mainDeckNo;
						deckDataRequest_				= null;
					}
					// The base creation runs only after the deck data is in SimParamManager.
					SelfCommand( base.cmdCreate, args );
					++phase;
					break;

				case 1 :	// 初期化
					SimJsonQuestBaseData questBaseData = SimBaseDataUtil.GetQuestBaseData( roomInfo_.questId );
					view_.buttonGearBonus.isEnable = !questBaseData.noGearBonus;

					view_.SetupQuestLimitation( roomInfo_.QuestQualifyData );
					// One false flag per loaded deck, so that requestChangeDeck_[deckIndex] in
					// OnPressChange lines up with jsonDeckDatas.
					for ( int i = 0; i < SimParamManager.jsonDeckDatas.Length; i++ )
					{
						requestChangeDeck_.Add( false );
					}

					Done();
					break;
			}
		}

		// 入力受け付け
		public override void cmdInput()
		{
			// ハンドリング
			switch ( phase )
			{
				// Entered when this window becomes active again, such as after the keyword window
				// closes: a keyword result enters the room with that keyword.
				case 0:
					phase = 0;

					// キー入力
					SimQuestKeywordInputGuestResult resultKey = SimWindowManager.lastInputResult.result as SimQuestKeywordInputGuestResult;
					if ( resultKey != null && resultKey.isInput )
					{
						Done( enterRoom_( resultKey.keyword ) );
						return;
					}

					goto case 100;
				case 100:
					phase = 100;

					// Clears the state from a previous pass so that old results do not carry into
					// a new selection.
					inputResult_			= null;
					battleStart_			= false;
					cmdRequest_				= null;

					// ボタンの設置とコールバック登録
					addCallback_();
					SimUIManager.BeginAcceptButtonPress();
					phase++;
					break;

				case 101:
					// Callback flags are checked before polling input: a starter-weapon swap takes
					// priority over the bonus dialog.
					if (isInitTrade_) {
						goto case 400;
					}
					else if (cmdRequest_ != null) {
						goto case 500;
					}

					// OnPressOK may already have filled inputResult_; only when it is still null
					// is SimUIManager polled.
					if ( inputResult_ == null )
					{
						inputResult_ = SimUIManager.inputResult;
						if ( inputResult_ == null ) break;
					}

					// ボタンの設置とコールバック登録解除
					removeCallback_();
					SimUIManager.EndAcceptButtonPress();

					// Sends any pending deck edits with the selected deck number before leaving,
					// and waits in phase 300 if a request was built.
					requestChangeEquip(view_.questDeckSelect.deckId);
					if (changeRequest_ != null) {
						goto case 300;
					}

					if ( urlMulti_ && inputResult_.changeType == SimWindowChangeType.Top )
					{
						goto case 200;
					}

					if ( battleStart_ == false )
					{
						Done( inputResult_ );
					}
					else
					{
						SimJsonQuestBaseData questBaseData = SimBaseDataUtil.GetQuestBaseData( roomInfo_.questId );
						// Compares the quest's recommended value with the first hunter's
						// totalPower in the selected deck; equal passes, lower asks for a yes/no
						// confirmation in phase 102.
						if ( questBaseData.recommend <= SimParamManager.jsonDeckDatas.Find( p => p.deckId == view_.deckId ).hunterData[0].totalPower )
						{
							Done( inputResult_ );
						}
						else
						{
							WaitSequence( SimSeqMessageDialog.CreateYesNo( SysTextData.GetText( "quest_attention_title" ), SysTextData.GetText( "quest_attention_message" ), SysUIPanelId.Dialog ) );
							++phase;
							break;
						}
					}
					break;

				case 102:
					// Yes proceeds with the stored result; any other answer returns to phase 100,
					// which clears inputResult_ and battleStart_.
					if ( lastRequest.result == SysCommandResult.Yes )
					{
						Done( inputResult_ );
					}
					else
					{
						goto case 100;
					}
					break;

				case 200: // ワールドへ
					phase = 200;
					// In a session launched from a URL, leaving for the top screen first needs a
					// yes/no confirmation.
					WaitSequence( SimSeqMessageDialog.CreateYesNo( SysTextData.GetText( "url_multi_change_other_window" ), SysUIPanelId.Dialog ) );
					++phase;
					break;

				case 201:
					if ( lastRequest.result == SysCommandResult.Yes )
					{
						Done( inputResult_ );
					}
					else
					{
						inputResult_ = null;
						goto case 100;
					}
					break;
					
				case 300: // 装備交換
					phase = 300;

					// Stays in phase 300 until the request finishes.
					if ( changeRequest_.request.isDone == false ) break;

					// On a zero resCode the server deck list replaces the local one and the
					// selected deck is redrawn; on any other code the local edits stay, and input
					// restarts.
					if ( changeRequest_.resCode == 0 )
					{
						SimParamManager.jsonDeckDatas	= changeRequest_.jsonResult.deckData;
						changeRequest_					= null;
						int deckIndex = view_.questDeckSelect.deckId - 1;
						view_.questDeckSelect.changeDeckDisplay_( SimParamManager.jsonDeckDatas[ deckIndex ] );
						phase							= 301;
					}
					else
					{
						changeRequest_ = null;
						phase = 100;
					}
					break;
					
				// Repeats the checks in phase 101 that were skipped while the equipment update was
				// pending, using the deck list as the server returned it.
				case 301:
					if ( urlMulti_ && inputResult_.changeType == SimWindowChangeType.Top )
					{
						goto case 200;
					}

					if ( battleStart_ == false )
					{
						Done( inputResult_ );
					}
					else
					{
						SimJsonQuestBaseData questBaseData = SimBaseDataUtil.GetQuestBaseData( roomInfo_.questId );
						if ( questBaseData.recommend <= SimParamManager.jsonDeckDatas.Find( p => p.deckId == view_.deckId ).hunterData[0].totalPower )
						{
							Done( inputResult_ );
						}
						else
						{
							WaitSequence( SimSeqMessageDialog.CreateYesNo( SysTextData.GetText( "quest_attention_title" ), SysTextData.GetText( "quest_attention_message" ), SysUIPanelId.Dialog ) );
							// Goes straight to phase 102, because phase 301 is not directly
							// followed by the confirmation phase.
							phase = 102;
							break;
						}
					}
					break;

				case 400: // 装備交割
					phase = 400;

					// ボタンの設置とコールバック登録解除
					removeCallback_();
					SimUIManager.EndAcceptButtonPress();

					// Deck number 0 sends only the equipment; requestChangeEquip then leaves the
					// active deck number unchanged.
					requestChangeEquip(0);

					WaitSequence(changeRequest_);

					isInitTrade_	= false;
					++phase;
					break;
					
				case 401:
					if ( changeRequest_.request.isDone == false ) break;

					if ( changeRequest_.resCode == 0 )
					{
						SimParamManager.jsonDeckDatas	= changeRequest_.jsonResult.deckData;
						changeRequest_					= null;
						int deckIndex = view_.questDeckSelect.deckId - 1;
						view_.questDeckSelect.changeDeckDisplay_( SimParamManager.jsonDeckDatas[ deckIndex ] );
						// Returns to phase 100 whatever the result, so the player keeps choosing;
						// the deck is redrawn here because OnPressChange skipped it.
						phase							= 100;
					}
					else
					{
						changeRequest_ = null;
						phase = 100;
					}
					break;
					
				case 500: // ギフトキーの割り込み処理
					phase = 500;

					// ボタンの設置とコールバック登録解除
					removeCallback_();
					SimUIManager.EndAcceptButtonPress();
					// Waits on the request of the bonus detail dialog opened by
					// OnPressGearCategoryBonus.
					WaitRequest( cmdRequest_ );
					++phase;
					break;

				case 501:
					// A window result from the dialog ends this window; otherwise input restarts.
					inputResult_ = cmdRequest_.result as SimWindowInputResult;
					if ( inputResult_ != null )
					{
						Done( inputResult_ );
					}
					else
					{
						goto case 100;
					}
					break;
			}
		}

		// ViewからController関数へのリスナー追加
		protected void addCallback_()
		{
			view_.buttonOK.onPressOn							+= OnPressOK;
			view_.questDeckSelect.buttonLeft.onPressOn		+= OnPressLeft;
			view_.questDeckSelect.buttonRight.onPressOn		+= OnPressRight;
			view_.questDeckSelect.buttonChange1.onPressOn	+= OnPressChange;
			// buttonNo tells OnPressChange which slot, 1 or 2, is swapped with slot 0.
			view_.questDeckSelect.buttonChange1.buttonNo	= 0;
			view_.questDeckSelect.buttonChange2.onPressOn	+= OnPressChange;
			view_.questDeckSelect.buttonChange2.buttonNo	= 1;
			view_.buttonGearBonus.onPressOn					+= OnPressGearCategoryBonus;
		}
		
		// Viewリスナー登録抹消
		protected void removeCallback_()
		{
			view_.buttonOK.onPressOn							-= OnPressOK;
			view_.questDeckSelect.buttonLeft.onPressOn		-= OnPressLeft;
			view_.questDeckSelect.buttonRight.onPressOn		-= OnPressRight;
			view_.questDeckSelect.buttonChange1.onPressOn	-= OnPressChange;
			view_.questDeckSelect.buttonChange2.onPressOn	-= OnPressChange;
			view_.buttonGearBonus.onPressOn					-= OnPressGearCategoryBonus;
		}
		
		// OKボタン
		protected void	OnPressOK( int buttonNo )
		{
			// クエストスタートか判定（セリフを見るかどうか）
			battleStart_ = true;
			// Rooms with a password first open the keyword window; its result arrives back in
			// phase 0, which calls enterRoom_ with the keyword.
			if ( roomInfo_.isPassword )
			{
				inputResult_ = new SimWindowInputResult()
				{
					changeType		= SimWindowChangeType.Open,
					nextWindow		= new SimQuestKeywordInputGuestWindow( roomInfo_, view_.deckId )
				};
			}
			else
			{
				inputResult_ = enterRoom_();
			}
		}
		
		/// <summary>
		/// keyword defaults to 0 for rooms entered without a password.
		/// </summary>
		protected SimWindowInputResult	enterRoom_( int keyword = 0 )
		{
			if ( roomInfo_.questType != 5 )
			{
				return new SimWindowInputResult()
				{
					changeType		= SimWindowChangeType.Next,
					nextWindow		= new SimQuestRoomGuestWindow( roomInfo_, view_.deckId, keyword, urlMulti_, callFrom_ )
				};
			}
			else
			{
				SysDebug.LogError("Not implemented.");
				return null;
			}
		}

		// 左ボタン
		protected void	OnPressLeft( int buttonNo )
		{
			view_.questDeckSelect.Scroll( -1 );
		}
		
		// 右ボタン
		protected void	OnPressRight( int buttonNo )
		{
			view_.questDeckSelect.Scroll( 1 );
		}

		// 変更ボタン
		protected void	OnPressChange( int buttonNo )
		{
			// Swaps slot 0 with slot 1 (button 0) or slot 2 (button 1); the hunter data moves, but
			// face and gender stay with their slot. For example, if slot 0 has face A and slot 1
			// has face B, after button 0 the data from slot 1 sits in slot 0 with face A, and the
			// data from slot 0 sits in slot 1 with face B.
			int deckIndex = view_.questDeckSelect.deckId - 1;

			int face = SimParamManager.jsonDeckDatas[ deckIndex ].hunterData[ 0 ].face;
			int gender = SimParamManager.jsonDeckDatas[ deckIndex ].hunterData[ 0 ].gender;
			int exchangeFace = 0;
			int exchangeGender = 0;
			SimJsonHunterData exchangeData = null;

			if ( buttonNo == 0 )
			{
				exchangeData = SimParamManager.jsonDeckDatas[ deckIndex ].hunterData[ 0 ];
				exchangeFace = SimParamManager.jsonDeckDatas[ deckIndex ].hunterData[ 1 ].face;
				exchangeGender = SimParamManager.jsonDeckDatas[ deckIndex ].hunterData[ 1 ].gender;
				// 入れ替え
				SimParamManager.jsonDeckDatas[ deckIndex ].hunterData[ 0 ] = SimParamManager.jsonDeckDatas[ deckIndex ].hunterData[ 1 ];
				// 顔セット
				SimParamManager.jsonDeckDatas[ deckIndex ].hunterData[ 0 ].face = face;
				SimParamManager.jsonDeckDatas[ deckIndex ].hunterData[ 0 ].gender = gender;
				// 入れ替え
				SimParamManager.jsonDeckDatas[ deckIndex ].hunterData[ 1 ] = exchangeData;
				SimParamManager.jsonDeckDatas[ deckIndex ].hunterData[ 1 ].face = exchangeFace;
				SimParamManager.jsonDeckDatas[ deckIndex ].hunterData[ 1 ].gender = exchangeGender;
			}
			else if ( buttonNo == 1 )
			{
				exchangeData = SimParamManager.jsonDeckDatas[ deckIndex ].hunterData[ 0 ];
				exchangeFace = SimParamManager.jsonDeckDatas[ deckIndex ].hunterData[ 2 ].face;
				exchangeGender = SimParamManager.jsonDeckDatas[ deckIndex ].hunterData[ 2 ].gender;
				// 入れ替え
				SimParamManager.jsonDeckDatas[ deckIndex ].hunterData[ 0 ] = SimParamManager.jsonDeckDatas[ deckIndex ].hunterData[ 2 ];
				// 顔セット
				SimParamManager.jsonDeckDatas[ deckIndex ].hunterData[ 0 ].face = face;
				SimParamManager.jsonDeckDatas[ deckIndex ].hunterData[ 0 ].gender = gender;
				// 入れ替え
				SimParamManager.jsonDeckDatas[ deckIndex ].hunterData[ 2 ] = exchangeData;
				SimParamManager.jsonDeckDatas[ deckIndex ].hunterData[ 2 ].face = exchangeFace;
				SimParamManager.jsonDeckDatas[ deckIndex ].hunterData[ 2 ].gender = exchangeGender;
			}
			// Marks the deck so the next requestChangeEquip sends it.
			requestChangeDeck_[ deckIndex ] = true;
			// The fixed-weapon reset runs after the swap, so it sees the new slot order.
			weaponsCheck();
			isInitTrade_ = false;
			// Can set isInitTrade_; then the redraw below is skipped, and phase 101 sends the deck
			// and redraws it in phase 401.
			InitEquipChangeReset(buttonNo);
			// デッキの管理ID入れ替え
			SimParamManager.jsonDeckDatas[ deckIndex ].deckId = view_.questDeckSelect.deckId;

			if ( !isInitTrade_ ) {
				// デッキ再表示
				view_.questDeckSelect.changeDeckDisplay_( SimParamManager.jsonDeckDatas[ deckIndex ] );
			}
		}

		//初期武器のデータへの切り替え
		private void weaponsCheck()
		{
			// Each slot holding any of the three fixed ids recognised by isInitWeapons gets new
			// gear built from the id tied to its position (slot 0, 1, 2 in order). Its power is
			// copied from that gear, so a swapped starter weapon always ends up as the one for its
			// new slot.
			int deckIndex = view_.questDeckSelect.deckId - 1;
			int idx = 0;
			foreach(SimJsonHunterData hunterData in SimParamManager.jsonDeckDatas[ deckIndex ].hunterData) {
				if (isInitWeapons(hunterData.weapon.id) && idx == 0) {
					SimJsonGearData jsonGear = SimGearLevelUtil.CreateGearData(1110000000, 1);
					SimParamManager.jsonDeckDatas[ deckIndex ].hunterData[0].weapon = jsonGear;
					SimParamManager.jsonDeckDatas[ deckIndex ].hunterData[0].power = jsonGear.power;
				} else if (isInitWeapons(hunterData.weapon.id) && idx == 1) {
					SimJsonGearData jsonGear = SimGearLevelUtil.CreateGearData(1130000000, 1);
					SimParamManager.jsonDeckDatas[ deckIndex ].hunterData[1].weapon = jsonGear;
					SimParamManager.jsonDeckDatas[ deckIndex ].hunterData[1].power = jsonGear.power;
				} else if (isInitWeapons(hunterData.weapon.id) && idx == 2) {
					SimJsonGearData jsonGear = SimGearLevelUtil.CreateGearData(1140000000, 1);
					SimParamManager.jsonDeckDatas[ deckIndex ].hunterData[2].weapon = jsonGear;
					SimParamManager.jsonDeckDatas[ deckIndex ].hunterData[2].power = jsonGear.power;
				}
				idx++;
			}
		}

		//切り替えリセット用の処理
		private void InitEquipChangeReset(int buttonNo)
		{
			// exchangeData is the slot index swapped with slot 0: 1 for button 0, 2 for button 1.
			int deckIndex = view_.questDeckSelect.deckId - 1;
			int exchangeData = 1;
			SimJsonGearBaseData initHunterWeapon = SimParamManager.jsonGameBaseData.GetGearBaseData(1110000000);
			SimJsonGearBaseData initExchangeWeapon = SimParamManager.jsonGameBaseData.GetGearBaseData(1130000000);
			SimJsonDeckData deck = SimParamManager.jsonDeckDatas[deckIndex];
			if (buttonNo == 0) {
				exchangeData = 1;
				initExchangeWeapon = SimParamManager.jsonGameBaseData.GetGearBaseData(1130000000);;
			} else if (buttonNo == 1) {
				exchangeData = 2;
				initExchangeWeapon = SimParamManager.jsonGameBaseData.GetGearBaseData(1140000000);;
			}
			// 何れかの武器が初期武器だった場合の処理
			if (deck.hunterData[0].weapon.id == initHunterWeapon.id || deck.hunterData[exchangeData].weapon.id == initExchangeWeapon.id) {
				isInitTrade_ = true;
			} 
		}

		//初期武器の判定
		private bool isInitWeapons(int id)
		{
			if (id == 1110000000 || id == 1130000000 || id == 1140000000) {
				return true;
			}
			return false;
		}

		// 装備切り替え要求
		protected void	requestChangeEquip(int deckNo = 0)
		{
			changeRequest_ = null;
			string equip = string.Empty;
			//チュートリアル中は禁止
			if ( SimParamManager.jsonLoginData.nextTutorialId != 0 ) return;

			for ( int i=0; i < requestChangeDeck_.Count; ++i )
			{
				if ( requestChangeDeck_[ i ] )
				{
					requestChangeDeck_[ i ] = false;
					
					if ( changeRequest_ == null ) changeRequest_ = new SimSeqHttpRequestChangeEquip();

					// Builds a comma-separated string for each flagged deck: the deck number
					// (1-based), then per hunter gender, four equipment uniqueIds, npcAiType, a
					// core count and the cores. A hunter with two weapon cores and one core on
					// each other piece adds "2," then "w0,h0,a0,g0," and "w1,0,0,0,".
					equip += ( i + 1 ).ToString() + ",";
					foreach ( SimJsonHunterData hunter in SimParamManager.jsonDeckDatas[ i ].hunterData )
					{
						equip += hunter.gender.ToString() + ",";
						equip += hunter.weapon.uniqueId.ToString() + ",";
						equip += hunter.helmet.uniqueId.ToString() + ",";
						equip += hunter.armor.uniqueId.ToString() + ",";
						equip += hunter.gauntlet.uniqueId.ToString() + ",";
						equip += hunter.npcAiType.ToString() + ",";
						// The count written is the largest of the four core arrays, and the loop
						// runs over that count.
						equip += SimParamManager.Max( hunter.moncoreWeapon.Length, hunter.moncoreHelmet.Length, hunter.moncoreArmor.Length, hunter.moncoreGauntlet.Length ).ToString() + ",";
						for ( int j=0; j < SimParamManager.Max( hunter.moncoreWeapon.Length, hunter.moncoreHelmet.Length, hunter.moncoreArmor.Length, hunter.moncoreGauntlet.Length ); ++j )
						{
							equip += hunter.moncoreWeapon.Length	> j ? hunter.moncoreWeapon[ j ].uniqueId.ToString() + "," : "0,";
							equip += hunter.moncoreHelmet.Length	> j ? hunter.moncoreHelmet[ j ].uniqueId.ToString() + "," : "0,";
							equip += hunter.moncoreArmor.Length		> j ? hunter.moncoreArmor[ j ].uniqueId.ToString() + "," : "0,";
							equip += hunter.moncoreGauntlet.Length	> j ? hunter.moncoreGauntlet[ j ].uniqueId.ToString() + "," : "0,";
						}
					}
				}
			}

			if ( changeRequest_ != null )
			{
				changeRequest_.equip	= equip;
				
				// Only a nonzero deck number that differs from the stored one changes the active
				// deck, the player's main hunter (slot 0 of that deck) and the request's deckNo.
				if ( deckNo != SimParamManager.jsonHome.userParam.deckNo && deckNo != 0 )
				{
					SimParamManager.jsonHome.userParam.deckNo = deckNo;
					SimParamManager.jsonPlayerData.hunter = SimParamManager.jsonDeckDatas[ deckNo - 1 ].hunterData[ 0 ];
					changeRequest_.deckNo = deckNo;
				}

				// デッキ名を送信
				for ( int i=0; i < SimParamManager.jsonDeckDatas.Length; ++i )
				{
					// All deck names are added, not only those of the flagged decks.
					changeRequest_.AddField( "deckName", ( i + 1 ).ToString() + "," + SimParamManager.jsonDeckDatas[ i ].name );
				}
			}
		}
		
		// クエストギアカテゴリボーナスボタンが押された時のコールバック関数
		protected void	OnPressGearCategoryBonus( int buttonNo )
		{
			// deckId is 1-based, hence the - 1 when indexing.
			int deckIndex = view_.questDeckSelect.deckId;

			SimSeqGearCategoryBonusDetailDialog dialog = new SimSeqGearCategoryBonusDetailDialog( SimParamManager.jsonDeckDatas[ deckIndex - 1 ].hunterData );
			cmdRequest_ = dialog.request;
		}
	}
}
