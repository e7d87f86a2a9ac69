/*
 * Shows one piece of gear in detail and turns every button on that screen into the next window, a
 * dialog or a panel change. Button handlers never navigate by themselves: they fill inputResult_,
 * cmdDialogRequest_ or isSkill_, and the cmdInput phase machine polls those fields, unregisters
 * the handlers and finishes with the result. gearData_ is re-read from the global gear list
 * SimParamManager.jsonEquipDatas when the window is shown again after Back or Bookmark, and
 * StrengthAkakeButton then recomputes which buttons are shown and enabled. Orb slot state is
 * snapshotted before leaving for orb screens, so a change found on return reloads deck data before
 * input resumes. A changed favorite flag is sent to the server only when input ends through phase
 * 1.
 */
using UnityEngine;
using System;
using DRAROTEC;
using Simulation;

namespace Simulation
{
	public class SimGearDetailWindow : SimWindowBase
	{

		#region Type declarations
		/// <summary>
		/// Number of orb slots snapshotted by SetOrbData and compared by IsChangeOrbData; both
		/// index gearData_.orb from 0 to ORB_MAX - 1, so the gear's orb array must hold at least
		/// this many entries.
		/// </summary>
		const int ORB_MAX = 8;

		#endregion
		SimGearDetailView					view_;
		/// <summary>
		/// Set by button handlers or taken from SimUIManager.inputResult, and polled in cmdInput
		/// phase 1; a non-null value ends the input loop with Done.
		/// </summary>
		SimWindowInputResult				inputResult_;
		SimJsonGearData						gearData_;
		/// <summary>
		/// Request of the orb action dialog built by OnPressOrbDialog; phase 1 sees it non-null and
		/// moves to phase 100 to wait for the pressed button.
		/// </summary>
		SysCommandRequest					cmdDialogRequest_;
		int									gender_;
		int 								weaponId_;
		long 								equipUniqueId_;
		/// <summary>
		/// Current favorite toggle, compared with isInitFavorite_ (the value loaded by
		/// SetupFavoriteButton) when input ends; a favorite request is sent only if they differ.
		/// </summary>
		bool								isFavorite_;
		bool								isInitFavorite_;
		bool								isStrength_;
		int									faceType_;
		/// <summary>
		/// Set when the evolution window is opened, so that cmdShow on a Bookmark return swaps
		/// gearData_ for SimParamManager.evolutionParameter.evolutionGear.
		/// </summary>
		bool								isEvolve_;
		/// <summary>
		/// Index of the orb slot whose dialog is open; TransitonOrbStrengthEvolution opens that
		/// slot's orb.
		/// </summary>
		int									dialogOrbId_;
		/// <summary>
		/// Set by SetOrbData just before leaving for an orb screen; phase 0 of cmdInput clears it
		/// and compares the snapshot arrays with the refreshed gear.
		/// </summary>
		bool								isOrbEdit_;
		/// <summary>
		/// Per-slot snapshots of orb level, slot level and orb unique id taken by SetOrbData.
		/// </summary>
		int[] 								orbLevel_ = new int[ORB_MAX];
		int[] 								orbSlotLevel_ = new int[ORB_MAX];
		long[] 								orbUniqueId_ = new long[ORB_MAX];
		/// <summary>
		/// 0 means no dialog, 1 strengthen only, 2 evolve only, 3 both; chosen in OnPressOrbDialog
		/// and used to map the pressed dialog button to a window.
		/// </summary>
		int									orbDialogType_;
		/// <summary>
		/// Non-null only while phase 200 waits for the deck data reload that follows an orb change.
		/// </summary>
		SimSeqHttpRequestGetDeckData		deckDataRequest_;
		/// <summary>
		/// Whether orb evolution is allowed; starts from isStrength_, is cleared by menu limit 16
		/// in StrengthAkakeButton, and is read again by OnPressOrbDialog.
		/// </summary>
		bool								isOrbEvolve_;
		/// <summary>
		/// Set by the skill match button; phase 1 then runs phases 300 to 302 to show the skill
		/// possibility dialog.
		/// </summary>
		bool								isSkill_;

		/// <summary>
		/// A negative weaponId or gender falls back to the player's current hunter weapon id or
		/// gender; equipUniqueId 0 hides the favorite button and keeps its handler from being
		/// registered.
		/// </summary>
		public SimGearDetailWindow ( SimJsonGearData gearData, int weaponId = -1, int gender = -1, long equipUniqueId = 0, bool isStrength = false, int faceType = -1 )
		{
			gearData_ = gearData;
			isStrength_ = isStrength;
			#region 片手弓と杖の判定
			if (weaponId >= 0) {
				weaponId_ = weaponId;
			} else {
				weaponId_ = SimParamManager.jsonPlayerData.hunter.weapon.id;
			}
			#endregion
			#region　性別
			if (gender >= 0) {
				gender_ = gender;
			} else {
				gender_ = SimParamManager.jsonPlayerData.hunter.gender;
			}
			#endregion
			equipUniqueId_ = equipUniqueId;
			faceType_ = faceType;
		}



//装備スキルフォロー手彫り対応

		public bool enableSkillMatch{ get; set;}

		public override SimViewBase OnInitialize ()
		{
			SimJsonGearBaseData baseData = SimBaseDataUtil.GetBaseData( gearData_ );
			// Base data types 110 and above get the weapon detail title and lower types the guard
			// title, e.g. 110 gives weapon and 109 guard.
			menuTitle = SysTextData.GetText( baseData.type >= 110? "title_detail_weapon": "title_detail_guard" );
			view_ = new SimGearDetailView();
			return view_;
		}

		public override void cmdCreate ()
		{
			// Phase 0 waits for the view to be created; phase 1 fills it and hides every orb
			// plate's edit, equip and remove buttons, and StrengthAkakeButton may then show the
			// edit button again per slot.
			switch( phase ) {
			case 0:
				WaitCommand( view_, view_.cmdCreate );
				phase++;
				break;
			case 1:
				view_.Setup(gearData_, weaponId_, gender_, faceType_ );
				goMenuTitle = view_.gearTitle.gameObject;
				foreach( SimUIDetailOrbPlate plate in view_.gearProfile.orbPlates.orbPlates ) {
					plate.buttonOrbEdit.isDisplay = false;
					plate.buttonEquip.isDisplay = false;
					plate.buttonRemove.isDisplay = false;
				}
				view_.buttonSkillMatch.isDisplay = enableSkillMatch;
				//武器強化使用状態
				StrengthAkakeButton();
				Done();
				break;
			}
		}

