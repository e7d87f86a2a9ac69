/*
 * A sequence that checks whether the player has enough stamina or license (chosen by
 * SimConsumeType) for an action and, if not, offers a recovery. cmdEntry is a phase state machine:
 * each WaitSequence is followed by phase++, so the next call handles that sequence's result in the
 * following case. A stamina or license potion is preferred over cp. If neither is held, the player
 * is asked whether to open the shop. If the cost exceeds the maximum, a failure dialog is shown
 * instead. The result is Done(true) only when enough resource was already present at the start.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimSeqConsumeCheck : SysSequenceBase
	{
		/// <summary>
		/// itemType_ is 1 for the potion and 0 for cp; it chooses what the consume property, item
		/// name and recovery request refer to.
		/// </summary>
		private SimConsumeType consumeType_;
		private int numConsume_;
		private int itemType_;

		public SimSeqConsumeCheck(SimConsumeType consumeType, int numConsume = 1)
		{
			consumeType_ = consumeType;
			numConsume_ = numConsume;
		}

		protected override void OnDestroy()
		{
		}

		protected override void cmdEntry()
		{
			switch (phase) {
			case 0: // 初期化
				phase = 0;
				// If the cost can never be met even at full, no recovery is offered. For example,
				// a cost of 3 with a maximum of 0 for an unknown type leads to the failure dialog.
				if (maxResource < numConsume_) {
					goto case 1000;
				} else if (resource >= numConsume_) {
					Done(true);
					break;
				}
				if (potion >= 1) {
					itemType_ = 1;
				} else if (cp >= 1) {
					itemType_ = 0;
				} else {
					goto case 200;
				}
				goto case 100;

			// Cases reached by goto set phase explicitly, so the phase++ after WaitSequence lands
			// on the case that handles the dialog result.
			case 100: // 回復確認
				phase = 100;
				WaitSequence(SimSeqMessageDialog.CreateYesNo(
					SysTextData.GetText("quest_dialog_lack_resource", resourceName_(), consumeName_(), consumeNum_(1), consumeNum_(consume))));
				phase++;
				break;
			case 101: // 回復確認
				// Any answer other than OK on the yes/no dialog ends the sequence with false.
				if (lastRequest.result != SysCommandResult.OK) {
					Done(false);
					break;
				}
				WaitSequence(httpRequest_(itemType_));
				phase++;
				break;
			case 102: // 回復通信
				if (SimHttpUtil.IsFail(lastRequest)) {
					Done(false);
					break;
				}
				// Decrements the local count of the item used by one; the dialog then shows the
				// count before (consume + 1) and after the use.
				consume--;
				recover_(lastRequest);
				SimUserParamUtil.ApplyToUI();
				WaitSequence(SimSeqMessageDialog.CreateConfirm(
					SysTextData.GetText("quest_dialog_cure_resource", resourceName_(), consumeName_(), consumeNum_(consume + 1), consumeNum_(consume))));
				phase++;
				break;
			case 103: // 回復成功
				// Even after a successful recovery, the sequence ends through the interruption
				// case with false, so the caller must check resources again.
				goto case 300;

			case 200: // 回復できない
				phase = 200;
				string msg = SysTextData.GetText("quest_dialog_ask_shop", resourceName_(), consumeName_());
				SimDialogButtonInfo negative = new SimDialogButtonInfo {
					text = SysTextData.GetText("common_cancel"),
					color = SimDialogButtonColor.Red
				};
				var confirm = new SimDialogButtonInfo {
					text = SysTextData.GetText("common_shop")
				};
				WaitSequence(new SimSeqMessageDialog(msg, negative, confirm));
				phase++;
				break;
			case 201: // 回復できない
				// Only an NG result cancels; any other result ends the sequence with a request to
				// open the shop window.
				if (lastRequest.result == SysCommandResult.NG) {
					Done(false);
					break;
				}
				Done(new SimWindowInputResult {
						changeType = SimWindowChangeType.Next,
						nextWindow = new SimShopWindow(false, false)
					});
				break;

			case 300: // 中断
				phase = 300;
				Done(false);
				break;

			case 1000: // 回復量が上限超え
				phase = 1000;
				WaitSequence(SimSeqMessageDialog.CreateConfirm(
					SysTextData.GetText("quest_dialog_fail_max_resource", resourceName_())));
				phase++;
				break;

			case 1001:
				Done(false);
				break;

			default:
				break;
			}
		}

		/// <summary>
		/// Maps the consume type to the matching userParam field; unknown types read as 0 and
		/// ignore writes.
		/// </summary>
		private int resource {
			get { 
				if (consumeType_ == SimConsumeType.Stamina) {
					return SimParamManager.jsonHome.userParam.stamina;
				} else if (consumeType_ == SimConsumeType.Competition) {
					return SimParamManager.jsonHome.userParam.license;
				}
				return 0;
			}
			set {
				if (consumeType_ == SimConsumeType.Stamina) {
					SimParamManager.jsonHome.userParam.stamina = value;
				} else if (consumeType_ == SimConsumeType.Competition) {
					SimParamManager.jsonHome.userParam.license = value;
				}
			}
		}
		private int maxResource {
			get { 
				if (consumeType_ == SimConsumeType.Stamina) {
					return SimParamManager.jsonHome.userParam.staminaMax;
				} else if(consumeType_ == SimConsumeType.Competition) {
					return SimParamManager.jsonHome.userParam.licenseMax;
				}
				return 0;
			}
			set {
				if (consumeType_ == SimConsumeType.Stamina) {
					SimParamManager.jsonHome.userParam.staminaMax= value;
				} else if (consumeType_ == SimConsumeType.Competition) {
					SimParamManager.jsonHome.userParam.licenseMax = value;
				}
			}
		}
		private int potion {
			get { 
				if (consumeType_ == SimConsumeType.Stamina) {
					return SimParamManager.jsonHome.userParam.potStamina;
				} else if (consumeType_ == SimConsumeType.Competition) {
					 return SimParamManager.jsonHome.userParam.potPower;
				}
				return 0;
			}
			set {
				if (consumeType_ == SimConsumeType.Stamina) {
					SimParamManager.jsonHome.userParam.potStamina = value;
				} else if (consumeType_ == SimConsumeType.Competition) {
					SimParamManager.jsonHome.userParam.potPower = value;
				}
			}
		}
		private int cp {
			get { 
				return SimParamManager.jsonHome.userParam.cp;
			}
			set {
				SimParamManager.jsonHome.userParam.cp = value;
			}
		}
		/// <summary>
		/// Redirects to cp or to the type-specific potion count, depending on itemType_.
		/// </summary>
		private int consume {
			get { 
				if (itemType_ == 0) {
					return cp;
				} else if (itemType_ == 1) {
					return potion;
				}
				return 0;
			}
			set {
				if (itemType_ == 0) {
					cp = value;
				} else if (itemType_ == 1) {
					potion = value;
				}
			}
		}

		private SimSeqHttpRequestBase httpRequest_(int type)
		{
			if (consumeType_ == SimConsumeType.Stamina) {
				return new SimSeqHttpRequestUserRecoverAp { type = type };
			} else if (consumeType_ == SimConsumeType.Competition) {
				return new SimSeqHttpRequestUserRecoverBp { type = type };
			}
			return null;
		}

		/// <summary>
		/// Stamina takes the value returned by the server, while license is set directly to its
		/// maximum without reading the response.
		/// </summary>
		private void recover_(SysCommandRequest request)
		{
			if (consumeType_ == SimConsumeType.Stamina) {
				SimJsonUserRecoverAp data = (SimJsonUserRecoverAp)request.result;
				resource = data.new_val;
			}
			if (consumeType_ == SimConsumeType.Competition) {
				resource = maxResource;
			}
		}

		private string consumeName_()
		{
			return SimItemUtil.GetItemName(consumeItemId_());
		}

		private string resourceName_()
		{
			if (consumeType_ == SimConsumeType.Stamina) {
				return SysTextData.GetText("profile_stamina");
			} else if (consumeType_ == SimConsumeType.Competition) {
				return SysTextData.GetText("profile_license");
			}
			return "(不明)";
		}

		private int consumeItemId_()
		{
			// itemType_ 0 selects the cp item for either consume type; otherwise the item depends
			// on the consume type, and 0 is returned for an unknown one.
			if (itemType_ == 0) {
				// CP
				return 10000002;
			} else if (consumeType_ == SimConsumeType.Stamina) {
				// AP回復薬
				return 20000001;
			} else if (consumeType_ == SimConsumeType.Competition) {
				// BP回復薬
				return 20000002;
			}
			return 0;
		}

		private string consumeNum_(int num)
		{
			return SimItemUtil.GetItemNum(consumeItemId_(), num);
		}
	}
}
