/*
 * Runs the delivery confirmation dialog for gear held in SimParamManager.deliveryParameter. The
 * window type is chosen from that parameter, and the view is created and filled with the expected
 * gains. cmdInput then waits for OK, Cancel or Escape. OK sends a sell request; after a zero
 * response code it fetches equipment data, adds the gold and medals, resets deck slots that held
 * the sold gear, and replaces the shared delivery parameter. Cancel zeroes the package counts.
 * Either path ends by playing the window animation in reverse before Done.
 */
using UnityEngine;

namespace Simulation
{
	public class SimDeliveryDialogWindow : SimWindowBase
	{
		private SimDeliveryDialogView view_ = null;

		private SimWindowInputResult inputResult_ = null;

		private DRAROTEC.SysCommandRequest cmdRequest_ = null;
		
		private SimSeqHttpRequestGetEquipData equipData_ = null;
		
		/// <summary>
		/// Chosen once in OnInitialize and reused by cmdCreate and OnPressOk, so the dialog's form
		/// and its sell path always agree.
		/// </summary>
		private SimDeliveryDialogView.WindowType windowType_;
		
		/// <summary>
		/// Kept after the sell request finishes so GoldUpdate can read its sellReward list.
		/// </summary>
		private SimSeqHttpRequestGearSell sellRequest_;

		override public SimViewBase OnInitialize()
		{
			windowType_ = GetWindowType();
			view_ = new SimDeliveryDialogView(windowType_);
			return view_;
		}

		override public void cmdCreate()
		{
			switch(phase)
			{
				case 0:
					phase++;
					break;
				// The view runs its own phased cmdCreate under WaitCommand, and this window moves
				// to phase 2 only after that finishes.
				case 1:
					WaitCommand(view_, view_.cmdCreate);
					phase++;
					break;
				// Reached only after the view has built deliveryWindow; the labels show the gains
				// held in deliveryParameter before any sale happens.
				case 2:
					view_.deliveryWindow.gainGoldLabel.text = SimParamManager.deliveryParameter.gainGold.ToString();
					view_.deliveryWindow.gainHunterMedalLabel.text = SimParamManager.deliveryParameter.gainMedal.ToString();
					view_.deliveryWindow.gainRewardLabel.text = SimParamManager.deliveryParameter.gainReward.ToString();
					view_.deliveryWindow.warningLabel.gameObject.SetActive(IsDeliveryRarityWarning());
					// Only the Rare form gets the gear icons, and only the Package form gets the
					// per-category counts.
					if (windowType_ == SimDeliveryDialogView.WindowType.Rare)
					{
						view_.deliveryWindow.SetDeliveryGearIcon(SimParamManager.deliveryParameter.deliveryGear);
					}
					if (windowType_ == SimDeliveryDialogView.WindowType.Package)
					{
						view_.deliveryWindow.SetDeliveryPackageText(
							SimParamManager.deliveryParameter.commonCount,SimParamManager.deliveryParameter.unCommonCount,SimParamManager.deliveryParameter.rareCount //1～3は追加
							,SimParamManager.deliveryParameter.sRareCount, SimParamManager.deliveryParameter.ssRareCount, SimParamManager.deliveryParameter.sssRareCount //4,5,6は追加
							,SimParamManager.deliveryParameter.expGearCount//ギアexp
							,SimParamManager.deliveryParameter.sellGearCount//売る
							,SimParamManager.deliveryParameter.evoGearCount//エボ中
							,SimParamManager.deliveryParameter.breedGearCount
							);
						
					}
					
					Done();
					break;
			}
		}

