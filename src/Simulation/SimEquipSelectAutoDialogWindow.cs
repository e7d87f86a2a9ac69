/*
 * Runs the automatic equipment selection dialog and rewrites the three hunters of the deck passed
 * to the constructor in place. A phase-driven input loop either takes a quick attribute button,
 * which fixes the other conditions, or opens a detail dialog whose hunter, attribute, weapon and
 * style settings are copied into the four condition fields. AutoDeckEdit then ranks qualifying
 * weapons (Power styles) or armor (HP style) into a top three. SetExclusionHunter splices back the
 * current gear of hunters left out of the hunter condition. SetStrongProtect then fills each
 * included hunter's other slots in turn, refusing any unique piece already present in the deck.
 */
using UnityEngine;

namespace Simulation
{
	/// <summary>
	/// 決定ダイアログのウィンドウクラス。
	/// </summary>
	public class SimEquipSelectAutoDialogWindow : SimWindowBase
	{
		/// <summary>
		/// Default for SetStrongProtect's weaponType. While it holds, slot 1 is filled with armor
		/// and weapons are filtered out. Any other value is used as the default weapon id for slot
		/// 1, and armor is filtered out instead.
		/// </summary>
		private const int SELECT_WEAPON = 99;

        /// <summary>
        /// 武器種データのパック
        /// </summary>
        private class StrongGearIdData
        {
            /// <summary>
            /// ギアＩＤ
            /// </summary>
            public int id;

            /// <summary>
            /// ギアユニークＩＤ
            /// </summary>
            public long uniqueId;

            /// <summary>
            /// コンストラクタ
            /// </summary>
            public StrongGearIdData(int Id, long UniqueId)
            {
                // A uniqueId of 0 marks an entry that holds only a default id and no specific
                // piece; the ranking, exclusion and compaction code all test for 0 this way.
                id = Id;
                uniqueId = UniqueId;
            }
        }

		/// <summary>
		/// These conditions are set by SetCondition from a quick button or copied by
		/// SetConditionDetail. Hunter, attribute and weapon are read as bit flags; style is
		/// compared with ==.
		/// </summary>
		private SimEquipAutoSelectHunter hunterCondition_;
		private SimEquipAutoSelectAttribute attributeCondition_;
		private SimEquipAutoSelectWeapon weaponCondition_;
		private SimEquipAutoSelectStyle styleCondition_;
        /// <summary>
        /// Edited in place: AutoDeckEdit writes into its three hunterData entries, and
        /// SetExclusionHunter and SetProtectGear read the current gear from it.
        /// </summary>
        private SimJsonDeckData deckData_;

        private SimEquipSelectAutoDialogView view_;
		/// <summary>
		/// Handed to Done when the window closes; every closing branch sets it to a Close change
		/// type before the final animation wait.
		/// </summary>
		private SimWindowInputResult inputResult_;

        /// <summary>
        /// 配送条件保存データ
        /// </summary>
        private SimPackageDeliveryCondition condition_;

		/// <summary>
		/// コンストラクタ。
		/// </summary>
		public SimEquipSelectAutoDialogWindow ( SimJsonDeckData deckData  ) : base ()
		{
            deckData_ = deckData;
		}
	

		/// <summary>
		/// 初期化アクション。
		/// </summary>
		/// <returns>
		/// 初期化で生成したビューを返す。
		/// </returns>
		public override SimViewBase OnInitialize ()
		{
			view_ = new SimEquipSelectAutoDialogView ();
            // Fills condition_ by reference while the view is being set up.
            SimDeliveryMemorize.Load(ref condition_);
			return view_;
		}


		/// <summary>
		/// 生成時に実行されるコマンド。
		/// コマンドは終了時にDone()を実行しなければならない。
		/// </summary>
		public override void cmdCreate ()
		{
			// Phase 1 passes the view's cmdCreate to WaitCommand and advances; phase 2 then
			// completes the create step with Done(null).
			switch ( phase )
			{
				case 0:
					{
						phase = 1;
					}
					break;

				case 1:
					{
						WaitCommand(view_, view_.cmdCreate);

						phase = 2;
					}
					break;

				case 2:
					{
						// ウィンドウ完了.
						this.Done ( null );	

					}
					break;
			}
		}

