/*
 * Turns button operations into hunter actions for both player input and automatic activities.
 * DecideAction is the central path. It clears the SP trigger, remaps buttons 0 to 2 through the
 * actionFilterTable row chosen by ActionFilterId, blocks buttons under some conditions, and checks
 * capability flags. It then asks BiAttackData for the next combo step and issues the action by
 * input type, or handles gear burst, monster burst and option commands. The press flags IsGdPress,
 * IsSpPress and IsOpPress on HunterStatus are shared state that OnGuard, OnUnGuard and the reset
 * methods update. Unless DecideAction returns early, it ends by stopping hammer continuous input
 * when SP is not held and by refreshing the gear burst info panel.
 */
using Rpg.Battle.Data;
using Rpg.Battle.State;
using Simulation;
using DRAROTEC;

namespace Rpg.Battle.Activity
{
	public class HunterActivityBase
	{
		/// <summary>
		/// Rows are permutations of 0 to 2 indexed by ActionFilterId. The column is the physical
		/// button and the value is the action it triggers. Row 0 is the identity mapping; for
		/// example, in row 3 button 0 attacks, button 1 uses SP and button 2 guards.
		/// </summary>
		private static readonly int[,] actionFilterTable = new int[,] {
			// Guard, Attack, SP
			{ 0, 1, 2 }, //ｶﾞｰﾄﾞ → 攻撃 → SP
			{ 0, 2, 1 }, //ｶﾞｰﾄﾞ → SP → 攻撃
			{ 1, 0, 2 }, //攻撃 → ｶﾞｰﾄﾞ → SP
			{ 1, 2, 0 }, //攻撃 → SP → ｶﾞｰﾄﾞ
			{ 2, 0, 1 }, //SP → ｶﾞｰﾄﾞ → 攻撃
			{ 2, 1, 0 }, //SP → 攻撃 → ｶﾞｰﾄﾞ
		};

		public virtual void ResetAction(BattleMaster battleMaster, Hunter hunter)
		{
			// Besides clearing the committed action, this releases the guard and the button of the
			// current combo step, so held or sequence attacks are cut off.
			hunter.ClearCommitAction();
			OnUnGuard(hunter);

			// シークエンスになってる攻撃は解除する.
			BiAttackData biAttackData = hunter.Status.BiAttackData;
			BiAttackData.ComboInfo comboInfo = biAttackData.GetCombo(hunter.Status.BiAttackIndex);
			// A step with no combo or no param data is skipped, leaving nothing to release.
			BiAttackData.ParamInfo paramInfo = (comboInfo != null) ? biAttackData.GetParam(comboInfo.actionType) : null;
			if (paramInfo != null)
			{
				RpgOperationInfo rpgOperation = new RpgOperationInfo()
				{
					type = RpgOperationType.Release,
					buttonNo = paramInfo.buttonNo,
				};
				DecideAction(battleMaster, hunter, rpgOperation);
			}

			// キーリセット.
			hunter.Status.IsSpPress = false;
			hunter.Status.IsOpPress = false;
		}

		public void ReleaseAttackButton(BattleMaster battleMaster, Hunter hunter)
		{
			RpgOperationInfo rpgOperation = new RpgOperationInfo()
			{
				type = RpgOperationType.Release,
				buttonNo = 1,
			};
			DecideAction(battleMaster, hunter, rpgOperation);
		}

		public void ReleaseGuardButton(BattleMaster battleMaster, Hunter hunter)
		{
			RpgOperationInfo rpgOperation = new RpgOperationInfo
			{
				type = RpgOperationType.Release,
				buttonNo = 0
			};

			DecideAction(battleMaster, hunter, rpgOperation);
		}

		public void ReleaseSpAttackButton(BattleMaster battleMaster, Hunter hunter)
		{
			RpgOperationInfo rpgOperation = new RpgOperationInfo()
			{
				type = RpgOperationType.Release,
				buttonNo = 2,
			};
			DecideAction(battleMaster, hunter, rpgOperation);
		}

		public void ResetAttackActions(BattleMaster battleMaster, Hunter hunter)
		{
			// Row 0 restores the unshuffled button layout.
			hunter.Status.ActionFilterId = 0;
			ResetAction(battleMaster, hunter);

			SysDebug.Log("ResetAttackActions!");
		}

