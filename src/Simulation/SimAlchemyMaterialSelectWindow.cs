/*
 * Lets the player pick material gear for one alchemy recipe, stored in
 * SimParamManager.evolutionParameter.evolutionMaterial at the recipe's index. The constructor
 * filters the player's gear into gearList_, OnInitialize builds a gear gallery view with
 * remembered sort settings, and cmdCreate sorts the list into it. Tapping an icon toggles it in
 * the recipe's slot array, whose filled entries are kept packed at the front and whose selectCount
 * adds exceedLimit + 1 for each chosen gear; Refresh then updates dimming and the OK and Reset
 * buttons against recipe num times the chosen count. cmdInput polls for a result, going through
 * phases 100–102 for a warning dialog and 200–201 for the sort dialog.
 */
using UnityEngine;
using DRAROTEC;

using System.Collections.Generic;

namespace Simulation {
/// <summary>
/// 錬金選択
/// </summary>
public class SimAlchemyMaterialSelectWindow : SimWindowBase {

	SimJsonAlchemyRecipeData recipeData_;
	SimEquipGearSelectViewFast view_;

	SimWindowInputResult		inputResult_;

	private SimSeqSortDialog sortDialog_;
	private SysCommandRequest cmdDialogRequest_ = null;
	SimSortInfo sortInfo_ = null;

	SimSeqHttpRequestGetEquipData equipData_ = null;

	/// <summary>
	/// Index into evolutionMaterial for this recipe; MaterialMonsterCheck skips this same index.
	/// </summary>
	int recipeNumber_; //レシピ番号
	//変数更新
	bool isDimAll_; //全体dim
	/// <summary>
	/// The icon callbacks use their buttonNo and num as indexes into this array.
	/// </summary>
	SimJsonGearData[] gearList_; //全装備

	public SimAlchemyMaterialSelectWindow( SimJsonAlchemyRecipeData recipeData,int recipeNum ) {
		recipeData_ = recipeData;
		recipeNumber_ = recipeNum;
		InitGeatList(); //ギア初期化表示
	}
	
	/// <summary>
	/// 装備リスト
	/// </summary>
	private void InitGeatList() {
		//装備リスト格納変数
		List<SimJsonGearData> gearListData = new List<SimJsonGearData>();

		//素材指定
		if( recipeData_.itemId.Length >0){
			// With explicit item ids, only gears whose id equals one of them are listed, grouped
			// in itemId order; a repeated id, or several gears sharing one id, add several
			// entries.
			foreach( int uniqueId in recipeData_.itemId){
				foreach( SimJsonGearData gear in SimParamManager.jsonEquipDatas.gear){
					//指定id一致
					if( uniqueId == gear.id){
						gearListData.Add(gear);
					}
				}

			}
		} else {
			//全部の装備を取得
			foreach( SimJsonGearData gear in SimParamManager.jsonEquipDatas.gear ) {
				//変動値取得
				SimJsonGearBaseData gearBaseData = SimBaseDataUtil.GetBaseData( gear );

				//表示除外条件
				if ( !recipeData_.isFrog && gearBaseData.purpose != 1) { continue; }
				//レアリティでソート
				if ( recipeData_.raity != 0 && gearBaseData.rarity != recipeData_.raity){continue;}
				//種族でソート
				if ( recipeData_.genus != 0 && gearBaseData.classis != recipeData_.genus){continue;}
				//属性でソート
				if( recipeData_.attribute != 0 && SimBaseDataUtil.GetMonsterBaseData(gearBaseData.monsterId).property != recipeData_.attribute){continue;}
				
				// A parts value of 0 accepts every type. For 110, any type above 110 is accepted
				// as well as 110 itself through the equality test: types 110 and 112 pass, 105 is
				// skipped. Other values need an exact match. Before this, without isFrog only
				// purpose 1 passes, and rarity, genus and attribute each filter only when
				// non-zero.
				if( recipeData_.parts != 0){
					if(recipeData_.parts == 110 ){
						if(gearBaseData.type > 110 ){
							gearListData.Add( gear ); 
							continue;
						}
					}
					if( gearBaseData.type != recipeData_.parts ){continue;} //パーツ指定
				}
				//残ったのが表示装備だからリストに格納
				gearListData.Add( gear ); 
			}
		}
		//リストから配列に格納
		gearList_           = gearListData.ToArray(); 
	}