		override public void cmdInput()
		{
		    switch(phase)
		    {
		        // Clears the result and request left from an earlier try. Phase 0 is also
		        // re-entered after a failed sell response.
		        case 0:
		            phase = 0;
		            inputResult_ = null;
		            cmdRequest_ = null;
		
		            addCallback_();
		
		            SimUIManager.BeginAcceptButtonPress();
		            phase++;
		            break;
		
		        case 1:
		            // Escape sets a Close result right away, so the same call falls through below,
		            // removes the callbacks and starts the closing animation.
		            if (Input.GetKeyDown(KeyCode.Escape))
		            {
		                OnPressCansel(0);
		            }
		
		            // Set by OnPressOk once a request has been built. When no gear is listed,
		            // requestSell leaves it null and the dialog keeps waiting.
		            if (cmdRequest_ != null)
		            {
		                goto case 100;
		            }
		
		            if (inputResult_ == null)
		            {
		                // A result may come from outside the button callbacks through
		                // SimUIManager; with none yet, polling continues on the next call.
		                inputResult_ = SimUIManager.inputResult;
		                if (inputResult_ == null)
		                {
		                    break;
		                }
		            }
		
		            removeCallback_();
		
		            SimUIManager.EndAcceptButtonPress();
		
		            if (inputResult_.changeType == SimWindowChangeType.Close)
		            {
		                phase = 200;
		                break;
		            }
		
		            Done(inputResult_);
		            break;
		
		        // phase is set here because this case is also reached by goto from case 1, where
		        // phase is still 1.
		        case 100:
		            phase = 100;
		            removeCallback_();
		
		            SimUIManager.EndAcceptButtonPress();
		
		            WaitRequest(cmdRequest_);
		            phase++;
		            break;
		
		        //通信の終了待ち
		        case 101:
		            // Polls until the sell request completes.
		            if (cmdRequest_.isDone == false)
		            {
		                break;
		            }
		
		            //閉じるの通信完了
		            if (SimHttpUtil.GetResCode(cmdRequest_) == 0)
		            {
						// A zero response code counts as success; the new equipment request is
						// polled in case 102. Any other code sends phase back to 0, which
						// registers the callbacks again so the user can retry.
						equipData_ = new SimSeqHttpRequestGetEquipData();
		            }
		            else
		            {
		                phase = 0;
		                break;
		            }
		            goto case 102;
		
		        case 102:
		                // Also entered by goto from 101, so phase is fixed here for the polls that
		                // follow.
		                phase = 102;
		                if (equipData_ != null)
		                {
		                    if (!equipData_.request.isDone)
		                    {
		                        break;
		                    }
		                    // GoldUpdate replaces deliveryParameter and sets a Close inputResult_,
		                    // so the check below always starts the closing animation after a sale.
		                    GoldUpdate();
		
		                    SimUserParamUtil.ApplyToUI();
							SimParamManager.jsonEquipDatas = equipData_.jsonResult;
							// The user's gear count is taken from the number of gear entries in
							// the freshly fetched equipment data.
							SimParamManager.jsonHome.userParam.gear = SimParamManager.jsonEquipDatas.gear.Length;
		                    equipData_ = null;
		                }
		
		                if (inputResult_ != null)
		                {
		                    if (inputResult_.changeType == SimWindowChangeType.Close)
		                    {
		                        phase = 200;
		                        break;
		                    }
		                    Done(inputResult_);
		                    break;
		                }
		
		            break;
		        // Plays the window animation backwards. Case 201 waits for it to stop before
		        // passing the result to Done.
		        case 200:
		            phase++;
					DRAROTEC.SysAnimationExtension.PlayReverse(view_.deliveryWindow.anime);
		            break;
		
		        case 201:
		            if (view_.deliveryWindow.anime.isPlaying == false)
		            {
		                Done(inputResult_);
		            }
		            break;
		    }

		}
		
		override public void cmdRelease()
		{
			// Pops the raycast priority for the dialog layer when the window is released.
			DRAROTEC.SysUIPanelManager.PopRaycastPriority(DRAROTEC.SysUILayerId.Dialog);
			Done();
		}
		private void addCallback_()
		{
			// Paired with removeCallback_; both are called on every path out of input waiting so
			// that handlers are not added twice on a retry.
			view_.deliveryWindow.OkButton.onPressOn += OnPressOk;
			view_.deliveryWindow.NoButton.onPressOn += OnPressCansel;
		}
		private void removeCallback_()
		{
			view_.deliveryWindow.OkButton.onPressOn -= OnPressOk;
			view_.deliveryWindow.NoButton.onPressOn -= OnPressCansel;
		}
		private void OnPressOk(int buttonNo)
		{
			// Normal and Rare sell the listed gear by unique id; Package sells by the prebuilt
			// packageString.
			if (windowType_ != SimDeliveryDialogView.WindowType.Package)
			{
				requestSell();
			}
			else
			{
				requestSellPackage();
			}			
		}
		