		/// <summary>
		/// リザルト待ちに実行されるコマンド。
		/// ここに来る前にリスナが登録されている事。
		/// </summary>
		public override void cmdInput ()
		{
			// Two dialogs share this state machine. Phases 0, 1, 100 and 101 drive and close the
			// main dialog, 200 to 202 swap to the detail dialog, 300 and 301 take its input, and
			// 400 and 401 close it. Each closing branch starts the reverse animation, sets the
			// Close result and steps to the x01 phase. That phase returns on every call until the
			// animation stops, then calls Done.
			switch ( phase )
			{
				case 0:
				{
					phase = 0;
					inputResult_ = null;

					// The main dialog starts accepting button presses; phase 1 then polls it on
					// every call.
					view_.dialog.BeginAcceptButtonPress();

					
					phase = 1;
				}
				break;
					
				case 1:
				{
					// Close button or Escape: setting 100 and then incrementing lands on 101
					// directly, so the reverse animation started here is not restarted by case
					// 100.
					if ( view_.dialog.isClose ||
						UnityEngine.Input.GetKeyDown( KeyCode.Escape ) ) // 戻る.
					{
						// とじる.
						phase = 100;
						DRAROTEC.SysUIUtil.PlayReverse( view_.dialog.anim, "" );
						inputResult_ = new SimWindowInputResult();
						inputResult_.changeType = SimWindowChangeType.Close;
						
						++phase;
                    }
                    else if (view_.dialog.selectNo > -1)
                    {
                        // Index 5 opens the detail dialog. Indices 0 to 4 map to Fire, Water,
                        // Wood, Light and Dark through SetCondition(selectNo + 1); for example, 2
                        // becomes 3 and selects Wood.
                        if (view_.dialog.selectNo == 5)
                        {
                            // Ends on 201 after the main dialog's reverse animation starts; 201
                            // waits for it to finish before showing the detail dialog.
                            phase = 200;
                            DRAROTEC.SysUIUtil.PlayReverse(view_.dialog.anim, "");
                            ++phase;
                            break;
                        }

                        // The quick choice is applied to the deck at once, before the close
                        // animation starts.
                        SetCondition(view_.dialog.selectNo + 1);
                        AutoDeckEdit();

                        // とじる.
                        phase = 100;
                        DRAROTEC.SysUIUtil.PlayReverse(view_.dialog.anim, "");
                        inputResult_ = new SimWindowInputResult();
                        inputResult_.changeType = SimWindowChangeType.Close;

                        ++phase;
                    }
					else if( inputResult_ != null )
					{
						// 次へ遷移.
						view_.dialog.EndAcceptButtonPress();
						phase = 100;
					}
				}
				break;

				// Reached from phase 1's last branch. It starts the reverse animation and moves to
				// the wait in 101.
				case 100:
				{
					phase = 100;
					DRAROTEC.SysUIUtil.PlayReverse( view_.dialog.anim, "" );
					inputResult_ = new SimWindowInputResult();
					inputResult_.changeType = SimWindowChangeType.Close;
					
					++phase;
				}
				break;

				case 101:
				{
					// Returns without advancing while the close animation plays, so Done runs on a
					// later call.
					if( view_.dialog.anim.isPlaying )return;
					Done( inputResult_ );
					
				}
				break;

                case 200:
                    {
                        phase = 200;
                        DRAROTEC.SysUIUtil.PlayReverse(view_.dialog.anim, "");
                        ++phase;
                    }
                    break;

                case 201:
                    {
                        if (view_.dialog.anim.isPlaying) return;

                        // The detail dialog object is activated only after the main dialog's
                        // reverse animation has ended, and then it plays forward.
                        view_.detailDialog.gameObject.SetActive(true);
                        DRAROTEC.SysUIUtil.PlayForward(view_.detailDialog.anim, "");
                        ++phase;
                    }
                    break;

                 case 202:
                    {
                        if (view_.detailDialog.anim.isPlaying) return;

                        // Input is taken only after the detail dialog's opening animation ends.
                        phase = 300;

                    }
                    break;

                case 300:
                    {
                        phase = 300;
                        inputResult_ = null;

                        // Stops the main dialog's button handling and starts the detail dialog's,
                        // so from 301 on only the detail dialog responds.
                        view_.dialog.EndAcceptButtonPress();
                        view_.detailDialog.BeginAcceptButtonPress();
                        phase = 301;
                    }
                    break;

                case 301:
                    {
                        if (view_.detailDialog.isClose ||
                        UnityEngine.Input.GetKeyDown(KeyCode.Escape)) // 戻る.
                        {
                            // とじる.
                            phase = 400;
                            DRAROTEC.SysUIUtil.PlayReverse(view_.detailDialog.anim, "");
                            inputResult_ = new SimWindowInputResult();
                            inputResult_.changeType = SimWindowChangeType.Close;

                            ++phase;
                        }
                        else if (view_.detailDialog.isOK)
                        {
                            // OK copies all four conditions from the detail dialog, including the
                            // style, which decides in AutoDeckEdit whether weapons or armor are
                            // ranked.
                            SetConditionDetail();
                            AutoDeckEdit();

                            // とじる.
                            phase = 400;
                            DRAROTEC.SysUIUtil.PlayReverse(view_.detailDialog.anim, "");
                            inputResult_ = new SimWindowInputResult();
                            inputResult_.changeType = SimWindowChangeType.Close;

                            ++phase;
                        }
                        else if (inputResult_ != null)
                        {
                            // 次へ遷移.
                            view_.detailDialog.EndAcceptButtonPress();
                            phase = 400;
                        }
                    }
                    break;

                case 400:
                    {
                        phase = 400;
                        DRAROTEC.SysUIUtil.PlayReverse(view_.detailDialog.anim, "");
                        inputResult_ = new SimWindowInputResult();
                        inputResult_.changeType = SimWindowChangeType.Close;

                        ++phase;
                    }
                    break;

                case 401:
                    {
                        // Same wait as phase 101, but for the detail dialog's animation.
                        if (view_.detailDialog.anim.isPlaying) return;
                        Done(inputResult_);
                    }
                    break;




            }
		}

		/// <summary>
		/// リザルト後に実行されるコマンド。
		/// </summary>
		public override void cmdRelease ()
		{
			// 終了処理.
			DRAROTEC.SysUIPanelManager.PopRaycastPriority( DRAROTEC.SysUILayerId.Dialog );
			
			// Runs after the dialog layer's raycast priority has been popped.
			this.Done ( null );
		}

        /// <summary>
        /// Takes the hunter, attribute, weapon and style settings as the detail dialog holds them
        /// when OK is seen.
        /// </summary>
        private void SetConditionDetail()
        {
            hunterCondition_ = view_.detailDialog.hunterCondition;
            attributeCondition_ = view_.detailDialog.attributeCondition;
            weaponCondition_ = view_.detailDialog.weaponCondition;
            styleCondition_ = view_.detailDialog.styleCondition;
        }

        /// <summary>
        /// Quick buttons pass 1 to 5. Any other number leaves attributeCondition_ at its previous
        /// value. Hunter and weapon are reset to All and style to Power, so a quick choice ranks
        /// weapons by SelectPower.
        /// </summary>
        private void SetCondition(int attributeNo)
        {
            switch (attributeNo)
            {
                case 1:
                    attributeCondition_ = SimEquipAutoSelectAttribute.Fire;
                    break;

                case 2:
                    attributeCondition_ = SimEquipAutoSelectAttribute.Water;
                    break;

                case 3:
                    attributeCondition_ = SimEquipAutoSelectAttribute.Wood;
                    break;

                case 4:
                    attributeCondition_ = SimEquipAutoSelectAttribute.Light;
                    break;

                case 5:
                    attributeCondition_ = SimEquipAutoSelectAttribute.Dark;
                    break;
            }

            hunterCondition_ = SimEquipAutoSelectHunter.All;
            weaponCondition_ = SimEquipAutoSelectWeapon.All;
            styleCondition_ = SimEquipAutoSelectStyle.Power;
        }