		public override void cmdShow ()
		{
			// args[0] tells how this window is shown; only Back and Bookmark returns refresh data,
			// because another screen may have changed the gear.
			SimWindowChangeType	changeType = (SimWindowChangeType)args[0];
			// ブックマーク時
			if( changeType == SimWindowChangeType.Back || changeType == SimWindowChangeType.Bookmark ) {
				//装備一つ
				bookmark = false;
				// Re-reads the gear from the global list by unique id so changes made elsewhere
				// are shown; if none matches, the old gearData_ stays.
				foreach( SimJsonGearData gearData in SimParamManager.jsonEquipDatas.gear ) {
					if( gearData.uniqueId == gearData_.uniqueId ) {
						gearData_ = gearData;
						view_.gearProfile.Setup( gearData_ );
						StrengthAkakeButton();
						break;
					}
				}
				// After an evolution the gear is replaced by the evolved one, and the favorite
				// target id follows it only when a target was set, so an id of 0 keeps the button
				// hidden.
				if( isEvolve_ && changeType == SimWindowChangeType.Bookmark ) {
					isEvolve_ = false;
					gearData_ = SimParamManager.evolutionParameter.evolutionGear;
					view_.Setup(gearData_, weaponId_, gender_, faceType_ );
					view_.gearProfile.Setup( gearData_ );
					//武器強化使用状態
					StrengthAkakeButton();

					if( equipUniqueId_ != 0 ) {
						equipUniqueId_ = gearData_.uniqueId;
					}
				}
			}
			SimUIManager.ticker.Setup(10021);
			SelfCommand( base.cmdShow, args[0] );
			Done();
		}
			

		public override void cmdInput ()
		{
			// Polled phase machine: 0 resets and registers handlers, 1 waits for input, 100 and
			// 101 handle the orb dialog, 200 reloads deck data, 300 to 302 show the skill match
			// dialog. Each path that hands control elsewhere first calls removeCallback_ and
			// EndAcceptButtonPress, and each return to 0 registers them again, so every
			// registration is matched by one removal.
			switch( phase ) {
			case 0:
				{
					// Needed because case 0 is also reached by goto from 101, 200 and 302, where
					// phase still holds those numbers.
					phase = 0;
					inputResult_ = null;
					cmdDialogRequest_ = null;
					isSkill_ = false;
					#region オーブ編集
					// The flag is cleared before the comparison so that the later goto back here
					// from phase 200 does not start a second reload.
					if( isOrbEdit_ ) {
						isOrbEdit_ = false;
						if( IsChangeOrbData() ) {		// オーブ編集か状態変更時
							deckDataRequest_ = new SimSeqHttpRequestGetDeckData();			// デッキデータ再取得
							goto case 200;
						}
					}
					#endregion
					addCallback_();
					SimUIManager.BeginAcceptButtonPress();
					//ボタンが暗転される不具合対応
					if( SimParamManager.jsonLoginData.nextTutorialId > 0 ) {
						SimUIManager.menuTitle.cmdDimOff();
					}
					phase ++;
				}
				break;
			case 1:
				{
					// Dialog and skill requests are checked first because their handlers set only
					// those fields and leave inputResult_ null.
					if( cmdDialogRequest_ != null ) {
						goto case 100;
					} else if( isSkill_ ) {
						goto case 300;
					} else {
						// A handler may already have set inputResult_; otherwise
						// SimUIManager.inputResult is polled, and null there keeps the phase at 1
						// for the next call.
						if( inputResult_ == null ) {
							inputResult_ = SimUIManager.inputResult;
							if( inputResult_ == null ) {
								break;
							}
						}
						removeCallback_();
						SimUIManager.EndAcceptButtonPress();
						// Example: favorite loaded as false and pressed twice leaves both flags
						// false, so nothing is sent; pressed once sends value 1 for equipUniqueId_
						// before Done.
						if( isInitFavorite_ != isFavorite_ ) {
							SysCommandRequest request = (new SimSeqHttpRequestGearFavorite(){ 
								target	= equipUniqueId_,
								value	= isFavorite_ ? 1 : 0
							}).request;
							WaitRequest( request );
						}
						Done( inputResult_ );
					}
				}
				break;
			case 100:
				{
					// Set explicitly because this case is entered by goto from phase 1.
					phase = 100;
					removeCallback_();
					SimUIManager.EndAcceptButtonPress();
					WaitRequest( cmdDialogRequest_ );
					phase++;
				}
				break;
			case 101:
				{
					// Phase 101 treats 1, the first dialog button, as cancel and returns to phase
					// 0, which re-registers the handlers. 2 and 3 are the second and third
					// buttons, whose meaning depends on orbDialogType_ and is resolved in
					// TransitonOrbStrengthEvolution.
					int buttonNo = (int)cmdDialogRequest_.result;
					if( buttonNo == 1 )	 {
						goto case 0;
					} else if ( buttonNo == 2 ) {
						TransitonOrbStrengthEvolution(2);
					} else if ( buttonNo == 3 ) {
						TransitonOrbStrengthEvolution(3);
					}

					// A non-null result means a transition was chosen; the orb snapshot is taken
					// before leaving so that the return can detect changes.
					if( inputResult_ == null ) {
						goto case 0;
					} else {
						SetOrbData();
						Done( inputResult_ );
					}
				}
				break;
			//デッキ情報を再取得
			case 200:
				// Stays in 200 across calls until the request finishes, then stores the new deck
				// list and main deck number and returns to phase 0 to resume input.
				phase = 200;
				if ( deckDataRequest_ != null ) {
					if (!deckDataRequest_.request.isDone) {
						break;
					}
					SimParamManager.jsonDeckDatas = deckDataRequest_.jsonResult.deckData;
					SimParamManager.mainDeckNo = deckDataRequest_.jsonResult.mainDeckNo;
					deckDataRequest_ = null;
				}
				goto case 0;
			case 300:
				// Handlers are removed before the dialog sequence runs so presses on this window
				// cannot fire meanwhile; 301 waits on the sequence and 302 resumes at phase 0.
				phase = 300;
				removeCallback_();
				SimUIManager.EndAcceptButtonPress();
				phase++;
				break;
			case 301:
				WaitSequence(new SimMonsterSkillPossibilityDialog01(this.gearData_.id));	
				phase++;		
				break;
			case 302:
				goto case 0;
			}
		}