	/// <summary>
	/// Restores the sort settings remembered for this screen, but the attribute filter is always
	/// widened to All.
	/// </summary>
	public override SimViewBase OnInitialize() {
		sortInfo_ = SimSortMemorize.Load( SimSortOccasion.AlchemyMaterialSelect );
		sortInfo_.sortAttributes = SimSortAttribute.All;

		// 装備を選択してください.
		menuTitle = SysTextData.GetText( "equip_material_select_title" );
		view_ = new SimEquipGearSelectViewFast(null, 99, SimEquipGearSelectViewParam.EvolutionMaterial);
		return view_;
	}

	public override void cmdCreate() {
		switch( phase ) {
		case 0:
			WaitCommand( view_, view_.cmdCreate );
			++phase;
			break;
		case 1:
			// アンカー設定.
			view_.iconGallery.simScrollView.SetAnchor( SysUIPanelManager.GetPanel( view_.panelId ).panel.transform, SimUIScrollView.AnchorType.SelectMaterial );
			// Assigned before Sort and Refresh so the view already has the callback when it lays
			// out icons.
			view_.onSetupIcon = onSetupIcon_;
	
			view_.Sort( gearList_, sortInfo_, false );

			Refresh();

			// Shows the number of listed gears against the player's gear capacity, e.g. 37/200.
			view_.iventory.numberLabel.text = gearList_.Length.ToString() + "/" + SimParamManager.jsonHome.userParam.gearMax;
			
			Done();
			break;
		}
	}

	public override void cmdInput() {
		switch( phase ) {
		case 0:
			// Phase 0 is also where the warning dialog and sort dialog paths come back to, so it
			// clears all pending state and re-registers the callbacks those paths removed.
			phase = 0;

			inputResult_ = null;

			sortDialog_ = null;

			cmdDialogRequest_ = null;

			// 初期化.
			Refresh();

			// コールバック登録.
			addCallback_();

			// ボタン受け付け開始.
			SimUIManager.BeginAcceptButtonPress();

			++phase;
			break;
		case 1:
			// ソートダイアログ表示.
			if( sortDialog_ != null ) {
				// Checks run in this order: an open sort dialog, then a pending warning dialog,
				// then a plain result.
				goto case 200;
			}

			// 確認ダイアログ表示中.
			if( cmdDialogRequest_ != null ) {
				goto case 100;
			}

			// タップ結果取得.
			if( inputResult_ == null ) {
				inputResult_ = SimUIManager.inputResult;
				if( inputResult_ == null ) {
					break;
				}

				// Backボタンでとりあえず
				if( inputResult_.changeType == SimWindowChangeType.Back ) {
					// The Back key goes through the same check as OK: if OnPressOK only sets a
					// Back result the window ends with it, and if it opens a warning dialog
					// control moves to phase 100.
					OnPressOK( 0 );
					if( cmdDialogRequest_ != null ) {
						goto case 100;
					}
				}
			}

			removeCallback_();
			// ボタン受付終了.
			SimUIManager.EndAcceptButtonPress();
			Done( inputResult_ );
			break;

		case 100:
			phase = 100;

			removeCallback_();

			// ボタン受付終了.
			SimUIManager.EndAcceptButtonPress();

			// Callbacks are removed first so taps cannot change the selection while the dialog is
			// open.
			WaitRequest( cmdDialogRequest_ );
			++phase;
			break;
		case 101:
			phase = 101;

			// Result 2 ends the window with a Back result; result 1 goes back to phase 0, where
			// input restarts with the selection kept. Any other value leaves the phase at 101
			// without finishing.
			int result = (int)cmdDialogRequest_.result;
			if( result == 2 ) {
				// Close.
				inputResult_ = new SimWindowInputResult { changeType=SimWindowChangeType.Back };
				goto case 102;
			}
			// Yes.
			else if( result == 1 ) {
				goto case 0;
			}
			break;
		case 102:
			phase = 102;
			Done( inputResult_ );
			break;

		case 200:
			phase = 200;

			removeCallback_();

			// ボタン受付終了.
			SimUIManager.EndAcceptButtonPress();

			// ソートダイアログ表示.
			WaitSequence( sortDialog_ );
			++phase;
			break;
		case 201:
			// The sort dialog's own result, if any, ends this window; otherwise input restarts from phase 0.
			inputResult_ = lastRequest.result as SimWindowInputResult;
			DestroySortDialog();

			if( inputResult_ != null ) {
				Done( inputResult_ );
				break;	
			}
			goto case 0;
		}
	}

	public override void cmdShow() {
		// args[0] is the change type this window is shown with; on Back, favorite gear is dropped
		// from the selection first, and SelfCommand passes the same argument on to the base show.
		SimWindowChangeType changeType = (SimWindowChangeType)args[ 0 ];
		if( changeType == SimWindowChangeType.Back ) {
			// お気に入り装備の素材選択を戻る
			BackSceneFavorite();
		}
		// チケット獲得 Tips.
		SimUIManager.ticker.Setup( 10079 );
		// 次シーケンスの親に渡す引数は、自分が受け取った物をそのまま渡す.
		SelfCommand( base.cmdShow, args[ 0 ] );
		Done();
	}
		