        /// <summary>
        /// GearPower and Power both go through StrongDeckEdit and differ only in the ranking value.
        /// HP goes through StrongDeckEditBody. Any other style edits nothing, yet isAutoSelect is
        /// still set.
        /// </summary>
        private void AutoDeckEdit()
        {
            if (styleCondition_ == SimEquipAutoSelectStyle.GearPower ||
                styleCondition_ == SimEquipAutoSelectStyle.Power)
            {
                StrongDeckEdit();
            }
            else if (styleCondition_ == SimEquipAutoSelectStyle.HP)
            {
                StrongDeckEditBody();
            }

            SimEquipGearWindow.isAutoSelect = true;
        }

        /// <summary>
        /// Weapon-first rebuild. It picks the weapon list and merges in the excluded hunters'
        /// weapons. Then, for each included hunter, it clears the protectors and picks new ones
        /// matched to that hunter's weapon.
        /// </summary>
        private void StrongDeckEdit()
        {
            SimEquipSelectAutoDialogWindow.StrongGearIdData[] strongGearData;
            if (styleCondition_ == SimEquipAutoSelectStyle.GearPower)
            {
                strongGearData = SetStrongWeapon();
            }
            else 
            {
                strongGearData = SetStrongPowerWeapon();
            }

            // 110 makes SetExclusionHunter put back each excluded hunter's current weapon. Only
            // uniqueId is written to the deck, so the weapon id fields are not changed here.
            strongGearData = SetExclusionHunter(strongGearData, 110);
            deckData_.hunterData[0].weapon.uniqueId = strongGearData[0].uniqueId;
            deckData_.hunterData[1].weapon.uniqueId = strongGearData[1].uniqueId;
            deckData_.hunterData[2].weapon.uniqueId = strongGearData[2].uniqueId;

            // Clearing the included hunters' helmet, armor and gauntlet first frees those pieces.
            // SetProtectGear refuses any uniqueId still in the deck, so without this pass a
            // hunter's own current protectors could not be picked again.
            for (int i = 0; i < 3; i++)
            {
                if (CheckHunterCondition(i))
                {
                    continue;
                }

                deckData_.hunterData[i].helmet.id = 1010000000;
                deckData_.hunterData[i].helmet.uniqueId = 0;
                deckData_.hunterData[i].armor.id = 1020000000;
                deckData_.hunterData[i].armor.uniqueId = 0;
                deckData_.hunterData[i].gauntlet.id = 1030000000;
                deckData_.hunterData[i].gauntlet.uniqueId = 0;
            }

            // Hunters are filled in order 0 to 2, and each choice is written to the deck at once,
            // so protectors picked for an earlier hunter are refused for later ones. The reference
            // gear for matching is the weapon id ranked for that index.
            for (int i = 0; i < 3;i++ )
            {
                if (CheckHunterCondition(i))
                {
                    continue;
                }

                SimEquipSelectAutoDialogWindow.StrongGearIdData[] protectGearData = SetStrongProtect( strongGearData[i].id );
                deckData_.hunterData[i].helmet.id = protectGearData[0].id;
                deckData_.hunterData[i].helmet.uniqueId = protectGearData[0].uniqueId;
                deckData_.hunterData[i].armor.id = protectGearData[1].id;
                deckData_.hunterData[i].armor.uniqueId = protectGearData[1].uniqueId;
                deckData_.hunterData[i].gauntlet.id = protectGearData[2].id;
                deckData_.hunterData[i].gauntlet.uniqueId = protectGearData[2].uniqueId;
            }
        }

        /// <summary>
        /// Keeps a top three sorted by gearPower, highest first. Candidates are weapons (base type
        /// 110 or above) with purpose 1, a positive value in a selected attribute and a selected
        /// weapon type. Slots nothing fills keep their default id with uniqueId 0.
        /// </summary>
        private SimEquipSelectAutoDialogWindow.StrongGearIdData[] SetStrongWeapon()
        {
            SimEquipSelectAutoDialogWindow.StrongGearIdData[] strongGearData = new StrongGearIdData[3];
            strongGearData[0] = new StrongGearIdData(1110000000, 0);
            strongGearData[1] = new StrongGearIdData(1130000000, 0);
            strongGearData[2] = new StrongGearIdData(1140000000, 0);

            int[] gearPower = new int[3];
            foreach (SimJsonGearData jsonGear in SimParamManager.jsonEquipDatas.gear)
            {
                if ( SimBaseDataUtil.GetBaseData(jsonGear).type < 110 ||
                     SimBaseDataUtil.GetBaseData(jsonGear).purpose != 1 ||
                     !CheckAttributeGearPower(jsonGear) ||
                     !CheckWeaponType(jsonGear) )
                {
                    continue;
                }

                for (int j = 0; j < 3; j++)
                {
                    // The first slot whose power the candidate equals or beats takes it, and the
                    // lower entries shift down one, dropping the last. Example: powers [50,30,0]
                    // and a candidate of 40 stop at j=1, k=2 copies 30 down, giving [50,40,30].
                    // Empty slots hold power 0, so any candidate with non-negative power fills
                    // them.
                    if (jsonGear.gearPower >= gearPower[j])
                    {
                        bool match = false;
                        // A uniqueId already in the list stops the insertion, so a piece is not
                        // ranked twice. The check includes the uniqueId 0 of unfilled slots.
                        for (int k = 0; k < 3; k++)
                        {
                            if ( jsonGear.uniqueId == strongGearData[k].uniqueId)
                            {
                                match = true;
                            }
                        }
                        if (match)
                        {
                            break;
                        }

                        // Fields are copied rather than objects swapped, so each slot keeps its
                        // own StrongGearIdData instance.
                        for (int k = 2; k > j; k--)
                        {
                            gearPower[k] = gearPower[k - 1];
                            strongGearData[k].id = strongGearData[k - 1].id;
                            strongGearData[k].uniqueId = strongGearData[k - 1].uniqueId;

                        }
                        strongGearData[j].id = jsonGear.id;
                        strongGearData[j].uniqueId = jsonGear.uniqueId;
                        gearPower[j] = jsonGear.gearPower;
                        break;
                    }
                }
            }

            return strongGearData;
        }