		public override void cmdRelease ()
		{
			WaitCommand( view_, view_.cmdRelease );
			Done();
		}

		void addCallback_ ()
		{
			// Every registration here has a matching removal in removeCallback_, which builds a
			// new delegate for the same method; event removal matches delegates by target and
			// method, so the two lists must stay identical, including the equipUniqueId_ condition
			// and the orb loop bounds.
			view_.gearProfile.buttonZoom.onPressOn += new Action<int>( OnPressZoom );

			// The favorite handler exists only for gear with a unique id, mirroring
			// SetupFavoriteButton, which hides the button when equipUniqueId_ is 0.
			if( equipUniqueId_ != 0 ) {
				view_.gearProfile.buttonFavorite.onPressOn += new Action<int>( OnPressFavorite );
			}
			view_.gearProfile.buttonAwake.onPressOn += new Action<int>( OnPressAwake );
			view_.gearProfile.buttonStrengthen.onPressOn += new Action<int>( OnPressStrength );
			view_.gearProfile.buttonEvolve.onPressOn += new Action<int>( OnPressEvolution );
			view_.modelSubSwitch.switchButton.onPressOn += new Action<int>( OnPressModelSwitch );
			view_.gearProfile.potentialButton.button.onPressOn += new Action<int>( OnPressPotential );
			view_.gearProfile.buttonDetailAbility.onPressOn += new Action<int>( OnPressDetailAbility );
			view_.gearProfile.buttonDetailBurst.onPressOn += new Action<int>( OnPressDetailBurst );
			view_.buttonSkillMatch.onPressOn += new Action<int>( OnPressSkillMatch );
			view_.gearProfile.buttonRod.onPressOn += new Action<int>( OnPressRodInfo );
			view_.gearProfile.buttonAffect.onPressOn += new Action<int>( OnPressAffectExInfo );
			view_.gearProfile.buttonOrbSlot.onPressOn += new Action<int>( OnPressOrbSlot );
			view_.gearProfile.buttonOrbSlotClose.onPressOn += new Action<int>( OnPressOrbSlotClose );
			view_.gearProfile.buttonOrbEquip.onPressOn += new Action<int>( OnPressOrbEquip );
			view_.gearProfile.buttonOrbSlotStrength.onPressOn += new Action<int>( OnPressOrbSlotStrength );

			view_.gearProfile.moncoreButton.onPressOn += new Action<int>( OnPressMoncore );
			view_.gearProfile.uiEquipMoncore.potentialButton.onPressOn += new Action<int>( OnPressMoncorePotentialDetail );
			view_.gearProfile.uiEquipMoncore.monsterBurstButton.onPressOn += new Action<int>( OnPressMonsterBurstDetile );
			view_.gearProfile.uiEquipMoncore.moncoreAbilityButton.onPressOn += new Action<int>( OnPressAbilityDetile );
			view_.gearProfile.uiEquipMoncore.strengtButton.onPressOn += new Action<int>( OnPressStrengtButton );

			// buttonNo is set to the slot index so the shared handlers learn which slot was
			// pressed; the plate icon and the mini plate icon get the same index, and mini plates
			// are wired only where the full plate has an icon.
			for( int i = 0; i < gearData_.orb.Length; i++ ) {
				view_.gearProfile.orbPlates.orbPlates[i].buttonDetail.buttonNo = i;
				view_.gearProfile.orbPlates.orbPlates[i].buttonDetail.onLongTap += new Action<int>( OnLongPressDetail );

				view_.gearProfile.orbPlates.orbPlates[i].buttonOrbEdit.buttonNo = i;
				view_.gearProfile.orbPlates.orbPlates[i].buttonOrbEdit.onPressOn += new Action<int>( OnPressOrbDialog );

				if( view_.gearProfile.orbPlates.orbPlates[i].orbIcon != null ) {
					view_.gearProfile.orbPlates.orbPlates[i].orbIcon.button.buttonNo = i;
					view_.gearProfile.orbPlates.orbPlates[i].orbIcon.button.onLongTap += new Action<int>( OnLongPressDetail );

					view_.gearProfile.miniOrbPlates.orbPlates[i].orbIcon.button.buttonNo = i;
					view_.gearProfile.miniOrbPlates.orbPlates[i].orbIcon.button.onLongTap += new Action<int>( OnLongPressDetail );
				}
			}

			// Each potential, rod and special effect entry shares one handler, which indexes its
			// own list by the button number it receives.
			foreach( SimUIPotentialPlate.PotentialInfo info in view_.gearProfile.potentialPlate.potentialInfos ) {
				info._button.onPressOn += new Action<int>( OnPressPotentialDetail );
			}
			foreach( SimUIRodPlate.RodInfo info in view_.gearProfile.rodPlate.rodInfos ) {
				info._button.onPressOn += new Action<int>( OnPressRodDetail );
			}
			foreach( SimUIAffectExPlate.AffectExInfo info in view_.gearProfile.affectPlate.affectInfos ) {
				info._button.onPressOn += new Action<int>( OnPressAffectExDetail );
			}
		}