		private void OnPressCansel(int buttonNo)
		{
			// Besides closing the dialog, this zeroes every package count, so GetWindowType no
			// longer sees a package on the next open. deliveryGear and the gains stay as they are.
			inputResult_ = new SimWindowInputResult();
			inputResult_.changeType = SimWindowChangeType.Close;

			//キャンセルを押したので配送に行こうとしていた情報を初期化
			SimParamManager.deliveryParameter.commonCount = 0;
			SimParamManager.deliveryParameter.unCommonCount = 0;
			SimParamManager.deliveryParameter.rareCount = 0;
			SimParamManager.deliveryParameter.sRareCount = 0;
			SimParamManager.deliveryParameter.ssRareCount = 0;
			SimParamManager.deliveryParameter.sssRareCount = 0;
			SimParamManager.deliveryParameter.expGearCount = 0;
			SimParamManager.deliveryParameter.sellGearCount = 0;
			SimParamManager.deliveryParameter.evoGearCount = 0;
			SimParamManager.deliveryParameter.breedGearCount = 0;
			
		}
		
//配送するギアにレア以上があるかを返すメソッド
		private bool IsDeliveryRarityWarning() 
		{
			//配送するギアで高レアが含まれているかを判定
			foreach (SimJsonGearData delGear in SimParamManager.deliveryParameter.deliveryGear) 
			{
				// A null entry marks the end of the listed gear, so later slots are not checked.
				if (delGear == null) 
				{
					break;
				}

				SimJsonGearBaseData baseData = SimBaseDataUtil.GetBaseData(delGear);
				// Rarity 4 or above turns on the warning label; the first match returns true.
				if(baseData.rarity >= 4)
				{
					return true;
				}
			}
			return false;
		}
		private void requestSell()
		{
			sellRequest_ = null;
			
			// Builds a comma-separated list of unique ids with a trailing comma, stopping at the
			// first null. For ids 11 and 42 it gives "11,42,".
			string target = string.Empty;
			foreach (SimJsonGearData delGear in SimParamManager.deliveryParameter.deliveryGear) 
			{
				if (delGear == null) 
				{
					break;
				}
				target = target + delGear.uniqueId.ToString() + ",";
			}
			
			// With no listed gear, no request is made and cmdRequest_ stays null.
			if (target != string.Empty) 
			{
				sellRequest_ = new SimSeqHttpRequestGearSell();
				sellRequest_.target = target;
				cmdRequest_ = sellRequest_.request;
			}
		}
		
		//パッケージは決め打ちなので配送ギアが無いときだけ呼ばれる
		private void requestSellPackage()
		{
			sellRequest_ = null;

			// Always sends a request, even if packageString is empty.
			sellRequest_ = new SimSeqHttpRequestGearSell();
			sellRequest_.target = SimParamManager.deliveryParameter.packageString;
			cmdRequest_ = sellRequest_.request;

		}

