/*
 * Runs a support-item window as a phase-driven state machine that the caller invokes repeatedly.
 * cmdCreate polls a quest-menu HTTP request, retrying on failure, stores the result in
 * SimParamManager and fills the view. cmdInput then steps through opening the item list, showing
 * one item's detail and closing. The button handlers only set the openSupport_, openDetail_ and
 * useItem_ flags, and later cmdInput calls read those flags to pick the next phase. Using an item
 * sends an item-use request, shows a confirmation, refreshes home data and then closes the list;
 * if an item is already active, a yes/no overwrite dialog comes first.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimSupportItemWindow : SimWindowBase
	{
		private SimSupportItemView view_ = null;
		private SimWindowInputResult inputResult_ = null;

		private bool closeWindow_;

		/// <summary>
		/// Created in OnInitialize and polled in cmdCreate phase 0; it is set to null once its
		/// result has been copied to SimParamManager.
		/// </summary>
		private SimSeqHttpRequestQuestMenu requestQuestMenu_;

		private bool openSupport_;
		private bool openDetail_;
		private bool useItem_;
		
		private SimJsonItemData itemData_ = null;
		
		private SimSeqHttpRequestItemUse requestItemUse_ = null;

		public SimSupportItemWindow()
		{}

		public override SimViewBase OnInitialize()
		{
			this.requestQuestMenu_	= new SimSeqHttpRequestQuestMenu();

			this.view_ = new SimSupportItemView();
			return this.view_;
		}

		public override void	cmdCreate()
		{
			switch ( this.phase ) {
			case 0:
				// This is polled on every call, and phase stays 0 until the request finishes.
				if ( this.requestQuestMenu_.request.isDone == false ) {
					break;
				}
				if ( this.requestQuestMenu_.isFail == true ) {
					// A failed request is replaced with a new one and phase stays 0, so it is
					// retried with no limit.
					this.requestQuestMenu_ = new SimSeqHttpRequestQuestMenu();
				} else {
					SimParamManager.jsonQuestMenu = this.requestQuestMenu_.jsonResult;
					this.requestQuestMenu_ = null;
					
					// Waits for the view's own create command before phase 1 fills the item list
					// from the stored quest menu.
					WaitCommand( this.view_, base.view.cmdCreate );
					++this.phase;
				}
				break;
				
			case 1:
				this.view_.SetupItem( SimParamManager.jsonQuestMenu );
				
				Done( null );
				break;
			}
		}
		public override void	cmdInput()
		{
			switch ( this.phase ) {
			case 0:
				// Each input session starts with no close result and with openSupport_ set so that
				// the list opens, then falls through to 300.
				phase = 0;
				closeWindow_ = false;
				inputResult_ = null;
				
				openSupport_ = true;
				goto case 300;
			case 300:	// 補佐追加　アクション
				phase = 300;
				
				this.view_.Support.gameObject.SetActive( true );
				view_.Support.animeOpen.PlayForward( "common_window_01" );
				
				++phase;
				break;
			case 301:	// 補佐追加　アクション開始
		        if ( view_.Support.animeOpen.IsAnimating( "common_window_01" ) ) {
		            break;
		        }

				view_.Support.scrollView.gameObject.SetActive( true );
				view_.Support.scrollView.ResetPosition();
				// Handlers are attached only after the open animation ends. Each cell's buttonNo
				// is its position in cellItem, which OnPressSupportItem uses to find the item.
				this.view_.Support.buttonClose.onPressOn += OnPressCloseSupport;
				for ( int popLoop = 0 ; popLoop < view_.cellItem.Count ; ++popLoop ) {

					// itemボタン押下時の振り分けデリゲート作成
					view_.cellItem[popLoop].button.buttonNo = popLoop;
					view_.cellItem[popLoop].button.onClick += OnPressSupportItem;
				}
                ++phase;
				break;
			case 302:	//補佐追加　アクション終了
				// Escape acts like the close button.
				if ( UnityEngine.Input.GetKeyDown( KeyCode.Escape ) ) {
					OnPressCloseSupport( 0 );
				}

				// The list is hidden while the detail shows, but its handlers stay attached
				// because 402 can return straight to 302.
				if( openDetail_ ){
					this.view_.itemDetail.gameObject.SetActive( true );
					this.view_.itemDetail.animOpen.PlayForward();

					// 一覧を消す
					this.view_.Support.gameObject.SetActive( false );

					goto case 400;

				}
				
		        // Detaches what 301 attached before the close animation plays, so reopening from
		        // phase 0 does not stack handlers.
		        if ( openSupport_ == false ) {
		            view_.Support.animeOpen.PlayReverse( "common_window_01" );
					this.view_.Support.scrollView.gameObject.SetActive( false );
					this.view_.Support.buttonClose.onPressOn -= OnPressCloseSupport;
					for ( int popLoop = 0 ; popLoop < view_.cellItem.Count ; ++popLoop ) {
						view_.cellItem[popLoop].button.onClick -= OnPressSupportItem;
					}
					
		            ++phase;
				}
				break;
			case 303:	//補佐追加　閉じる終了
		        if ( view_.Support.animeOpen.IsAnimating( "common_window_01" ) ) {
		            break;
		        }
				view_.Support.gameObject.SetActive( false );

				this.inputResult_ = new SimWindowInputResult();
				this.inputResult_.changeType	= SimWindowChangeType.Close;
				goto case 1000;

			case 400:	// アイテム詳細追加　アクション
				// Set explicitly because 302 jumps here while phase is still 302.
				phase = 400;
				
				if ( this.view_.itemDetail.animOpen.IsAnimating() ) {
					break;
				}
				
				view_.itemDetail.buttonUse.onClick += OnClickUse;
				view_.itemDetail.buttonCancel.onClick += OnClickCancel;
				
				++phase;
				break;
			
			case 401:	// アイテム詳細追加　アクション終了
				if ( UnityEngine.Input.GetKeyDown( KeyCode.Escape ) ) {
					OnClickCancel( 0 );
				}

				if( ! openDetail_ ){
					view_.itemDetail.buttonUse.onClick -= OnClickUse;
					view_.itemDetail.buttonCancel.onClick -= OnClickCancel;

					// 閉じるアニメの再生
					view_.itemDetail.animOpen.PlayReverse();

					++phase;
				}
				break;

			case 402:	//アイテム詳細追加　閉じる終了
				if ( this.view_.itemDetail.animOpen.IsAnimating() ) {
					break;
				}
				// useItem_ is true only after the Use button. A nonzero activeSupportItem.itemId
				// means an item is already active, so the overwrite question comes first.
				if ( useItem_ && itemData_ != null ) {
					if ( SimParamManager.jsonHome.userParam.activeSupportItem.itemId != 0 ) {
						goto case 600;
					}
					goto case 500;
				}
				
				// On Cancel, or with no item, the list is shown again and phase resumes waiting in
				// 302 with its handlers still attached.
				this.view_.Support.gameObject.SetActive( true );
				phase = 302;
				break;
				
			case 500:	// アイテム使用
				phase = 500;
				requestItemUse_ = new SimSeqHttpRequestItemUse();
				requestItemUse_.itemId = itemData_.id;
				++phase;
				break;
			case 501:
				if ( !requestItemUse_.request.isDone ) {
					break;
				}
				// A failed item-use request is replaced with a new one for the same item and
				// polled again, with no retry limit.
				if ( requestItemUse_.isFail == true ) {
					requestItemUse_ = new SimSeqHttpRequestItemUse();
					requestItemUse_.itemId = itemData_.id;
					break;
				}
				SimJsonItemBaseData itemBaseData_ = SimBaseDataUtil.GetBaseData( itemData_ );
				WaitSequence( SimSeqMessageDialog.CreateConfirm(
					SysTextData.GetText("support_item_used", itemBaseData_.name ) ,
					SysUIPanelId.Dialog
				) );
				phase++;
				break;
			case 502:
				// After home data is refreshed, clearing openSupport_ makes 302 close the list on
				// the next call, so using an item ends the window with a Close result.
				WaitSequence( new SimSeqUpdateHome() );
				this.openSupport_ = false;
				phase = 302;
				break;
				
			case 600:	// 既にアイテムを設定している場合　上書き確認
				// Set explicitly because this case is reached by goto from 402.
				phase = 600;
				WaitSequence( SimSeqMessageDialog.CreateYesNo(
					SysTextData.GetText( "support_item_overwrite" ),
					SysUIPanelId.Dialog
				) );
				++phase;
				break;
			case 601:
				// A Yes answer on the overwrite dialog uses the item; any other
				// answer goes back to the list without using the item.
				if ( (int)this.lastRequest.result == (int)SimSeqMessageDialog.Result.Yes ) {
					goto case 500;	// アイテム使用
				} else {
					this.view_.Support.gameObject.SetActive( true );
					phase = 302;
				}
				break;
			case 1000:
				phase = 1000;

				// Done receives the Close result built in 303.
				Done( inputResult_ );

				break;
			}
		}

		void OnPressSupport( int buttonNo ) {
			openSupport_ = true;
		}
		/// <summary>
		/// buttonNo is the cell position set in 301. The cell's listIndex picks the item from
		/// view_.itemList, and the detail panel is filled before 302 shows it.
		/// </summary>
		void OnPressSupportItem( int buttonNo ) {
			openDetail_ = true;

			int dataIndex = view_.cellItem[ buttonNo ].listIndex;
			this.itemData_ = this.view_.itemList[ dataIndex ];
			view_.itemDetail.Setup( this.itemData_ );
		}
		void OnPressCloseSupport( int buttonNo ) {
			openSupport_ = false;
		}
		/// <summary>
		/// Both handlers clear openDetail_ so that 401 closes the detail; useItem_ then decides
		/// whether 402 goes on to use the item.
		/// </summary>
		void OnClickCancel( int buttonNo ) {
			openDetail_ = false;
			useItem_ = false;
		}
		void OnClickUse( int buttonNo ) {
			openDetail_ = false;
			useItem_ = true;
		}
	}
}