		void removeCallback_ ()
		{
			view_.gearProfile.buttonZoom.onPressOn -= new Action<int>( OnPressZoom );

			if( equipUniqueId_ != 0 ) {
				view_.gearProfile.buttonFavorite.onPressOn -= new Action<int>( OnPressFavorite );
			}
			view_.gearProfile.buttonAwake.onPressOn -= new Action<int>( OnPressAwake );
			view_.gearProfile.buttonStrengthen.onPressOn -= new Action<int>( OnPressStrength );
			view_.gearProfile.buttonEvolve.onPressOn -= new Action<int>( OnPressEvolution );
			view_.modelSubSwitch.switchButton.onPressOn -= new Action<int>( OnPressModelSwitch );
			view_.gearProfile.potentialButton.button.onPressOn -= new Action<int>( OnPressPotential );
			view_.gearProfile.buttonDetailAbility.onPressOn -= new Action<int>( OnPressDetailAbility );
			view_.gearProfile.buttonDetailBurst.onPressOn -= new Action<int>( OnPressDetailBurst );
			view_.buttonSkillMatch.onPressOn -= new Action<int>( OnPressSkillMatch );
			view_.gearProfile.buttonRod.onPressOn -= new Action<int>( OnPressRodInfo );
			view_.gearProfile.buttonAffect.onPressOn -= new Action<int>( OnPressAffectExInfo );
			view_.gearProfile.buttonOrbSlot.onPressOn -= new Action<int>( OnPressOrbSlot );
			view_.gearProfile.buttonOrbSlotClose.onPressOn -= new Action<int>( OnPressOrbSlotClose );
			view_.gearProfile.buttonOrbEquip.onPressOn -= new Action<int>( OnPressOrbEquip );
			view_.gearProfile.buttonOrbSlotStrength.onPressOn -= new Action<int>( OnPressOrbSlotStrength );

			view_.gearProfile.moncoreButton.onPressOn -= new Action<int>( OnPressMoncore );
			view_.gearProfile.uiEquipMoncore.potentialButton.onPressOn -= new Action<int>( OnPressMoncorePotentialDetail );
			view_.gearProfile.uiEquipMoncore.monsterBurstButton.onPressOn -= new Action<int>( OnPressMonsterBurstDetile );
			view_.gearProfile.uiEquipMoncore.moncoreAbilityButton.onPressOn -= new Action<int>( OnPressAbilityDetile );
			view_.gearProfile.uiEquipMoncore.strengtButton.onPressOn -= new Action<int>( OnPressStrengtButton );

			for( int i = 0; i < gearData_.orb.Length; i++ ) {
				view_.gearProfile.orbPlates.orbPlates[i].buttonDetail.onLongTap -= new Action<int>( OnLongPressDetail );
				view_.gearProfile.orbPlates.orbPlates[i].buttonOrbEdit.onPressOn -= new Action<int>( OnPressOrbDialog );

				if( view_.gearProfile.orbPlates.orbPlates[i].orbIcon != null ) {
					view_.gearProfile.orbPlates.orbPlates[i].orbIcon.button.onLongTap -= new Action<int>( OnLongPressDetail );
					view_.gearProfile.miniOrbPlates.orbPlates[i].orbIcon.button.onLongTap -= new Action<int>( OnLongPressDetail );
				}
			}

			foreach( SimUIPotentialPlate.PotentialInfo info in view_.gearProfile.potentialPlate.potentialInfos ) {
				info._button.onPressOn -= new Action<int>( OnPressPotentialDetail );
			}
			foreach( SimUIRodPlate.RodInfo info in view_.gearProfile.rodPlate.rodInfos ) {
				info._button.onPressOn -= new Action<int>( OnPressRodDetail );
			}
			foreach( SimUIAffectExPlate.AffectExInfo info in view_.gearProfile.affectPlate.affectInfos ) {
				info._button.onPressOn -= new Action<int>( OnPressAffectExDetail );
			}
		}


		//Callback

		void OnPressGear( int buttonNo )
		{
		}

		void OnPressStrengtButton ( int ButtonNo )
		{
			// Opens the moncore selection window with argument 0 through the Next change type.
			inputResult_ = new SimWindowInputResult();
			inputResult_.changeType = SimWindowChangeType.Next;
			inputResult_.nextWindow = new SimStrengthMoncoreSelectWindow(0);
		}

		//天賦詳細
		void OnPressAbilityDetile ( int ButtonNo )
		{
			// Uses the first entry returned for the gear's monster with argument 1; an empty
			// result leaves inputResult_ untouched, so the press has no effect.
			SimJsonAbilityMoncoreBaseData[] moncoreData = SimBaseDataUtil.GetMoncoreBaseData( SimBaseDataUtil.GetBaseData( gearData_ ).monsterId, 1 );
			if( moncoreData.Length == 0 )	return;
			SimJsonMonsterBaseData monsterBaseData = SimBaseDataUtil.GetMonsterBaseData( moncoreData[0].monsterId );
			inputResult_ = new SimWindowInputResult();
			inputResult_.changeType = SimWindowChangeType.Open;
			inputResult_.nextWindow = new SimGearDetailDialogWindow( this.view_.gearProfile.uiEquipMoncore.moncoreAbilityList, monsterBaseData );
		}

		void OnPressZoom( int buttonNo ) {
			// Presses during a running zoom animation are dropped so that forward and reverse
			// plays cannot overlap.
			if( view_.gearProfile.zoomAnimation.isPlaying ) {
				return;
			}
			// Button 0 calls SetupZoom(false), plays both zoom animations forward and turns the
			// model flip off; any other number does the reverse and turns the flip back on.
			if( buttonNo == 0 ) {
				view_.gearProfile.SetupZoom( false );
				view_.gearProfile.zoomAnimation.PlayForward();
				view_.gearModel.zoomAnimation.PlayForward();
				view_.gearModel.ChangeFlip(false);
			} else {
				view_.gearProfile.SetupZoom( true );
				view_.gearProfile.zoomAnimation.PlayReverse();
				view_.gearModel.zoomAnimation.PlayReverse();
				view_.gearModel.ChangeFlip(true);
			}
		}