		public void ShuffleAttackActions(BattleMaster battleMaster, Hunter hunter)
		{
			// Integer Range excludes the row count, so with 6 rows the result is 1 to 5; a shuffle
			// never picks the identity row.
			hunter.Status.ActionFilterId = UnityEngine.Random.Range(1, actionFilterTable.GetLength(0));
			ResetAction(battleMaster, hunter);

			SysDebug.Log("ShuffleAttackActions! : " + hunter.Status.ActionFilterId);
		}

		public virtual void CannonModeAttack(Hunter hunter, Tuple<int, int> nextIndex)
		{
			hunter.SetSequenceAction(nextIndex);
		}

		protected void DecideAction(BattleMaster battleMaster, Hunter hunter, RpgOperationInfo operation)
		{
			HunterStatus status = hunter.Status;
			// Cleared on every call, so a true value only comes from an SP press in this same
			// call.
			status.IsSpTrigger = false;

			switch (operation.type)
			{
				// -------------------- キー入力　離す --------------------
				case RpgOperationType.Release:
					// Buttons beyond the table width, such as 3, skip remapping; that is the only
					// way to reach releaseType 3. For example, with row 3 releasing button 2 gives
					// 0, which ends the guard.
					int releaseType = (operation.buttonNo < actionFilterTable.GetLength(1)) ? actionFilterTable[status.ActionFilterId, operation.buttonNo] : operation.buttonNo;
					if (releaseType == 2)
					{
						status.IsSpPress = false;
					}
					else if (releaseType == 0)
					{
						OnUnGuard(hunter);
					}
					else if (releaseType == 3)
					{
						status.IsOpPress = false;
					}

					break;
				// -------------------- キー入力　タップ --------------------
				case RpgOperationType.Attack:
					// These condition checks use the physical button before remapping.
					if (operation.buttonNo == 2 || operation.buttonNo == 3)
					{
						if (hunter.Condition.Check(Hunter.ConditionFactor.Suppression)) break;
					}
					else if (operation.buttonNo == 0)
					{
						if (hunter.Condition.Check(Hunter.ConditionFactor.Berserk)) break;
					}
					else if (operation.buttonNo == 1)
					{
						if (hunter.Condition.Check(Hunter.ConditionFactor.Shackle)) break;
					}

					// SPボタン/攻撃ボタンの判定
					int buttonNo = (operation.buttonNo < actionFilterTable.GetLength(1)) ? actionFilterTable[status.ActionFilterId, operation.buttonNo] : operation.buttonNo;

					//---------------------------------------------------------------------------

					if (buttonNo == 2)
					{
						status.IsSpPress = true;
						status.IsSpTrigger = true;
					}
					else if (buttonNo == 0)
					{
						OnGuard(hunter);
						// Guard only updates guard state and press flags; it issues no combo step.
						break;   //並列処理にしたので、ここから下の処理は行わないようにする
					}

					//---------------------------------------------------------------------------

					//攻撃できるなら実行するアクションを決定
					if ((status.NowCapability & (HunterStatus.Capability.Attack | HunterStatus.Capability.AttackInput)) != 0)
					{
						// FirstComboCount is only used for the SP attack check, and OrbLv is
						// passed to GetNextIndex.
						int teValue1 = status.FirstComboCount;
						int teValue2 = status.OrbLv;

						BiAttackData biAttackData = status.BiAttackData;
						//攻撃を繋げたらNextをセットして返ってくる
						Tuple<int, int> nextIndex = biAttackData.GetNextIndex(status.BiAttackIndex, buttonNo, status.RarityLv, teValue2, 0);

						//連携攻撃が失敗した時に、Nextがnilなので、処理しない
						if (nextIndex.IsNil) return;

						BiAttackData.ComboInfo nextComboInfo = biAttackData.GetCombo(nextIndex);
						BiAttackData.ParamInfo nextParamInfo = (nextComboInfo != null) ? biAttackData.GetParam(nextComboInfo.actionType) : null;
						// The step is dropped if its data is missing or it belongs to a different
						// button than the one pressed. These early returns also skip
						// CheckDiscontinue and the info panel update at the end.
						if (nextParamInfo == null || buttonNo != nextParamInfo.buttonNo) return;


						// SP攻撃試行中なのか
						if (buttonNo == 2 && !battleMaster.Judgment.IsEnableSpAttack(teValue1))
						{
							// 予約はされているがSP攻撃の発行はできない。
							// IsSpTrigger を残して終了。
							return;
						}

						// 攻撃指示.
						switch (nextParamInfo.inputType)
						{
							case BiAttackData.InputType.Counter:
								hunter.SetCounterAction(nextIndex);
								break;
							case BiAttackData.InputType.Holding:
								hunter.SetHoldingAction(nextIndex);
								break;
							case BiAttackData.InputType.Continuous:
								hunter.SetContinuousBeginAction(nextIndex);
								break;
							case BiAttackData.InputType.Sequence:
								hunter.SetSequenceAction(nextIndex);
								break;
							case BiAttackData.InputType.Cannon:
								{
									GunslingerAttackState gunState = hunter.GetComponent<GunslingerAttackState>();
									if (gunState != null)
									{
										if (gunState.GunMode == GunslingerAttackState.Mode.Cannon)
										{
											CannonModeAttack(hunter, nextIndex);
										}
										else
										{
											// Outside cannon mode, the step after the cannon step
											// is used as a holding action.
											Tuple<int, int> holdIndex = new Tuple<int, int>(nextIndex.Value1, nextIndex.Value2 + 1);
											hunter.SetHoldingAction(holdIndex);
										}
									}
								}
								break;
							case BiAttackData.InputType.Touch:
							default:
								//ハンマー
								// 第一章の武器構え動作が完了していない場合はタップさせない.
								if (TutorialFlag.GetFlag(TutorialFlagType.MaxCombo3)
									&& (buttonNo == 1)
									&& (hunter.Status._comboCount >= 2))
								{
									// 動作停止.
								}
								else
								{
									hunter.SetAttackAction(nextIndex);
								}
								break;
						}
					}
					break;
				// -------------------- ギアバースト --------------------
				case RpgOperationType.GearBurst:
					if ((status.NowCapability & (HunterStatus.Capability.Attack |HunterStatus.Capability.AttackInput)) != 0)
					{
						GearType gearType = (GearType)(operation.buttonNo - 1);
						BattleContext.CombineInfo combineInfo = BattleContext.Instance.GetCombineInfo(gearType);
						// A negative invokerId means no combine is active for this gear. Then the
						// hunter needs a full gauge to start a normal or combined burst; otherwise
						// it joins without a gauge check.
						if (combineInfo.invokerId < 0)
						{
							if (status.IsMaxBurstGauge(gearType))
							{
								SimJsonGearBurstBaseData baseData = status.Profile.GetGearBurstBaseData(gearType);
								GearBurstInvokeType invokeType = (battleMaster.Judgment.IsEnableCombineGearBurst(baseData) ? GearBurstInvokeType.Combine : GearBurstInvokeType.Normal);
								hunter.SetGearBurstAction(gearType, invokeType);
							}
						}
						else
						{
							hunter.SetGearBurstAction(gearType, GearBurstInvokeType.Join);  // 乗っかり.
						}
					}
					break;
				// -------------------- モンスターバースト --------------------
				case RpgOperationType.MonsterBurst:
					if ((status.NowCapability & (HunterStatus.Capability.Attack |HunterStatus.Capability.AttackInput)) != 0)
					{
						if(status.IsMaxMonsterBurstGauge() && status.Profile.monsterBurstBaseData.Count > 0)
						{
							hunter.SetMonsterBurstAction();
						}
					}
					break;
				// -------------------- コマンド系 --------------------
				case RpgOperationType.Option:
					switch (operation.buttonNo)
					{
						case 1:
							if ((status.NowCapability & (HunterStatus.Capability.Attack |HunterStatus.Capability.AttackInput)) != 0)
							{
								hunter.SetSkillSelectAction((int)hunter.SendMessage("GetNextSkill", hunter));
							}
							break;
						case 2:
							hunter.IssueMagicPotionAction(battleMaster);
							break;
						case 3:
							if ((status.NowCapability & (HunterStatus.Capability.Attack |HunterStatus.Capability.AttackInput)) != 0)
							{
								hunter.SetModeChangeAction((int)hunter.SendMessage("GetNextCannonMode", hunter));
								hunter.IssueAction(battleMaster, true);
							}
							break;
						case 4:
							BattleContext context = BattleContext.Instance;
							bool isAutoMode = (context.IsEnableAuto && context.IsAutoMode);

							//ハンマーのパワーアタック溜め
							//NPCは溜めて放す処理を全部持つ
							//オートバトル出会った時も上記と同じく全部持つ
							if (!HunterData.Instance.hammerData.CheckUseChargePowerAttack(hunter) || hunter.Status.IsAI || isAutoMode)
							{
								hunter.SetReleaseHoldPowerAttackAction();
								hunter.IssueAction(battleMaster, false);
							}

							//パワーアタックのフラグ切る
							status.NowActionPolicy &= ~HunterStatus.ActionPolicy.HammerPowerAttack;
							break;
					}
					// Every Option command, including unmatched button numbers, clears the option
					// press flag; OptionPress sets it below.
					status.IsOpPress = false;
					break;
				// -------------------- キー入力　一段押し（キーが押されたまま） --------------------
				case RpgOperationType.OptionPress:
					switch (operation.buttonNo)
					{
						// 4=ハンマーのコマンドボタン
						case 4:
							//ハンマーのパワーアタックチャージ開始
							if (HunterData.Instance.hammerData.CheckUseChargePowerAttack(hunter))
							{
								hunter.SetHammerHolding(hunter.Status.HammerSpecialData.StockValue);
							}
							break;
					}
					status.IsOpPress = true;
					break;
				// -------------------- no key --------------------
				case RpgOperationType.NoKey:
					OnUnGuard(hunter);
					break;
				// -------------------- その他 --------------------
				default:
					// Operations with no case of their own keep a guard going while the guard
					// button is still held.
					if (status.IsGdPress)
					{
						OnGuard(hunter);
					}
					break;
			}

			// Hammer continuous input ends on any operation that leaves SP not held.
			if (!status.IsSpPress)
			{
				CheckDiscontinue(battleMaster, hunter);
			}

			DispGearBurstInfo(battleMaster, hunter, operation);
		}