		/// <summary>
		/// Runs DeckParamUpdate before deliveryParameter is replaced, because it walks the old
		/// deliveryGear list. The saved gainMedal survives into the new parameter, while gainGold
		/// resets to 0.
		/// </summary>
		private void GoldUpdate()
		{
			/** HomeのmedalもJSONで上書きされるので、売却で得たメダルの数を一旦保存しておく */
			int gainMedalTemp = SimParamManager.deliveryParameter.gainMedal;

			/** デッキ情報の更新 */
			DeckParamUpdate();

			// Adds gold and medals to the local home data. A later JSON overwrite of home data
			// would replace these values, which is why gainMedal is kept.
			SimParamManager.jsonHome.userParam.gold += SimParamManager.deliveryParameter.gainGold;
			SimParamManager.jsonHome.userParam.coin += SimParamManager.deliveryParameter.gainMedal;
			
			inputResult_ = new SimWindowInputResult();
			inputResult_.changeType = SimWindowChangeType.Close;
			
			// Starts the next delivery with ten empty gear slots; the null entries end every loop
			// over deliveryGear at once.
			SimDeliveryParameter deliveryParam = new SimDeliveryParameter();
			deliveryParam.deliveryGear = new SimJsonGearData[10];
			deliveryParam.gainGold = 0;
			deliveryParam.gainMedal = gainMedalTemp;
			deliveryParam.rewardData = null;
			deliveryParam.isDelivery = true;
			SimParamManager.deliveryParameter = deliveryParam;

			// Each reward except item 10000003 overwrites rewardData and gainReward, so the last
			// one wins. With rewards of 5 and then 2, gainReward ends at 2.
			if(sellRequest_.jsonResult.sellReward != null)
			{
				foreach(SimJsonRewardData rewardData in sellRequest_.jsonResult.sellReward)
				{
					//メダルは報酬として扱わないのでとばす
					if (rewardData.itemId == 10000003)
					{
						continue;
					}

					SimParamManager.deliveryParameter.rewardData = rewardData;
					SimParamManager.deliveryParameter.gainReward = rewardData.num;
				}
			}
		}

		/** デッキ情報を更新 ( ギアの配備情報 ) */
		private void DeckParamUpdate() {
			// Each listed gear is checked against every deck until the first null entry.
			foreach (SimJsonGearData delGear in SimParamManager.deliveryParameter.deliveryGear) 
			{
				if (delGear == null) 
				{
					break;
				}
				checkEquipHunter(delGear);
			}

			// Runs after the deck slots change, so the player's hunter follows the current deck's
			// first hunter.
			changePlayerHunter();
		}

		/** デッキ切り替え時のプレイヤー表示の自動変更 */
		private void changePlayerHunter() {
			int nowDeckNo = SimParamManager.jsonHome.userParam.deckNo;
			// deckNo is 1-based. With deckNo 2, deck index 1 is read, and its hunterData[0]
			// becomes the player hunter if it differs.
			if(SimParamManager.jsonDeckDatas[nowDeckNo-1].hunterData[0] != SimParamManager.jsonPlayerData.hunter){
				SimParamManager.jsonPlayerData.hunter = SimParamManager.jsonDeckDatas[nowDeckNo-1].hunterData[0];
			}
		}

		/** 売却対象のギアを装備しているデッキのギアを初期値に変更する */
		private void checkEquipHunter(SimJsonGearData gearData) {
			// Compares the sold gear's uniqueId with each hunter's weapon, helmet, armor and
			// gauntlet.
			for (int i = 0 ; i < SimParamManager.jsonDeckDatas.Length; i++)
			{

				for (int j = 0 ; j < SimParamManager.jsonDeckDatas[i].hunterData.Length; j++)
				{

					//weapon
					if (SimParamManager.jsonDeckDatas[i].hunterData[j].weapon.uniqueId == gearData.uniqueId) 
					{
						initEquip(SimParamManager.jsonDeckDatas[i].hunterData[j], SimParamManager.jsonDeckDatas[i].hunterData[j].weapon, j);
						// The break leaves the hunter loop, so once a slot in a deck matches, no
						// later hunters in that deck are checked for this gear.
						break;
					}
					//helmet
					else if (SimParamManager.jsonDeckDatas[i].hunterData[j].helmet.uniqueId == gearData.uniqueId) 
					{
						initEquip(SimParamManager.jsonDeckDatas[i].hunterData[j], SimParamManager.jsonDeckDatas[i].hunterData[j].helmet, j);
						break;
					}
					//armor
					else if (SimParamManager.jsonDeckDatas[i].hunterData[j].armor.uniqueId == gearData.uniqueId) 
					{
						initEquip(SimParamManager.jsonDeckDatas[i].hunterData[j], SimParamManager.jsonDeckDatas[i].hunterData[j].armor, j);
						break;
					}
					//gauntlet
					else if (SimParamManager.jsonDeckDatas[i].hunterData[j].gauntlet.uniqueId == gearData.uniqueId) 
					{
						initEquip(SimParamManager.jsonDeckDatas[i].hunterData[j], SimParamManager.jsonDeckDatas[i].hunterData[j].gauntlet, j);
						break;
					}

				}
			}

		}