		void OnPressMonsterBurstDetile ( int buttonNo )
		{
			// Uses the first entry returned with argument 3; unlike the ability handler, a null
			// array is also treated as empty.
			SimJsonAbilityMoncoreBaseData[] moncoreData = SimBaseDataUtil.GetMoncoreBaseData( SimBaseDataUtil.GetBaseData( gearData_ ).monsterId, 3 );
			if( moncoreData == null || moncoreData.Length == 0 )	return;
			// The effect is evaluated at level_max, passed both as level and as maximum, cast to
			// int, and written into the detail in place of "[arg N]", N being effectNo; e.g.
			// effectNo 2 with a value of 37 turns "[arg 2]" into "37".
			int effectValue = (int)SimMoncoreUtil.CalcEffectValue( moncoreData[0].level_max, moncoreData[0].effect1_min, moncoreData[0].effect1_max
				, moncoreData[0].level_max, moncoreData[0].level_curve );
			SimJsonMonsterBaseData monsterBaseData = SimBaseDataUtil.GetMonsterBaseData( moncoreData[0].monsterId );
			GearBurstBaseNameClass burstBaseNameClass = new GearBurstBaseNameClass();
			burstBaseNameClass.burstId = moncoreData[0].effect_id;
			burstBaseNameClass.name = moncoreData[0].name;
			burstBaseNameClass.monsterName = monsterBaseData.name;
			burstBaseNameClass.detail = moncoreData[0].detail.Replace( "[arg " + moncoreData[0].effectNo + "]", effectValue.ToString() );
			inputResult_ = new SimWindowInputResult();
			inputResult_.changeType = SimWindowChangeType.Open;
			inputResult_.nextWindow = new SimGearDetailDialogWindow( burstBaseNameClass );
		}

		//お気に入り
		void OnPressFavorite( int buttonNo ) {
			// Toggles locally and writes the flag into the matching global gear entry so other
			// lists show it at once; the server request waits for the end of input in cmdInput.
			isFavorite_ = !isFavorite_;
			view_.gearProfile.SetupFavorite( isFavorite_ );

			//PV表示対応
			foreach( SimJsonGearData gearData in SimParamManager.jsonEquipDatas.gear ) {
				if( gearData.uniqueId == equipUniqueId_ ) {
					gearData.favorite= isFavorite_;
					break;
				}
			}
		}
			

		void SetupFavoriteButton()
		{
			// Both isFavorite_ and isInitFavorite_ take the stored value, so a request is sent
			// only after an odd number of toggles; null equip data or no matching gear leaves both
			// flags as they were.
			view_.gearProfile.buttonFavorite.isDisplay = equipUniqueId_ != 0 ? true : false;
			if( equipUniqueId_ == 0 )	return;
			if( SimParamManager.jsonEquipDatas == null ) return;
			foreach( SimJsonGearData gearData in SimParamManager.jsonEquipDatas.gear ) {
				if( gearData.uniqueId == equipUniqueId_ ) {
					view_.gearProfile.SetupFavorite( gearData.favorite );
					isFavorite_ = gearData.favorite;
					isInitFavorite_ = gearData.favorite;
					break;
				}
			}
		}

		void OnPressStrength( int buttonNo ) {
			// Clearing isEvolve_ keeps a later Bookmark return from swapping in
			// SimParamManager.evolutionParameter.evolutionGear.
			isEvolve_ = false;
			inputResult_ = new SimWindowInputResult();
			inputResult_.changeType = SimWindowChangeType.Next;
			inputResult_.nextWindow = new SimStrengthGearWindow( gearData_, false );
		}
		void OnPressAwake( int buttonNo ) {
			// bookmark is set before leaving and cleared by cmdShow on a Back or Bookmark return;
			// gearData_ is re-read first, and since the loop has no break the last matching entry
			// wins.
			bookmark = true;
			foreach (SimJsonGearData gearData in SimParamManager.jsonEquipDatas.gear) {
				if (gearData.uniqueId == gearData_.uniqueId) {
					gearData_ = gearData;
				}
			}
			isEvolve_ = false;
			inputResult_ = new SimWindowInputResult();
			inputResult_.changeType = SimWindowChangeType.Next;
			inputResult_.nextWindow = new SimArousalGearWindow( gearData_, false );
		}
		void OnPressEvolution( int buttonNo ) {
			// Same re-read as OnPressAwake; isEvolve_ tells cmdShow to take the evolved gear on a
			// Bookmark return.
			foreach (SimJsonGearData gearData in SimParamManager.jsonEquipDatas.gear) {
				if (gearData.uniqueId == gearData_.uniqueId) {
					gearData_ = gearData;
				}
			}
			isEvolve_ = true;
			bookmark = true;
			inputResult_ = new SimWindowInputResult();
			inputResult_.changeType = SimWindowChangeType.Next;
			inputResult_.nextWindow = new SimEvolutionGearWindow( gearData_, false );
		}
		void OnPressMoncore( int buttonNo ) {
			view_.gearProfile.SwitchMoncoreParam( gearData_, true );
		}