	//=========================================================
	// Protected / Private functions
	//=========================================================
	private void onSetupIcon_( int num, SimUICommonIcon icon ) {
		// 選択されているものの場合は番号を付ける
		icon.gearIcon.selection = 0;
		// selection is the 1-based slot holding this gear, found with ==, or 0 when it is not
		// chosen; a gear at index 2 shows 3.
		for( int materialCount = 0; materialCount < SimParamManager.evolutionParameter.evolutionMaterial[ recipeNumber_ ].materialGear.Length; ++materialCount ) {
				if( gearList_[ num ] == SimParamManager.evolutionParameter.evolutionMaterial[ recipeNumber_ ].materialGear[ materialCount ] ) {
				icon.gearIcon.selection = materialCount + 1;
			}
		}

		//Dim表示
		//Dim全体点灯時
		if( isDimAll_){
			// Once the required total is reached, every unselected icon is dimmed so no more can
			// be added; before that, favorite gear and gear for which checkEquipHunter returns a
			// value are dimmed instead.
			icon.button.isDim = (icon.gearIcon.selection == 0) ? true : false;
		} else {
			icon.button.isDim = (icon.gearIcon.isFavorite || view_.checkEquipHunter( gearList_[ num ] ) != null ) ? true : false;
		}

		// 他のレシピで選んでいるかどうかのチェック Icon single でやってあるようなので、こちらでも実施する
		if( MaterialMonsterCheck( icon.gearIcon.gearData, recipeNumber_ ) ) {
			// (不要gear選択時と同じように) マークを付けて Dim する.
			icon.gearIcon.alreadySelect();
			// This runs after the dim choice above, so a gear chosen for another recipe stays
			// dimmed in either case.
			icon.gearIcon.button.isDim = true;
		}
	}
	//他のレシピで選択しているかのチェック
	private bool MaterialMonsterCheck( SimJsonGearData gearData, int recipeNum ) {
		// count follows the recipe index alongside foreach so the current recipe can be skipped.
		// Within each recipe the scan stops at the first empty slot, since selections are packed
		// at the front. Gears match here on uniqueId, not on the == test used for numbering.
		int count = 0;
		foreach( SimEvolutionMaterial evolutionMaterial in SimParamManager.evolutionParameter.evolutionMaterial ) {
			// 自分のレシピは判定不要
			if( count == recipeNum ) {
				++count;
				continue;
			}

			foreach( SimJsonGearData selectGearData in evolutionMaterial.materialGear ) {
				// null ならここで終了
				if( selectGearData == null ) {
					break;
				}

				// bool 返す (match の判定は、uniqueId のみ)
				if( selectGearData.uniqueId == gearData.uniqueId ) {
					return true;
				}
			}
			++count;
		}
		return false;
	}

	/// <summary>
	/// コールバックを登録.
	/// </summary>
	private void addCallback_() {
		// Each handler added here is removed in removeCallback_; the two must stay paired because
		// phase 0 adds them again after every dialog.
		view_.buttonSort.button.onPressOn += OnPressSortButton;
		view_.iconGallery.onClickWithoutDim += OnPressIcon;
		view_.iconGallery.onLongTap += OnLongPressIcon;
		view_.selectMaterial.ResetButton.onPressOn += OnPressReset;
		view_.selectMaterial.OkButton.onPressOn += OnPressOK;
	}
		
	/// <summary>
	/// コールバックを開放.
	/// </summary>
	private void removeCallback_() {
		view_.buttonSort.button.onPressOn -= OnPressSortButton;
		view_.iconGallery.onClickWithoutDim -= OnPressIcon;
		view_.iconGallery.onLongTap -= OnLongPressIcon;
		view_.selectMaterial.ResetButton.onPressOn -= OnPressReset;
		view_.selectMaterial.OkButton.onPressOn -= OnPressOK;
	}

	private void OnPressSortButton( int buttonNo ) {
		CreateSortDialog();
	}

	private void CreateSortDialog() {
		// Only one sort dialog at a time; cmdInput phase 1 sees the non-null field on its next
		// tick and runs it.
		if( sortDialog_ != null ) {
			return;
		}
		sortDialog_ = new SimSeqSortDialog( sortInfo_, SimSortDialogType.Gear, view_.iconGalleryNum );
		sortDialog_.OnSortInfoChange += onSortInfoChange_;

		// Keeps the dialog's gallery count in step with the view while it exists;
		// DestroySortDialog detaches the same handlers.
		view_.OnIconGalleryNumChange += sortDialog_.SetIconGalleryNum;
	}