		protected void DispGearBurstInfo(BattleMaster battleMaster, Hunter hunter, RpgOperationInfo operation)
		{
			if (hunter.Status.IsMyOwn)
			{
				// The long-tap value is 1-based; 0 hides the panel.
				if (operation.longTapGearBurstButton > 0)
				{
					RpgUIManager.gearBurstInfo.Show(battleMaster, hunter, (GearType)(operation.longTapGearBurstButton - 1));
				}
				else
				{
					RpgUIManager.gearBurstInfo.Hide();
				}
			}
		}

		protected void OnGuard(Hunter hunter)
		{
			HunterStatus status = hunter.Status;
			// The press flags below change even when defence is not possible, so IsGdPress follows
			// input, not whether a guard actually started.
			if ((status.NowCapability & (HunterStatus.Capability.Defence | HunterStatus.Capability.DefenceInput)) != 0)
			{
				DefenceType defenceType = status.Profile.option.defenceType;
				if (defenceType == DefenceType.Guard)
				{
					if (!hunter.Status.IsGuard)
					{
						hunter.SetGuardAction(true);
					}
				}
			}

			status.IsGdPress = true;
			status.IsSpPress = false;
			status.IsOpPress = false;

		}

		protected void OnUnGuard(Hunter hunter)
		{
			HunterStatus status = hunter.Status;
			DefenceType defenceType = status.Profile.option.defenceType;
			// Guard is lowered only for the Guard defence type; IsGdPress is cleared for every
			// type.
			if (defenceType == DefenceType.Guard)
			{
				if (status.IsGuard)
				{
					hunter.SetGuardAction(false);
				}
			}

			status.IsGdPress = false;
		}

		protected void CheckDiscontinue(BattleMaster battleMaster, Hunter hunter)
		{
			HunterStatus status = hunter.Status;
			BattleWeapon battleWeapon = status.Profile.option.weaponType;
			if (battleWeapon == BattleWeapon.Hammer)
			{
				// Ends continuous input only for hammers that are in continuous input, and not
				// while the ForceHolding tutorial flag is set.
				if ((status.NowCapability & HunterStatus.Capability.ContinuousInput) != 0)
				{
					if (!TutorialFlag.GetFlag(TutorialFlagType.ForceHolding))
					{
						hunter.SetContinuousEndAction();
					}
				}
			}
		}
	}
}
