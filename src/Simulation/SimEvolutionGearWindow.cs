/*
 * Drives a window for evolving one piece of gear. The player picks recipe materials, optionally
 * shortens the evolution, confirms in dialogs and sends an evolution request. OnInitialize fills
 * the shared SimParamManager.evolutionParameter, which the view, the material selection window and
 * this class all read and write. cmdInput is a phase machine: button handlers only store a dialog
 * request or an inputResult_, and phase 1 polls those fields. On a successful request it patches
 * the cached decks, gold and items, re-fetches equipment and then decks, and opens the evolution
 * animation window.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimEvolutionGearWindow : SimWindowBase
	{
		/// <summary>
		/// Created in OnInitialize; every callback and refresh below dereferences it, so
		/// OnInitialize must run before cmdCreate and cmdInput.
		/// </summary>
		SimEvolutionGearView		view_;
		/// <summary>
		/// Set by the button handlers and picked up by phase 1 of cmdInput, which passes it to
		/// Done.
		/// </summary>
		SimWindowInputResult		inputResult_;
		/// <summary>
		/// Yes/No confirmation dialog; a non-null value makes phase 1 switch to the 100 branch.
		/// </summary>
		SysCommandRequest			cmdDialogRequest_;
		/// <summary>
		/// Dialog warning that the materials exceed the recipe; a non-null value makes phase 1
		/// switch to the 200 branch, and it is checked before cmdDialogRequest_.
		/// </summary>
		SysCommandRequest			cmdOverDialogRequest_;
		SimJsonGearData				originGearData_;
		/// <summary>
		/// Built by RequestEvolution and read in phases 102 and 301.
		/// </summary>
		SysCommandRequest 			cmdEvolutionRequest_;
		/// <summary>
		/// Passed straight to the view; this class does not read it otherwise.
		/// </summary>
		bool						isBaseChange_;

		//装備リスト取得
		SimSeqHttpRequestGetEquipData  equipData_;
		//デッキ一覧取得
		SimSeqHttpRequestGetDeckData requestDeckData_;

		//コンストラクタ
		public SimEvolutionGearWindow( SimJsonGearData gearData, bool isChange = true )
		{
			originGearData_ = gearData;
			isBaseChange_ = isChange;
		}
			
		//　表示初期化IF
		public override SimViewBase OnInitialize()
		{
			// Only evolution[0] of the base data is used throughout this class, so the recipe,
			// gold and short recipe all come from the first evolution entry.
			SimJsonGearBaseData baseData = SimBaseDataUtil.GetBaseData( originGearData_ );

			menuTitle = SysTextData.GetText("equip_show_evolution");

			// Resets the shared evolution state each time the window initializes, so earlier
			// material selections are discarded.
			SimParamManager.evolutionParameter = new SimEvolutionParameter();
			SimParamManager.evolutionParameter.evolutionGear = new SimJsonGearData();
			// One material slot per recipe entry; the other methods index this array and the
			// recipe with the same i.
			SimParamManager.evolutionParameter.evolutionMaterial = 
			new SimEvolutionMaterial[baseData.evolution[0].recipe.Length];
			SimParamManager.evolutionParameter.originalGear = new SimJsonGearData();

			SimParamManager.evolutionParameter.originalGear = originGearData_;
			// The preview of the result is the target gear at level 1, carrying over the
			// original's exceedLimit.
			SimJsonGearData evolutionData = SimGearLevelUtil.CreateGearData(SimBaseDataUtil.GetBaseData( originGearData_ ).evolution[0].gearId, 1);
			evolutionData.exceedLimit = originGearData_.exceedLimit;
			SimParamManager.evolutionParameter.evolutionGear = evolutionData;

			for( int i = 0 ; i < baseData.evolution[0].recipe.Length; ++ i )
			{
				SimParamManager.evolutionParameter.evolutionMaterial[i] = new SimEvolutionMaterial();
			}

			//初期化は、通常
			SimParamManager.shortTimeType = 0;

			view_ = new SimEvolutionGearView( originGearData_, isBaseChange_ );
			return view_;
		}

		/// <summary>
		/// Phase 0 only advances; phase 1 waits on the view's own create command and phase 2
		/// finishes.
		/// </summary>
		public override void cmdCreate()
		{
            switch (phase)
			{
            case 0:	phase += 1;
				break;
			case 1:
				WaitCommand( view_, view_.cmdCreate );
				phase += 1;
				break;
			case 2:	
				Done(null);
				break;
			}
		}

		public override void cmdShow()
		{
			//プレイ画面から戻ってきた時に対応
			SimWindowChangeType changeType = (SimWindowChangeType)args[0];
			if( changeType == SimWindowChangeType.Back )
			{
				// On a Back return, material buttons and the view are redrawn from the shared
				// parameter, so selections changed while away become visible.
				view_.evolutinMaterial.MaterialButtonDisplay( SimBaseDataUtil.GetBaseData( SimParamManager.evolutionParameter.originalGear).evolution[0] );
				view_.UpdateView(SimParamManager.evolutionParameter.originalGear);
			}

			SimUIManager.ticker.Setup( 10067 );
			SelfCommand( base.cmdShow, args[0] );
			Done(null);
		}

		/// <summary>
		/// Phase 0 arms the buttons and moves to 1. Each reset branch below sets phase to 0 and
		/// then adds 1, so it lands on 1 and repeats case 0's clearing and callback registration
		/// inline. Callbacks are always removed before a wait; otherwise the handlers would fire
		/// during dialogs, and adding them again would stack them.
		/// </summary>
		public override void cmdInput()
		{
			switch (phase)
			{
			case 0:	
				phase	= 0;
				inputResult_	= null;
				cmdDialogRequest_	= null;
				cmdOverDialogRequest_ = null;

				addCallback_();
				SimUIManager.BeginAcceptButtonPress();
				phase += 1;
            	break;	

			case 1:
				//プレイ画面から戻ってきた時に対応
				if(SimParamManager.shortTimeType != 0)
				{
					// A nonzero shortTimeType means a shortened evolution was chosen. The request
					// is sent right away, and phase becomes 301 after the wait.
					RequestEvolution( SimParamManager.shortTimeType );
					phase = 300;
					removeCallback_();
					SimUIManager.EndAcceptButtonPress();
					WaitRequest( cmdEvolutionRequest_ );
					phase += 1;
					break;
				}

				if( cmdOverDialogRequest_ != null )
				{
					phase	= 200;
					removeCallback_();
					SimUIManager.EndAcceptButtonPress();
					WaitRequest( cmdOverDialogRequest_ );
					phase += 1;
            		break;
				}

				if( cmdDialogRequest_ != null )
				{
					phase	= 100;
					removeCallback_();
					SimUIManager.EndAcceptButtonPress();
					WaitRequest( cmdDialogRequest_ );
					phase += 1;
            		break;
				}
				// Polls for either a handler result or a UI input result; with neither, it returns
				// and is called again.
				if( inputResult_ == null )
				{
					inputResult_	= SimUIManager.inputResult;
					if (inputResult_ == null)
					{
						return;
					}
				}
				removeCallback_();
				SimUIManager.EndAcceptButtonPress();
				Done(inputResult_);
				break;

			case 200:
				phase	= 200;
				removeCallback_();
				SimUIManager.EndAcceptButtonPress();
				WaitRequest( cmdOverDialogRequest_ );
				phase += 1;
				break;

			// Buttons 2 and 1 are compared as raw numbers. Any other value leaves phase at 201.
			case 201:
				//素材超過ダイアログ
				int	btnNo200 = (int)cmdOverDialogRequest_.result;
				if(btnNo200 == 2)
				{
					//OKボタン
					RequestDiaLog();
					phase += 1;
            		break;
				}
				if(btnNo200 == 1)
				{
					//Closeボタン
					phase	= 0;
					inputResult_	= null;
					cmdDialogRequest_	= null;
					cmdOverDialogRequest_ = null;

					addCallback_();
					SimUIManager.BeginAcceptButtonPress();
					phase += 1;
					break;
				}

				break;
			case 202:
				//進化ダイアログ
				WaitRequest( cmdDialogRequest_ );
				phase = 101;
				break;

			case 100:
				phase = 100;
				removeCallback_();
				SimUIManager.EndAcceptButtonPress();
				WaitRequest( cmdDialogRequest_ );
				phase += 1;
            	break;

			case 101:
				int btnNo = (int)cmdDialogRequest_.result;

				if( btnNo == (int)SimSeqMessageDialog.Result.Yes )
				{
					//短縮なし
					RequestEvolution(0);
					phase = 102;
				}
				else if( btnNo == (int)SimSeqMessageDialog.Result.No )
				{
					//キャンセル
					phase	= 0;
					inputResult_	= null;
					cmdDialogRequest_	= null;
					cmdOverDialogRequest_ = null;

					addCallback_();
					SimUIManager.BeginAcceptButtonPress();
					phase += 1;
            		break;
				}

				break;

			case 102:
				phase = 102;
				if( cmdEvolutionRequest_.isDone == false ) { return; }

				inputResult_ = cmdEvolutionRequest_.result as SimWindowInputResult;
				SimJsonGearEvolution result102 = (SimJsonGearEvolution)cmdEvolutionRequest_.result;
				// Response code 0 is the only value treated as success.
				if( SimHttpUtil.GetResCode( cmdEvolutionRequest_ ) == 0 )
				{
					//取得情報を取得
					SimParamManager.evolutionParameter.evolutionGear = result102.gear;
					//所持金を更新
					SimParamManager.jsonHome.userParam.gold -= SimBaseDataUtil.GetBaseData( originGearData_ ).evolution[0].gold;
					SimUserParamUtil.ApplyToUI();
					//デッキ情報を更新
					DeckGearUpdate( result102 );
					//装備リスト再取得	
					equipData_ = new SimSeqHttpRequestGetEquipData();
					phase += 1;
				}
				else
				{
					// On failure the screen returns to input with the materials still selected.
					phase	= 0;
					inputResult_	= null;
					cmdDialogRequest_	= null;
					cmdOverDialogRequest_ = null;

					addCallback_();
					SimUIManager.BeginAcceptButtonPress();
					phase += 1;
				}
				break;

			case 103:
				if( equipData_ != null )
				{
					if( equipData_.request.isDone == false ) { return; }

					SimParamManager.jsonEquipDatas = equipData_.jsonResult;
					equipData_ = null;
					//デッキ情報を取得
					requestDeckData_ = new SimSeqHttpRequestGetDeckData();
					phase	+= 1;
            		break;
				}
				break;

			// Both paths arrive here from 103 after starting a deck fetch. If requestDeckData_ is
			// null, isEvolveAwake is not set, and the screen goes straight to the animation.
			case 104:
				//デッキ情報を取得
				if( requestDeckData_ != null )
				{
					if( requestDeckData_.request.isDone == false ) { return; }

					SimParamManager.jsonDeckDatas = requestDeckData_.jsonResult.deckData;
					SimParamManager.mainDeckNo = requestDeckData_.jsonResult.mainDeckNo;
					
					requestDeckData_ = null;

					SimParamManager.isEvolveAwake = true;
				}

				//成功演出へ
				Done( new SimWindowInputResult(){
				changeType = SimWindowChangeType.Next,
				nextWindow = new SimEvolutionAnimWindow()});
				break;

			case 300:
				//短縮
				phase = 300;
				removeCallback_();
				SimUIManager.EndAcceptButtonPress();
				WaitRequest( cmdEvolutionRequest_ );
				phase += 1;
            	break;

			// Result of the shortened evolution. On success it continues to the equipment re-fetch
			// at 103.
			case 301:
				//短縮
				SimJsonGearEvolution result301 = (SimJsonGearEvolution)cmdEvolutionRequest_.result;
				if( SimHttpUtil.GetResCode( cmdEvolutionRequest_ ) == 0 )
				{
					//取得情報を取得
					SimParamManager.evolutionParameter.evolutionGear = result301.gear;
					//アイテム情報を更新
					ItemUpDate();
					//デッキ情報を更新
					DeckGearUpdate( result301 );
					//装備リスト再取得
					equipData_ = new SimSeqHttpRequestGetEquipData();
					phase = 103;
				}
				else
				{
					// Clearing shortTimeType keeps phase 1 from sending the shortened request
					// again after the failure.
					SimParamManager.shortTimeType = 0;
					phase	= 0;
					inputResult_	= null;
					cmdDialogRequest_	= null;
					cmdOverDialogRequest_ = null;

					addCallback_();
					SimUIManager.BeginAcceptButtonPress();
					phase += 1;
					break;
				}

				break;
			}
		}

		//デッキ情報を変更
		void DeckGearUpdate( SimJsonGearEvolution evolution )
		{

			// Replaces the original gear's slot in the cached deck data with the evolved gear. The
			// first match ends the hunter loop, and isFind then stops the deck loop, so only the
			// first deck containing the gear is patched.
			bool isFind = false;
			foreach( SimJsonDeckData deck in SimParamManager.jsonDeckDatas )
			{
				
				foreach(SimJsonHunterData hunter in deck.hunterData)
				{
					if( originGearData_.uniqueId == hunter.weapon.uniqueId )
					{
						hunter.weapon = evolution.gear;
						isFind = true;
						break;
					}
					if( originGearData_.uniqueId == hunter.helmet.uniqueId )
					{
						hunter.helmet = evolution.gear;
						isFind = true;
						break;
					}
					if( originGearData_.uniqueId == hunter.armor.uniqueId )
					{
						hunter.armor = evolution.gear;
						isFind = true;
						break;
					}
					if( originGearData_.uniqueId == hunter.gauntlet.uniqueId )
					{
						hunter.gauntlet = evolution.gear;
						isFind = true;
						break;
					}
				}
				if( isFind == true )
				{
					break;
				}
			}
		}

		/// <summary>
		/// Button numbers are assigned here so that shared handlers can tell callers apart: 0 and 1
		/// for the two gear icons, and the recipe index for material buttons.
		/// </summary>
		void addCallback_()
		{
			view_.evolutionStatus.gearIcon.button.buttonNo = 0;
			view_.evolutionStatus.gearIcon.button.onLongTap += OnPressGearIcon;
			view_.evolutionStatus.gearEvolveIcon.button.buttonNo = 1;
			view_.evolutionStatus.gearEvolveIcon.button.onLongTap += OnPressGearIcon;
			// Material gear icons may be null for a slot, so they are wired only when present.
			for( int i = 0; i < SimBaseDataUtil.GetBaseData( originGearData_ ).evolution[0].recipe.Length; ++i )
			{
				view_.evolutinMaterial.materialButton[i].buttonNo = i;
				view_.evolutinMaterial.materialButton[i].onPressOn += OnPressMaterialSelect;
				if(view_.evolutinMaterial.materialGearIcon[i] != null)
				{
					view_.evolutinMaterial.materialGearIcon[i].button.buttonNo = i;
					view_.evolutinMaterial.materialGearIcon[i].button.onPressOn += OnPressMaterialSelect;
				}
			}
			view_.evolutionButton.changeButton.onPressOn += OnPressChangeOrigin;
			view_.evolutionButton.startButton.onPressOn += OnPressStartEvolution;
			view_.evolutionButton.shortOneButton.onPressOn += OnPressShort;
			view_.evolutionButton.shortTwoButton.onPressOn += OnPressShort;

			view_.randomButton.onPressOn += OnPressAutoSelect;
		}

		/// <summary>
		/// Must mirror addCallback_ exactly. A handler left attached would stack with the next
		/// addCallback_ call and fire twice.
		/// </summary>
		void removeCallback_()
		{
			view_.evolutionStatus.gearIcon.button.onLongTap -= OnPressGearIcon;
			view_.evolutionStatus.gearEvolveIcon.button.onLongTap -= OnPressGearIcon;
			for( int i = 0; i < SimBaseDataUtil.GetBaseData( originGearData_ ).evolution[0].recipe.Length; ++i )
			{
				view_.evolutinMaterial.materialButton[i].onPressOn -= OnPressMaterialSelect;
				if(view_.evolutinMaterial.materialGearIcon[i] != null)
				{
					view_.evolutinMaterial.materialGearIcon[i].button.onPressOn -= OnPressMaterialSelect;
				}
			}
			view_.evolutionButton.changeButton.onPressOn -= OnPressChangeOrigin;
			view_.evolutionButton.startButton.onPressOn -= OnPressStartEvolution;
			view_.evolutionButton.shortOneButton.onPressOn -= OnPressShort;
			view_.evolutionButton.shortTwoButton.onPressOn -= OnPressShort;

			view_.randomButton.onPressOn -= OnPressAutoSelect;
		}

		//元武器のアイコン長押し
		void OnPressGearIcon( int buttonNo )
		{
			// Button 0 shows the original gear and button 1 the evolved preview. deckNo is
			// 1-based, so deckNo 2 reads jsonDeckDatas[1].
			if( buttonNo == 0 )
			{
				inputResult_	= new SimWindowInputResult()	
				{
					changeType	= SimWindowChangeType.Next,
					nextWindow	= new SimGearDetailWindow(  
					SimParamManager.evolutionParameter.originalGear, 
					SimParamManager.jsonDeckDatas[0].hunterData[0].weapon.id,
					SimParamManager.jsonDeckDatas[SimParamManager.jsonHome.userParam.deckNo - 1].hunterData[0].gender, 
					SimParamManager.evolutionParameter.originalGear.uniqueId, false ) // false : ソート・進化イコンなどの選択ステータス変更しない
				};
			}
			else if( buttonNo == 1 )
			{
				inputResult_	= new SimWindowInputResult()	
				{
					changeType	= SimWindowChangeType.Next,
					nextWindow	= new SimGearDetailWindow(  
					SimParamManager.evolutionParameter.evolutionGear, 
					SimParamManager.jsonDeckDatas[0].hunterData[0].weapon.id,
					SimParamManager.jsonDeckDatas[SimParamManager.jsonHome.userParam.deckNo - 1].hunterData[0].gender,
					SimParamManager.evolutionParameter.evolutionGear.uniqueId, false )// false : ソート・進化イコンなどの選択ステータス変更しない
				};
			}
		}
		//進化ボタン押下時
		void OnPressStartEvolution( int buttonNo )
		{
			// If the selected material count exceeds the recipe, the overflow dialog is shown
			// first, and RequestDiaLog is deferred until it is accepted in phase 201.
			if( IsMaterialOver() == true )
			{
				cmdOverDialogRequest_ = SimSeqMessageDialog.CreateYesNo( SysTextData.GetText("equip_evolution_dialog_text04"), SysUIPanelId.Dialog ).request;
				return;
			}

			RequestDiaLog();
		}

		void RequestDiaLog()
		{
			string dialogText = SysTextData.GetText("equip_evolution_dialog_text01");
			if( IsMaterialOrb() == true )
			{
				// The orb warning is appended after a blank line to the same confirmation text.
				dialogText += "\n\n" +  SysTextData.GetText("equip_orb_error_text01");
			}
			cmdDialogRequest_ = SimSeqMessageDialog.CreateYesNo( dialogText, SysUIPanelId.Dialog ).request;
		}
		//もとに戻るボタン押下時
		void OnPressChangeOrigin( int buttonNo )
		{
			inputResult_ = new SimWindowInputResult()
			{
				changeType = SimWindowChangeType.Back
			};
		}
		//素材選択ボタン押下時
		void OnPressMaterialSelect( int buttonNo )
		{
			// Only recipe entries whose item is gear open the selection window; other item types
			// ignore the press.
			int itemId = SimBaseDataUtil.GetBaseData( SimParamManager.evolutionParameter.originalGear ).evolution[0].recipe[buttonNo].itemId;
			if( SimItemUtil.GetItemType( itemId ) != SimItemType.Gear ){ return; }
			SimJsonGearBaseData	baseData = 
			SimParamManager.jsonGameBaseData.GetGearBaseData( itemId );

			// The recipe quantity is passed as the selection limit for that slot.
			int recipeMax = SimBaseDataUtil.GetBaseData( SimParamManager.evolutionParameter.originalGear ).evolution[0].recipe[buttonNo].num;
			inputResult_	= new SimWindowInputResult()	
			{
				changeType	= SimWindowChangeType.Next,
				nextWindow	= new SimEvolutionMaterialSelectWindow( baseData, recipeMax,  buttonNo) 
			};
		}

		//短縮押下
		void OnPressShort( int buttonNo )
		{
			//Dialog表示
			inputResult_ = new SimWindowInputResult()
			{
				changeType = SimWindowChangeType.Open,
				nextWindow = new SimTimeShortDialogWindow( 
					SimBaseDataUtil.GetBaseData( originGearData_ ).evolution[0].shortRecipe,
					SimShortTimeCategory.Evolution
				)
			};

			//デフォルト値は、なし
			SimParamManager.shortTimeType = 0;
		}

		//Http進む
		void RequestEvolution( int type = 0 )
		{
			// With a zero uniqueId nothing is built, and cmdEvolutionRequest_ keeps its previous
			// value.
			if( SimParamManager.evolutionParameter.originalGear.uniqueId == 0 ){ return; }
			// Collects the uniqueIds of all selected materials, each followed by a comma. For
			// example, ids 15 and 22 give "15,22,".
			string selectedGearIDs = string.Empty;
			foreach( SimEvolutionMaterial material in SimParamManager.evolutionParameter.evolutionMaterial )
			{
				if( material.selectCount == 0 )continue;
				// Selected gear fills materialGear from index 0 without gaps, so the first null
				// ends that slot.
				for( int i = 0 ; i < material.materialGear.Length; ++i )
				{
					if( material.materialGear[i] == null )
					{
						break;
					}
					selectedGearIDs += material.materialGear[i].uniqueId + ",";
				}
			}

			SimSeqHttpRequestGearEvolution request =  new SimSeqHttpRequestGearEvolution();
			request.target = SimParamManager.evolutionParameter.originalGear.uniqueId;
			request.sacrifice = selectedGearIDs;
			//ショートカード使用
			request.type = type;
			cmdEvolutionRequest_ = request.request;
		}


		//　自動選択ボタン押下
		void	OnPressAutoSelect( int number )
		{

			// Every slot is reset first, so earlier manual picks are replaced; slots for non-gear
			// recipe items end up empty.
			SimJsonGearBaseData baseData = SimBaseDataUtil.GetBaseData( originGearData_ );

			int count = 0;

			for( int i = 0 ; i < baseData.evolution[0].recipe.Length ; ++ i )
			{
				//資料リセット
				SimParamManager.evolutionParameter.evolutionMaterial[i] = new SimEvolutionMaterial();

				if( SimItemUtil.GetItemType( baseData.evolution[0].recipe[i].itemId ) == SimItemType.Gear )
				{
					// Fills slot i with up to the recipe quantity of matching gear, in the
					// priority order of SelectLecipeGear.
					SelectLecipeGear( baseData.evolution[0].recipe[i].itemId , baseData.evolution[0].recipe[i].num , i );
					count +=  SimParamManager.evolutionParameter.evolutionMaterial[i].selectCount;
				};
			}

			// A count of 0 means no candidate gear was found for any gear recipe entry, and a
			// confirm dialog reports it.
			if( count == 0 )
			{
				//選択武器がありません。
				SimSeqMessageDialog.CreateConfirm( SysTextData.GetText("equip_random_none_text"), SysUIPanelId.Dialog );
			}


			view_.evolutinMaterial.MaterialButtonDisplay( SimBaseDataUtil.GetBaseData( SimParamManager.evolutionParameter.originalGear).evolution[0] );
			view_.UpdateView(SimParamManager.evolutionParameter.originalGear);
		}

		//レシビの武器を選ぶ。
		void	SelectLecipeGear( int gearId , int recipeMax , int materialIndex)
		{

			// Write position in materialGear, shared by all four passes so picks stay contiguous.
			int selectedGearIndex = 0;
			
			//レベルの低い順に並び替え。
			SimJsonGearData[] tempArray = new SimJsonGearData[SimParamManager.jsonEquipDatas.gear.Length];

			for( int i = 0 ; i < SimParamManager.jsonEquipDatas.gear.Length ; ++ i )
			{
				tempArray[i] = SimParamManager.jsonEquipDatas.gear[i];
			}

			System.Array.Sort( tempArray ,  GetLevelSort() ) ;
			//未強化未覚醒ギアのみ
			foreach( SimJsonGearData gearData in tempArray )
			{
				if( SimParamManager.evolutionParameter.evolutionMaterial[materialIndex].selectCount >= recipeMax ){ break; }		
				//強化済み装備は除外
				//覚醒済みは除外
				if( gearData.level > 1 || gearData.awakeCount > 0 ) { continue; }
				//装着ハンターがいる場合は除外
				if( gearData.id == gearId && !gearData.favorite && gearData.exceedLimit == 0 && isEquipHunter( gearData ) == false  )
				{
					SimParamManager.evolutionParameter.evolutionMaterial[materialIndex].materialGear[selectedGearIndex] = gearData;
					SimParamManager.evolutionParameter.evolutionMaterial[materialIndex].selectCount += 1;
					selectedGearIndex++;
				}
			}
			//強化武器
			foreach( SimJsonGearData gearData in tempArray )
			{
				if( SimParamManager.evolutionParameter.evolutionMaterial[materialIndex].selectCount >= recipeMax ){ break; }		
				//未強化装備は除外
				//覚醒済みは除外
				if( gearData.level == 1 || gearData.awakeCount > 0 ) { continue; }
				//装着ハンターがいる場合は除外
				if( gearData.id == gearId && !gearData.favorite && gearData.exceedLimit == 0 && isEquipHunter( gearData ) == false  )
				{
					SimParamManager.evolutionParameter.evolutionMaterial[materialIndex].materialGear[selectedGearIndex] = gearData;
					SimParamManager.evolutionParameter.evolutionMaterial[materialIndex].selectCount += 1;
					selectedGearIndex++;
				}
			}

			//超過武器
			foreach( SimJsonGearData gearData in tempArray )
			{
				if( SimParamManager.evolutionParameter.evolutionMaterial[materialIndex].selectCount >= recipeMax ){ break; }		
				//未強化装備は除外
				//未超過装備は除外
				//覚醒済みは除外
				if( gearData.level == 1 || gearData.awakeCount > 0 ) { continue; }
				//装着ハンターがいる場合は除外
				if( gearData.id == gearId && !gearData.favorite && gearData.exceedLimit > 0 && isEquipHunter( gearData ) == false  )
				{
					SimParamManager.evolutionParameter.evolutionMaterial[materialIndex].materialGear[selectedGearIndex] = gearData;
					// Exceeded gear counts as exceedLimit + 1 copies. This can overshoot the
					// limit: with recipeMax 3, a count of 2 plus a gear with exceedLimit 2 gives
					// 5, which IsMaterialOver later reports.
					SimParamManager.evolutionParameter.evolutionMaterial[materialIndex].selectCount += gearData.exceedLimit + 1;
					selectedGearIndex++;
				}
			}

			//覚醒武器
			foreach( SimJsonGearData gearData in tempArray )
			{
				if( SimParamManager.evolutionParameter.evolutionMaterial[materialIndex].selectCount >= recipeMax ){ break; }	
				//覚醒未済みは除外
				if( gearData.awakeCount == 0 ) { continue; }
				//装着ハンターがいる場合は除外
				if( gearData.id == gearId && !gearData.favorite  && isEquipHunter( gearData ) == false  )
				{
					SimParamManager.evolutionParameter.evolutionMaterial[materialIndex].materialGear[selectedGearIndex] = gearData;
					SimParamManager.evolutionParameter.evolutionMaterial[materialIndex].selectCount += gearData.exceedLimit + 1;
					selectedGearIndex++;
				}
			}

		}

		//ハンターが装着しているか
		 bool isEquipHunter( SimJsonGearData gearData  )
		{

			 foreach( SimJsonDeckData deck in SimParamManager.jsonDeckDatas )
			 {
				foreach( SimJsonHunterData hunter in deck.hunterData )
				{
					
					if( hunter.weapon.uniqueId == gearData.uniqueId ){ return true; }
					if( hunter.helmet.uniqueId == gearData.uniqueId ){ return true; }
					if( hunter.armor.uniqueId == gearData.uniqueId ){ return true; }
					if( hunter.gauntlet.uniqueId == gearData.uniqueId ){ return true; }

				}
			 }

			return false;
		 }


		//　レベル順に並び替え。
		System.Comparison<SimJsonGearData> GetLevelSort()
		{
			return ( p , q ) =>
			{
			  // Ascending by level. Array.Sort is not stable, so gear of equal level has no
			  // guaranteed order.
			  return p.level - q.level;
			};
		}

		//オーブを装着している素材があるか
		bool IsMaterialOrb()
		{
			// True as soon as any selected material has an orb with a nonzero uniqueId; null orb
			// entries are skipped.
			foreach( SimEvolutionMaterial material in SimParamManager.evolutionParameter.evolutionMaterial )
			{
				for( int i = 0 ; i < material.materialGear.Length; ++i )
				{
					if( material.materialGear[i] == null )
					{
						break;
					}

					foreach( SimJsonOrbData orb in material.materialGear[i].orb )
					{
						if (orb == null) { continue;}
						if( orb.uniqueId != 0 ) { return true; }
					}

				}
			}
			return false;
		}

		//素材を超過しているか
		bool IsMaterialOver()
		{
			SimJsonGearBaseData baseData = SimBaseDataUtil.GetBaseData( originGearData_ );
			for( int i = 0 ; i < SimParamManager.evolutionParameter.evolutionMaterial.Length; ++i )
			{
				//合成の素材が消魂であれば、チェックしない
				if( SimItemUtil.GetItemType(baseData.evolution[0].recipe[i].itemId ) == SimItemType.Soul ){ continue; }
				// For example, a recipe num of 3 with a selectCount of 5 reports overflow.
				if( SimParamManager.evolutionParameter.evolutionMaterial[i].selectCount > baseData.evolution[0].recipe[i].num )
				{
					return true;
				}
			}

			return false;
		}

		//　アイテム情報の更新
		void ItemUpDate()
		{
			//虹の欠片
			int itemId = 10000002;
			// Short type 2 pays with the recipe's rainbowNum of item 10000002 and also lowers cp.
			// Other types use the short recipe's own item and count.
			int num	 = SimBaseDataUtil.GetBaseData( originGearData_ ).evolution[0].shortRecipe.rainbowNum;
			if( SimParamManager.shortTimeType == 2 )
			{
				SimParamManager.jsonHome.userParam.cp -= num;
				// Free units are spent first and paid units cover the rest. For example, num 5
				// with 3 free leaves free at 0 and takes 2 from paid.
				if( SimParamManager.jsonHome.userParam.rainbowGearFree >= num )
				{
					SimParamManager.jsonHome.userParam.rainbowGearFree -=  num;
				}
				else
				{
					SimParamManager.jsonHome.userParam.rainbowGearPaid -=  (num - SimParamManager.jsonHome.userParam.rainbowGearFree);
					SimParamManager.jsonHome.userParam.rainbowGearFree = 0;
				}
				SimUserParamUtil.ApplyToUI();
			}
			else
			{
				itemId = SimBaseDataUtil.GetBaseData( originGearData_ ).evolution[0].shortRecipe.itemId;
				num	 = SimBaseDataUtil.GetBaseData( originGearData_ ).evolution[0].shortRecipe.num;
			}

			// Only the first item entry with a matching id is decreased; if there is none, the
			// cached items are unchanged.
			for(int i = 0; i < SimParamManager.jsonItemGet.items.Length ; i++)	
			{
				if( SimParamManager.jsonItemGet.items[i].id == itemId )
				{
					SimParamManager.jsonItemGet.items[i].num -= num;
					break;
				}
			}
		}
	}
}