		//利用状態
		void StrengthAkakeButton() {
			// Every enable flag starts from isStrength_, so with isStrength false every action
			// button that is shown is disabled and orb edit buttons are hidden. Menu limit entries
			// then switch single flags off; the moncore strengthen flag is not touched by any menu
			// limit.
			bool buttonStrength		= isStrength_;
			bool buttonAwake		= isStrength_;
			bool buttonEvolve		= isStrength_;
			bool buttonOrbEquip		= isStrength_;
			bool buttonOrbStrength	= isStrength_;
			bool buttonMoncoreStr	= isStrength_;
			isOrbEvolve_ 			= isStrength_;

			view_.gearProfile.buttonOrbOk.isDisplay = false;

			// Entries with id 1, 8, 12, 13, 15 or 16 switch off strengthen, awaken, evolve, orb
			// equip, orb slot strengthen or orb evolution, in that order; other ids are ignored.
			foreach (SimJsonMenuLimitData limitData in SimParamManager.jsonHome.menuLimit) {
				if (limitData.menuId == 1) { // 装備強化
					buttonStrength = false;
				}
				if (limitData.menuId == 8) { // 覚醒
					buttonAwake = false;
				}
				if (limitData.menuId == 12) { // 進化
					buttonEvolve = false;
				}
				if (limitData.menuId == 13) { // 装着
					buttonOrbEquip = false;
				}
				if (limitData.menuId == 15) { // オーブスロット強化
					buttonOrbStrength = false;
				}
				if (limitData.menuId == 16) { // オーブ進化
					isOrbEvolve_ = false;
				}
			}

			// The listed gear ids and any gear whose base purpose is not 1 get no action buttons
			// and no orb edit buttons; only the favorite button is set up before returning.
			if ((gearData_.id == 1110000000 || gearData_.id == 1130000000 || gearData_.id == 1140000000
				|| gearData_.id == 1030000000 || gearData_.id == 1020000000 || gearData_.id == 1010000000||
			   SimBaseDataUtil.GetBaseData(gearData_).purpose != 1 )) { // 斧錬金・鉄アゴは非表示
				view_.gearProfile.buttonStrengthen.isDisplay = false;
				view_.gearProfile.buttonAwake.isDisplay = false;
				view_.gearProfile.buttonEvolve.isDisplay = false;
				view_.gearProfile.buttonOrbEquip.isDisplay = false;
				view_.gearProfile.buttonOrbSlotStrength.isDisplay = false;

				for (int i = 0; i < gearData_.orb.Length; i++) {
					view_.gearProfile.orbPlates.orbPlates[i].buttonOrbEdit.isDisplay = false;
				}
				SetupFavoriteButton();
				return;
			}

			// 装備強化
			view_.gearProfile.buttonStrengthen.isDisplay = true;
			view_.gearProfile.buttonStrengthen.isEnable = buttonStrength;
			// 覚醒
			view_.gearProfile.buttonAwake.isDisplay = true;
			view_.gearProfile.buttonAwake.isEnable = buttonAwake;
			// 進化
			view_.gearProfile.buttonEvolve.isDisplay = true;
			view_.gearProfile.buttonEvolve.isEnable = buttonEvolve;
			// 装着
			view_.gearProfile.buttonOrbEquip.isDisplay = true;
			view_.gearProfile.buttonOrbEquip.isEnable = buttonOrbEquip;
			// オーブスロット強化
			view_.gearProfile.buttonOrbSlotStrength.isDisplay = true;
			view_.gearProfile.buttonOrbSlotStrength.isEnable = buttonOrbStrength;
			// モンコア強化
			view_.gearProfile.moncoreStrButton.isEnable = buttonMoncoreStr;

			// 装備レベル　確定ダイアログあり。
			if (StrengthLimitCheck( gearData_, SimBaseDataUtil.GetBaseData(gearData_) ) == false) {
				view_.gearProfile.buttonStrengthen.isEnable = false;
			}
			// 覚醒 武器錬金は覚醒不可
			if ((gearData_.awakeCount == (SimBaseDataUtil.GetBaseData(gearData_).awake.Length - 1)) ||
				SimBaseDataUtil.GetBaseData(gearData_).awake.Length <= 1) {
				view_.gearProfile.buttonAwake.isEnable = false;
			}

			// 進化が存在しない(武器錬金・鉄アゴ)
			if (SimBaseDataUtil.GetBaseData(gearData_).evolution.Length == 0) {
				view_.gearProfile.buttonEvolve.isEnable = false;

			} else if (SysTime.clientTime <= SimBaseDataUtil.GetBaseData(gearData_).evolution[0].startTime) {
				// 進化可能日時
				view_.gearProfile.buttonEvolve.isEnable = false;
			}

			bool button;
			bool evolutionButton;
			// Empty slots (orb id 0) are skipped and keep the hidden edit button from cmdCreate.
			// For filled slots the edit button follows buttonOrbEquip but is hidden when the orb
			// can neither level up nor evolve.
			for (int i = 0; i < gearData_.orb.Length; i++) {
				if (gearData_.orb[i].id == 0) {
					continue;
				}
				button = false;
				evolutionButton = false;
				// オーブ編集ボタン表示
				view_.gearProfile.orbPlates.orbPlates[i].buttonOrbEdit.gameObject.SetActive( true );
				view_.gearProfile.orbPlates.orbPlates[i].buttonOrbEdit.isDisplay = buttonOrbEquip;
				view_.gearProfile.orbPlates.orbPlates[i].buttonOrbEdit.isEnable = buttonOrbEquip;
				// オーブ強化
				if (SimBaseDataUtil.GetBaseData(gearData_.orb[i]).level.Length > gearData_.orb[i].level ) {
					button = true;
				}
				// オーブ進化
				if (SimBaseDataUtil.GetBaseData (gearData_.orb [i]).evolution.orbId != 0 && 
				    gearData_.orb [i].level >= SimBaseDataUtil.GetBaseData (gearData_.orb [i]).evolution.needLevel &&
				    isOrbEvolve_) {
					evolutionButton = true;
				}
				//実際は if (button || evolutionButton) { でボタンボタンが表示するが
				//振り返りセリフで「押しても反応がありません」と言われるので
				if (button == false && evolutionButton == false) {
					//ボタン表示いらない
					view_.gearProfile.orbPlates.orbPlates[i].buttonOrbEdit.isDisplay = false;
				}
			}
			SetupFavoriteButton();
		}

		/// <summary>
		/// 強化限界チェック
		/// </summary>
		bool StrengthLimitCheck( SimJsonGearData gearData, SimJsonGearBaseData baseData ) {
			// 上限でないこと
			if(SimGearLevelUtil.getLimitLevelMax(baseData, baseData.exceedLimitMax) > gearData.level) {
				// True only while the gear level is below the limit for the base data's
				// exceedLimitMax; e.g. with a limit of 80, level 79 gives true and 80 gives false.
				return true;
			}
			return false;
		}

		// 持ち替えボタン
		void OnPressModelSwitch( int buttonNo ) {
			// Flips the selection state; the hunter model is shown when gear is not selected and
			// the monster model when it is, with the gear rotation reset each time.
			view_.modelSubSwitch.SetButtonObject( !view_.modelSubSwitch.isSelectGear );
			view_.gearModel.InitRotation( false );
			view_.gearModel.SetDisplayHunterModel( !view_.modelSubSwitch.isSelectGear );
			view_.monsterModel.gameObject.SetActive( view_.modelSubSwitch.isSelectGear );
		}

		void OnLongPressDetail( int buttonNo ) {
			inputResult_ = new SimWindowInputResult();
			inputResult_.changeType = SimWindowChangeType.Open;
			// The index is the orb plate slot; long taps on mini plate icons carry the same index
			// and so read the orbData of the full plate.
			inputResult_.nextWindow = new SimOrbProfileDialogWindow( view_.gearProfile.orbPlates.orbPlates[buttonNo].orbIcon.orbData );
		}

