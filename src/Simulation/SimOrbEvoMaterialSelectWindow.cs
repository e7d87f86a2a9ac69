/*
 * Lets the player pick material orbs for one evolution recipe of a given orb, and stores the picks
 * in the shared SimOrbEvolutionWindow.orbEvoParam.material entry for that recipe. sort_ filters
 * the owned orb list down to eligible materials. Each icon tap goes through MaterialOrbCheck,
 * which adds or removes the orb and keeps the picks packed at the front of the slot array. Refresh
 * recomputes the counter, the dimming flag and the button states, then redraws the icons, and
 * onSetupIcon_ reads the slots to number each pick. cmdInput is a phase machine that waits for
 * button input, a sort dialog, or a Yes/No confirmation raised by OnPressOK before it finishes.
 */
using UnityEngine;

// 進化素材選択ウィンドウ
namespace Simulation
{
	public class SimOrbEvoMaterialSelectWindow : SimWindowBase
	{
		/// <summary>
		/// The orb being evolved. Its base data supplies the recipe (required count, item id and
		/// level), and its uniqueId is left out of the material list.
		/// </summary>
		private SimJsonOrbData orbData_;
		/// <summary>
		/// Used as an index into both the base data's evolution.recipe array and the shared
		/// orbEvoParam.material array, so both must have an entry at this index.
		/// </summary>
		private int recipeNumber_;
		private SimOrbSelectViewFast view_;
		private SimWindowInputResult inputResult_;
		private SimSeqSortDialog sortDialog_;
		/// <summary>
		/// Pending Yes/No confirmation from OnPressOK. While it is non-null, cmdInput phase 1
		/// switches to the confirmation phases.
		/// </summary>
		private DRAROTEC.SysCommandRequest cmdDialogRequest_;
		private SimSortInfo sortInfo_;
		private SimSeqHttpRequestGetEquipData equipData_;
		/// <summary>
		/// True once selectCount has reached the recipe's required count. Refresh sets it before
		/// the view redraws, so onSetupIcon_ sees the current value.
		/// </summary>
		private bool isDimAll_;
		private SimJsonGearData[] gearList_;
		// コンストラクタ
		public SimOrbEvoMaterialSelectWindow(SimJsonOrbData orbData, int recipeNum)
		{
			orbData_ = orbData;
			recipeNumber_ = recipeNum;
		}
		// 初期化
		public override SimViewBase OnInitialize()
		{
			sortInfo_ = SimSortMemorize.Load(SimSortOccasion.OrbEvolutionMaterialSelect);
			menuTitle = DRAROTEC.SysTextData.GetText("equip_material_select_title");
			view_ = new SimOrbSelectViewFast(6);
			return view_;
		}
		// 生成
		public override void cmdCreate()
		{
			switch(phase)
			{
			case 0:
				// 画面生成
				WaitCommand(view_, view_.cmdCreate);
				++phase;
				break;
			case 1:
				// The icon setup hook is attached before sort_ and Refresh, so the first draw
				// already shows pick numbers and dimming.
				view_.onSetupIcon += onSetupIcon_;
				sort_();
				Refresh();
				view_.selectMaterial.detailLabel.text = DRAROTEC.SysTextData.GetText("equip_orb_material_text");
				Done();
				break;
			}
		}
		// 入力
		public override void cmdInput()
		{
			switch(phase)
			{
			case 0:
			// Re-entry point for a No answer and for a sort dialog closed without a result. It
			// clears pending state, refreshes, restores the gallery depth that a long press
			// lowered to -100, and hooks the callbacks again.
			Prepare:
				phase = 0;
				inputResult_ = null;
				sortDialog_ = null;
				cmdDialogRequest_ = null;
				Refresh();
				view_.iconGallery.simScrollView.scrollView.panel.depth = DRAROTEC.SysUIPanelManager.GetPanel(view_.panelId).panel.depth + 1;
				addCallback_();
				SimUIManager.BeginAcceptButtonPress();
				++phase;
				break;
			case 1:
				// ボタンが押されるまで待つ
				if(sortDialog_ != null)
				{
					goto case 200;
				}
				if(cmdDialogRequest_ != null)
				{
					// 捨てメッセージ待ち
					goto case 100;
				}
				else
				{
					if(inputResult_ == null)
					{
						inputResult_ = SimUIManager.inputResult;
						if(inputResult_ == null)
						{
							return;
						}
						// A Back press runs the same check as OK, so leaving with over-level
						// materials picked also asks for confirmation. If no confirmation is
						// needed, OnPressOK replaces the result with SimWindowInputResult.Back.
						if(inputResult_.changeType == SimWindowChangeType.Back)
						{
							OnPressOK(0);
							if(cmdDialogRequest_ != null)
							{
								goto case 100;
							}
							
						}
					}
					// Callbacks are unhooked before finishing, so taps cannot change the selection
					// after the result is handed back.
					removeCallback_();
					SimUIManager.EndAcceptButtonPress();
					Done(inputResult_);
				}
				break;
			case 100:
				// 捨てメッセージ
				phase = 100;
				removeCallback_();
				SimUIManager.EndAcceptButtonPress();
				WaitRequest(cmdDialogRequest_);
				++phase;
				break;
			case 101:
				// 捨てメッセージリクエストの解決待ち
				phase = 101;
				// Yes closes the window as Back, and No returns to Prepare with the picks kept.
				// Any other value leaves phase at 101, so the result is checked again on the next
				// call.
				int result = (int)cmdDialogRequest_.result;
				if(result == (int)DRAROTEC.SysDialogResult.Yes)
				{
					// はい
					inputResult_ = new SimWindowInputResult();
					inputResult_.changeType = SimWindowChangeType.Back;
					goto case 102;
				}
				else if(result == (int)DRAROTEC.SysDialogResult.No)
				{
					// いいえ
					goto Prepare;
				}
				break;
			case 102:
				phase = 102;
				Done(inputResult_);
				break;
			case 200:
				phase = 200;
				removeCallback_();
				SimUIManager.EndAcceptButtonPress();
				WaitSequence(sortDialog_);
				++phase;
				break;
			case 201:
				// A null result from the sort dialog means it closed without choosing a window, so
				// input resumes at Prepare.
				inputResult_ = lastRequest.result as SimWindowInputResult;
				// ソートダイアログを閉じる
				DestroySortDialog();
				if(inputResult_ != null)
				{
					Done(inputResult_);
				}
				else
				{
					goto Prepare;
				}
				break;
			}
		}
		// 開く
		public override void cmdShow()
		{
			SimUIManager.ticker.Setup(10079);
			SelfCommand(base.cmdShow, args[0]);
			Done();
		}
		// 表示時の情報セット
		private void onSetupIcon_(int num, SimUICommonIcon icon)
		{
			icon.orbIcon.showLack = false;
			icon.orbIcon.selection = 0;
			// Each pick's position in materialOrb becomes its 1-based badge number. For example,
			// an orb stored in slot 2 shows selection 3, and an orb not found keeps 0.
			for(int i=0; i< SimOrbEvolutionWindow.orbEvoParam.material[recipeNumber_].materialOrb.Length; i++)
			{
				if(icon.orbIcon.orbData == SimOrbEvolutionWindow.orbEvoParam.material[recipeNumber_].materialOrb[i])
				{
					icon.orbIcon.selection = i+1;
				}
			}
			// Once the recipe is full, every unpicked icon is dimmed while picked ones stay
			// normal.
			icon.button.isDim = isDimAll_ && icon.orbIcon.selection == 0;
		}
		// ボタンのコールバック追加
		private void addCallback_()
		{
			view_.buttonSort.button.onPressOn += OnPressSortButton;	// ソートボタン
			view_.selectMaterial.ResetButton.onPressOn += OnPressReset; // リセット
			view_.selectMaterial.OkButton.onPressOn += OnPressOK; // OK
			// アイコンギャラリー
			view_.iconGallery.onClick += OnPressIcon;
			view_.iconGallery.onLongTap += OnLongPressIcon;
		}
		// ボタンのコールバック削除
		private void removeCallback_()
		{
			view_.buttonSort.button.onPressOn -= OnPressSortButton;	// ソートボタン
			view_.selectMaterial.ResetButton.onPressOn -= OnPressReset; // リセット
			view_.selectMaterial.OkButton.onPressOn -= OnPressOK; // OK
			// アイコンギャラリー
			view_.iconGallery.onClick -= OnPressIcon;
			view_.iconGallery.onLongTap -= OnLongPressIcon;
		}
		// ソートボタンを押した時
		private void OnPressSortButton(int buttonNo)
		{
			CreateSortDialog();
		}
		// ソートダイアログの作成
		private void CreateSortDialog()
		{
			if(sortDialog_ != null)
			{
				return;
			}
			// Only one sort dialog exists at a time. It is told of gallery size changes until
			// DestroySortDialog unhooks it.
			sortDialog_ = new SimSeqSortDialog(sortInfo_, SimSortDialogType.Orb, view_.iconGalleryNum);
			sortDialog_.OnSortInfoChange += onSortInfoChange_;
			view_.OnIconGalleryNumChange += sortDialog_.SetIconGalleryNum;
		}
		// ソートダイアログの破棄
		private void DestroySortDialog()
		{
			if(sortDialog_ == null)
			{
				return;
			}
			sortDialog_.OnSortInfoChange -= onSortInfoChange_;
			view_.OnIconGalleryNumChange -= sortDialog_.SetIconGalleryNum;
			sortDialog_ = null;
		}
		// ソート情報が変わった時
		private void onSortInfoChange_(SimSortInfo sortInfo)
		{
			// The new sort settings are kept and the list is refiltered at once, while the dialog
			// is still open.
			sortInfo_ = sortInfo;
			sort_();
		}
		// オーブアイコンを押した時
		private void OnPressIcon(int buttonNo)
		{
			// The gallery button number is used as an index into the full owned-orb list.
			SimJsonOrbData equipData = SimParamManager.jsonEquipDatas.orb[buttonNo];
			MaterialOrbCheck(equipData);
			Refresh();
		}
		// オーブアイコンを長押しした時
		private void OnLongPressIcon(int buttonNo)
		{
			// The gallery is pushed below other panels before the profile dialog opens, and
			// Prepare restores the depth afterwards.
			view_.iconGallery.simScrollView.scrollView.panel.depth = -100;
			inputResult_ = new SimWindowInputResult
				{
					changeType = SimWindowChangeType.Open,
					nextWindow = new SimOrbProfileDialogWindow(SimParamManager.jsonEquipDatas.orb[buttonNo]),
				};
		}
		// リセットボタンを押した時
		private void OnPressReset(int buttonNo)
		{
			// Reset replaces the slots with a fresh array of 10 empty entries and zeroes the
			// count.
			SimOrbEvolutionWindow.orbEvoParam.material[recipeNumber_].materialOrb = new SimJsonOrbData[10];		//最大10宝珠
			SimOrbEvolutionWindow.orbEvoParam.material[recipeNumber_].selectCount = 0;
			Refresh();
		}
		// OKボタンを押した時
		private void OnPressOK(int buttonNo)
		{
			// Scans the packed picks up to the first empty slot. If any pick's level is above the
			// recipe level, it asks for confirmation; otherwise it finishes as Back. Example:
			// recipe level 3 with picks at levels 3 and 5 triggers the dialog, because 5 > 3.
			SimJsonRecipeData data = SimBaseDataUtil.GetBaseData(orbData_).evolution.recipe [recipeNumber_];
			SimOrbEvolutionWindow.SimOrbEvolutionParame.EvolutionMaterial materialParam = SimOrbEvolutionWindow.orbEvoParam.material [recipeNumber_];
			string text = string.Empty;
			for(int i = 0; i < materialParam.materialOrb.Length; i ++)
			{
				if(materialParam.materialOrb[i] == null)
				{
					break;
				}
				if(materialParam.materialOrb[i].level > data.level)
				{
					// 現在所持している進化アイテムが進化先生成宝珠の進化素材レベルより高い場合
					text = "equip_evolution_dialog_text02";
					break;
				}
			}
			if(text == string.Empty)
			{
				inputResult_ = SimWindowInputResult.Back;
			}
			else
			{
				// ダイアログを出して「OK」を押せば捨てる。「キャンセル」していたら何もしない
				cmdDialogRequest_ = SimSeqMessageDialog.CreateYesNo(DRAROTEC.SysTextData.GetText(text), DRAROTEC.SysUIPanelId.Dialog).request;
			}
		}
		// 進化素材選別の表示更新
		private int MaterialOrbCheck(SimJsonOrbData orbData)
		{
			SimOrbEvolutionWindow.SimOrbEvolutionParame.EvolutionMaterial orbEvoReciepe = SimOrbEvolutionWindow.orbEvoParam.material[recipeNumber_];
			// Picks are packed from index 0, so the first empty slot marks the end of the picks
			// and any match is found before it.
			for(int i = 0; i < orbEvoReciepe.materialOrb.Length; i++)
			{
				// 未選択の出現したら
				if(orbEvoReciepe.materialOrb[i] == null)
				{
					// 選択完了してたら終了
					if(orbEvoReciepe.selectCount >= SimBaseDataUtil.GetBaseData(orbData_).evolution.recipe[recipeNumber_].num)
					{
						return 0;
					}
					orbEvoReciepe.materialOrb[i] = orbData;
					orbEvoReciepe.selectCount ++;
					return i + 1;
				}
				// 選択中のオーブが押されていたら
				else if(orbEvoReciepe.materialOrb[i] == orbData)
				{
					// Removing an orb frees its slot and shifts later picks down one place.
					// Example: slots [A, B, C, empty] with B removed at index 1 become [A, C,
					// empty, empty], and selectCount drops from 3 to 2.
					orbEvoReciepe.selectCount --;
					// 素材から外す
					orbEvoReciepe.materialOrb[i] = null;
					MaterialGearNumberDown(i+1);
					MaterialGearAdjust(i);
					return 0;
				}
				
			}

			// Reached only when every slot is filled and the orb is not among them.
			return 0;
		}
		// 装備数を下げる
		private void MaterialGearNumberDown(int startNo)
		{
		}
		// ギヤを詰める
		private void MaterialGearAdjust(int startNo)
		{
			// Moves each slot after startNo one place toward the front and empties the last slot,
			// which closes the gap and keeps the picks packed.
			SimOrbEvolutionWindow.SimOrbEvolutionParame.EvolutionMaterial orbEvoReciepe = SimOrbEvolutionWindow.orbEvoParam.material[recipeNumber_];
			for(int i=startNo; i < orbEvoReciepe.materialOrb.Length-1; i++)
			{
				orbEvoReciepe.materialOrb[i] = orbEvoReciepe.materialOrb[i + 1];
			}
			int lastIndex = orbEvoReciepe.materialOrb.Length - 1;
			orbEvoReciepe.materialOrb[lastIndex] = null;
			
		}
		// 画面を更新する
		private void Refresh()
		{
			SimOrbEvolutionWindow.SimOrbEvolutionParame.EvolutionMaterial orbEvoReciepe = SimOrbEvolutionWindow.orbEvoParam.material[recipeNumber_];
			SimJsonRecipeData data = SimBaseDataUtil.GetBaseData(orbData_).evolution.recipe [recipeNumber_];
			isDimAll_ = orbEvoReciepe.selectCount >= data.num;
			view_.selectMaterial.selectNumber.text = orbEvoReciepe.selectCount.ToString();
			// The counter reads as count over required, for example "2" followed by "/3".
			view_.selectMaterial.needNumberLabel.text = "/" + data.num;
			SelectNumberUpdate();
			view_.Refresh();
		}
		// 選択数アップデート
		public void SelectNumberUpdate()
		{
			SimOrbEvolutionWindow.SimOrbEvolutionParame.EvolutionMaterial orbEvoReciepe = SimOrbEvolutionWindow.orbEvoParam.material[recipeNumber_];
			SimUIEvolutionSelect selectMateria = view_.selectMaterial;
			SimJsonRecipeData data = SimBaseDataUtil.GetBaseData(orbData_).evolution.recipe [recipeNumber_];
			// OK is enabled only once selectCount reaches the recipe's num, and the counter stays
			// red until then. Reset needs at least one pick.
			if(orbEvoReciepe.selectCount >= data.num)
			{
				selectMateria.selectNumber.color = Color.white;
				selectMateria.OkButton.isEnable = true;
			}
			else
			{
				selectMateria.selectNumber.color = Color.red;
				selectMateria.OkButton.isEnable = false;
			}
			if(orbEvoReciepe.selectCount > 0)
			{
				selectMateria.ResetButton.isEnable = true;
			}
			else
			{
				selectMateria.ResetButton.isEnable = false;
			}
			selectMateria.selectNumber.text = orbEvoReciepe.selectCount.ToString();
		}
		// ソートする
		private void sort_()
		{
			// An orb is kept only if it is not the orb being evolved, has the recipe's itemId, is
			// at least the recipe level, and CheckEquipOrb returns null for it. Example: a recipe
			// with itemId 5 and level 3 hides an id-5 orb at level 2.
			SimJsonRecipeData recipeData = SimBaseDataUtil.GetBaseData(orbData_).evolution.recipe [recipeNumber_];
			view_.Sort(SimParamManager.jsonEquipDatas.orb, sortInfo_, true, orbData => {
				if(orbData_.uniqueId == orbData.uniqueId)
				{
					return false;
				}
				if(recipeData.itemId != orbData.id || recipeData.level > orbData.level)
				{
					// 進化先クリスタルIDが違う || レベルが低い素材は表示しない
					return false;
				}
				if(view_.CheckEquipOrb(orbData.uniqueId) != null)
				{
					// 装備中もしくは付け替え予定・削除予定リストで指定されている宝珠は表示しない
					return false;
				}
				return true;
			});
		}
	}
}
