/*
 * Runs the strengthen flow for one orb: confirm, send a grow request, refetch equipment data,
 * deduct gold or items locally, and refresh the view. cmdInput is a phase machine: case 0
 * registers callbacks, case 1 waits for a shortcut type, a confirm dialog or a window result,
 * cases 100 to 102 wait on the grow and equipment requests, case 200 leaves for the result dialog,
 * and cases 300 and 301 handle the confirmation. State is shared with other windows through
 * SimParamManager, notably shortTimeType and isOrbCreate.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// オーヴ強化のウィンドウ
	/// </summary>
	public class SimOrbStrengthWindow : SimWindowBase
	{
		private const int MATERIAL_MAX = 10;

		/// <summary>
		/// Set after a successful strengthen so the next pass through case 0 opens the item-get
		/// dialog.
		/// </summary>
		private bool isStrength;
		/// <summary>
		/// Unique id and gold cost captured when the request is sent, and read back in case 102
		/// once the new data has arrived.
		/// </summary>
		private long orbUniqueId_;
		private int strGold_;
		
		
		private SimOrbStrengthView view_;
		
		private SimWindowInputResult inputResult_;
		private SysCommandRequest cmdRequest_;
		private SysCommandRequest cmdDialogRequest_;
		private SimJsonOrbData orbData_;
		
		private SimSeqHttpRequestOrbGrow orbGrowRequest_;
		private SimSeqHttpRequestGetEquipData equipData_;
		
		/// <summary>
		/// When true, leaving after the last level, or going Back after a strengthen, uses Bookmark
		/// instead of Back.
		/// </summary>
		private bool isBookmark_; 
		private bool isBaseChange_; //基本情報変更ボタンの表示を行うか
		
		//========================================================================
		
		public SimOrbStrengthWindow( SimJsonOrbData orbData , bool isBookmark = false , bool isChange = true )
		{
			orbData_ = orbData;
			isBookmark_ = isBookmark;
			isBaseChange_ = isChange;
		}
		
		public override SimViewBase OnInitialize()
		{
			menuTitle = SysTextData.GetText( "equip_show_orb_str" );
			// Reset so case 1 does not start a shortcut strengthen from a value left by an earlier
			// window.
			SimParamManager.shortTimeType = 0;
			view_ = new SimOrbStrengthView( orbData_, isBaseChange_ );
			
			isStrength = false;
			return( view_ );
		}
		
		public override void cmdInput()
		{
			switch( phase ){
			case 0:
				// Reset here because cases 101, 102 and 301 jump back with goto case 0.
				phase = 0;
				inputResult_ = null;
				cmdRequest_ = null;
				cmdDialogRequest_ = null;

				//強化完了の場合
				if( isStrength ){
					inputResult_ = new SimWindowInputResult();
					inputResult_.changeType = SimWindowChangeType.Open;
					// isStrength is cleared before leaving so the result dialog opens only once
					// per strengthen.
					inputResult_.nextWindow = new SimItemGetDialogWindow( (int)SimItemGetDialogView.Sign.OrbStreng, orbData_, true , false );
					isStrength = false;
					goto case 200;
				}
				
				//強化画面からの呼び出しの場合
				if( SimParamManager.isOrbCreate == true ){
					// OrbBackScene fills inputResult_ only when the orb has reached its last
					// level, in which case the window leaves at once without registering
					// callbacks.
					SimParamManager.shortTimeType = 0;
					SimParamManager.isOrbCreate = false;
					OrbBackScene();
					if( this.inputResult_ != null ){
						Done( this.inputResult_);
             			return;
					}
				}
				
				addCallback_();
				
				SimUIManager.BeginAcceptButtonPress();
          			phase++;
				break;
			case 1:
				// A non-zero shortTimeType means another window chose a shortcut type; it is sent
				// as the grow request type without the confirm dialog.
				if( SimParamManager.shortTimeType != 0 ){
					
					// 強化を始める
					requestOrbStrength( SimParamManager.shortTimeType );
					
					removeCallback_();
					
					SimUIManager.EndAcceptButtonPress();
					goto case 100;
				}else{
					if( this.cmdDialogRequest_ != null ) goto case 300;
					if( this.inputResult_ == null ){
						this.inputResult_ = SimUIManager.inputResult;
						if( this.inputResult_ == null ){
							return;
						}
					}
					
					//強化の裏技が出るページでベースにコール
					if( SimParamManager.isOrbCreate && inputResult_.changeType == SimWindowChangeType.Back && isBookmark_ ){
						this.inputResult_ = new SimWindowInputResult();
						this.inputResult_.changeType = SimWindowChangeType.Bookmark;
					}

					removeCallback_();
					
					SimUIManager.EndAcceptButtonPress();
					Done( this.inputResult_ );
				}
				break;
			case 100:
				phase = 100; //タップしすぎたときの安全処理
				// Waits for the grow request's command; case 101 reads its result.
				WaitRequest( cmdRequest_ );
				phase++;
				break;
			case 101:
				// オーヴ強化をサーバーに送った後の処理
				this.inputResult_ = cmdRequest_.result as SimWindowInputResult;
				
				SysCommandRequest httpRequest = orbGrowRequest_.request;
				
				// resCode 0 starts an equipment-data fetch; a finished failure resets the shortcut
				// type and restarts input; an unfinished request ends input with the command's
				// window result, if it returned one.
				if( httpRequest.isDone == true && orbGrowRequest_.resCode == 0 ){
					equipData_ = new SimSeqHttpRequestGetEquipData();
					goto case 102;
				}else if( httpRequest.isDone == true && orbGrowRequest_.resCode != 0 ){
					//強化失敗
					SimParamManager.shortTimeType = 0;
					goto case 0;
				}else{
					if( this.inputResult_ != null ) Done( this.inputResult_ );
				}
				
				break;
			case 102:
				phase = 102; //タップしすぎたときの安全処理
				// Returns and stays in case 102 until the equipment data arrives.
				if( !equipData_.request.isDone ){
					return;
				}

				SimParamManager.jsonEquipDatas = equipData_.jsonResult;
				equipData_ = null;
				

				// A normal strengthen deducts the stored gold cost locally; shortcut types deduct
				// items through ItemUpDate instead.
				if( SimParamManager.shortTimeType == 0 ){
					//通常召喚
					SimParamManager.jsonHome.userParam.gold -= strGold_;	//お金を減らす
					SimUserParamUtil.ApplyToUI();
				}else{
					//アイテム減らす
					ItemUpDate();
				}
				isStrength = true;
				// Re-reads the orb by its unique id from the freshly fetched data so the view
				// shows the new level.
				orbData_ = GetOrbData( orbUniqueId_ );
				orbUniqueId_ = 0;
				// isOrbCreate makes the selection window re-sort, and makes the next case 0 here
				// call OrbBackScene.
				SimParamManager.isOrbCreate = true;
				view_.UpdateView( orbData_ );
				goto case 0;

			case 200:
				phase = 200; //タップしすぎたときの安全処理
				removeCallback_();
				SimUIManager.EndAcceptButtonPress();

				if( inputResult_ != null ) Done( this.inputResult_ );
				break;

			case 300:
				phase = 300; //タップしすぎたときの安全処理
				removeCallback_();
				SimUIManager.EndAcceptButtonPress();
				WaitRequest( cmdDialogRequest_ );
				phase ++;
				break;
			case 301:
				
				// Result 2 confirms and sends a normal grow request of type 0; result 1 restarts
				// input; any other value leaves phase at 301.
				if( (int)cmdDialogRequest_.result == 2 ){
					//Click Yes
					requestOrbStrength();
					goto case 100;

				}else if( (int)cmdDialogRequest_.result == 1 ){
					//Click No

					//キャンセル選択時は直前の画面に戻る
					goto case 0;
				}
				break;
			
			}
		}
		
		public override void cmdShow()
		{
			SimUIManager.ticker.Setup( 10075 );
			SelfCommand( base.cmdShow, args[ 0 ] );
			Done( null );
		}
		
		private void addCallback_()
		{
			view_.strengthButton.startButton.onPressOn += OnPressStart;
			view_.strengthButton.changeButton.onPressOn += OnPressChange;
			view_.strengthButton.shortOneButton.onPressOn += OnPressShort;
			view_.strengthButton.shortTwoButton.onPressOn += OnPressShort;
			
			view_.orbStrength.detailButton.onPressOn += OnPressDetail;
			view_.orbStrength.afterDetailButton.onPressOn += OnPressAfterDetail;
		}
		
		private void removeCallback_()
		{
			view_.strengthButton.startButton.onPressOn -= OnPressStart;
			view_.strengthButton.changeButton.onPressOn -= OnPressChange;
			view_.strengthButton.shortOneButton.onPressOn -= OnPressShort;
			view_.strengthButton.shortTwoButton.onPressOn -= OnPressShort;

			view_.orbStrength.detailButton.onPressOn -= OnPressDetail;
			view_.orbStrength.afterDetailButton.onPressOn -= OnPressAfterDetail;
			
		}
		
		private void OnPressStart( int buttonNo )
		{
			// Only stores the dialog request; case 1 sees it and moves to case 300.
			cmdDialogRequest_ = SimSeqMessageDialog.CreateYesNo( SysTextData.GetText( "equip_strength_dialog" ) , SysUIPanelId.Dialog ).request;
		}
		
		private void OnPressChange( int buttonNo )
		{
			inputResult_ = new SimWindowInputResult();
			inputResult_.changeType = SimWindowChangeType.Back; 
			
		}
		
		private void OnPressShort( int buttonNo )
		{
			// Opens the shortcut dialog with the next level's short recipe and clears
			// shortTimeType so case 1 reacts only to a value set afterwards.
			SimJsonOrbLevelBaseData SimJsonOrbLevelBaseData = SimBaseDataUtil.GetLevelBaseData( SimBaseDataUtil.GetBaseData( orbData_ ), orbData_.level + 1 );
			inputResult_ = new SimWindowInputResult();
			inputResult_.changeType = SimWindowChangeType.Open;
			inputResult_.nextWindow = new SimTimeShortDialogWindow( SimJsonOrbLevelBaseData.shortRecipe , SimShortTimeCategory.OrbStrength );
			
			SimParamManager.shortTimeType = 0;
		}
		
		//強化スタートのリクエスト
		private void requestOrbStrength( int type =0  )
		{
			orbGrowRequest_ = null;
			orbGrowRequest_ = new SimSeqHttpRequestOrbGrow();
			orbGrowRequest_.uniqueId = orbData_.uniqueId;
			orbGrowRequest_.type = type;
			
			
			cmdRequest_ = orbGrowRequest_.request;	
			
			// The next level's gold cost and the orb's unique id are captured now, before case 102
			// replaces the equipment data.
			SimJsonOrbLevelBaseData SimJsonOrbLevelBaseData = SimBaseDataUtil.GetLevelBaseData( SimBaseDataUtil.GetBaseData( orbData_ ), orbData_.level + 1 );
			strGold_ = SimJsonOrbLevelBaseData.gold;
			orbUniqueId_ = orbData_.uniqueId;
		}
		
		private SimJsonOrbData GetOrbData( long uniqueId )
		{
			foreach( SimJsonOrbData orbData in SimParamManager.jsonEquipDatas.orb )
			{
				if( orbData.uniqueId == uniqueId )
				{
					return orbData;
				}
			}
			// Returns null when no orb in the list has this unique id.
			return null;
		}
		
		private void ItemUpDate()
    {
			SimJsonOrbLevelBaseData SimJsonOrbLevelBaseData = SimBaseDataUtil.GetLevelBaseData( SimBaseDataUtil.GetBaseData( orbData_ ), orbData_.level + 1 );
			int itemId = 10000002; //虹の緊急搬送セット
			int num = SimJsonOrbLevelBaseData.shortRecipe.rainbowNum;
			
			// Type 2 spends the rainbow count from cp and from the free then paid counters, for
			// example cost 5 with 3 free sets free to 0 and takes 2 from paid; other types spend
			// the recipe's own item id and count.
			if (SimParamManager.shortTimeType == 2)
			{
				SimParamManager.jsonHome.userParam.cp -= num;
				if (SimParamManager.jsonHome.userParam.rainbowGearFree >= num)					
				{
					SimParamManager.jsonHome.userParam.rainbowGearFree = SimParamManager.jsonHome.userParam.rainbowGearFree - num;
				}	
				else
				{
					SimParamManager.jsonHome.userParam.rainbowGearPaid = SimParamManager.jsonHome.userParam.rainbowGearPaid - (num - SimParamManager.jsonHome.userParam.rainbowGearFree);
					SimParamManager.jsonHome.userParam.rainbowGearFree = 0;
				}
				SimUserParamUtil.ApplyToUI();	
			}
			else
			{
				itemId = SimJsonOrbLevelBaseData.shortRecipe.itemId;
				num = SimJsonOrbLevelBaseData.shortRecipe.num;
			}
			
			// Subtracts from the first inventory entry with a matching id; nothing changes when no
			// entry matches.
			for( int i = 0 ; i < SimParamManager.jsonItemGet.items.Length ; ++i ){
				if( SimParamManager.jsonItemGet.items[ i ].id == itemId ){
					SimParamManager.jsonItemGet.items[ i ].num -= num;
					break;
				}
			}
		}
		
		private void OrbBackScene()
		{
			SimJsonOrbBaseData orbBase = SimBaseDataUtil.GetOrbBaseData( orbData_.id );
			// Returns without setting a result while a next level exists; at the last level the
			// window is sent Back, or to Bookmark when isBookmark_ is set.
			if( orbData_.level < orbBase.level.Length ){
				return;
			}
			inputResult_ = new SimWindowInputResult();
			if( isBookmark_ ){
				inputResult_.changeType = SimWindowChangeType.Bookmark;
			}else{
				inputResult_.changeType = SimWindowChangeType.Back;
			}
		}
		
		private void OnPressDetail( int buttonNo )
		{
			inputResult_ = new SimWindowInputResult();
			inputResult_.changeType = SimWindowChangeType.Open;
			inputResult_.nextWindow = new SimOrbProfileDialogWindow( orbData_ );
		}
		
		private void OnPressAfterDetail( int buttonNo )
		{
			// Does nothing at the last level, since there is no next-level profile to show.
			if( orbData_.level >= SimBaseDataUtil.GetBaseData( orbData_ ).level.Length ){
				return;
			}
			inputResult_ = new SimWindowInputResult();
			inputResult_.changeType = SimWindowChangeType.Open;
			inputResult_.nextWindow = new SimOrbProfileDialogWindow( orbData_.id, orbData_.level + 1 );
		}
	}
}