		void OnPressOrbDialog( int buttonNo ) {
			// A slot with uniqueId 0 stays at type 0, which sets no request, so the press does
			// nothing. An orb that can level up gives 1, or 3 if it can also evolve; one that can
			// only evolve gives 2, and evolving also requires isOrbEvolve_.
			bool buttonBool = false;
			bool evolutionBool = false;
			orbDialogType_ = 0;
			if (gearData_.orb[buttonNo].uniqueId != 0) { // オーブ付けてる
				// オーブ強化
				if (SimBaseDataUtil.GetBaseData(gearData_.orb[buttonNo]).level.Length > gearData_.orb[buttonNo].level ) {
					buttonBool = true;
				}
				// オーブ進化
				if (SimBaseDataUtil.GetBaseData (gearData_.orb [buttonNo]).evolution.orbId != 0 && 
				    gearData_.orb [buttonNo].level >= SimBaseDataUtil.GetBaseData (gearData_.orb [buttonNo]).evolution.needLevel) {
					evolutionBool = isOrbEvolve_;
				}
			}

			//実際は if (button || evolutionButton) { でボタンボタンが表示するが
			//振り返りセリフで「押しても反応がありません」と言われるので
			if (buttonBool) { // 強化ボタン表示
				// ダイアログ表示
				orbDialogType_ = 1;
				if( evolutionBool ) { // 進化可能
					orbDialogType_ = 3;
				}
				dialogOrbId_ = buttonNo;

			} else if ( evolutionBool ) {

				dialogOrbId_ = buttonNo;
				orbDialogType_ = 2; // オーブ進化可能
			}

			// Cancel is always the first button; in types 1 and 2 the single action is button 2,
			// while in type 3 strengthen is button 2 and evolve is button 3.
			switch (orbDialogType_) {
			case 1: // オーブ強化
				var param1 = new SimDialogButtonInfo();
				param1.text 	= DRAROTEC.SysTextData.GetText("common_cancel");
				param1.color	= SimDialogButtonColor.Red;
				var param2 = new SimDialogButtonInfo();
				param2.text 	= DRAROTEC.SysTextData.GetText("equip_button_strength");
				param2.color 	= SimDialogButtonColor.Green;
				cmdDialogRequest_ = (new SimSeqMessageDialog (DRAROTEC.SysTextData.GetText("equip_transition_dialog"), param1, param2, null)).request;
				break;
			case 2: // オーブ進化
				var param3 = new SimDialogButtonInfo();
				param3.text 	= DRAROTEC.SysTextData.GetText("common_cancel");
				param3.color	= SimDialogButtonColor.Red;
				var param4 = new SimDialogButtonInfo();
				param4.text 	= DRAROTEC.SysTextData.GetText("equip_button_evolution");
				param4.color 	= SimDialogButtonColor.Green;
				cmdDialogRequest_ = (new SimSeqMessageDialog (DRAROTEC.SysTextData.GetText("equip_transition_dialog"), param3, param4, null)).request;
				break;
			case 3: // オーブ強化＆進化
				var param5 = new SimDialogButtonInfo();
				param5.text 	= DRAROTEC.SysTextData.GetText("common_cancel");
				param5.color 	= SimDialogButtonColor.Red;
				var param6 = new SimDialogButtonInfo();
				param6.text 	= DRAROTEC.SysTextData.GetText("equip_button_strength");
				param6.color 	= SimDialogButtonColor.Green;
				var param7 = new SimDialogButtonInfo();
				param7.text 	= DRAROTEC.SysTextData.GetText("equip_button_evolution");
				param7.color 	= SimDialogButtonColor.Green;
				cmdDialogRequest_ = (new SimSeqMessageDialog (DRAROTEC.SysTextData.GetText("equip_transition_dialog"), param5, param6, param7)).request;
				break;
			}
		}

		void TransitonOrbEquip() {

			// Finds the gear's position in the global list; int.MaxValue marks not found, in which
			// case inputResult_ is cleared and no window opens.
			int gearIndex = int.MaxValue;
			int gearIndex2 = 0;
			foreach (SimJsonGearData chk01 in SimParamManager.jsonEquipDatas.gear) {
				if (chk01.uniqueId == gearData_.uniqueId) {
					gearIndex = gearIndex2;
					break;
				}
				gearIndex2++;
			}
			// 装備がなければダメ
			if (gearIndex == int.MaxValue) {
				inputResult_ = null;
				return;
			}

			inputResult_ = new SimWindowInputResult();
			inputResult_.changeType = SimWindowChangeType.Next;
			// The weapon id here comes from the first hunter of deck 0, not from weaponId_.
			inputResult_.nextWindow = new SimOrbGearDetailWindow (gearData_, SimParamManager.jsonDeckDatas[0].hunterData[0].weapon.id, gearIndex, SimParamManager.jsonPlayerData.hunter.gender);
		}

		void TransitonOrbStrengthEvolution ( int button ) {
			// Opens the evolution window only for type 2 with button 2 or type 3 with button 3;
			// every other pair, such as type 1 or type 3 with button 2, opens the strengthen
			// window for the same slot. isOrbCreate is cleared in both cases.
			SimParamManager.isOrbCreate = false;
			if( ( orbDialogType_ == 2 && button == 2 ) ||
				( orbDialogType_ == 3 && button == 3 )) {
				inputResult_ = new SimWindowInputResult();
				inputResult_.changeType = SimWindowChangeType.Next;
				inputResult_.nextWindow = new SimOrbEvolutionWindow(gearData_.orb[dialogOrbId_], false, false);
			} else {
				inputResult_ = new SimWindowInputResult();
				inputResult_.changeType = SimWindowChangeType.Next;
				inputResult_.nextWindow = new SimOrbStrengthWindow(gearData_.orb[dialogOrbId_], false, false);
			}
		}



		void SetOrbData () {
			// Records slots 0 to ORB_MAX - 1 and sets isOrbEdit_, so that the next phase 0 of
			// cmdInput compares them.
			for (int i = 0; i < ORB_MAX; i++) {
				orbLevel_[i] = gearData_.orb[i].level;
				orbUniqueId_[i] = gearData_.orb[i].uniqueId;
				orbSlotLevel_[i] = gearData_.orb[i].slotLevel;
			}
			isOrbEdit_ = true;
		}