        /// <summary>
        /// Same filter and insertion as SetStrongWeapon, ranked by SelectPower (power plus selected
        /// element values) instead of gearPower.
        /// </summary>
        private SimEquipSelectAutoDialogWindow.StrongGearIdData[] SetStrongPowerWeapon()
        {
            SimEquipSelectAutoDialogWindow.StrongGearIdData[] strongGearData = new StrongGearIdData[3];
            strongGearData[0] = new StrongGearIdData(1110000000, 0);
            strongGearData[1] = new StrongGearIdData(1130000000, 0);
            strongGearData[2] = new StrongGearIdData(1140000000, 0);

            int[] gearPower = new int[3];
            foreach (SimJsonGearData jsonGear in SimParamManager.jsonEquipDatas.gear)
            {
                if (SimBaseDataUtil.GetBaseData(jsonGear).type < 110 ||
                     SimBaseDataUtil.GetBaseData(jsonGear).purpose != 1 ||
                     !CheckAttributeGearPower(jsonGear) ||
                     !CheckWeaponType(jsonGear))
                {
                    continue;
                }

                for (int j = 0; j < 3; j++)
                {
                    if (SelectPower(jsonGear) >= gearPower[j])
                    {
                        bool match = false;
                        for (int k = 0; k < 3; k++)
                        {
                            if (jsonGear.uniqueId == strongGearData[k].uniqueId)
                            {
                                match = true;
                            }
                        }
                        if (match)
                        {
                            break;
                        }

                        for (int k = 2; k > j; k--)
                        {
                            gearPower[k] = gearPower[k - 1];
                            strongGearData[k].id = strongGearData[k - 1].id;
                            strongGearData[k].uniqueId = strongGearData[k - 1].uniqueId;

                        }
                        strongGearData[j].id = jsonGear.id;
                        strongGearData[j].uniqueId = jsonGear.uniqueId;
                        gearPower[j] = SelectPower(jsonGear);
                        break;
                    }
                }
            }

            return strongGearData;
        }

        /// <summary>
        /// Merges candidates with the current gear of hunters excluded by CheckHunterCondition, so
        /// each excluded hunter gets its own piece back at its index. gearType picks the deck slot
        /// read: 110 weapon, 101 helmet, 102 armor, 103 gauntlet. Candidates are changed in place,
        /// and the same array is returned.
        /// </summary>
        private SimEquipSelectAutoDialogWindow.StrongGearIdData[] SetExclusionHunter( SimEquipSelectAutoDialogWindow.StrongGearIdData[] gearIdData , int gearType)
        {
            SimEquipSelectAutoDialogWindow.StrongGearIdData[] tmpStrongGearData = new StrongGearIdData[3];
            tmpStrongGearData[0] = new StrongGearIdData(0, 0);
            tmpStrongGearData[1] = new StrongGearIdData(0, 0);
            tmpStrongGearData[2] = new StrongGearIdData(0, 0);

            bool flag = false;
            for (int i = 0; i < tmpStrongGearData.Length; i++)
            {
                if (CheckHunterCondition(i))
                {
                    switch (gearType)
                    {
                        case 110:
                            tmpStrongGearData[i] = new StrongGearIdData(deckData_.hunterData[i].weapon.id, deckData_.hunterData[i].weapon.uniqueId);
                            break;

                        case 101:
                            tmpStrongGearData[i] = new StrongGearIdData(deckData_.hunterData[i].helmet.id, deckData_.hunterData[i].helmet.uniqueId);
                            break;

                        case 102:
                            tmpStrongGearData[i] = new StrongGearIdData(deckData_.hunterData[i].armor.id, deckData_.hunterData[i].armor.uniqueId);
                            break;

                        case 103:
                            tmpStrongGearData[i] = new StrongGearIdData(deckData_.hunterData[i].gauntlet.id, deckData_.hunterData[i].gauntlet.uniqueId);
                            break;
                    }
                    flag = true;
                }
            }

            // With no excluded hunter, the candidates are returned untouched.
            if (!flag)
            {
                return gearIdData;
            }

            // Any candidate already worn by an excluded hunter is blanked to id 0 and uniqueId 0.
            // Included hunters' tmp entries are (0,0), so candidates with uniqueId 0 also get id 0
            // here.
            for (int i = 0; i < gearIdData.Length; i++)
            {
                for (int j = 0; j < tmpStrongGearData.Length; j++)
                {
                    if (gearIdData[i].uniqueId == tmpStrongGearData[j].uniqueId)
                    {
                        gearIdData[i].id = 0;
                        gearIdData[i].uniqueId = 0;
                    }
                }
            }

            // Shifts entries left over a slot with uniqueId 0, and CheckNamakura resets i to 0
            // while the first slot is empty and another is not. The last slot is copied from but
            // not cleared. Example: at i=0, [0,Y,Z] becomes [Y,Z,Z], and at i=1 Z is found and
            // nothing more moves.
            for (int i = 0; i < gearIdData.Length - 1; i++)
            {
                if (CheckNamakura(gearIdData))
                {
                    i = 0;
                }

                if (gearIdData[i].uniqueId == 0)
                {
                    for (int j = i; j < gearIdData.Length -1; j++)
                    {
                        gearIdData[j].id = gearIdData[j + 1].id;
                        gearIdData[j].uniqueId = gearIdData[j + 1].uniqueId;
                    }
                }
            }

            bool sortFlag = false;
            // For each excluded hunter, entries from its index shift down one (the last is
            // dropped) and its own gear goes in at that index. Example: hunter 1 excluded with
            // current W and candidates [A,B,C] gives [A,B,B], then [A,W,B], so hunter 0 gets A and
            // hunter 2 gets B.
            for (int i = 0; i < gearIdData.Length; i++ )
            {
                sortFlag = false;
                if (CheckHunterCondition(i))
                {
                    for (int j = 2; j > i; j-- )
                    {
                        gearIdData[j].id = gearIdData[j - 1].id;
                        gearIdData[j].uniqueId = gearIdData[j - 1].uniqueId;
                    }
                    sortFlag = true;
                }

                if (sortFlag)
                {
                    // Stores the tmp object itself in the returned array.
                    gearIdData[i] = tmpStrongGearData[i];
                }
            }

            return gearIdData;
        }

