/*
 * Runs the support item screen. It shows the list from SimQuestSupportItemView, opens a detail
 * dialog when an item is pressed, and on use sends an item-use request, first asking whether to
 * overwrite when a support item is already active. cmdShow can refetch the quest menu into
 * SimParamManager and re-sort the view. cmdInput steps through phases: 0–1 wait for list input,
 * 100–102 handle the detail dialog, 200–203 send the request and refresh home data before moving
 * to the quest window, and 300–301 ask about overwriting. Button handlers only set fields that
 * cmdInput polls.
 */
namespace Simulation
{
	using UnityEngine;
	using DRAROTEC;
	
	public class SimQuestSupportItemWindow : SimWindowBase
	{
		SimQuestSupportItemView view_;
		SimWindowInputResult inputResult_;
		
		bool openDetail_;		// アイテム詳細見るかどうか
		SimJsonItemData itemData_;		// どのアイテムを見るか
		bool useItem_;
		
		SimSeqHttpRequestItemUse requestItemUse_;
		SimSeqHttpRequestQuestMenu requestQuestMenu_;

		public SimQuestSupportItemWindow() {}
		
		public override SimViewBase OnInitialize()
		{
			menuTitle	= SysTextData.GetText( "title_support_item" );
			view_		= new SimQuestSupportItemView();
			return view_;
		}
		
		public override void cmdCreate() 
		{
			switch ( phase )
			{
			case 0:
				WaitCommand( view_, view_.cmdCreate );
				phase++;
				break;
			case 1:
				Done();
				break;
			}
		}
		
		//*****************************************************************************************/
		// cmdShow
		//*****************************************************************************************/
		public override void cmdShow() 
		{
	        switch( phase )
	        {
	        case 0: // クエストメニュー取得.
	            SimUIManager.ticker.Setup(10080);
	
	            // The base show command is queued first; only args[0] == 2 adds a quest menu
	            // refetch before the view is re-sorted in phase 2.
	            SelfCommand( base.cmdShow, args[0] );
			
				if ( (int)args[0] == 2 )
	            {
	                requestQuestMenu_ = new SimSeqHttpRequestQuestMenu();
	                phase++;
	            }
	            else
	            {
	                Done();
	            }
	            break;
	
	        case 1: // クエストメニュー取得完了.
	            // A failed request is replaced and polled again, so this phase repeats until the
	            // menu arrives.
	            if ( requestQuestMenu_.request.isDone == false )
	            {
	                break;
	            }
	
	            if ( requestQuestMenu_.isFail == true )
	            {
	                requestQuestMenu_ = new SimSeqHttpRequestQuestMenu();
	                break;
	            }
	
	            SimParamManager.jsonQuestMenu = requestQuestMenu_.jsonResult;
	            requestQuestMenu_ = null;
	            phase++;
	            break;
	
	        case 2 :
				view_.Sort( SimParamManager.jsonQuestMenu.supportItem, true );
				
				Done();
	            break;
	        }
		}
		
