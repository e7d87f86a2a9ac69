/*
 * Runs the friend search screens as window and view pairs that advance one phase per call. A top
 * menu opens the ID search form, a guild window or a list window. The ID search form checks for a
 * nine-digit code and asks the server. The result list offers a friend request, a cancel, a
 * removal or a favorite toggle for the one player found. Each window's cmdCreate builds its view,
 * refreshes home data through SimSeqUpdateHome and then writes friendNum and friendMax into the
 * title. Each cmdInput subscribes callbacks and waits until one fills inputResult_ (a window
 * change) or cmdRequest_ (a sub-command), then unsubscribes and either finishes or re-arms.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	// -------------------------------------
	/// <summary>
	/// シミュレーション : ハンターリスト検索ウィンドウ.
	/// </summary>
	public class SimFriendListSearchWindow : SimWindowBase
	{
		/// <summary>
		/// Index into playerDatas_ of the row the running cmdDialog acts on; it is set from args[0]
		/// in phase 0, and later phases use it to update the matching cell.
		/// </summary>
		private int						listIndex_;
		private SimJsonPlayerData		playerData_;
		private SimFriendListView		view_;
		/// <summary>
		/// Filled by the long-tap or guild callbacks, or taken from SimUIManager.inputResult;
		/// cmdInput phase 1 closes the window with it.
		/// </summary>
		private SimWindowInputResult	inputResult_;
		/// <summary>
		/// Set by OnPressFriend to the running cmdDialog request; cmdInput checks it to stop taking
		/// input and wait for the dialog flow.
		/// </summary>
		private SysCommandRequest		cmdRequest_;
		/// <summary>
		/// Always a one-element array built from the search result, so any list index other than 0
		/// is out of range.
		/// </summary>
		private SimJsonPlayerData[]		playerDatas_;
		/// <summary>
		/// Guild lookup created by cmdGuildButton and polled there until its request is done.
		/// </summary>
		private SimSeqHttpRequestGuildInfo	requestGuildInfo_;

		//--------------------------------------------------------------
		/// <summary>
		/// データを指定してインスタンスを生成
		/// </summary>
		//--------------------------------------------------------------
		public SimFriendListSearchWindow(SimJsonFriendSearch friend_search)
		{
			// Wraps the single searched player in an array, because the list view takes an array
			// and renders it as one row.
			playerDatas_	= new SimJsonPlayerData[]{ friend_search.player };
		}

		//--------------------------------------------------------------
		/// <summary>
		/// 構築時呼び出し(仮想関数継承用)
		/// </summary>
		//--------------------------------------------------------------
		public override SimViewBase OnInitialize()
		{
			menuTitle = SysTextData.GetText("title_friend_search_result");

			view_	= new SimFriendListView();
			return view_;
		}

		//--------------------------------------------------------------
		/// <summary>
		/// 実行コマンド作成
		/// </summary>
		//--------------------------------------------------------------
		public override void cmdCreate()
		{
			switch(phase) {
			case 0:
				// Friend values 1 and 2 are the friend states handled in cmdDialog and are shown
				// as a friend row; every other value, including 0 and 3, shows the row as a
				// request cell.
				if(this.playerDatas_[0].friend == 1 || this.playerDatas_[0].friend == 2){
					if(view != null){
						WaitCommand(view, view_.cmdCreate, this.playerDatas_, 
						            SimUICellFriend.CellType.FriendList, true);
					}
				} else {
					if(view != null){
						WaitCommand(view, view_.cmdCreate, this.playerDatas_, 
						            SimUICellFriend.CellType.Request, true);
					}
				}
				++phase;
				break;
			case 1:
				// Refreshes home data so phase 2 reads current friendNum and friendMax from
				// SimParamManager.jsonHome.
				WaitSequence(new SimSeqUpdateHome(0, true));
				++phase;
				break;
			case 2:
				// The view's own title object becomes goMenuTitle and gets the result-screen title
				// text and the friend count.
				goMenuTitle = view_.friendTitle.gameObject;
				view_.friendTitle.menuTitle = SysTextData.GetText("title_friend_search_result");
				view_.friendTitle.FriendNum( SimParamManager.jsonHome.userParam.friendNum, 
				                       		 SimParamManager.jsonHome.userParam.friendMax );
				Done();
				break;
			}
		}

		//--------------------------------------------------------------
		/// <summary>
		/// 入力コマンド作成
		/// </summary>
		//--------------------------------------------------------------
		public override void cmdInput()
		{
			// Input loop: phase 0 arms the callbacks, phase 1 polls on each call, and phases 101
			// and 102 wait on a cmdDialog request, refresh the counts and jump back to phase 0.
			switch( phase ) {
			case 0:
				phase = 0;
				inputResult_ = null;
				cmdRequest_  = null;
				// Callbacks are added here and removed before every exit from phase 1, so coming
				// back through goto case 0 never leaves a handler subscribed twice.
				addCallback_();
				SimUIManager.BeginAcceptButtonPress();
				++phase;
				break;
			case 1:
				// A row tap started cmdDialog; phase is set to 100 and then incremented, so the
				// next pass reads the finished request in case 101.
				if( cmdRequest_ != null ) {
					phase = 100;
					removeCallback_();
					SimUIManager.EndAcceptButtonPress();
					WaitRequest( cmdRequest_ );
					++phase;
					break;
				}
				// A long tap or a guild lookup may already have filled inputResult_; otherwise the
				// shared SimUIManager.inputResult is polled, and the method returns until
				// something appears.
				if( inputResult_ == null ) {
					inputResult_ = SimUIManager.inputResult;
					if( inputResult_ == null ) {
						return;
					}
				}
				removeCallback_();
				SimUIManager.EndAcceptButtonPress();
				Done( inputResult_ );
				break;
			case 100:
				phase = 100;
				removeCallback_();
				SimUIManager.EndAcceptButtonPress();
				WaitRequest( cmdRequest_ );
				++phase;
				break;
			case 101:
				// If the finished request carries a window result, the window closes with it;
				// otherwise home data is refreshed, because a request, removal or favorite change
				// may have changed the friend counts.
				inputResult_ = cmdRequest_.result as SimWindowInputResult;
				if( inputResult_ != null ) {
					Done( inputResult_ );
					return;
				}
				WaitSequence(new SimSeqUpdateHome(0, true));
				++phase;
				break;
			case 102:
				// Shows the refreshed count, then falls into phase 0 to re-arm the callbacks for
				// the next tap.
				view_.friendTitle.FriendNum( SimParamManager.jsonHome.userParam.friendNum, 
				                             SimParamManager.jsonHome.userParam.friendMax );
				goto case 0;

			}
		}

		//--------------------------------------------------------------
		/// <summary>
		/// ダイアログ
		/// </summary>
		//--------------------------------------------------------------
		private void cmdDialog()
		{
			// Dialog flow for one row, split into phase ranges: 100 sends an offer, 200 handles a
			// favorite that blocks removal, 300 handles friend actions, 400 cancels a pending
			// offer, 500 toggles the favorite and 600 removes the friend. Each range shows a
			// dialog, branches on lastRequest.result, sends one HTTP request, and on success
			// updates playerData_ and the row cell.
			switch( phase ) {
			case 0:
				phase = 0;

				// args[0] carries the list index passed by OnPressFriend.
				listIndex_ = (int)args[0];
				playerData_ = playerDatas_[listIndex_];
				// A friend value outside 0 to 3 shows no dialog and leaves phase at 0.
				switch(playerData_.friend) {
				case 0: // 未フレンド
					// --「申請を送りますか？」ダイアログを表示
					WaitSequence(SimSeqMessageDialog.CreateYesNo(
						SysTextData.GetText("friend_request", playerData_.name),
						SysUIPanelId.Dialog));
					phase = 100;
					break;
				case 1: // フレンド
				case 2: // リアルフレンド
					// A favorite friend can't be removed directly; the two-button dialog offers
					// only cancel or removing the favorite mark, which leads to the 500 range.
					if(playerData_.favorite) {
						// --「お気に入りに登録されているので、フレンドを解除できません」ダイアログを表示
						string		res_message		= SysTextData.GetText("friend_dialog_break_fail");
						SimDialogButtonInfo		btn1	= new SimDialogButtonInfo();
						SimDialogButtonInfo		btn2	= new SimDialogButtonInfo();
						
						// --「キャンセル/お気に入りを解除する」
						btn1.text	= SysTextData.GetText("common_cancel");
						btn1.color	= SimDialogButtonColor.Red;
						
						btn2.text	= SysTextData.GetText("common_friend_favorite_break");
						btn2.color	= SimDialogButtonColor.Green;
						
						// Passing null as the third button gives a two-button dialog, and case 200
						// matches its results 1 and 2.
						WaitSequence(new SimSeqMessageDialog(res_message, btn1, btn2, null));
						
						phase = 200;
						
					} else {
						// --「フレンドを解除しますか？」
						string		res_message		= SysTextData.GetText("friend_dialog_favorite", playerData_.name);
						SimDialogButtonInfo		btn1	= new SimDialogButtonInfo();
						SimDialogButtonInfo		btn2	= new SimDialogButtonInfo();
						SimDialogButtonInfo		btn3	= new SimDialogButtonInfo();
						
						// --「キャンセル/フレンドを解除する/お気に入りに登録する」
						btn1.text	= SysTextData.GetText("common_cancel");
						btn1.color	= SimDialogButtonColor.Red;
						
						btn2.text	= SysTextData.GetText("common_friend_break");
						btn2.color	= SimDialogButtonColor.Green;
						
						btn3.text	= SysTextData.GetText("common_friend_favorite");
						btn3.color	= SimDialogButtonColor.Green;
						
						// btn1, btn2 and btn3 map in that order to results 1, 2 and 3 in case 300.
						WaitSequence(new SimSeqMessageDialog(res_message, btn1, btn2, btn3));
						
						phase = 300;
					}
					break;
				case 3: // 申請中
					// --「申請を取り消しますか？」ダイアログを表示
					WaitSequence(SimSeqMessageDialog.CreateYesNo( 
						SysTextData.GetText("friend_request_cancel", playerData_.name),
						             SysUIPanelId.Dialog));
					phase = 400;
					break;
				}
				break;
			case 100:
				phase = 100;
				// For the yes/no dialog the code treats 1 as closing without action and 2 as going
				// on to send the offer; any other value leaves phase at 100.
				switch((int)lastRequest.result){
				case 1:
					Done();
					return;
				case 2:
					++phase;
					break;
				}
				break;
			case 101:
				WaitSequence(new SimSeqHttpRequestFriendOffer(){fid = playerData_.userId});
				++phase;
				break;
			case 102:
				// A failed request ends the flow and leaves the row unchanged; IsFail is checked
				// before result is cast to SimJsonFriendOffer.
				if(SimHttpUtil.IsFail(lastRequest)){
					Done();
				} else {
					SimJsonFriendOffer json = (SimJsonFriendOffer)lastRequest.result;
					if(json.res == 0){
						// offer_result picks the message key: 0 uses friend_request_send, 1 uses
						// friend_make_friend and 2 uses friend_make_real_friend. Any other value
						// shows no dialog but still advances to 103.
						switch(json.offer_result){
						case 0:
							WaitSequence(SimSeqMessageDialog.CreateConfirm(
								SysTextData.GetText("friend_request_send", playerData_.name),
								SysUIPanelId.Dialog));
						    break;
						case 1:
							WaitSequence(SimSeqMessageDialog.CreateConfirm(
								SysTextData.GetText("friend_make_friend", playerData_.name),
								SysUIPanelId.Dialog));
						    break;
						case 2:
							WaitSequence(SimSeqMessageDialog.CreateConfirm(
								SysTextData.GetText("friend_make_real_friend", playerData_.name),
								SysUIPanelId.Dialog));
							break;
						}
						++phase;
					} else {
						Done();
					}
				}
				break;
			case 103:
				// Marks the cell's request state once the confirm dialog closes; the cancel path
				// in case 403 passes false instead of true.
				view_.cellFriends[listIndex_].FriendRequest(listIndex_, true);
				Done();
				break;
			case 400:
				phase = 400;
				switch((int)lastRequest.result){
				case 1:
					Done();
					return;
				case 2:
					++phase;
					break;
				}
				break;
			case 401:
				WaitSequence(new SimSeqHttpRequestFriendCancel(){fid = playerData_.userId});
				++phase;
				break;
			case 402:
				// Same failure handling as the offer path: the flow ends and the cell keeps its
				// request state.
				if(SimHttpUtil.IsFail(lastRequest)){
					Done();
				} else {
					WaitSequence(SimSeqMessageDialog.CreateConfirm(
						SysTextData.GetText("friend_cancel_send", playerData_.name),
						SysUIPanelId.Dialog));
					++phase;
				}
				break;
			case 403:
				view_.cellFriends[listIndex_].FriendRequest(listIndex_, false);
				Done();
				break;
				
			case 200:
				phase = 200;
				switch((int)lastRequest.result){
				case 1:						// 何もせず閉じる
					Done();
					return;
				case 2:						// お気に入り解除
					// Result 2 goes to the 500 range, which here flips favorite from true to
					// false.
					phase = 500;
					break;
				}
				break;
			case 300:
				phase = 300;
				switch((int)lastRequest.result){
				case 1:						// 何もせず閉じる
					Done();
					return;
				case 2:						// フレンド解除
					phase = 600;
					break;
				// Result 3 reuses the same 500 range, which flips favorite from false to true
				// here, since only non-favorites reach case 300.
				case 3:						// おきにいりに登録する。
					phase = 500;
					break;
				}
				break;
			case 600:		// フレンド解除.
				phase = 600;
				WaitSequence(new SimSeqHttpRequestFriendRemove() { fid = playerData_.userId });
				++phase;
				break;
			case 601:
				if( SimHttpUtil.IsFail(lastRequest) ) {
					Done();
				} else {
					// friend is set to 0 only after the server call succeeds, so a failed removal
					// leaves the row as it was.
					playerData_.friend = 0;
					WaitSequence( SimSeqMessageDialog.CreateConfirm(
						SysTextData.GetText("friend_breaked"),
						SysUIPanelId.Dialog ) );
					++phase;
				}
				break;
			case 602:
				// Rebuilds the cell as a Request row, the same type cmdCreate uses for any player
				// whose friend value isn't 1 or 2.
				view_.cellFriends[listIndex_].Setup(playerData_, listIndex_, listIndex_, SimUICellFriend.CellType.Request);
				Done();
				break;
			case 500:
				phase = 500;
				// One request serves both to set and to clear the favorite; case 501 takes which
				// one happened from the flipped local flag.
				WaitSequence(new SimSeqHttpRequestFriendFavorite() { fid = playerData_.userId });
				++phase;
				break;
			case 501:
				if( SimHttpUtil.IsFail(lastRequest) ) {
					Done();
				} else {
					// Example: entering from case 300 with favorite false flips it to true and
					// shows friend_favorite; entering from case 200 with true flips it to false
					// and shows friend_break_favorite.
					playerData_.favorite = !playerData_.favorite;
					if(playerData_.favorite){
						WaitSequence( SimSeqMessageDialog.CreateConfirm(
							SysTextData.GetText("friend_favorite"),
							SysUIPanelId.Dialog));
					} else {
						WaitSequence( SimSeqMessageDialog.CreateConfirm(
							SysTextData.GetText("friend_break_favorite"),
							SysUIPanelId.Dialog));
					}
					++phase;
				}
				break;
			case 502:
				// Copies the new flag to the cell so its display matches playerData_.
				view_.cellFriends[listIndex_].favorite = playerData_.favorite;
				Done();
				break;
			}
		}

		//--------------------------------------------------------------
		/// <summary>
		/// コールバック追加
		/// </summary>
		//--------------------------------------------------------------
		void	addCallback_()
		{
			// buttonNo is the cell's position in view_.cellFriends, so each callback can find the
			// cell and then read its listIndex.
			int i = 0;
			foreach(SimUICellFriend sciu in view_.cellFriends){
				sciu.button.buttonNo = i;
				sciu.button.onClick += OnPressFriend;
				sciu.button.onLongTap += OnLongTapFriend;
				sciu.buttonGuildInfo.buttonNo = i;
				sciu.buttonGuildInfo.onClick += OnClickGuild;
				++i;
			}
		}

		//--------------------------------------------------------------
		/// <summary>
		/// コールバック削除
		/// </summary>
		//--------------------------------------------------------------
		void	removeCallback_()
		{
			// Unsubscribes exactly the three handlers addCallback_ added, for every cell.
			foreach(SimUICellFriend sciu in view_.cellFriends){
				sciu.button.onClick -= OnPressFriend;
				sciu.button.onLongTap -= OnLongTapFriend;
				sciu.buttonGuildInfo.onClick -= OnClickGuild;
			}
		}

		//--------------------------------------------------------------
		/// <summary>
		/// フレンドボタンコールバック
		/// </summary>
		//--------------------------------------------------------------
		void	OnPressFriend(int buttonNo)
		{
			// Maps the button position to the cell's listIndex and starts cmdDialog with it;
			// cmdInput sees cmdRequest_ on its next pass.
			int listNo = view_.cellFriends[buttonNo].listIndex;
			cmdRequest_ = SelfCommand(cmdDialog, listNo);
		}

		//--------------------------------------------------------------
		/// <summary>
		/// フレンドボタン長押しコールバック
		/// </summary>
		//--------------------------------------------------------------
		void	OnLongTapFriend(int buttonNo)
		{
			int listNo = view_.cellFriends[buttonNo].listIndex;
			// A long tap skips the dialogs and closes this window toward the player's detail
			// window; cmdInput phase 1 picks this up.
			inputResult_ = new SimWindowInputResult();
			inputResult_.changeType = SimWindowChangeType.Next;
			inputResult_.nextWindow = new SimHunterDetailWindow(playerDatas_[listNo], true);
		}

		//--------------------------------------------------------------
		/// <summary>
		/// ギルドボタンコールバック
		/// </summary>
		//--------------------------------------------------------------
		void	OnClickGuild(int buttonNo)
		{
			int listNo		= view_.cellFriends[buttonNo].listIndex;
			int guildId		= playerDatas_[listNo].guildId;
			
			// Runs in parallel, so cmdInput keeps polling; the guild window reaches it through
			// inputResult_ only if the lookup succeeds.
			SelfCommandParallel(cmdGuildButton, guildId);
		}

		//--------------------------------------------------------------
		/// <summary>
		/// ギルドボタンクリック時.
		/// </summary>
		//--------------------------------------------------------------
		private void	cmdGuildButton()
		{
			switch( phase ) {
			case 0:
				// args[0] is the guild id passed by OnClickGuild.
				int id		= (int)args[0];
				
				// The request is created without WaitSequence, so phase 1 polls request.isDone
				// itself.
				requestGuildInfo_ = new SimSeqHttpRequestGuildInfo() { id = id };
				
				++phase;
				break;
			case 1:
				if( !requestGuildInfo_.request.isDone ) { return; }
				// On failure inputResult_ is left as it was and the command simply ends, so the
				// window stays open.
				if( requestGuildInfo_.isSuccess ) {
					inputResult_ = new SimWindowInputResult();
					inputResult_.changeType = SimWindowChangeType.Next;
					inputResult_.nextWindow = new SimGuildWindow(this.requestGuildInfo_.jsonResult, SimGuildWinodwType.Browse, true);
				}
				++phase;
				break;
			case 2:
				
				Done();
				break;
			}
		}
		
	}

	// -------------------------------------
	/// <summary>
	/// シミュレーション : フレンド検索画面トップビュー.
	/// </summary>
	public class SimFriendSearchTopView : SimPanelView
	{
		// -------------------------------------
		/// <summary>
		/// リソースタイプ.
		/// </summary>
		private enum ResourceType
		{
			ScrollView,						// スクロールビュー
			Cell,							// セル
			Title,							// タイトル
			Num
		}

		private SysResourceRequest[]		requests_					= null;
		private List<SimUICellText>			cells_						= new List<SimUICellText>();
		private GameObject					goScrollView_				= null;
		private SimUIScrollView				scrollView_					= null;
		private GameObject					goFriendTitle_				= null;
		private SimUIFriendTitle			friendTitle_				= null;
		/// <summary>
		/// Prefab paths in ResourceType order; requests_[i] is loaded from ResourceNames[i].
		/// </summary>
		private string[]					ResourceNames				= new string[]{"Assets/Sim Assets/Interfaces/Prefabs/Common/SimUIScrollView.prefab",
																				   "Assets/Sim Assets/Interfaces/Prefabs/Cell/SimCellText.prefab",
																				   "Assets/Sim Assets/Interfaces/Prefabs/Friend/SimFriendTitle.prefab"};

		// -------------------------------------
		/// <summary>
		/// セルリスト.
		/// </summary>
		public List<SimUICellText> cells
		{
			get { return cells_; }
		}

		// -------------------------------------
		/// <summary>
		/// セル取得.
		/// </summary>
		public SimUICellText GetCell(SimFriendSearchTopCellType type)
		{
			// Indexes by enum value, relying on cmdCreate having built cell i for the enum member
			// whose value is i.
			return cells[(int)type];
		}

		// -------------------------------------
		/// <summary>
		/// タイトル取得.
		/// </summary>
		public SimUIFriendTitle frendTitle
		{
			get { return friendTitle_; }
		}

		// -------------------------------------
		/// <summary>
		/// コマンド作成.
		/// </summary>
		public override void cmdCreate()
		{
			switch (phase) {
			case 0:
				{
					// ResourceType values index both requests_ and ResourceNames, so the enum
					// order must match the order of the paths.
					requests_ = new SysResourceRequest[(int)ResourceType.Num];

					for (int i = 0; i < (int)ResourceType.Num; ++i) {
						requests_[i] = SysResourceLoader.Load(ResourceNames[i]);
					}

					++phase;
				}
				break;

			case 1:
				{
					for (int i = 0; i < (int)ResourceType.Num; ++i) {
						// Returns until every load is done; phase stays 1, so the check repeats on
						// the next call.
						if (!requests_[i].isDone) {
							return;
						}
					}

					goScrollView_	= SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Center, requests_[(int)ResourceType.ScrollView].prefab);
					scrollView_		= goScrollView_.GetComponent<SimUIScrollView>();
					scrollView_.autoCentering	= true;
					// Builds three cells. Each label key is friend_search_top_ plus the lowercased
					// name of enum member i (a member named Guild gives friend_search_top_guild),
					// and OnClickCell casts buttonNo i back to that enum.
					for( int i = 0; i < 3; ++i ) {
						SimUICellText cell = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Center, requests_[(int)ResourceType.Cell].prefab).GetComponent<SimUICellText>();

						cell.labelText.text = SysTextData.GetText("friend_search_top_" + ((SimFriendSearchTopCellType)i).ToString().ToLower() );
						cell.button.buttonNo = i;

						scrollView_.AddCell(cell);
						cells_.Add(cell);
					}
					goFriendTitle_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.TopLeft, requests_[(int)ResourceType.Title].prefab);
					friendTitle_ = goFriendTitle_.GetComponent<SimUIFriendTitle>();

					++phase;
				}
				break;

			case 2:
				{
					// Anchoring and the position reset run in separate phases after all cells and
					// the title exist.
					scrollView_.SetAnchor(SysUIPanelManager.GetPanel(panelId).transform, SimUIScrollView.AnchorType.Normal);

					++phase;
				}
				break;

			case 3:
				{
					scrollView_.ResetPosition(true);

					Done();
				}
				break;

			default:
				break;
			}
		}

		// -------------------------------------
		/// <summary>
		/// リリース.
		/// </summary>
		public override void cmdRelease()
		{
			release_();

			Done();
		}

		// -------------------------------------
		/// <summary>
		/// 破棄時処理.
		/// </summary>
		protected override void OnDestroy()
		{
			// release_ nulls each field after destroying or unloading it, so a call here after
			// cmdRelease does nothing.
			release_();

			base.OnDestroy();
		}

		// -------------------------------------
		/// <summary>
		/// リリース処理.
		/// </summary>
		protected void	release_()
		{
			if (goScrollView_ != null) {
				GameObject.Destroy(goScrollView_);
				goScrollView_ = null;
			}
			if( requests_ != null ) {
				for( int i=0; i<(int)ResourceType.Num; ++i ) {
					requests_[i].UnloadAsset();
				}
				requests_ = null;
			}
			if (goFriendTitle_ != null) {
				GameObject.Destroy(goFriendTitle_);
				goFriendTitle_ = null;
			}
		}

	}

	// -------------------------------------
	/// <summary>
	/// シミュレーション : フレンド検索画面トップウィンドウ.
	/// </summary>
	public class SimFriendSearchTopWindow : SimWindowBase
	{
		private SimFriendSearchTopView				view_	= null;			// ビュー.
		private SimWindowInputResult				inputResult_	= null;		// 入力結果.
		private SysCommandRequest					cmdRequest_		= null;		// リクエスト.
		/// <summary>
		/// Guild home request created in OnInitialize; it is set to null once cmdCreate has stored
		/// its result.
		/// </summary>
		private SimSeqHttpRequestGuildHome			guildHome_;

		// -------------------------------------
		/// <summary>
		/// 初期化.
		/// </summary>
		public override SimViewBase OnInitialize()
		{
			// Starts the guild home request before the view exists; cmdCreate phase 0 waits for
			// it.
			guildHome_ = new SimSeqHttpRequestGuildHome();

			menuTitle = SysTextData.GetText("title_friend_search_top");
			bgType = SimBGType.Bg;

			view_ = new SimFriendSearchTopView();
			return view_;
		}
		
		// -------------------------------------
		public override void cmdCreate()
		{
			switch( phase ) {
			case 0:
				// Waits until the guild request is done. On success the result goes into
				// SimParamManager.jsonGuildHome; on failure the value already there is kept. The
				// field is then cleared, so later passes skip this block.
				if(null != this.guildHome_){
					if(this.guildHome_.request.isDone == false){
						return;
					}
					
					if(this.guildHome_.isSuccess){
						Simulation.SimParamManager.jsonGuildHome = this.guildHome_.jsonResult;
					}
					this.guildHome_ = null;
				}
				WaitCommand(view_, view_.cmdCreate);
				++phase;
				break;

			case 1:
				WaitSequence(new SimSeqUpdateHome(0, true));
				++phase;
				break;

			case 2:
				goMenuTitle = view_.frendTitle.gameObject;
				view_.frendTitle.menuTitle = SysTextData.GetText("title_friend_search_top");
				view_.frendTitle.FriendNum( SimParamManager.jsonHome.userParam.friendNum, 
				                             SimParamManager.jsonHome.userParam.friendMax );

				// The guild cell is enabled only when a guild home is loaded and its guild id is
				// above 0, which lets OnClickCell read jsonGuildHome.guild.id.
				view_.GetCell(SimFriendSearchTopCellType.Guild).button.isEnable = SimParamManager.jsonGuildHome != null && SimParamManager.jsonGuildHome.guild.id > 0;

				Done();

				break;
			default:
				break;
			}
		}
		
		// -------------------------------------
		public override void cmdInput()
		{
			switch( phase ) {
			case 0:
				phase = 0;
				inputResult_ = null;
				cmdRequest_ = null;
				addCallback_();
				SimUIManager.BeginAcceptButtonPress();
				++phase;
				break;
			// Ends as soon as a cell callback or SimUIManager supplies a window result, handing it
			// on through Done.
			case 1:
				if( cmdRequest_ != null ) {
					phase = 100; // Reserve.
					removeCallback_();
					SimUIManager.EndAcceptButtonPress();
					WaitRequest( cmdRequest_ );
					++phase;
					break;
				}
				if( inputResult_ == null ) {
					inputResult_ = SimUIManager.inputResult;
					if( inputResult_ == null ) {
						return;
					}
				}
				removeCallback_();
				SimUIManager.EndAcceptButtonPress();
				Done( inputResult_ );
				break;

			case 100: // Reserve.
				phase = 100;
				removeCallback_();
				SimUIManager.EndAcceptButtonPress();
				WaitRequest( cmdRequest_ );
				++phase;
				break;
			case 101: // Activate.
				// A result that isn't a SimWindowInputResult sends the loop back to phase 0 to
				// re-arm the callbacks.
				inputResult_ = cmdRequest_.result as SimWindowInputResult;
				if( inputResult_ != null ) {
					Done( inputResult_ );
					return;
				}
				goto case 0;
			}
		}

		// -------------------------------------
		/// <summary>
		/// 表示.
		/// </summary>
		public override void cmdShow()
		{
			SimUIManager.ticker.Setup(10013);
			// Runs the base show as a self command with the same argument, then calls Done right
			// after starting it.
			SelfCommand(base.cmdShow, args[0]);
			Done();
		}

		// -------------------------------------
		/// <summary>
		/// コールバックの追加.
		/// </summary>
		private void addCallback_()
		{
			foreach (SimUICellText cell in view_.cells) {
				cell.button.onPressOn += OnClickCell;
			}
		}

		// -------------------------------------
		/// <summary>
		/// コールバックの削除.
		/// </summary>
		private void removeCallback_()
		{
			foreach (SimUICellText cell in view_.cells) {
				cell.button.onPressOn -= OnClickCell;
			}
		}

		// -------------------------------------
		/// <summary>
		/// セルクリック時.
		/// </summary>
		private void OnClickCell(int buttonNo)
		{
			// buttonNo is the cell index cast to SimFriendSearchTopCellType; an unmatched value
			// leaves inputResult_ unset, so nothing happens.
			switch( (SimFriendSearchTopCellType)buttonNo ) {
			case SimFriendSearchTopCellType.Search:
				inputResult_ = new SimWindowInputResult();
				inputResult_.changeType = SimWindowChangeType.Next;
				inputResult_.nextWindow = new SimFriendSearchWindow();
				break;
		
			case SimFriendSearchTopCellType.Guild:
				inputResult_ = new SimWindowInputResult();
				inputResult_.changeType = SimWindowChangeType.Next;
				// Safe to read because cmdCreate enables this cell only when jsonGuildHome and a
				// positive guild id exist.
				inputResult_.nextWindow = new SimFriendGuildWindow(SimParamManager.jsonGuildHome.guild.id);
				break;
		
			case SimFriendSearchTopCellType.Helper:
				inputResult_ = new SimWindowInputResult();
				inputResult_.changeType = SimWindowChangeType.Next;
				inputResult_.nextWindow = new SimFriendListBattleRecordWindow();
				break;
		
			default:
				break;
			}
		}

	}

	// -------------------------------------
	/// <summary>
	/// シミュレーション : フレンド検索画面ビュー.
	/// </summary>
	public class SimFriendSearchView : SimPanelView
	{
		// -------------------------------------
		/// <summary>
		/// リソースタイプ.
		/// </summary>
		private enum ResourceType
		{
			Dialog,							// ダイアログ.
			Title,							// タイトル.
			Num
		}

		private SysResourceRequest[]		requests_		= null;			// リクエスト.
		private SimUIFriendSearchDialog		dialog_			= null;			// ダイアログ.
		private SimUIFriendTitle			title_			= null;			// タイトル
		private string[]					ResourceNames	= new string[]{"Assets/Sim Assets/Interfaces/Prefabs/Friend/SimFriendIDsearch.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Friend/SimFriendTitle.prefab"};

		// -------------------------------------
		/// <summary>
		/// ダイアログ.
		/// </summary>
		public SimUIFriendSearchDialog dialog
		{
			get { return dialog_; }
		}

		// -------------------------------------
		/// <summary>
		/// タイトル.
		/// </summary>
		public SimUIFriendTitle title
		{
			get { return title_; }
		}

		// -------------------------------------
		/// <summary>
		/// コマンド作成.
		/// </summary>
		public override void cmdCreate()
		{
			switch( phase ) {
			case 0:
				{
					// Starts loading the dialog and title prefabs together; phase 1 instantiates
					// both only after every load is done.
					requests_ = new SysResourceRequest[(int)ResourceType.Num];
					
					for( int i=0; i<(int)ResourceType.Num; ++i ) {
						requests_[i] = SysResourceLoader.Load(ResourceNames[i]);
					}
					
					++phase;
				}
				break;
				
			case 1:
				{
					for( int i=0; i<(int)ResourceType.Num; ++i ) {
						if( !requests_[i].isDone ) {
							return;
						}
					}
					
					dialog_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Center, requests_[(int)ResourceType.Dialog].prefab).GetComponent<SimUIFriendSearchDialog>();
					title_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.TopLeft, requests_[(int)ResourceType.Title].prefab).GetComponent<SimUIFriendTitle>();
					
					Done();
				}
				break;
				
			default:
				break;
			}
		}

		// -------------------------------------
		/// <summary>
		/// リリース.
		/// </summary>
		public override void cmdRelease()
		{
			release_();

			Done();
		}

		// -------------------------------------
		/// <summary>
		/// 破棄時処理.
		/// </summary>
		protected override void OnDestroy()
		{
			release_();

			base.OnDestroy();
		}

		// -------------------------------------
		/// <summary>
		/// リリース処理.
		/// </summary>
		protected void	release_()
		{
			// Destroys the two created objects; nulling them makes a second call from OnDestroy do
			// nothing.
			if( dialog_ != null ) {
				GameObject.Destroy(dialog_.gameObject);
				dialog_ = null;
			}
			if( title_ != null ) {
				GameObject.Destroy(title_.gameObject);
				title_ = null;
			}
		}
		
	}
	
	// -------------------------------------
	/// <summary>
	/// シミュレーション : フレンド検索ウィンドウ.
	/// </summary>
	public class SimFriendSearchWindow : SimWindowBase
	{
		
		private SimFriendSearchView			view_		= null;			// ビュー.
		private SimWindowInputResult		inputResult_ = null;		// 入力結果.
		private SysCommandRequest			cmdRequest_	= null;		//	リクエスト.

		// -------------------------------------
		/// <summary>
		/// 初期化.
		/// </summary>
		public override SimViewBase OnInitialize()
		{
			menuTitle = SysTextData.GetText("title_friend_search");
			
			view_ = new SimFriendSearchView();
			
			return view_;
		}
		
		// -------------------------------------
		public override void cmdCreate()
		{
			switch( phase ) {
			case 0:
				// The view must finish building before phase 2 reads view_.title.
				WaitCommand(view_, view_.cmdCreate);
				++phase;
				break;
			case 1:
				WaitSequence(new SimSeqUpdateHome(0, true));
				++phase;
				break;
			case 2:
				goMenuTitle = view_.title.gameObject;
				view_.title.menuTitle = SysTextData.GetText("title_friend_search");
				view_.title.FriendNum( SimParamManager.jsonHome.userParam.friendNum, 
				                       SimParamManager.jsonHome.userParam.friendMax );
				Done();
				break;
			}
		}

		// -------------------------------------
		public override void cmdInput()
		{
			// Input loop: callbacks set cmdRequest_ for a search or a confirm dialog, and phases
			// 101 and 102 wait on it and either close with a window result or re-arm.
			switch( phase ) {
			case 0:
				phase = 0;
				inputResult_ = null;
				cmdRequest_ = null;
				addCallback_();
				SimUIManager.BeginAcceptButtonPress();
				++phase;
				break;
			case 1:
				// Setting phase to 100 and then incrementing lands on 101, so the finished request
				// is read on the next pass.
				if( cmdRequest_ != null ) {
					phase = 100; // Reserve.
					removeCallback_();
					SimUIManager.EndAcceptButtonPress();
					WaitRequest( cmdRequest_ );
					++phase;
					break;
				}
				if( inputResult_ == null ) {
					inputResult_ = SimUIManager.inputResult;
					if( inputResult_ == null ) {
						return;
					}
				}
				removeCallback_();
				SimUIManager.EndAcceptButtonPress();
				Done( inputResult_ );
				break;
			
			case 100: // Reserve.
				phase = 100;
				removeCallback_();
				SimUIManager.EndAcceptButtonPress();
				WaitRequest( cmdRequest_ );
				++phase;
				break;
			case 101: // Activate.
				// A successful search finishes cmdFriendList with a window result, and this window
				// moves on. A failed search calls Done() with no argument, and any result that
				// isn't a SimWindowInputResult leaves inputResult_ null, so the loop goes back to
				// phase 0 and the form stays open.
				inputResult_ = cmdRequest_.result as SimWindowInputResult;
				if( inputResult_ != null ) {
					Done( inputResult_ );
					return;
				}
				goto case 0;
				
			}
		}

		// -------------------------------------
		/// <summary>
		/// フレンド検索.
		/// </summary>
		private void	cmdFriendList()
		{
			// args[0] is the checked code from OnPressSearch; it is read on every pass, before the
			// phase switch.
			int friend_code = (int)(args[0]);
			
			switch( phase ) {
			case 0:
				WaitSequence(new SimSeqHttpRequestFriendSearch(){friend_code = friend_code});
				++phase;
				break;
			case 1:
				// A failed search ends without a result, so cmdInput re-arms and the form stays
				// open.
				if(SimHttpUtil.IsFail(lastRequest)){
					Done();
				} else {
					Done(new SimWindowInputResult() {
						changeType = SimWindowChangeType.Next,
						nextWindow = new SimFriendListSearchWindow((SimJsonFriendSearch)lastRequest.result)
					});
				}
				break;
			}
		}

		// -------------------------------------
		/// <summary>
		/// コールバック追加
		/// </summary>
		private void addCallback_()
		{
			// Both buttons feed cmdRequest_, and cmdInput waits on it.
			view_.dialog.button.button.onPressOn += OnPressSearch;
			view_.dialog.buttonIDCopy.button.onPressOn += OnPressIDCopy;
		}

		// -------------------------------------
		/// <summary>
		/// コールバック削除
		/// </summary>
		private void removeCallback_()
		{
			view_.dialog.button.button.onPressOn -= OnPressSearch;
			view_.dialog.buttonIDCopy.button.onPressOn -= OnPressIDCopy;
		}

		// -------------------------------------
		/// <summary>
		/// 検索ボタン押下時.
		/// </summary>
		private void	OnPressSearch(int buttonNo)
		{
			int parse;
			// TryParse rejects text that isn't a whole number. The range check then keeps only
			// 100000000 to 999999999 inclusive: 12345678 fails as too small, and 123456789 passes.
			bool bRes			= int.TryParse(view_.dialog.playerId, out parse);
			if(bRes == true){
				bRes			= (999999999 < parse || parse < 100000000) == false;
			}
			
			if(bRes == false){
				// Invalid input shows a confirm dialog, and cmdInput waits on its request just as
				// it waits on a search.
				cmdRequest_ = SimSeqMessageDialog.CreateConfirm( SysTextData.GetText("friend_dialog_search_invalid"), SysUIPanelId.Dialog ).request;
			}else{
				// The search runs as a parallel command, and cmdInput waits on its request through
				// cmdRequest_.
				cmdRequest_ = SelfCommandParallel(cmdFriendList, parse);
			}

		}

		// -------------------------------------
		/// <summary>
		/// IDコピーボタン押下時.
		/// </summary>
		private void	OnPressIDCopy(int buttonNo)
		{
			// Copies the player's own friend code to the clipboard, then shows it in a confirm
			// dialog that cmdInput waits on through cmdRequest_.
			CopyClipBoardPlugin.SetClipBoard(SimParamManager.jsonPlayerData.friendcode);
			cmdRequest_ = SimSeqMessageDialog.CreateConfirm( SysTextData.GetText("friend_dialog_copy_friendcode", SimParamManager.jsonPlayerData.friendcode), SysUIPanelId.Dialog ).request;
		}
	}
}