        /// <summary>
        /// True only when the first entry has uniqueId 0 and at least one entry does not. An
        /// all-empty array returns false, which keeps the compaction loop in SetExclusionHunter
        /// from resetting i forever.
        /// </summary>
        private bool CheckNamakura(SimEquipSelectAutoDialogWindow.StrongGearIdData[] gearIdData)
        {
            int uniqueZeroCount = 0;
            foreach (StrongGearIdData gear in gearIdData)
            {
                if (gear.uniqueId == 0)
                {
                    uniqueZeroCount++;
                }
            }

            if (gearIdData.Length == uniqueZeroCount)
            {
                return false;
            }

            if (gearIdData[0].uniqueId == 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// HP style mirrors StrongDeckEdit, with armor as the ranked slot. SetStrongHPBody's armor
        /// is merged with excluded hunters' current armor (102), and the uniqueIds are written to
        /// the deck. Then helmet, weapon and gauntlet are rebuilt for each included hunter.
        /// </summary>
        private void StrongDeckEditBody()
        {
            SimEquipSelectAutoDialogWindow.StrongGearIdData[] strongGearData ;
            strongGearData = SetStrongHPBody();

            strongGearData = SetExclusionHunter(strongGearData, 102);
            deckData_.hunterData[0].armor.uniqueId = strongGearData[0].uniqueId;
            deckData_.hunterData[1].armor.uniqueId = strongGearData[1].uniqueId;
            deckData_.hunterData[2].armor.uniqueId = strongGearData[2].uniqueId;

            // Default weapon id per hunter index, matching SetStrongWeapon's empty slots. Index 0
            // keeps this initial value, and 1 and 2 set theirs explicitly, so skipping an excluded
            // hunter does not shift them.
            int weaponId = 1110000000;
            for (int i = 0; i < 3; i++ )
            {
                if (CheckHunterCondition(i))
                {
                    continue;
                }

                if ( i == 1 )
                {
                    weaponId = 1130000000;
                }
                else if ( i == 2 )
                {
                    weaponId = 1140000000;
                }

                // Clearing helmet, weapon and gauntlet first lets SetProtectGear reuse them, as in
                // StrongDeckEdit.
                deckData_.hunterData[i].helmet.id = 1010000000;
                deckData_.hunterData[i].helmet.uniqueId = 0 ;
                deckData_.hunterData[i].weapon.id = weaponId;
                deckData_.hunterData[i].weapon.uniqueId = 0;
                deckData_.hunterData[i].gauntlet.id = 1030000000;
                deckData_.hunterData[i].gauntlet.uniqueId = 0;
            }

            weaponId = 1110000000;
            for (int i = 0; i < 3; i++)
            {
                if (CheckHunterCondition(i))
                {
                    continue;
                }

                if (i == 1)
                {
                    weaponId = 1130000000;
                }
                else if (i == 2)
                {
                    weaponId = 1140000000;
                }

                // Passing weaponId switches SetStrongProtect to weapon mode: slot 1 starts as that
                // default weapon, armor is filtered out, and weapons land in slot 1, which is
                // written to the weapon.
                SimEquipSelectAutoDialogWindow.StrongGearIdData[] protectGearData = SetStrongProtect(strongGearData[i].id, weaponId);
                deckData_.hunterData[i].helmet.id = protectGearData[0].id;
                deckData_.hunterData[i].helmet.uniqueId = protectGearData[0].uniqueId;
                deckData_.hunterData[i].weapon.id = protectGearData[1].id;
                deckData_.hunterData[i].weapon.uniqueId = protectGearData[1].uniqueId;
                deckData_.hunterData[i].gauntlet.id = protectGearData[2].id;
                deckData_.hunterData[i].gauntlet.uniqueId = protectGearData[2].uniqueId;
            }
        }

        /// <summary>
        /// Top three armor pieces (type 102, purpose 1) that pass the crossed attribute check,
        /// ranked by SelectHP with the same insertion as SetStrongWeapon. Unfilled slots keep the
        /// default armor id with uniqueId 0.
        /// </summary>
        private SimEquipSelectAutoDialogWindow.StrongGearIdData[] SetStrongHPBody()
        {
            SimEquipSelectAutoDialogWindow.StrongGearIdData[] strongGearData = new StrongGearIdData[3];
            strongGearData[0] = new StrongGearIdData(1020000000, 0);
            strongGearData[1] = new StrongGearIdData(1020000000, 0);
            strongGearData[2] = new StrongGearIdData(1020000000, 0);

            int[] gearPower = new int[3];
            foreach (SimJsonGearData jsonGear in SimParamManager.jsonEquipDatas.gear)
            {
                if (SimBaseDataUtil.GetBaseData(jsonGear).type != 102 ||
                    SimBaseDataUtil.GetBaseData(jsonGear).purpose != 1 ||
                    !CheckAttributeDefenceGearPower(jsonGear))
                {
                    continue;
                }

                for (int j = 0; j < 3; j++)
                {
                    if (SelectHP(jsonGear) >= gearPower[j])
                    {
                        bool match = false;
                        for (int k = 0; k < 3; k++)
                        {
                            if (jsonGear.uniqueId == strongGearData[k].uniqueId)
                            {
                                match = true;
                            }
                        }
                        if (match)
                        {
                            break;
                        }

                        for (int k = 2; k > j; k--)
                        {
                            gearPower[k] = gearPower[k - 1];
                            strongGearData[k].id = strongGearData[k - 1].id;
                            strongGearData[k].uniqueId = strongGearData[k - 1].uniqueId;

                        }
                        strongGearData[j].id = jsonGear.id;
                        strongGearData[j].uniqueId = jsonGear.uniqueId;
                        gearPower[j] = SelectHP(jsonGear);
                        break;
                    }
                }
            }
            return strongGearData;
        }

        /// <summary>
        /// True when any flag set in attributeCondition_ has a positive value on the gear. With no
        /// flag set nothing passes, so no weapon is ranked and the defaults stay.
        /// </summary>
        private bool CheckAttributeGearPower(SimJsonGearData gearData)
        {
            if ((attributeCondition_ & SimEquipAutoSelectAttribute.Fire) != 0 && gearData.fire > 0 )
            {
                return true;
            }

            if ((attributeCondition_ & SimEquipAutoSelectAttribute.Water) != 0 && gearData.water > 0)
            {
                return true;
            }

            if ((attributeCondition_ & SimEquipAutoSelectAttribute.Wood) != 0 && gearData.wood > 0)
            {
                return true;
            }

            if ((attributeCondition_ & SimEquipAutoSelectAttribute.Light) != 0 && gearData.light > 0)
            {
                return true;
            }

            if ((attributeCondition_ & SimEquipAutoSelectAttribute.Dark) != 0 && gearData.dark > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Each flag tests another element than its name: Fire checks wood, Water fire, Wood water,
        /// Light dark and Dark light, the same pairing SelectHP uses.
        /// </summary>
        private bool CheckAttributeDefenceGearPower(SimJsonGearData gearData)
        {
            // 木や水は防具に付与されないケースがあるので火で代用
            if ((attributeCondition_ & SimEquipAutoSelectAttribute.Fire) != 0 && gearData.wood > 0)
            {
                return true;
            }

            if ((attributeCondition_ & SimEquipAutoSelectAttribute.Water) != 0 && gearData.fire > 0)
            {
                return true;
            }

            if ((attributeCondition_ & SimEquipAutoSelectAttribute.Wood) != 0 && gearData.water > 0)
            {
                return true;
            }

            if ((attributeCondition_ & SimEquipAutoSelectAttribute.Light) != 0 && gearData.dark > 0)
            {
                return true;
            }

            if ((attributeCondition_ & SimEquipAutoSelectAttribute.Dark) != 0 && gearData.light > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Each weapon flag matches one base type from 111 to 117 (Lance is 112, Hammer 113). Type
        /// 110 and anything outside that range never pass, which also keeps them out of
        /// SetStrongProtect.
        /// </summary>
        private bool CheckWeaponType(SimJsonGearData gearData)
        {
            SimJsonGearBaseData gearBaseData = SimBaseDataUtil.GetBaseData(gearData);

            if ((weaponCondition_ & SimEquipAutoSelectWeapon.LSword) != 0 && gearBaseData.type == 111)
            {
                return true;
            }

            if ((weaponCondition_ & SimEquipAutoSelectWeapon.Hammer) != 0 && gearBaseData.type == 113)
            {
                return true;
            }

            if ((weaponCondition_ & SimEquipAutoSelectWeapon.Lance) != 0 && gearBaseData.type == 112)
            {
                return true;
            }

            if ((weaponCondition_ & SimEquipAutoSelectWeapon.TSword) != 0 && gearBaseData.type == 114)
            {
                return true;
            }

            if ((weaponCondition_ & SimEquipAutoSelectWeapon.Bow) != 0 && gearBaseData.type == 115)
            {
                return true;
            }

            if ((weaponCondition_ & SimEquipAutoSelectWeapon.Cannon) != 0 && gearBaseData.type == 116)
            {
                return true;
            }

            if ((weaponCondition_ & SimEquipAutoSelectWeapon.Rod) != 0 && gearBaseData.type == 117)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Base power plus the element value of every selected attribute. Example: power 100, fire
        /// 20 and water 15 give 120 with only Fire selected, and 135 with Fire and Water selected.
        /// </summary>
        private int SelectPower( SimJsonGearData gearData)
        {
            int returnGearPower = gearData.power;

            if ((attributeCondition_ & SimEquipAutoSelectAttribute.Fire) != 0)
            {
                returnGearPower += gearData.fire;
            }

            if ((attributeCondition_ & SimEquipAutoSelectAttribute.Water) != 0)
            {
                returnGearPower += gearData.water;
            }

            if ((attributeCondition_ & SimEquipAutoSelectAttribute.Wood) != 0)
            {
                returnGearPower += gearData.wood;
            }

            if ((attributeCondition_ & SimEquipAutoSelectAttribute.Light) != 0)
            {
                returnGearPower += gearData.light;
            }

            if ((attributeCondition_ & SimEquipAutoSelectAttribute.Dark) != 0)
            {
                returnGearPower += gearData.dark;
            }
            return returnGearPower;
        }

        /// <summary>
        /// Example: hp 300 and fire 40 with only Water selected gives 340.
        /// </summary>
        private int SelectHP(SimJsonGearData gearData)
        {
            int returnHP = gearData.hp;

            // 属性の関係上反転
            if ((attributeCondition_ & SimEquipAutoSelectAttribute.Fire) != 0)
            {
                returnHP += gearData.wood;
            }

            if ((attributeCondition_ & SimEquipAutoSelectAttribute.Water) != 0)
            {
                returnHP += gearData.fire;
            }

            if ((attributeCondition_ & SimEquipAutoSelectAttribute.Wood) != 0)
            {
                returnHP += gearData.water;
            }

            if ((attributeCondition_ & SimEquipAutoSelectAttribute.Light) != 0)
            {
                returnHP += gearData.dark;
            }

            if ((attributeCondition_ & SimEquipAutoSelectAttribute.Dark) != 0)
            {
                returnHP += gearData.light;
            }
            return returnHP;
        }

        /// <summary>
        /// Fills helmet, slot 1 and gauntlet for one hunter in four passes over all gear, each
        /// restarting its power record at 0. The passes take the best overall, then the same
        /// classis as the reference gearId, then the same familia, then the same monsterId. A later
        /// pass overwrites any slot it finds a candidate for, so the narrowest match wins. Strict
        /// &gt; means gear with gearPower 0 is never placed.
        /// </summary>
        private SimEquipSelectAutoDialogWindow.StrongGearIdData[] SetStrongProtect(int gearId , int weaponType = SELECT_WEAPON)
        {
            SimEquipSelectAutoDialogWindow.StrongGearIdData[] strongGearData = new StrongGearIdData[3];
            strongGearData[0] = new StrongGearIdData(1010000000, 0);
            strongGearData[1] = new StrongGearIdData(1020000000, 0);
            strongGearData[2] = new StrongGearIdData(1030000000, 0);

            // Any other weaponType is a default weapon id for slot 1, replacing the default armor
            // id.
            if (weaponType != SELECT_WEAPON)
            {
                strongGearData[1] = new StrongGearIdData(weaponType, 0);
            }

            int[] gearPower = { 0, 0, 0 };

            int gearType = 0;

            SimJsonGearBaseData gearBaseData = SimBaseDataUtil.GetGearBaseData(gearId);

            // 伝
            foreach (SimJsonGearData jsonGear in SimParamManager.jsonEquipDatas.gear)
            {
                // Skips weapons in the default mode and armor in weapon mode. It also skips gear
                // whose purpose is not 1, gear failing the crossed attribute check, and weapons of
                // unselected types.
                if ((weaponType == SELECT_WEAPON && SimBaseDataUtil.GetBaseData(jsonGear).type >= 110) ||
                     (weaponType != SELECT_WEAPON && SimBaseDataUtil.GetBaseData(jsonGear).type == 102)||
                     SimBaseDataUtil.GetBaseData(jsonGear).purpose != 1 ||
                     !CheckAttributeDefenceGearPower(jsonGear) ||
                    (SimBaseDataUtil.GetBaseData(jsonGear).type >= 110 &&
                     !CheckWeaponType(jsonGear)))
                {
                    continue;
                }

                // Maps 101 to slot 0, 102 to 1, 103 to 2 and anything above 110 to 1.
                gearType = GetTypeNumber(SimBaseDataUtil.GetBaseData(jsonGear).type);

                if (jsonGear.gearPower > gearPower[gearType])
                {
                    // SetProtectGear writes into the array it gets and returns it, or returns it
                    // unchanged when the uniqueId is already in the deck. Comparing the slot's
                    // uniqueId tells which happened, and only a placed piece raises that slot's
                    // power record.
                    SimEquipSelectAutoDialogWindow.StrongGearIdData[] tmpData = SetProtectGear(strongGearData, jsonGear.uniqueId, jsonGear.id);
                    if (tmpData[gearType].uniqueId == jsonGear.uniqueId)
                    {
                        gearPower[gearType] = jsonGear.gearPower;
                        strongGearData = tmpData;
                    }
                }
            }

            // Without base data for the reference gear the narrower passes have nothing to
            // compare, so only the first pass's result is returned.
            if (gearBaseData == null)
            {
                return strongGearData;
            }
            // 伝

            for (int i = 0; i < 3; i++)
            {
                // Reset so the next pass replaces earlier picks with any matching piece, even a
                // weaker one.
                gearPower[i] = 0 ;
            }

            // 龍玉
            foreach (SimJsonGearData jsonGear in SimParamManager.jsonEquipDatas.gear)
            {
                if ((weaponType == SELECT_WEAPON && SimBaseDataUtil.GetBaseData(jsonGear).type >= 110) ||
                     (weaponType != SELECT_WEAPON && SimBaseDataUtil.GetBaseData(jsonGear).type == 102) ||
                     SimBaseDataUtil.GetBaseData(jsonGear).purpose != 1 ||
                     !CheckAttributeDefenceGearPower(jsonGear) ||
                    (SimBaseDataUtil.GetBaseData(jsonGear).type >= 110 &&
                     !CheckWeaponType(jsonGear)))
                {
                    continue;
                }

                if (gearBaseData.classis == SimBaseDataUtil.GetBaseData(jsonGear).classis )
                {
                    gearType = GetTypeNumber(SimBaseDataUtil.GetBaseData(jsonGear).type);
                    if (jsonGear.gearPower > gearPower[gearType])
                    {
                        SimEquipSelectAutoDialogWindow.StrongGearIdData[] tmpData = SetProtectGear(strongGearData, jsonGear.uniqueId, jsonGear.id);
                        if (tmpData[gearType].uniqueId == jsonGear.uniqueId)
                        {
                            gearPower[gearType] = jsonGear.gearPower;
                            strongGearData = tmpData;
                        }
                    }
                }
            }

            for (int i = 0; i < 3; i++)
            {
                gearPower[i] = 0;
            }
            // 龍玉

            // シリーズ
            foreach (SimJsonGearData jsonGear in SimParamManager.jsonEquipDatas.gear)
            {
                if ((weaponType == SELECT_WEAPON && SimBaseDataUtil.GetBaseData(jsonGear).type >= 110) ||
                     (weaponType != SELECT_WEAPON && SimBaseDataUtil.GetBaseData(jsonGear).type == 102) ||
                     SimBaseDataUtil.GetBaseData(jsonGear).purpose != 1 ||
                     !CheckAttributeDefenceGearPower(jsonGear) ||
                    (SimBaseDataUtil.GetBaseData(jsonGear).type >= 110 &&
                     !CheckWeaponType(jsonGear)))
                {
                    continue;
                }

                if (gearBaseData.familia == SimBaseDataUtil.GetBaseData(jsonGear).familia)
                {
                    gearType = GetTypeNumber(SimBaseDataUtil.GetBaseData(jsonGear).type);
                    if (jsonGear.gearPower > gearPower[gearType])
                    {
                        SimEquipSelectAutoDialogWindow.StrongGearIdData[] tmpData = SetProtectGear(strongGearData, jsonGear.uniqueId, jsonGear.id);
                        if (tmpData[gearType].uniqueId == jsonGear.uniqueId)
                        {
                            gearPower[gearType] = jsonGear.gearPower;
                            strongGearData = tmpData;
                        }
                    }
                }
            }

            for (int i = 0; i < 3; i++)
            {
                gearPower[i] = 0;
            }
            // シリーズ

            // ネーム
            foreach (SimJsonGearData jsonGear in SimParamManager.jsonEquipDatas.gear)
            {
                // This pass has no attribute check, so gear sharing the reference's monsterId is
                // placed regardless of its element values.
                if ((weaponType == SELECT_WEAPON && SimBaseDataUtil.GetBaseData(jsonGear).type >= 110) ||
                     (weaponType != SELECT_WEAPON && SimBaseDataUtil.GetBaseData(jsonGear).type == 102) ||
                     SimBaseDataUtil.GetBaseData(jsonGear).purpose != 1 ||
                    (SimBaseDataUtil.GetBaseData(jsonGear).type >= 110 &&
                     !CheckWeaponType(jsonGear)))
                {
                    continue;
                }

                if (gearBaseData.monsterId == SimBaseDataUtil.GetBaseData(jsonGear).monsterId)
                {
                    gearType = GetTypeNumber(SimBaseDataUtil.GetBaseData(jsonGear).type);
                    if (jsonGear.gearPower > gearPower[gearType])
                    {
                        SimEquipSelectAutoDialogWindow.StrongGearIdData[] tmpData = SetProtectGear(strongGearData, jsonGear.uniqueId, jsonGear.id);
                        if (tmpData[gearType].uniqueId == jsonGear.uniqueId)
                        {
                            gearPower[gearType] = jsonGear.gearPower;
                            strongGearData = tmpData;
                        }
                    }
                }
            }
            // ネーム

            return strongGearData;
        }

        /// <summary>
        /// Uses the same slot choice as SetProtectGear; 110 itself and unlisted types return 0.
        /// </summary>
        private int GetTypeNumber(int type)
        {
            int number = 0;

            switch (type)
            {
                case 101:
                    number = 0;
                    break;

                case 102:
                    number = 1;
                    break;

                case 103:
                    number = 2;
                    break;

                default:
                    if (type > 110)
                    {
                        number = 1;
                    }
                    break;
            }
            return number;
        }

        /// <summary>
        /// Refuses a uniqueId already worn in any slot of any of the three hunters; a deck entry of
        /// 0 never counts as a match. Otherwise it writes the piece to the slot for its base type,
        /// looked up from gearId. Type 110 and unlisted types are not placed.
        /// </summary>
        private SimEquipSelectAutoDialogWindow.StrongGearIdData[] SetProtectGear(SimEquipSelectAutoDialogWindow.StrongGearIdData[] gearIdData, long uniqueId, int gearId)
        {
            SimJsonGearBaseData gearBaseData = SimBaseDataUtil.GetGearBaseData(gearId);

            for (int j = 0; j < 3; j++)
            {
                if ((deckData_.hunterData[j].helmet.uniqueId == uniqueId && deckData_.hunterData[j].helmet.uniqueId != 0) ||
                    (deckData_.hunterData[j].armor.uniqueId == uniqueId && deckData_.hunterData[j].armor.uniqueId != 0) ||
                    (deckData_.hunterData[j].gauntlet.uniqueId == uniqueId && deckData_.hunterData[j].gauntlet.uniqueId != 0) ||
                    (deckData_.hunterData[j].weapon.uniqueId == uniqueId && deckData_.hunterData[j].weapon.uniqueId != 0) )
                {
                    return gearIdData;
                }
            }

            switch (gearBaseData.type)
            {
                case 101:
                    gearIdData[0].uniqueId = uniqueId;
                    gearIdData[0].id = gearId;
                    break;

                case 102:
                    gearIdData[1].uniqueId = uniqueId;
                    gearIdData[1].id = gearId;
                    break;

                case 103:
                    gearIdData[2].uniqueId = uniqueId;
                    gearIdData[2].id = gearId;
                    break;

                default:
                    if (gearBaseData.type > 110)
                    {
                        gearIdData[1].uniqueId = uniqueId;
                        gearIdData[1].id = gearId;
                    }
                    break;
            }

            return gearIdData;

        }
        /// <summary>
        /// True means the hunter at that index is left out because its flag is clear (Leader for 0,
        /// SubOne for 1, SubTwo for 2). Callers then skip it or keep its current gear. Indices
        /// other than 0 to 2 return false.
        /// </summary>
        private bool CheckHunterCondition(int index)
        {
            if  ( ( ( hunterCondition_ & SimEquipAutoSelectHunter.Leader ) == 0 && index == 0 ) || 
                  ( ( hunterCondition_ & SimEquipAutoSelectHunter.SubOne ) == 0 && index == 1 ) || 
                  ( ( hunterCondition_ & SimEquipAutoSelectHunter.SubTwo ) == 0 && index == 2 ) )
            {
                return true;
            }
            return false;
        }
	}
}