		/// <summary>
		/// The slot to reset comes from the sold gear's base type, not from the field that matched.
		/// Nothing changes if no base data is found.
		/// </summary>
		private void initEquip(SimJsonHunterData hunterData, SimJsonGearData gearData,int positionId) {
			SimJsonGearBaseData baseData = SimBaseDataUtil.GetBaseData(gearData);
			if (baseData == null) {
				return;
			}

			//weapon
			if (baseData.type >= 110)
			{
				// Base types of 110 and above count as weapons. The default weapon id depends on
				// the hunter position: 1 gives 1130000000, 2 gives 1140000000, and any other
				// position gives 1110000000.
				int weaponId = 1110000000;
				if(positionId == 1)
				{
					weaponId = 1130000000;
				}else if(positionId == 2)
				{
					weaponId = 1140000000;
				}

				// The slot gets a new gear object with uniqueId 0 and a fixed id, as the helmet,
				// armor and gauntlet branches below also do.
				hunterData.weapon = null;
				hunterData.weapon = new SimJsonGearData();
				hunterData.weapon.id = weaponId;
				hunterData.weapon.uniqueId = 0;
			}
			//helmet
			else if (baseData.type == 101)
			{
				hunterData.helmet = null;
				hunterData.helmet = new SimJsonGearData();
				hunterData.helmet.id = 1010000000;
				hunterData.helmet.uniqueId = 0;
			}
			//armor
			else if (baseData.type == 102)
			{
				hunterData.armor = null;
				hunterData.armor = new SimJsonGearData();
				hunterData.armor.id = 1020000000;
				hunterData.armor.uniqueId = 0;
			}
			//gauntlet
			else if (baseData.type == 103)
			{
				hunterData.gauntlet = null;
				hunterData.gauntlet = new SimJsonGearData();
				hunterData.gauntlet.id = 1030000000;
				hunterData.gauntlet.uniqueId = 0;
			}

		}

		/// <summary>
		/// 配送リストに入っているギアのレアリティによって表示を変える
		/// </summary>
		private SimDeliveryDialogView.WindowType GetWindowType()
		{
			SimDeliveryDialogView.WindowType tmpWType = SimDeliveryDialogView.WindowType.Normal;
			// Rare applies when any listed gear before the first null has rarity 4 or more.
			if(SimParamManager.deliveryParameter.deliveryGear != null)
			{
				foreach(SimJsonGearData delGear in SimParamManager.deliveryParameter.deliveryGear)
				{
					if(delGear == null)
					{
						break;
					}
					SimJsonGearBaseData baseData = SimBaseDataUtil.GetBaseData(delGear);
					if (baseData.rarity >= 4)
					{
						tmpWType = SimDeliveryDialogView.WindowType.Rare;
					}
				}
			}
			
			// Sums every package count. For example, 2 common plus 1 rare gives 3.
			int tmpTotalCount = //1～3は追加
				SimParamManager.deliveryParameter.commonCount + SimParamManager.deliveryParameter.unCommonCount
				+SimParamManager.deliveryParameter.rareCount + SimParamManager.deliveryParameter.sRareCount
				+ SimParamManager.deliveryParameter.ssRareCount + SimParamManager.deliveryParameter.sssRareCount
				+SimParamManager.deliveryParameter.expGearCount
				+SimParamManager.deliveryParameter.sellGearCount
				+SimParamManager.deliveryParameter.evoGearCount
				+SimParamManager.deliveryParameter.breedGearCount;
			
			// Any positive total makes the form Package, even when Rare was found above.
			if (tmpTotalCount > 0)
			{
				tmpWType = SimDeliveryDialogView.WindowType.Package;
			}
			
			return tmpWType;
		}

	}
}
