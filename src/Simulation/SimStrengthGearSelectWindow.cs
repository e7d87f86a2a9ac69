/*
 * Shows the list of the player's gear to choose one for strengthening. The list is sorted by the
 * remembered sort settings and the selected tab. If no equipment data is held, OnInitialize starts
 * a fetch and cmdCreate waits for it before building the view. cmdInput waits for a tap, a long
 * tap or the sort dialog: a tap opens the strengthening window, a long tap opens the detail
 * window, and the sort dialog re-sorts the list live. On release, every new-gear flag is cleared,
 * with one request for all of them, and the equipment data is dropped so the next entry fetches it
 * again.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimStrengthGearSelectWindow : SimWindowBase
	{
		SimEquipGearSelectViewFast			view_;
		SimWindowInputResult				inputResult_;
		SimSeqSortDialog					sortDialog_;
		SimSortInfo							sortInfo_;
		/// <summary>
		/// Tab passed by the caller. It overrides the tab in the remembered sort settings.
		/// </summary>
		private int							selectedTab_; //初期タブ

		//装備品をAPIから取るためのパラメタ
		SimSeqHttpRequestGetEquipData	equipData_;

		public SimStrengthGearSelectWindow( int type )
		{
			selectedTab_ = type;
		}
		
		public override SimViewBase OnInitialize()
		{
			sortInfo_ = SimSortMemorize.Load(SimSortOccasion.StrengthGearSelect);
			sortInfo_.selectedTab = selectedTab_;


			menuTitle = SysTextData.GetText("equip_gear_strengh_select");


            
			// Only a missing list triggers the fetch; cmdCreate phase 0 stores its result.
			if ( SimParamManager.jsonEquipDatas == null )
			{
				equipData_ = new SimSeqHttpRequestGetEquipData();
			}

			view_ = new SimEquipGearSelectViewFast(null, 99, SimEquipGearSelectViewParam.EquipMoncoreView);
			return view_;
		}

		public override void cmdCreate()
		{
			switch( phase ){
			case 0:
				if ( equipData_ != null )
				{
					if ( !equipData_.request.isDone )
					{
						break;
					}

					SimParamManager.jsonEquipDatas	= equipData_.jsonResult;
					equipData_ = null;
				}
				++phase;
				break;
			case 1:
				WaitCommand( view_, view_.cmdCreate );
				++phase;
				break;
			case 2:
				view_.onSetupIcon += onSetupIcon_;

				view_.Sort( SimParamManager.jsonEquipDatas.gear, sortInfo_, true );

				// During tutorial 102 the list must not scroll.
				if ( SimTutorialUtil.IsOptionTutorial( 102 ) )
				{
					view_.iconGallery.simScrollView.scrollView.enableScroll = false;
				}
				
				Done();
				break;
			}
		}
		
		public override void cmdInput()
		{			switch( phase ){
			case 0:
				phase		= 0;
				inputResult_= null;
				sortDialog_ = null;

				// Tutorial 102 opens its dialog window instead of taking input, and no callbacks
				// are registered.
				if ( SimTutorialUtil.IsOptionTutorial( 102 ) )
				{
					inputResult_ = new SimWindowInputResult();
					inputResult_.changeType = SimWindowChangeType.Open;
					inputResult_.nextWindow = new SimTutorialDialogWindow( 102, view_.iconGallery.simScrollView.scrollView );
					Done( inputResult_ );
					break;
				}

				addCallback_();
				SimUIManager.BeginAcceptButtonPress();
				++phase;


				break;
			// An open sort dialog takes priority over any input result.
			case 1:
				if ( sortDialog_ != null )
				{
					// Set to 100 and then incremented to 101, so the next frame reads the dialog's
					// result.
					phase = 100;

					removeCallback_();
					SimUIManager.EndAcceptButtonPress();
					WaitSequence( sortDialog_ );
					++phase;
					break;
				}

				if ( inputResult_ == null )
				{
					inputResult_ = SimUIManager.inputResult;
					if ( inputResult_ == null )
					{
						break;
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
				WaitSequence( sortDialog_ );
				++phase;
				break;
			// Reads the dialog's result. If it has no window change, the dialog is torn down and
			// stage 0 re-registers the callbacks and waits again.
			case 101:
				inputResult_	= lastRequest.result as SimWindowInputResult;
				DestroySortDialog();
				if ( inputResult_ != null )
				{
					Done( inputResult_ );
					break;
				}
				goto case 0;
			}
		}

		public override void cmdShow()
		{
			SimWindowChangeType type = (SimWindowChangeType)args[0];
			// On return from a later window the list is sorted again, since the held gear data may
			// have changed.
			if(type == SimWindowChangeType.Back || type == SimWindowChangeType.Bookmark)
			{

					view_.Sort( SimParamManager.jsonEquipDatas.gear, sortInfo_, true );
				
			}
			
			  
			SimUIManager.ticker.Setup(
				TickerDef.EQUIP_STRENGTH_CHECK_MATERIAL
			);
			SelfCommand( base.cmdShow, args[0] );
			Done();
		}

		public override void cmdRelease()
		{
			SimSeqHttpRequestGearIsNewOff	newOffRequest	= null;
			bool							req_newOff		= false;
            
			// Clears each new-gear flag locally and records whether any was set, so at most one
			// request is sent.
			foreach (SimJsonGearData gearData in SimParamManager.jsonEquipDatas.gear)
			{
				if( gearData.isNew )
				{
					req_newOff		= true;
					gearData.isNew	= false;
				}
			}

			if ( req_newOff )
			{
				newOffRequest = new SimSeqHttpRequestGearIsNewOff();
			}

			if ( newOffRequest != null)
			{
				WaitSequence( newOffRequest );
			}


			DestroySortDialog();
			// Cleared so that the next OnInitialize fetches fresh equipment data.
			SimParamManager.jsonEquipDatas = null;

			Done();
		}

		/// <summary>
		/// Dims the icon of gear that is at its level cap and has used all of its limit exceeds,
		/// since it cannot be strengthened further.
		/// </summary>
		private void onSetupIcon_( int num, SimUICommonIcon icon )
		{
			SimJsonGearData gearData = icon.gearIcon.gearData;
			SimJsonGearBaseData gearBaseData = icon.gearIcon.gearBaseData;

			int limit_level, limit_ex;
			limit_level					= SimGearLevelUtil.getLimitLevelMax( gearBaseData, gearData.exceedLimit );
			if ( gearData.level >= limit_level ) {
				limit_ex					= gearBaseData.exceedLimitMax;
				if ( gearData.exceedLimit >= limit_ex ) {
					icon.gearIcon.button.isDim = true;
				}
			}
		}
        
		private void addCallback_()
		{
			view_.buttonSort		.button.onPressOn	+= OnPressSortButton;
			view_.iconGallery.onClickWithoutDim		+= OnPressIcon;
			view_.iconGallery.onLongTap				+= OnLongPressIcon;

			foreach( SimUIEquipTabIcon tabIcon in view_.tabGear.tabButton )
			{
				tabIcon.button.onPressOn			+= OnPressTab;
			}
		}
		private void removeCallback_()
		{
			view_.buttonSort		.button.onPressOn	-= OnPressSortButton;
			view_.iconGallery.onClickWithoutDim		-= OnPressIcon;
			view_.iconGallery.onLongTap				-= OnLongPressIcon;
			
			foreach( SimUIEquipTabIcon tabIcon in view_.tabGear.tabButton )
			{
				tabIcon.button.onPressOn			-= OnPressTab;
			}
		}
		
		private void OnPressSortButton( int buttonNo )
		{
			CreateSortDialog();
		}
		/// <summary>
		/// Creating the dialog only registers handlers. cmdInput phase 1 sees sortDialog_ and waits
		/// on it.
		/// </summary>
		private void CreateSortDialog()
		{
			if ( sortDialog_ != null )
			{
				return;
			}

			sortDialog_ = new SimSeqSortDialog( sortInfo_, SimSortDialogType.Gear, view_.iconGalleryNum );
			sortDialog_.OnSortInfoChange += onSortInfoChange_;
			view_.OnIconGalleryNumChange += sortDialog_.SetIconGalleryNum;
		}
		private void DestroySortDialog()
		{
			if ( sortDialog_ == null )
			{
				return;
			}

			sortDialog_.OnSortInfoChange -= onSortInfoChange_;
			view_.OnIconGalleryNumChange -= sortDialog_.SetIconGalleryNum;
			sortDialog_ = null;
		}
		private void onSortInfoChange_( SimSortInfo sortInfo )
		{
			sortInfo_ = sortInfo;
			view_.Sort( SimParamManager.jsonEquipDatas.gear, sortInfo_, true );
		}

		/// <summary>
		/// buttonNo indexes the gear list; an index at or past its end is ignored.
		/// </summary>
		private void OnPressIcon( int buttonNo )
		{
			if ( SimParamManager.jsonEquipDatas.gear.Length <= buttonNo )
			{
				return;
			}
			if ( SimParamManager.jsonEquipDatas.gear[ buttonNo ] != null )
			{
				inputResult_ = new SimWindowInputResult();
				inputResult_.changeType = SimWindowChangeType.Next;
				inputResult_.nextWindow = new SimStrengthGearWindow( SimParamManager.jsonEquipDatas.gear[ buttonNo ], true );
			}
		}
		private void OnLongPressIcon( int buttonNo )
		{
			if ( SimParamManager.jsonEquipDatas.gear.Length <= buttonNo )
			{
				return;
			}
			{
				inputResult_ = new SimWindowInputResult();
				inputResult_.changeType = SimWindowChangeType.Next;
				inputResult_.nextWindow = new SimGearDetailWindow( SimParamManager.jsonEquipDatas.gear[ buttonNo ],
																	SimParamManager.jsonDeckDatas[0].hunterData[0].weapon.id,
																	SimParamManager.jsonPlayerData.hunter.gender,
																	SimParamManager.jsonEquipDatas.gear[ buttonNo ].uniqueId,
																	false, -1 );
			}
		}

		/// <summary>
		/// Maps the tab position to a tab code for the sort settings. Unknown positions return
		/// without re-sorting.
		/// </summary>
		private void OnPressTab( int buttonNo )
		{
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
			view_.Sort( SimParamManager.jsonEquipDatas.gear, sortInfo_, true );
		}
	}
}
