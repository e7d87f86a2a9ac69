/*
 * Runs the orb evolution window: it creates the view, allocates the static orbEvoParam that holds
 * per-recipe material selections, and drives a phase-based cmdInput state machine. Button
 * callbacks only record an inputResult_ or a dialog request; cmdInput polls these and then leaves
 * the window, confirms and sends the evolution request, or sends a time-short request. After a
 * successful response it refetches equip and item data and updates local gold or item counts. It
 * then returns to phase 0 to show the item-get dialog for the evolved orb.
 * SimParamManager.isOrbCreate and shortTimeType are shared flags that steer which branch phases 0
 * and 1 take.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimOrbEvolutionWindow : SimWindowBase
	{	
		/// <summary>
		/// Selection state for one evolution; material has one entry per recipe line, in recipe
		/// order, so its indexes match the material panel's buttons.
		/// </summary>
		public class SimOrbEvolutionParame
		{
			public class EvolutionMaterial
			{
				public int selectCount;
				/// <summary>
				/// Holds up to MATERIAL_MAX chosen orbs; requestOrbStrength reads it only up to the
				/// first null.
				/// </summary>
				public SimJsonOrbData[] materialOrb;
			
				public EvolutionMaterial()
				{
					materialOrb = new SimJsonOrbData[MATERIAL_MAX];
				}
			}
		
			public EvolutionMaterial[] 	material;
			public int					selectCount;
			public SimJsonOrbData		originalOrb;
		}

		/// <summary>
		/// Static, so the view and the material panel read the same selections; OnInitialize
		/// replaces it each time the window is initialized.
		/// </summary>
		public static SimOrbEvolutionParame		orbEvoParam									{get;set;}

		const int MATERIAL_MAX = 10;
		/// <summary>
		/// Set after a successful evolution, so the next pass through phase 0 opens the item-get
		/// dialog instead of accepting input again.
		/// </summary>
		private bool					isStrength;

		/// <summary>
		/// Gold cost captured when the request is built; it is deducted locally only after a
		/// successful request with shortTimeType 0.
		/// </summary>
		private int						strGold_;
		private SimOrbEvolutionView 			view_;

		private SimWindowInputResult			inputResult_;

		private SysCommandRequest				cmdRequest_;
		private SysCommandRequest				cmdDialogRequest_;

		private SimJsonOrbData				orbData_;
		private SimJsonOrbData				evoOrbData_;

		private SimSeqHttpRequestOrbEvolution	orbEvolutionRequest_;
		private SimSeqHttpRequestGetEquipData	equipData_;
		private SimSeqHttpRequestItemGet		itemData_;

		private bool							isBookmark_;
		private bool							isBaseChange_;


		public SimOrbEvolutionWindow(SimJsonOrbData orbData, bool isBookmark = false, bool isChange = true)
		{
			orbData_				= orbData;
			isBookmark_				= isBookmark;
			isBaseChange_			= isChange;
		}
		public override SimViewBase OnInitialize()
		{
			//ウィンドウタイトルを、「オーブ進化」に設定
			menuTitle 			= SysTextData.GetText("equip_orb_evolution_check");
			// Cleared so that phase 1 does not send a short request left over from earlier.
			SimParamManager.shortTimeType = 0;

			view_				= new SimOrbEvolutionView(orbData_, isBaseChange_);

			orbEvoParam				= new SimOrbEvolutionParame();
			orbEvoParam.originalOrb	= orbData_;
			orbEvoParam.material		= new SimOrbEvolutionParame.EvolutionMaterial[orbData_.GetBaseData().evolution.recipe.Length];
			orbEvoParam.selectCount 	= 0;
			int i;
			for (i = 0; i < orbData_.GetBaseData().evolution.recipe.Length; i++)
			{
				orbEvoParam.material[i] = new SimOrbEvolutionParame.EvolutionMaterial();
				orbEvoParam.material[i].materialOrb = new SimJsonOrbData[MATERIAL_MAX];
	            orbEvoParam.material[i].selectCount = 0;
			}

			evoOrbData_				= null;
			isStrength					= false;

			return view_;
		}

		public override void cmdInput()
		{
			// Cases entered through goto set phase themselves, because goto does not change it.
			switch(phase)
			{
				case 0:
				phase = 0;
				inputResult_ = null;
				cmdRequest_ = null;
				cmdDialogRequest_ = null;
				if (isStrength)
				{
					// Reached through phase 200, which ends input with this result.
					inputResult_ = new SimWindowInputResult(){changeType = SimWindowChangeType.Open, nextWindow = new SimItemGetDialogWindow(0, evoOrbData_, false, true)};
					isStrength = false;
					goto case 200;
				}
				// While isOrbCreate is set, phase 400 leaves the screen instead of registering
				// callbacks.
				if (SimParamManager.isOrbCreate)
				{
					goto case 400;
				}
				addCallback_();
				SimUIManager.BeginAcceptButtonPress();
				phase++;
				break;
				
			case 1:
				// A non-zero shortTimeType is sent as the request type and is checked before any
				// dialog request or button result.
				if (SimParamManager.shortTimeType != 0)
				{
					requestOrbStrength(SimParamManager.shortTimeType);
					removeCallback_();
					SimUIManager.EndAcceptButtonPress();
					goto case 100;
				}
				else
				{
					if (cmdDialogRequest_ != null)
					{
						phase = 300;
						removeCallback_();
						SimUIManager.EndAcceptButtonPress();
						// phase is set to 300 first, so the increment lands on 301, where the
						// dialog result is read.
						WaitRequest(cmdDialogRequest_);
						phase++;
					}
					else
					{
						if (inputResult_ == null)
						{
							inputResult_ = SimUIManager.inputResult;
							if (inputResult_ == null) return;
						}

						// After an evolution, a Back from a window opened through a bookmark
						// becomes a Bookmark change.
						if (SimParamManager.isOrbCreate && inputResult_.changeType == SimWindowChangeType.Back &&
							isBookmark_)
						{
							inputResult_ = new SimWindowInputResult(){changeType = SimWindowChangeType.Bookmark};
						}

						removeCallback_();
						SimUIManager.EndAcceptButtonPress();
						Done(inputResult_);
					}
				}
				break;

			case 100:
				phase = 100;
				WaitRequest(cmdRequest_);
				phase++;
				break;

			case 101:
				// If the request is done, resCode chooses success or failure. If it is not done, a
				// non-null result ends input; otherwise phase stays at 101 and is checked again on
				// the next call.
				inputResult_ = cmdRequest_.result as SimWindowInputResult;

				SysCommandRequest request = orbEvolutionRequest_.request;
				if (request.isDone && orbEvolutionRequest_.resCode == 0)
				{
					evoOrbData_ = orbEvolutionRequest_.jsonResult.orb;

					equipData_ = new SimSeqHttpRequestGetEquipData();
					goto case 102;
				}
				else if (request.isDone && orbEvolutionRequest_.resCode != 0)
				{
					// A failed request clears the short type and returns to phase 0, which
					// registers the callbacks again.
					SimParamManager.shortTimeType = 0;
					goto case 0;
				}
				else
				{
					if (inputResult_ != null)
					{
						Done(inputResult_);
					}
					break;
				}

			case 102:
				phase = 102;
				// Stays in 102 until the equip data request finishes.
				if (!equipData_.request.isDone) break;

				SimParamManager.jsonEquipDatas = equipData_.jsonResult;

				equipData_ = null;

				// A normal evolution spends the captured gold; a short one spends items or rainbow
				// gear through ItemUpDate.
				if (SimParamManager.shortTimeType == 0)
				{
					SimParamManager.jsonHome.userParam.gold -= strGold_;
					SimUserParamUtil.ApplyToUI();
				}
				else
				{
					ItemUpDate();
				}

				isStrength = true;
				SimParamManager.isOrbCreate = true;

				itemData_ = new SimSeqHttpRequestItemGet();
				phase = 103;
				break;

			case 103:
				phase = 103;
				if (!itemData_.request.isDone) break;

				if (itemData_.isSuccess == true) {
					SimParamManager.jsonItemGet = itemData_.jsonResult;
					itemData_ = null;
				}
				// Phase 0 now sees isStrength and opens the item-get dialog; itemData_ is kept
				// when the fetch did not succeed.
				goto case 0;

			case 200:
				phase = 200;
				removeCallback_();

				SimUIManager.EndAcceptButtonPress();
				if (inputResult_ != null)
				{
					Done(inputResult_);
				}
				break;

			case 300:
				phase = 300;
				removeCallback_();
				SimUIManager.EndAcceptButtonPress();
				WaitRequest(cmdDialogRequest_);
				phase++;
				break;

			case 301:
				// Result 2 sends the request with type 0, result 1 returns to phase 0, and any
				// other value leaves phase at 301, so the result is read again on the next call.
				int td = (int)cmdDialogRequest_.result;
				if(td == 2)
				{
					requestOrbStrength();
					goto case 100;
				}
				else if (td == 1)
				{
					goto case 0;
				}
				else
				{
					break;
				}

			case 400:
				phase = 400;

				// When the evolved orb is found in no gear's orb list and the window came from a
				// bookmark, a confirm dialog is shown before leaving.
				if (GetOrbData(evoOrbData_.uniqueId) == null && isBookmark_) {
					WaitSequence(
					 SimSeqMessageDialog.CreateConfirm(
					 SysTextData.GetText("equip_dialog_rarity_over"), SysUIPanelId.Dialog));
				}

				OrbBackScene();

				if (inputResult_ != null)
				{
					Done(inputResult_);
				}

				break;
			default:
				break;
			}
		}

		public override void cmdShow()
		{
			SimWindowChangeType changeType = (SimWindowChangeType)args[0];
			// On Back the view is refreshed, because the selections in orbEvoParam may have
			// changed while another window was open.
			if (changeType == SimWindowChangeType.Back)
			{
				view_.UpdateView(orbData_);
			}
			SimUIManager.ticker.Setup(10126);
			SelfCommand(base.cmdShow, args[0]);
			Done();
		}

		private void addCallback_()
		{
			view_.strengthButton.startButton.onPressOn += OnPressStart;
			view_.strengthButton.changeButton.onPressOn += OnPressChange;
			view_.strengthButton.shortOneButton.onPressOn += OnPressShort;
			view_.strengthButton.shortTwoButton.onPressOn += OnPressShort;
			view_.orbStrength.detailButton.onPressOn += OnPressDetail;
			view_.orbStrength.afterDetailButton.onPressOn += OnPressAfterDetail;

			// buttonNo is set to the recipe index, which OnPressMaterialSelect uses to read the
			// recipe; orb icons exist only for orb lines, hence the null check.
			for(int i = 0; i < orbData_.GetBaseData().evolution.recipe.Length; i++)
			{
				view_.orbMaterial.materialButton[i].buttonNo = i;
				view_.orbMaterial.materialButton[i].onPressOn += OnPressMaterialSelect;

				if(view_.orbMaterial.orbIcon[i] != null)
				{
					view_.orbMaterial.orbIcon[i].button.buttonNo = i;
					view_.orbMaterial.orbIcon[i].button.onPressOn += OnPressMaterialSelect;
				}
			}
		}
		
		/// <summary>
		/// Must mirror addCallback_, so handlers are not added twice when phase 0 runs again.
		/// </summary>
		private void removeCallback_()
		{
			view_.strengthButton.startButton.onPressOn -= OnPressStart;
			view_.strengthButton.changeButton.onPressOn -= OnPressChange;
			view_.strengthButton.shortOneButton.onPressOn -= OnPressShort;
			view_.strengthButton.shortTwoButton.onPressOn -= OnPressShort;
			view_.orbStrength.detailButton.onPressOn -= OnPressDetail;
			view_.orbStrength.afterDetailButton.onPressOn -= OnPressAfterDetail;

			for(int i = 0; i < orbData_.GetBaseData().evolution.recipe.Length; i++)
			{
				view_.orbMaterial.materialButton[i].onPressOn -= OnPressMaterialSelect;
				if(view_.orbMaterial.orbIcon[i] != null)
				{
					view_.orbMaterial.orbIcon[i].button.onPressOn -= OnPressMaterialSelect;
				}
			}
		}

		void OnPressStart(int buttonNo)
		{
			// Only stores the dialog request; phase 1 sees it is non-null and waits on it.
			cmdDialogRequest_ = SimSeqMessageDialog.CreateYesNo( SysTextData.GetText("equip_dialog_check_evolution") , SysUIPanelId.Dialog).request;
}

		void OnPressChange(int buttonNo)
		{
			inputResult_	= new SimWindowInputResult();
			inputResult_.changeType = SimWindowChangeType.Back;
		}

		void OnPressShort(int buttonNo)
		{
			SimJsonOrbEvolutionBaseData evolution = orbData_.GetBaseData().evolution;
			inputResult_	= new SimWindowInputResult();
			inputResult_.changeType = SimWindowChangeType.Open;
			inputResult_.nextWindow = new SimTimeShortDialogWindow (evolution.shortRecipe, SimShortTimeCategory.OrbEvolution);
			// Cleared so that phase 1 takes the input-result branch and opens this dialog window.
			SimParamManager.shortTimeType = 0;
		}

		void OnPressMaterialSelect(int buttonNo)
		{
			int materialId = orbData_.GetBaseData().evolution.recipe[buttonNo].itemId;

			// Only orb lines open the selection window; other item types have nothing to choose.
			if(SimItemUtil.GetItemType(materialId) != SimItemType.Orb) return;

			inputResult_ 			= new SimWindowInputResult();
			inputResult_.changeType = SimWindowChangeType.Next;
			inputResult_.nextWindow = new SimOrbEvoMaterialSelectWindow(orbData_, buttonNo);
		}

		/// <summary>
		/// Builds the target list from each material with a non-zero selection count, writing each
		/// unique id followed by a comma; ids 11 and 12 give "11,12,". type is 0 from the
		/// confirm-dialog path and shortTimeType from the short path.
		/// </summary>
		void requestOrbStrength(int type = 0)
		{
			orbEvolutionRequest_ = null;
			string target = string.Empty;

			foreach (SimOrbEvolutionParame.EvolutionMaterial material in orbEvoParam.material)
			{
				if (material.selectCount == 0) continue;
				
				int j;
				for (j = 0; j < material.materialOrb.Length; j++)
				{
					if (material.materialOrb[j] == null) break;
					target += material.materialOrb[j].uniqueId + ",";
				}
			}

			orbEvolutionRequest_ = new SimSeqHttpRequestOrbEvolution();
			orbEvolutionRequest_.uniqueId		= orbData_.uniqueId;
			orbEvolutionRequest_.target			= target;
			orbEvolutionRequest_.type			= type;

			// phase 100 waits on cmdRequest_.
			cmdRequest_		= orbEvolutionRequest_.request;
			strGold_		= orbData_.GetBaseData().evolution.gold;
		}

		/// <summary>
		/// Searches the orbs of every gear in jsonEquipDatas and returns the first with a matching
		/// unique id, or null.
		/// </summary>
		private SimJsonOrbData GetOrbData(long uniqueId)
		{
			foreach (SimJsonGearData data in SimParamManager.jsonEquipDatas.gear) {
				foreach (SimJsonOrbData orb in data.orb) {
					if (orb.uniqueId == uniqueId) {
						return orb;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Applies a short evolution's cost locally. With shortTimeType 2, the rainbowNum cost
		/// comes off cp, then off free rainbow gear first and paid for the rest: with 3 free and a
		/// cost of 5, paid drops by 2 and free becomes 0. In that case the item id stays at its
		/// initial value; otherwise the short recipe's item and count are used. Either way, the
		/// first matching entry in jsonItemGet.items is reduced by the cost.
		/// </summary>
		private void ItemUpDate() {
			SimJsonOrbEvolutionBaseData evolution = orbData_.GetBaseData().evolution;

			int itemNum = 10000002;
			int cp = evolution.shortRecipe.rainbowNum;
			if (SimParamManager.shortTimeType == 2) {
				SimParamManager.jsonHome.userParam.cp -= cp;
				if(SimParamManager.jsonHome.userParam.rainbowGearFree >= cp)
				{
					SimParamManager.jsonHome.userParam.rainbowGearFree = SimParamManager.jsonHome.userParam.rainbowGearFree - cp;
				}
				else
				{
					SimParamManager.jsonHome.userParam.rainbowGearPaid 
					= SimParamManager.jsonHome.userParam.rainbowGearPaid - (cp - SimParamManager.jsonHome.userParam.rainbowGearFree);
					SimParamManager.jsonHome.userParam.rainbowGearFree = 0;
				}
				SimUserParamUtil.ApplyToUI();
			} else {
				itemNum = evolution.shortRecipe.itemId;
				cp = evolution.shortRecipe.num;
			}
			for (int i=0; i<SimParamManager.jsonItemGet.items.Length; i++) {
				if (SimParamManager.jsonItemGet.items[i].id == itemNum) 
				{
					SimParamManager.jsonItemGet.items[i].num -= cp;
					break;
				}
			}
		}

		/// <summary>
		/// Bookmark when the window came from a bookmark, Back otherwise.
		/// </summary>
		private void OrbBackScene() {
				if(isBookmark_) {
					inputResult_ = new SimWindowInputResult();
					inputResult_.changeType = SimWindowChangeType.Bookmark;
				} else {
					inputResult_	= new SimWindowInputResult();
					inputResult_.changeType = SimWindowChangeType.Back;
				}
		}

		void OnPressDetail(int buttonNo)
		{
			inputResult_			= new SimWindowInputResult();
			inputResult_.changeType = SimWindowChangeType.Open;
			inputResult_.nextWindow = new SimOrbProfileDialogWindow(orbData_);
		}

		void OnPressAfterDetail(int buttonNo)
		{
			// Does nothing when the orb has no evolution data.
			if(orbData_.GetBaseData().evolution == null) return;

			inputResult_			= new SimWindowInputResult();
			inputResult_.changeType = SimWindowChangeType.Open;
			// Opens the profile for the orb id held in the evolution data.
			inputResult_.nextWindow = new SimOrbProfileDialogWindow(orbData_.GetBaseData().evolution.orbId, 1);
		}
	}
}
