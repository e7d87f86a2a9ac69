/*
 * Lists the player's orbs that can still be strengthened and opens the strengthen window for the
 * tapped one. OnInitialize restores saved sort settings, resets shared delivery state and may
 * start an equipment-data request; cmdCreate waits for that request, builds the view, then hooks
 * the icon setup and sorts. cmdInput is a phase machine: it registers button callbacks, polls
 * SimUIManager.inputResult or a result a callback already set, and detours through a sort dialog,
 * or through a re-sort when returning from a strengthen. The filter and lookups all read
 * SimParamManager.jsonEquipDatas, which must be loaded before they run.
 */
using UnityEngine;
using System;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// オーヴ強化選択
	/// </summary>
	public class SimOrbStrengthSelectWindow : SimWindowBase
	{
		private SimOrbSelectViewFast view_;
		private SimWindowInputResult inputResult_;
		private SimSeqHttpRequestGetEquipData equipData_;

		private int selectedTab_;
		private SimSortInfo sortInfo_;
		/// <summary>
		/// Non-null only while a sort dialog is open; cmdInput phase 1 checks it to divert into
		/// cases 200 and 201.
		/// </summary>
		private SimSeqSortDialog sortDialog_;

		/// <summary>
		/// 外部からタブを指定して起動する
		/// </summary>
		public SimOrbStrengthSelectWindow( int type )
		{
			this.selectedTab_ = type;
		}
		
		public override SimViewBase OnInitialize()
		{
			sortInfo_ = SimSortMemorize.Load( SimSortOccasion.OrbStrength );
			// Assigned after Load so the tab passed to the constructor replaces the remembered
			// one.
			this.sortInfo_.selectedTab = selectedTab_;

			//-----------------------------
			// オーブデータとの更新
			//-----------------------------
			if( SimParamManager.jsonEquipDatas == null ){
				// Fetched only when no equipment data is cached; cmdCreate phase 0 waits for it
				// before building the view.
				equipData_ = new SimSeqHttpRequestGetEquipData();		
			}

			//-----------------------------
			// 売却の更新
			//-----------------------------
			SimDeliveryParameter deliveryParam = new SimDeliveryParameter();
			// Every field is reset to zero or false and the new object replaces any previous
			// delivery parameter in SimParamManager.
			deliveryParam.deliveryOrbId = 0;
			deliveryParam.deliveryOrbLevel = 0;
			deliveryParam.deliveryOrbNum = 0;
			deliveryParam.gainGold = 0;
			deliveryParam.gainMedal = 0;
			deliveryParam.isDelivery = false;
			SimParamManager.deliveryParameter = deliveryParam;
			
			//-----------------------------
			// 強化からの戻り
			//-----------------------------
			SimParamManager.isOrbCreate = false;
			
			menuTitle = SysTextData.GetText( "equip_orb_str_select" );
			view_ = new SimOrbSelectViewFast( 1 );
			return( view_ );
		}
		
		public override void cmdCreate()
		{
			switch( phase ){
			case 0:
				
				// With no request this phase passes straight through; otherwise it returns on each
				// call until the request is done, then caches the result globally and drops the
				// request.
				if(equipData_ != null){
					if( !equipData_.request.isDone ){
						return;
					}
					
					SimParamManager.jsonEquipDatas = equipData_.jsonResult;		
					equipData_ = null;
				}
				
				phase++;
				break;
			case 1:
				// Phase 2 uses view_ members such as onSetupIcon and iconGallery, so it follows
				// the view's own create command.
				WaitCommand( view_, view_.cmdCreate );				
				phase++;
				break;
			case 2:
				view_.onSetupIcon += onSetupIcon_;
				
				sort_();
				
				if( SimTutorialUtil.IsOptionTutorial( SimTutorialManager.IdentificationNumber.TutorialOption_114 ) ){
					view_.iconGallery.simScrollView.scrollView.enableScroll = false;
				}
				Done( null );
				break;
				
			}
		}
		
		public override void cmdInput()
		{
			switch( phase ){
			case 0:
				
				// Per-round state is reset here because cases 100 and 201 jump back with goto case
				// 0.
				phase = 0;
				this.inputResult_ = null;
				this.sortDialog_ = null;
				equipData_ = null;
				// Places the scroll view one depth above its panel; the long-press handlers set it
				// to -100 when a profile dialog opens, and each new input round restores it.
				view_.iconGallery.simScrollView.scrollView.panel.depth = SysUIPanelManager.GetPanel( view_.panelId ).panel.depth + 1;
				
				// 強化からの戻り
				if( SimParamManager.isOrbCreate == true ){
					// SimOrbStrengthWindow sets isOrbCreate after a successful strengthen;
					// clearing it and re-sorting through case 100 rebuilds the list before input
					// resumes.
					SimParamManager.isOrbCreate = false;
					goto case 100;
				}
				
				// チュートリアル実行チェック
				if( SimTutorialUtil.IsOptionTutorial( SimTutorialManager.IdentificationNumber.TutorialOption_114 ) == true ){
					// While this tutorial step is active the tutorial dialog opens instead, and no
					// button callbacks are added on this path.
					inputResult_ = new SimWindowInputResult();
					inputResult_.changeType = SimWindowChangeType.Open;
					inputResult_.nextWindow = new SimTutorialDialogWindow( SimTutorialManager.IdentificationNumber.TutorialOption_114, view_.iconGallery.simScrollView.scrollView );
					Done( this.inputResult_ );
                    return;
				}				
			
				addCallback_();
				SimUIManager.BeginAcceptButtonPress();
				phase++;
				break;
			case 1:
			
				// A sort button press takes priority over any pending window result.
				if( this.sortDialog_ != null ) goto case 200;			
				// A handler such as OnClickCell may already have filled inputResult_; otherwise
				// the shared UI result is polled, returning on each call until one arrives.
				if( this.inputResult_ == null ){
					this.inputResult_ = SimUIManager.inputResult;
					if( this.inputResult_ == null ){
						return;
					}
				}
				removeCallback_();
				SimUIManager.EndAcceptButtonPress();
				Done( this.inputResult_ );
				break;

			//情報更新のみのときはスキップ
			case 100:
				phase = 100; //タップしすぎたときの安全処理
				// Re-sorts, then restarts the input round; case 0 sets phase back to 0.
				sort_();
				goto case 0;

			case 200:
				phase = 200; //タップしすぎたときの安全処理
				// Button callbacks are removed while the sort dialog runs, so taps on the list
				// underneath reach no handler.
				removeCallback_();
				SimUIManager.EndAcceptButtonPress();
				WaitSequence( sortDialog_ );
				phase++;
				break;

			case 201:
				// A window result from the sort dialog ends this window's input; a null result
				// detaches the dialog and restarts input at case 0.
				this.inputResult_ = lastRequest.result as SimWindowInputResult;
				DestroySortDialog();
				
				if( this.inputResult_ != null ) Done( this.inputResult_ );
				else {
					goto case 0;
				}
				break;
			}
		}
		
		public override void cmdShow()
		{
			// args[0] carries the change type; returning with Back re-sorts so the list is rebuilt
			// from the current equipment data.
			SimWindowChangeType changeType = (SimWindowChangeType)args[0];
			if( changeType == SimWindowChangeType.Back ){
				sort_();
			}
			SimUIManager.ticker.Setup( 10074 );
			SelfCommand( base.cmdShow, args[0] );
			Done( null );
		}
		
		public override void cmdRelease()
		{
            SimSeqHttpRequestOrbRecipeIsNewOff reqOff = null;
            bool isRecipeNew = false;
            // Clears every isNew flag on the orb recipes locally and sends one
            // SimSeqHttpRequestOrbRecipeIsNewOff only if at least one flag was set.
            foreach( SimJsonOrbRecipeData data in SimParamManager.jsonEquipDatas.orbRecipe ){
                if( data.isNew ){
                    isRecipeNew = true;
                    data.isNew = false;
                }
            }
            if( isRecipeNew ) reqOff = new SimSeqHttpRequestOrbRecipeIsNewOff();
            if( reqOff != null ) WaitSequence( reqOff );
		
			Done( null );
		}
		
		
		// ------------------------------------------------------------------------
		// IconGallery に配置するアイコンのセットアップ
		// ------------------------------------------------------------------------
		private void onSetupIcon_( int num, SimUICommonIcon icon )
		{
			
			//所持数
			int possession = view_.GetNoneEquipPossession( icon.orbIcon.orbData );
			// Each icon shows the count from the view's GetNoneEquipPossession, and lack markers,
			// dimming and the level colour are overridden so every listed orb looks selectable.
			icon.orbIcon.possession = possession;
			icon.orbIcon.showPossession = true;
			
			icon.orbIcon.showLack = false;
			icon.orbIcon.SetLevelColorWhite(); //レベルラベルを白色にしてしまう。
			//表示を暗くしない
			icon.orbIcon.button.isDim = false;
		}

		/// <summary>
		/// Every handler added here must be removed in removeCallback_ with the same delegate,
		/// otherwise repeated input rounds stack duplicate subscriptions.
		/// </summary>
		private void addCallback_()
		{
			view_.buttonSort.button.onPressOn += OnPressSortButton;
			foreach( SimUIEquipTabIcon tab in view_.tabGear.tabButton ){
				tab.button.onPressOn += OnPressTab;
			}
			// Clicks on undimmed cells open the strengthen window; long taps open a profile, with
			// undimmed and dimmed cells resolved by different handlers.
			view_.iconGallery.onClickWithoutDim	+= OnClickCell;
			view_.iconGallery.onLongTapWithoutDim += OnLongPressIconRecipe;
			view_.iconGallery.onLongTapDim += OnLongPressIconEquip;
			
		}
		
		private void removeCallback_()
		{
			view_.buttonSort.button.onPressOn -= OnPressSortButton;
			foreach( SimUIEquipTabIcon tab in view_.tabGear.tabButton ){
				tab.button.onPressOn -= OnPressTab;
			}
			view_.iconGallery.onClickWithoutDim	-= OnClickCell;
			view_.iconGallery.onLongTapWithoutDim -= OnLongPressIconRecipe;
			view_.iconGallery.onLongTapDim -= OnLongPressIconEquip;
			
		}

		private void OnPressSortButton( int buttonNo )
		{
			CreateSortDialog();
		}

		private void CreateSortDialog()
		{
			// A second press while the dialog exists is ignored.
			if( sortDialog_ != null ) return;
			sortDialog_ = new SimSeqSortDialog( sortInfo_ , SimSortDialogType.Orb , view_.iconGalleryNum );
			sortDialog_.OnSortInfoChange += onSortInfoChange_;//どちらもユーザーが設定を変更したときのイベント
			// Keeps the dialog's icon count in step with the view; DestroySortDialog removes both
			// subscriptions.
			view_.OnIconGalleryNumChange += sortDialog_.SetIconGalleryNum; //表示数が変わったときのイベント
		}

		private void DestroySortDialog()
		{
			if( sortDialog_ == null ) return;

			sortDialog_.OnSortInfoChange -= onSortInfoChange_;
			view_.OnIconGalleryNumChange -= sortDialog_.SetIconGalleryNum; //表示数が変わったときのイベント
			sortDialog_ = null;
		}

		/// <summary>
		/// 項目、条件が変わったとき
		/// </summary>
		private void onSortInfoChange_( SimSortInfo sortInfo )
		{
			this.sortInfo_ = sortInfo;
			sort_();
		}

		private void OnPressTab( int buttonNo )
		{
			// Maps the tab button index to the selectedTab code the sort uses; unknown indices
			// return without re-sorting.
			switch ( buttonNo ){
			case 0:
				sortInfo_.selectedTab = 0;
				break;
				// その他
			case 1:
				sortInfo_.selectedTab = 110;
				break;
				// とさか
			case 2:
				sortInfo_.selectedTab = 101;
				break;
				// はばたき
			case 3:
				sortInfo_.selectedTab = 102;
				break;
				// 装着オーグ
			case 4:
				sortInfo_.selectedTab = 103;
				break;
			default:
				return;
			}
			sort_();
		}
		
		private void OnClickCell( int buttonNo )
		{
			// The clicked row supplies only id and level; the first orb with both that IsEquipOrb
			// reports as on no gear is the one strengthened, and if none exists no window opens.
			SimJsonOrbData data = GetFreeOrbData( SimParamManager.jsonEquipDatas.orb[ buttonNo ].id , SimParamManager.jsonEquipDatas.orb[ buttonNo ].level ); 
			if( data == null ){
				return;
			}
			inputResult_ = new SimWindowInputResult();
			inputResult_.changeType = SimWindowChangeType.Next;
			inputResult_.nextWindow = new SimOrbStrengthWindow( data , false ); //ソロからの呼び出しではない
		}
		
		private void OnLongPressIconRecipe( int buttonNo )
		{
			SimJsonOrbData data = null;
			// Scans the whole list for entries whose uniqueId matches the tapped row; if several
			// match, the last one wins.
			foreach( SimJsonOrbData gearOrbs in SimParamManager.jsonEquipDatas.orb ){
				if( SimParamManager.jsonEquipDatas.orb[ buttonNo ].uniqueId == gearOrbs.uniqueId ){
					data = gearOrbs;
				}
			}
			if( data == null ){
				return;
			}
			
			inputResult_ = new SimWindowInputResult();
			inputResult_.changeType = SimWindowChangeType.Open;
			inputResult_.nextWindow = new SimOrbProfileDialogWindow( data );
			// Moves the scroll view's panel behind the profile dialog about to open; cmdInput case
			// 0 restores the depth.
			view_.iconGallery.simScrollView.scrollView.panel.depth = -100;
		}
		
		private void OnLongPressIconEquip( int buttonNo )
		{
			inputResult_ = new SimWindowInputResult();
			inputResult_.changeType = SimWindowChangeType.Open;
			inputResult_.nextWindow = new SimOrbProfileDialogWindow( SimParamManager.jsonEquipDatas.orb[ buttonNo ] );
			view_.iconGallery.simScrollView.scrollView.panel.depth = -100;
		}
		
		/// <summary>
		/// OrbuniqueIdが装着されていないのであればtrueそれ以外はfalse
		/// </summary>
		private bool IsEquipOrb( long uniqueId )
		{
			// Returns false as soon as any gear slot holds an orb with this uniqueId, and true
			// otherwise, including when there is no gear; null slots are skipped.
			foreach( SimJsonGearData userGear in SimParamManager.jsonEquipDatas.gear ){
				foreach( SimJsonOrbData orb in userGear.orb ){
					if( orb == null ){
						continue;
					}
					if( orb.uniqueId == uniqueId ){
						return false;
					}
				}
			}
			return true;
		}
	
		/// <summary>
		/// 空いているオーブを返す
		/// </summary>
		private SimJsonOrbData GetFreeOrbData( int id , int level )
		{
			// Returns the first match in list order, so the copy chosen depends on that order.
			foreach( SimJsonOrbData orb in SimParamManager.jsonEquipDatas.orb ){
				if( orb.id == id && orb.level == level){
					if( IsEquipOrb( orb.uniqueId ) == true ){
						return orb;
					}
				}
			}
			return null;
		}
		// ------------------------------------------------------------------------
		// オーブ一覧のソートの設定
		// ------------------------------------------------------------------------
		private void sort_()
		{
			// The multiset is created fresh for each sort and captured by the filter, so an orb
			// that Contains already matches is skipped and only the first passing copy is shown.
			var multiSet = new SimOrbMultiSet();
			
			view_.Sort( SimParamManager.jsonEquipDatas.orb, sortInfo_ , true , orbData => {

				//同じオーブは表示の必要はない
				if( multiSet.Contains(orbData) ){
					return false;
				}
				
				//表示できない状態を返す場合は表示しない
				if( SimBaseDataUtil.GetOrbLevelBaseData( orbData.id, orbData.level + 1 ) == null ){
					return false;
				}
				
				//まだ所持している場合
				int possession = view_.GetNoneEquipPossession( orbData );
				// Orbs whose unequipped count is zero are dropped, so fully equipped orbs are not
				// listed.
				if( possession == 0 ){
					return false;
				}
				
				multiSet.Add( orbData );
				
				return true;
			} );
		}
	}
}