	private void DestroySortDialog() {
		if( sortDialog_ == null ) {
			return;
		}
		sortDialog_.OnSortInfoChange -= onSortInfoChange_;

		view_.OnIconGalleryNumChange -= sortDialog_.SetIconGalleryNum;

		sortDialog_ = null;
	}

	private void onSortInfoChange_( SimSortInfo sortInfo ) {
		sortInfo_ = sortInfo;
		// Re-sorts the existing gearList_ with the new settings; the filtered list is not rebuilt.
		view_.Sort( gearList_, sortInfo_, false );
	}
	private void OnPressIcon( int buttonNo ) {
		// Toggles the tapped gear in or out of the slots; Refresh then redraws numbers, dimming
		// and buttons from them.
		MaterialGearCheck( gearList_[ buttonNo ] );
		Refresh();
	}

	private void OnLongPressIcon( int buttonNo ) {
		// A long tap asks for Next to the gear's detail window, using the first deck's first
		// hunter weapon id and the player's hunter gender; phase 1 of cmdInput returns it as this
		// window's result.
		inputResult_ = new SimWindowInputResult { changeType = SimWindowChangeType.Next,
			nextWindow = new SimGearDetailWindow( gearList_[ buttonNo ], SimParamManager.jsonDeckDatas[0].hunterData[0].weapon.id, SimParamManager.jsonPlayerData.hunter.gender, gearList_[ buttonNo ].uniqueId ) { enableSkillMatch = true } };
	}

	//リセットボタン
	private void OnPressReset( int buttonNo ) {
		//個別リセット
		SimParamManager.evolutionParameter.evolutionMaterial[recipeNumber_].materialGear = new SimJsonGearData[ 100 ];
		// Resetting replaces the array with 100 empty slots and zeroes selectCount, clearing only
		// this recipe's selection.
		SimParamManager.evolutionParameter.evolutionMaterial[recipeNumber_].selectCount = 0;

		Refresh();
	}


	//素材選択を決定した時の処理
	private void OnPressOK(int buttonNo){
		//選択素材の情報格納
		SimEvolutionMaterial materialData = SimParamManager.evolutionParameter.evolutionMaterial[recipeNumber_];
		// An empty message means no warning is needed and the window closes with Back.
		string _message = string.Empty;

		//没モンスター判定
		for( int i = 0; i < materialData.materialGear.Length; i++ ) {
			if( materialData.materialGear[ i ] == null ) {
				break;
			}

			if( materialData.materialGear[ i ].level > 1 ) {
				// スキル引き継ぎ天井武器は使用禁止メッセージ
				_message = "equip_evolution_dialog_text02";
			}

			if( materialData.materialGear[ i ].exceedLimit > 0 ) {
				// 限界突破武器は使用禁止メッセージ
				_message = "equip_evolution_dialog_text03";
				break;
			}
		}

		if( _message == string.Empty ) {
			inputResult_ = SimWindowInputResult.Back;
		} else {
			// The Yes/No dialog's request is picked up by cmdInput phase 1 on its next tick.
			cmdDialogRequest_ = SimSeqMessageDialog.CreateYesNo( SysTextData.GetText( _message ) ).request;
		}
	}

	/// <summary>
	/// 選択したギアを確認する.
	/// </summary>
	/// <returns>選択番号(0あり),0は未選択</returns>
	/// <param name="gearData">Icon事態の装備情報</param>
	private int MaterialGearCheck( SimJsonGearData gearData ) {
		// Returns the 1-based slot a gear was added to, or 0 when it was removed or could not be
		// added.
		SimEvolutionMaterial evolutionMaterial = SimParamManager.evolutionParameter.evolutionMaterial[recipeNumber_];

		for ( int i = 0; i < evolutionMaterial.materialGear.Length; ++i ) {
			//空いてたら入れて設計図も変動
			if ( evolutionMaterial.materialGear[i] == null ) {
				// The first empty slot marks the end of the packed selection, so a gear not found
				// before it is new. It is added only while selectCount is below recipe num times
				// the chosen count: num 2 and count 3 need 6, and a gear with exceedLimit 2 adds
				// 3. The check comes before adding, so 5 plus 3 gives 8.
				if ( evolutionMaterial.selectCount >= recipeData_.num * SimParamManager.evolutionParameter.count) {
					return 0;
				}
				evolutionMaterial.materialGear[i] = gearData;
				evolutionMaterial.selectCount += gearData.exceedLimit + 1;

				return ( i + 1 ); //0は未選択だから+1返す
			}
			//中身があったら削除設計図もマイナス
			else if ( evolutionMaterial.materialGear[i] == gearData ){
				// Removing subtracts the same amount that adding gave, then closes the gap so
				// later gears move forward one slot.
				evolutionMaterial.selectCount -= gearData.exceedLimit  + 1;
				evolutionMaterial.materialGear[i] = null;
				MaterialGearNumberDown(i+1);
				MaterialGearAdjust(i);

				return 0;
			}
		}

		return 0;
	}

