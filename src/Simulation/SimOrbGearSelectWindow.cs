/*
 * Shows the player's gear in a selectable icon gallery, sorted by whether each gear still has an
 * orb that can level up, and opens a detail window when an icon is tapped or long-pressed.
 * cmdCreate runs in phases: it waits for any equipment data request started in OnInitialize, then
 * creates the view, then sorts. cmdInput hooks the view's callbacks and polls for a result from an
 * icon, the UI manager or the sort dialog, then passes it to Done. The shared
 * SimParamManager.jsonEquipDatas feeds sorting, icon taps and cmdRelease, which clears isNew flags
 * when the window closes.
 */
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
	public class SimOrbGearSelectWindow : SimWindowBase
	{
		private SimEquipGearSelectViewFast		view_;

		private SimWindowInputResult				inputResult_;
		private SimSeqSortDialog				    sortDialog_;
		private SimSortInfo							sortInfo_;
		/// <summary>
		/// Tab passed to the constructor; OnInitialize copies it into the loaded sort settings, so
		/// it replaces their stored tab.
		/// </summary>
		private int									selectedTab_;

		/// <summary>
		/// Set only while an equipment data request started in OnInitialize is pending; cmdCreate
		/// clears it after storing the result.
		/// </summary>
		private SimSeqHttpRequestGetEquipData		equipData_;

		public SimOrbGearSelectWindow( int type )
		{
			selectedTab_ = type;
			bookmark = false;
		}
		
		public override SimViewBase OnInitialize()
		{
			
			sortInfo_ = SimSortMemorize.Load( SimSortOccasion.OrbGearSelect );
			sortInfo_.selectedTab = selectedTab_;
			menuTitle = SysTextData.GetText("equip_cell_gear");
			// The request is made only when no equipment data is cached globally; otherwise phase
			// 0 of cmdCreate moves straight on.
			if( SimParamManager.jsonEquipDatas == null )
			{
				equipData_ = new SimSeqHttpRequestGetEquipData();
			}
			view_ = new SimEquipGearSelectViewFast( null , 99, SimEquipGearSelectViewParam.None );
			return view_;
		}

		public override void cmdCreate()
		{
			switch (phase)
			{
				case 0:
					// While the request is unfinished, break keeps phase at 0, so the next
					// cmdCreate call checks again.
					if( equipData_ != null ){
						if( equipData_.request.isDone == false )
							break;
							
						SimParamManager.jsonEquipDatas = equipData_.jsonResult;
						equipData_ = null;
					}
					
					phase++;
					
					break;
				
				// 下層viewのcreateをキューイングし、
				// フェイズを進める。
				case 1:
					WaitCommand( view_, view_.cmdCreate );
					phase++;
					break;
				
				case 2:
					view_.onSetupIcon += onSetupIcon_;
					
					sort_();
					
					
					if ( SimTutorialUtil.IsOptionTutorial( 113 ) ) {
						view_.iconGallery.simScrollView.scrollView.enableScroll =  false;
					}
					
					Done();
					break;
			}
		}

		public override void cmdInput()
		{
			switch ( phase )
			{
				// Phase 0, which case 101 also re-enters, clears any earlier result and dialog. It
				// then opens the tutorial dialog when option tutorial 113 is active, or hooks
				// callbacks and starts accepting button presses.
				case 0:
					phase = 0;

					inputResult_ = null;
					sortDialog_  = null;

                    SimParamManager.isOrbCreate = false;

					if ( SimTutorialUtil.IsOptionTutorial( 113 ) ) {
						inputResult_ = new SimWindowInputResult(){
							changeType = SimWindowChangeType.Open,
							nextWindow = new SimTutorialDialogWindow( 113, view_.iconGallery.simScrollView.scrollView ),
						};
						
						Done( inputResult_ );
						
						return;
					}
					
					addCallback_();
					SimUIManager.BeginAcceptButtonPress();
					phase++;
					return;
				
				// Phase 1 drops to the polling code below the switch on every call until a result
				// or a sort dialog appears.
				case 1:
					break;
				
				case 100:
					removeCallback_();
					
					SimUIManager.EndAcceptButtonPress();
					
					// sortDialogを閉じる
					WaitSequence(sortDialog_);
					
					phase++;
					return;

				case 101:
					// Result of the sort dialog sequence waited on in the previous phase. With no
					// result, the window restarts from case 0, which re-adds the callbacks and
					// input acceptance.
					inputResult_ = lastRequest.result as SimWindowInputResult;
					DestroySortDialog();

					if (inputResult_ != null)
					{
						Done(inputResult_);
						return;
					}
					goto case 0;

				default:
					return;
			}
			
			// inputResult_ may already be set by OnPressIcon or OnLongPressIcon; otherwise the UI
			// manager's pending result is used.
			if ( sortDialog_ == null )
			{
				if (inputResult_ == null)
				{
					inputResult_ = SimUIManager.inputResult;
					if (inputResult_ == null)
					{
						// トリガーが無い場合は何もしない。
						return;
					}
				}

				removeCallback_();
				
				SimUIManager.EndAcceptButtonPress();
				
				Done( inputResult_ );
				
				return;
			}
			else
			{
				// A sort dialog exists only after the sort button was pressed. Callbacks and input
				// are released while its sequence runs, and the phase ends at 101 to read its
				// result.
				phase = 100;
				
				removeCallback_();
				
				SimUIManager.EndAcceptButtonPress();
				
				// sortDialogを閉じる
				WaitSequence(sortDialog_);
				
				phase++;
			}
		}

		public override void cmdShow(){

			// args[0] is the change type that brought this window back; Back and Bookmark returns
			// re-sort so the list matches the current data and sort settings.
			SimWindowChangeType changeType = (SimWindowChangeType)(int)args[0];
			
			if ( ( changeType == SimWindowChangeType.Back ) 
				|| ( changeType == SimWindowChangeType.Bookmark ) ) {
				
				// 再ソートして、viewに再反映
				sort_();
			}
			
			// チップヘルプ
			SimUIManager.ticker.Setup( 10072 );
			
			SelfCommand( base.cmdShow, args[0] );
			Done();
			
			
		}

		public override void cmdRelease() 
		{
			// Clears each gear's isNew flag locally and, only when at least one was set, waits on
			// a request sequence before Done; with no new gear, no request is made.
			SimSeqHttpRequestGearIsNewOff isNewOff = null;
			bool flg = false;
			
			foreach ( SimJsonGearData gear in SimParamManager.jsonEquipDatas.gear ) {
				if ( gear.isNew == true ) {
					flg = true;
					gear.isNew = false;
				}
			}
			
			if ( flg == true ){
				isNewOff = new SimSeqHttpRequestGearIsNewOff();
			}
			
			if (isNewOff != null)
				WaitSequence( isNewOff );
			
			Done();
		}
				
		void addCallback_()
		{
			// ソートがタップされた
			view_.buttonSort.button.onPressOn					+= OnPressSortButton;
			
			// 個別アイコンにタッチ開始した
			view_.iconGallery.onClickWithoutDim					+= OnPressIcon;
			
			// 個別アイコンを長押しした
			view_.iconGallery.onLongTap							+= OnLongPressIcon;
			
			// タブを押した
			foreach( SimUIEquipTabIcon tab in view_.tabGear.tabButton )
			{
				tab.button.onPressOn += OnPressTab;
			}
		}
		
		void removeCallback_()
		{
			view_.buttonSort.button.onPressOn					-= OnPressSortButton;
			view_.iconGallery.onClickWithoutDim					-= OnPressIcon;
			view_.iconGallery.onLongTap							-= OnLongPressIcon;
			
			// タブを押した
			foreach( SimUIEquipTabIcon tab in view_.tabGear.tabButton )
			{
				tab.button.onPressOn -= OnPressTab;
			}
		}

		void OnPressSortButton( int buttonNo)
		{
			CreateSortDialog();
		}

		private void CreateSortDialog()
		{
			// Only one sort dialog exists at a time, so a second press while one is open does
			// nothing.
			if (sortDialog_ != null)
				return;
			
			sortDialog_ = new SimSeqSortDialog( sortInfo_, SimSortDialogType.Gear, view_.iconGalleryNum );
			sortDialog_.OnSortInfoChange += onSortInfoChange_;
			// While open, the dialog follows changes to the gallery's icon count;
			// DestroySortDialog removes both subscriptions before dropping the reference.
			view_.OnIconGalleryNumChange += sortDialog_.SetIconGalleryNum;
		}

		private void DestroySortDialog()
		{
			if (sortDialog_ == null)
				return;
			
			sortDialog_.OnSortInfoChange -= onSortInfoChange_;
			view_.OnIconGalleryNumChange -= sortDialog_.SetIconGalleryNum;
			sortDialog_ = null;
		}

		private void onSortInfoChange_(SimSortInfo sortInfo)
		{
			sortInfo_ = sortInfo;
			sort_();
		}
		
		void OnPressIcon( int buttonNo )
		{
			// buttonNo indexes the global gear array; out-of-range taps are ignored and leave
			// inputResult_ unchanged.
			if ( SimParamManager.jsonEquipDatas.gear.Length <= buttonNo )
				return;
			
			
			// The detail window gets the first deck's first hunter's weapon id and the player's
			// gender; cmdInput picks up this result on its next poll.
			inputResult_ = new SimWindowInputResult()
			{
				changeType = SimWindowChangeType.Next,
				nextWindow = new SimOrbStrengthGearDetailWindow( 
					SimParamManager.jsonEquipDatas.gear[ buttonNo ], 
					SimParamManager.jsonDeckDatas[0].hunterData[0].weapon.id, 
					SimParamManager.jsonPlayerData.hunter.gender,
					false
					)
			};

			bookmark = true;
		}
		
		void OnLongPressIcon( int buttonNo )
		{
			if ( SimParamManager.jsonEquipDatas.gear.Length <= buttonNo )
				return;
			
			// A long press opens a different detail window for the same gear and, unlike a tap,
			// leaves bookmark unchanged.
			inputResult_ = new SimWindowInputResult()
			{
				changeType = SimWindowChangeType.Next,
				nextWindow = new SimGearDetailWindow( 
					SimParamManager.jsonEquipDatas.gear[ buttonNo ], 
					SimParamManager.jsonDeckDatas[0].hunterData[0].weapon.id, 
					SimParamManager.jsonPlayerData.hunter.gender,
					SimParamManager.jsonEquipDatas.gear[ buttonNo ].uniqueId,
					false, 
					-1
					)
			};
		}

		void OnPressTab( int buttonNo )
		{
			// Tab positions 0 to 4 map to selectedTab values 0, 110, 101, 102 and 103; any other
			// index returns without re-sorting.
			switch( buttonNo )
			{
				case 0:
					sortInfo_.selectedTab = 0;
					break;
				case 1:
					sortInfo_.selectedTab = 110;
					break;
				case 2:
					sortInfo_.selectedTab = 101;
					break;
				case 3:
					sortInfo_.selectedTab = 102;
					break;
				case 4:
					sortInfo_.selectedTab = 103;
					break;
				default:
					return;
			}
			
			sort_();
		}

		/// <summary>
		/// An icon stays dimmed unless one orb has uniqueId above 0 and a level below the length of
		/// its base data level table; e.g. level 3 with a 5-entry table undims it, level 5 does
		/// not. Null orbs are skipped.
		/// </summary>
		void onSetupIcon_( int num, SimUICommonIcon icon )
		{
			SimJsonGearData gearData = icon.gearIcon.gearData;
			bool isDimEnable = true;

			foreach( SimJsonOrbData orb in gearData.orb )
			{
				if( orb == null )
					continue;
				
				// レベルマックスの場合は表示しない
				if( orb.uniqueId > 0 && orb.level < SimBaseDataUtil.GetBaseData( orb ).level.Length )
				{
					isDimEnable = false;
					break;
				}
			}
			icon.gearIcon.button.isDim = isDimEnable;
		}

		/// <summary>
		/// Same test as onSetupIcon_, but looked up by gear index and skipping orbs without base
		/// data; sort_ is its caller.
		/// </summary>
		bool isDimIcon_( int num )
		{
			SimJsonGearData gearData = SimParamManager.jsonEquipDatas.gear[num];
			bool isDimEnable = true;
			
			foreach( SimJsonOrbData orb in gearData.orb )
			{
				if( orb == null )
					continue;
				
				SimJsonOrbBaseData orbBasedata = SimBaseDataUtil.GetBaseData( orb );
				if( orbBasedata == null )
					continue;
				
				// レベルマックスの場合は表示しない
				if( orb.uniqueId > 0 && orb.level < SimBaseDataUtil.GetBaseData( orb ).level.Length )
				{
					isDimEnable = false;
					break;
				}
			}
			return isDimEnable;
		}

		void sort_()
		{
			// The comparer maps dimmed to 1 and undimmed to -1 and subtracts: dimmed p with
			// undimmed q gives 2, the reverse gives -2, and equal states give 0.
			view_.Sort( SimParamManager.jsonEquipDatas.gear, sortInfo_, true, null, 
				( n, p, q ) => {
					return (isDimIcon_( p ) ? 1 : -1) - (isDimIcon_( q ) ? 1 : -1);
				} );
		}
	}
}