		// 編集番確認
		bool IsChangeOrbData () {
			// Runs against gearData_ as cmdShow re-read it on return; any slot whose level, slot
			// level or unique id differs counts as a change, e.g. an orb levelled from 3 to 4.
			for (int i = 0; i < ORB_MAX; i++) {
				if (orbLevel_[i] != gearData_.orb[i].level || orbUniqueId_ [i] != gearData_.orb [i].uniqueId ||
					orbSlotLevel_[i] != gearData_.orb[i].slotLevel) {
					return true;
				}
			}
			return false;
		}

		// 武器エフェクト情報
		void OnPressPotential( int buttonNo ) {
			// Like the rod and special effect handlers below, turns the other panels off before
			// showing its own, here the parameter panel.
			view_.gearProfile.SwitchMoncoreParam( gearData_, false );
			view_.gearProfile.SwitchDisplyRodInfo( false );
			view_.gearProfile.SwitchDisplyExAffect( false );
			view_.gearProfile.SwitchDisplyParameter( gearData_ );
		}

		// 武器エフェクト情報(突然変異)
		void OnPressPotentialDetail( int buttonNo ) {
			// The button number indexes potentialInfos, so it must be the entry's position in that
			// list.
			inputResult_ = new SimWindowInputResult();
			inputResult_.changeType = SimWindowChangeType.Open;
			inputResult_.nextWindow = new SimPotentialDialogWindow( view_.gearProfile.potentialPlate.potentialInfos[buttonNo]._potentialBase );
		}

		// 天賦情報
		void OnPressDetailAbility( int buttonNo ) {	
			// Uses the same dialog window as OnPressDetailBurst, differing only in the bool
			// argument.
			inputResult_ = new SimWindowInputResult();
			inputResult_.changeType = SimWindowChangeType.Open;
			inputResult_.nextWindow = new SimGearDetailDialogWindow( gearData_, true );
		}

		// モンスター天性情報
		void OnPressDetailBurst( int buttonNo ) {
			inputResult_ = new SimWindowInputResult();
			inputResult_.changeType = SimWindowChangeType.Open;
			inputResult_.nextWindow = new SimGearDetailDialogWindow( gearData_, false );
		}

		// 装備スキルフォロー手彫り対応
		void OnPressSkillMatch ( int buttonNo ) {

			// Only sets the flag; the next phase 1 poll moves to phase 300.
			isSkill_ = true;
		}

		void OnPressRodInfo( int buttonNo ) {
			view_.gearProfile.SwitchMoncoreParam( gearData_, false );
			view_.gearProfile.SetSwitchDisplyParameter( gearData_, false );
			view_.gearProfile.SwitchDisplyExAffect( false );
			view_.gearProfile.SwitchDisplyRodInfo( true );
		}

		//竿情報
		void OnPressRodDetail( int buttonNo ) {
			// The button number indexes the info list of the first rodInfo entry whose gearId
			// matches this gear; a null entry at that index leaves the press without effect.
			SimJsonRodInfoData rodInfoData = SimParamManager.jsonGameBaseData.rodInfo.Find( ( p ) => p.gearId == gearData_.id ).info[buttonNo];
			if( rodInfoData == null )	return;
			inputResult_ = new SimWindowInputResult();
			inputResult_.changeType = SimWindowChangeType.Open;
			inputResult_.nextWindow = new SimRodInfoDialogWindow( rodInfoData );
		}
		void OnPressOrbSlot ( int buttonNo ) {
			view_.gearProfile.SwitchDisplyOrbSlot( true );
		}
		void OnPressOrbSlotClose( int buttonNo ) {
			view_.gearProfile.SwitchDisplyOrbSlot( false );
		}

		// オーブ装着
		void OnPressOrbEquip( int buttonNo ) {
			// The orb snapshot is taken here because this path does not pass through phase 101,
			// where SetOrbData otherwise runs.
			TransitonOrbEquip();
			SetOrbData();
		}

		// オーブスロット強化
		void OnPressOrbSlotStrength ( int buttonNo ) {
			// Snapshot first so a changed slot level is detected on return; the weapon id again
			// comes from the first hunter of deck 0.
			SetOrbData();
			inputResult_ = new SimWindowInputResult();
			inputResult_.changeType = SimWindowChangeType.Next;
			inputResult_.nextWindow = new SimOrbSlotStrGearDetailWindow( gearData_, SimParamManager.jsonDeckDatas[0].hunterData[0].weapon.id, SimParamManager.jsonPlayerData.hunter.gender );
		}
			
		// 特殊効果
		void OnPressAffectExInfo( int buttonNo ) {
			view_.gearProfile.SwitchMoncoreParam( gearData_, false );
			view_.gearProfile.SetSwitchDisplyParameter( gearData_, false );
			view_.gearProfile.SwitchDisplyRodInfo( false );
			view_.gearProfile.SwitchDisplyExAffect( true );
		}

		//特殊効果詳細
		void OnPressAffectExDetail( int buttonNo ) {
			// Looks up the special effect list for the gear's base data and takes the entry at the
			// button number; a null entry ignores the press.
			SimJsonGearAffectExInfoData affectExInfoData = SimBaseDataUtil.GetGearAffectExInfo( SimBaseDataUtil.GetBaseData( gearData_ ) ).datas[buttonNo];
			if( affectExInfoData == null )	return;
			inputResult_ = new SimWindowInputResult();
			inputResult_.changeType = SimWindowChangeType.Open;
			inputResult_.nextWindow = new SimAffectExInfoDialogWindow( affectExInfoData );
		}

		void OnPressMoncorePotentialDetail( int buttonNo ) {
			inputResult_ = new SimWindowInputResult();
			inputResult_.changeType = SimWindowChangeType.Open;
			// Opens the potential dialog with the moncore view's own potentialBase rather than a
			// list entry.
			inputResult_.nextWindow = new SimPotentialDialogWindow(view_.gearProfile.uiEquipMoncore.potentialBase);
		}
	}
}