		//*****************************************************************************************/
		// cmdInput
		//*****************************************************************************************/
		public override void cmdInput()
		{
			switch( phase )
			{
			case 0:
				phase    = 0;
				inputResult_ = null;

				addCallback_();
				SimUIManager.BeginAcceptButtonPress();

				phase++;
				break;
			case 1:
				// openDetail_ is set by OnClickCell; while it stays false, this phase ends the
				// window as soon as a shop press or a global input result appears.
				if ( openDetail_ == false )
				{
					// アイテム詳細出てなければ、抜ける.
					if ( inputResult_ == null )
					{
						// inputResult_ が設定されている場合は抜ける.
						inputResult_ = SimUIManager.inputResult;
						if ( inputResult_ == null )
						{
							break;
						}
					}

					removeCallback_();
					SimUIManager.EndAcceptButtonPress();
					Done( inputResult_ );
				}
				else
				{
					// 商品詳細が出たので、ボタンコールバックをつける.
					phase	= 100;
					removeCallback_();
					SimUIManager.EndAcceptButtonPress();
					// 使用
					view_.itemDetail.buttonUse.onClick += OnClickUse;
					// 使わない
					view_.itemDetail.buttonCancel.onClick += OnClickCancel;
					phase++;
				}
				break;
			
			// アイテム詳細画面表示
			case 100:
				phase	= 100;
				removeCallback_();
				SimUIManager.EndAcceptButtonPress();
				// 使用
				view_.itemDetail.buttonUse.onClick += OnClickUse;
				// 使わない
				view_.itemDetail.buttonCancel.onClick += OnClickCancel;
				phase++;
				break;
			
			// アイテム詳細画面を閉じるまで待つ
			case 101:
				// Waits for any running animation first; the flow moves on only after it stops and
				// a Use or Cancel press has cleared openDetail_.
				if( view_.itemDetail.animOpen.IsAnimating() == true )
				{
					break;
				}
				if( openDetail_ == false )
				{
					phase++;
				}
				break;
			
			// アイテム詳細画面終了
			case 102:
				// The close animation started by OnClickUse or OnClickCancel must finish before
				// the dialog is hidden and its handlers removed.
				if( view_.itemDetail.animOpen.IsAnimating() == false )
				{
					view_.itemDetail.gameObject.SetActive( false );
					view_.itemDetail.buttonUse.onClick -= OnClickUse;
					view_.itemDetail.buttonCancel.onClick -= OnClickCancel;
					// Use with no active support item (itemId 0) sends the request at once, use
					// with one active asks to overwrite, and anything else returns to the list in
					// phase 1.
					if( useItem_ == true && itemData_ != null &&
						SimParamManager.jsonHome.userParam.activeSupportItem.itemId == 0 )
					{	// アイテム使用して、即時設定できる場合
						phase = 200;
						// これからサポートアイテムを使う
						requestItemUse_ = new SimSeqHttpRequestItemUse();
						requestItemUse_.itemId = itemData_.id;
						phase ++;
					}
					else if( useItem_ == true && itemData_ != null &&
						SimParamManager.jsonHome.userParam.activeSupportItem.itemId != 0 )
					{	// アイテム使用して、既に効果が設定されている場合
						phase = 300;
						WaitSequence( SimSeqMessageDialog.CreateYesNo( SysTextData.GetText( "support_item_overwrite" ), SysUIPanelId.Dialog ) );
						phase ++;
					}
					else
					{
						// 終了
						phase	= 0;
						inputResult_ = null;
						addCallback_();
						SimUIManager.BeginAcceptButtonPress();
						phase ++;
					}
				}
				
				break;
			
			// サポートアイテムを使う
			case 200:
				phase = 200;
				requestItemUse_ = new SimSeqHttpRequestItemUse();
				requestItemUse_.itemId = itemData_.id;
				phase ++;
				break;
				
			// サポートアイテムを利用
			case 201:
				// Retries by creating a fresh request with the same item id until one succeeds,
				// then confirms the use by the item's name.
				if ( requestItemUse_.request.isDone == false ){ break; }
				if ( requestItemUse_.isFail == true )
				{
					// リトライ
					requestItemUse_ = new SimSeqHttpRequestItemUse();
					requestItemUse_.itemId = itemData_.id;
					break;
				}
				
				SimJsonItemBaseData item = SimBaseDataUtil.GetBaseData( itemData_ );
				WaitSequence( SimSeqMessageDialog.CreateConfirm( SysTextData.GetText( "support_item_used", item.name ), SysUIPanelId.Dialog ) );
				
				phase ++;
				break;

			case 202:
				// サポートアイテムの更新
				SimParamManager.jsonQuestMenu = null;
				WaitSequence( new SimSeqUpdateHome( 0, true ) );
				phase ++;
				break;
				
			case 203:
				// クエスト画面へ
				Done( new SimWindowInputResult() { changeType = SimWindowChangeType.Top, nextWindow = new SimHomeQuestWindow( null ), select=SimMenuButtonSelect.Home } );
				break;
			
			// 上書き確認
			case 300:
				phase = 300;
				WaitSequence( SimSeqMessageDialog.CreateYesNo( SysTextData.GetText( "support_item_overwrite" ), SysUIPanelId.Dialog ) );
				phase ++;
				break;
				
			// 上書きする
			case 301:
				// A result of 2 from the yes/no dialog takes the overwrite path into phase 201;
				// any other answer re-arms the list.
				if ( (int)lastRequest.result == 2 )
				{
					// 上書き
					phase = 200;
					requestItemUse_ = new SimSeqHttpRequestItemUse();
					requestItemUse_.itemId = itemData_.id;
					phase ++;
					break;
				}
				
				// 終了
				phase	= 0;
				inputResult_ = null;
				addCallback_();
				SimUIManager.BeginAcceptButtonPress();
				phase ++;
				break;
			}
		}
		
		//*****************************************************************************************/
		// cmdRelease
		//*****************************************************************************************/
		public override void cmdRelease()
		{
			Done();
		}
		
		//*****************************************************************************************/
		// コールバック登録
		//
		void addCallback_()
		{
			// Buttons are numbered in cellItem order, so buttonNo in OnClickCell is a position in
			// view_.cellItem.
			int buttonNo = 0;
			foreach( var item in view_.cellItem ) {
				item.button.buttonNo = buttonNo++;
				item.button.onClick += OnClickCell;
			}
			view_.buttonShop.onPressOn += OnClickShop;
		}
		
		//*****************************************************************************************/
		// コールバック登録解除
		//
		void removeCallback_()
		{
			foreach( var item in view_.cellItem )
			{
				item.button.onClick -= OnClickCell;
			}
			view_.buttonShop.onPressOn -= OnClickShop;
		}
		
		//*****************************************************************************************/
		// アイテムをクリック
		//
		void OnClickCell( int buttonNo )
		{
			openDetail_ = true;

			// The cell's listIndex, not the button number, selects the entry in sortItemList.
			int index = view_.cellItem[buttonNo].listIndex;
			itemData_ = view_.sortItemList[index];
			
			view_.itemDetail.Setup( itemData_ );
			view_.itemDetail.gameObject.SetActive( true );
			view_.itemDetail.animOpen.PlayForward();
		}
		
		//*****************************************************************************************/
		// アイテムショップをクリック
		//
		void OnClickShop( int buttonNo )
		{
			// Only records the result; cmdInput phase 1 ends the window with it while no detail
			// dialog is open.
			inputResult_ = new SimWindowInputResult() { changeType = SimWindowChangeType.Next, nextWindow = new SimShopWindow( true, false ) };
		}
				
		//*****************************************************************************************/
		// アイテム詳細を閉じる
		//
		void OnClickCancel( int buttonNo )
		{
			openDetail_ = false;
 			view_.itemDetail.animOpen.PlayReverse();
			useItem_ = false;
		}
	
		//*****************************************************************************************/
		void OnClickUse( int buttonNo )
		{
			// Clearing openDetail_ and playing the animation backwards lets phases 101 and 102 see
			// the dialog closing, and useItem_ picks the branch taken in phase 102.
			openDetail_ = false;
 			view_.itemDetail.animOpen.PlayReverse();
			useItem_ = true;
		}
	}
}