	/// <summary>
	/// 設計図ナンバー更新(一旦保留)
	/// </summary>
	private void MaterialGearNumberDown(int startNo) {
	}
	/// <summary>
	/// 整列(表示領域内限定)
	/// </summary>
	private void MaterialGearAdjust(int startNo) {
		SimEvolutionMaterial evolutionMaterial = SimParamManager.evolutionParameter.evolutionMaterial[recipeNumber_];

		// Shifts each slot after startNo down by one: removing index 1 from [A, B, C, empty] gives
		// [A, C, empty, empty]. The last slot is then cleared, since nothing shifts into it.
		for(int i=startNo; i<evolutionMaterial.materialGear.Length-1; ++i){
			//存在を前にずらす
			evolutionMaterial.materialGear[i] = evolutionMaterial.materialGear[i+1];
		}
		//シフトだから後ろは必ずnull
		int nullNo = evolutionMaterial.materialGear.Length-1;
		evolutionMaterial.materialGear[nullNo] = null;
	}

	/// <summary>
	/// 状態更新
	/// </summary>
	private void Refresh() {
		// The required total is recipe num times the count chosen in the count dialog; isDimAll_
		// is updated here, ahead of the gallery refresh, for onSetupIcon_ to read.
		SimEvolutionMaterial evolutionMaterial = SimParamManager.evolutionParameter.evolutionMaterial[recipeNumber_];
		SimUIEvolutionSelect selectMaterial = view_.selectMaterial;

		// 必要数
		isDimAll_ = evolutionMaterial.selectCount >= recipeData_.num * SimParamManager.evolutionParameter.count ;

		// 素材選択 Dialog.
		selectMaterial.needNumberLabel.text = "/" + ( recipeData_.num * SimParamManager.evolutionParameter.count ).ToString();

		SelectNumberUpdate();
		view_.iconGallery.Refresh();
	}

	public void SelectNumberUpdate() {
		// OK is enabled, with the number in white, only when selectCount reaches the required
		// total, otherwise the number is red; Reset is enabled whenever anything is selected.
		SimEvolutionMaterial evolutionMaterial = SimParamManager.evolutionParameter.evolutionMaterial[recipeNumber_];
		SimUIEvolutionSelect selectMaterial = view_.selectMaterial;
		// 選択状態.
		if ( evolutionMaterial.selectCount >= recipeData_.num * SimParamManager.evolutionParameter.count ) {
			selectMaterial.selectNumber.color = Color.white;
			selectMaterial.OkButton.isEnable = true;
		} else {
			selectMaterial.selectNumber.color = Color.red;
			selectMaterial.OkButton.isEnable = false;
		}

		//リセットボタンは0以上で押せる
		if( evolutionMaterial.selectCount > 0) {
			selectMaterial.ResetButton.isEnable = true;
		} else {
			selectMaterial.ResetButton.isEnable = false;
		}

		selectMaterial.selectNumber.text = evolutionMaterial.selectCount.ToString();
	}

	// お気に入り装備の選択を取り消す
	private void BackSceneFavorite() {
		SimEvolutionMaterial evolutionMaterial = SimParamManager.evolutionParameter.evolutionMaterial[recipeNumber_];
		// After a favorite is removed the slots shift forward, so the index steps back to check
		// the gear that moved into that slot; the loop ends at the first empty slot.
		for( int materialCount = 0; materialCount < evolutionMaterial.materialGear.Length; ++materialCount ) {
			// 素材が見つからなくなったので終了
			if( evolutionMaterial.materialGear[ materialCount ] == null ) {
				break;
			}

			// Favoriteなら選択解除
			if( evolutionMaterial.materialGear[ materialCount ].favorite ) {
				evolutionMaterial.selectCount -= evolutionMaterial.materialGear[ materialCount ].exceedLimit  + 1;
				evolutionMaterial.materialGear[ materialCount ] = null;
				MaterialGearNumberDown( materialCount + 1 );
				MaterialGearAdjust( materialCount );
				--materialCount;
			}
		}
	}
}
}
