/*
 * Keeps the rod's selected spell and its use limits in step with the hunter's status flags and the
 * skill button. UpdateSkill stores the selection and then calls UpdateInvokeCount, which writes
 * invokedCounts and sets IsSpBlock when a limited spell is used up. GetLimitNum adds extraNum only
 * to spells whose awakeNum is 0. Button updates are skipped when GetSkillSelectButton returns
 * null, which it does for hunters that are not the local player's own.
 */
using UnityEngine;
using Rpg.Battle.Data;
using Rpg.Battle.Widget;

namespace Rpg.Battle.State
{
	/// <summary>
	/// ロッド:通常攻撃の状態クラス
	/// </summary>
	public partial class RodAttackState : HunterAttackState
	{
		/// <summary>
		/// スキルを更新
		/// </summary>
		private void UpdateSkill (Simulation.SimJsonRodInfo rodInfo, Hunter hunter, int selectId, SkillSelectButton button)
		{
			// A negative selection only blocks option input. SkillSelectId, the counts and the
			// button are left unchanged.
			if (selectId < 0) {
				hunter.Status.IsOpBlock = true;
				return;
			}

			var infoNum = rodInfo.info.Length;
			hunter.Status.SkillSelectId = selectId;
			// Option input is blocked when GetNextSkill finds no other usable spell to switch to.
			hunter.Status.IsOpBlock = GetNextSkill (hunter) < 0;
			if (button != null) {
				// The label shows a 1-based position. For example, selectId 0 out of 3 spells
				// reads "1/3".
				button.Label = string.Format ("{0}/{1}", selectId + 1, infoNum);
				button.SetIcon (rodInfo.info[selectId].iconId);
			}
			// 回数制限付きを更新
			UpdateInvokeCount (rodInfo, hunter, selectId, invokedCounts[selectId], button);
		}

		/// <summary>
		/// 発動回数を更新
		/// </summary>
		private void UpdateInvokeCount(Simulation.SimJsonRodInfo rodInfo, Hunter hunter, int selectId, int invokedCount, SkillSelectButton button, bool withAnim = false)
		{
			var baseLimitNum = rodInfo.info [selectId].limitNum;
			// 現在の総発動回数
			var totalLimitNum = GetLimitNum (rodInfo.info [selectId]);
			// 残り回数
			var currentRemain = totalLimitNum - invokedCount;
			// 発動回数
			invokedCounts [selectId] = invokedCount;
			// Use is blocked only when limits are active and the spell has a base limit, with the
			// remaining count taken against the total that includes extraNum. For example,
			// limitNum 2, extraNum 1 and 3 uses give 0 left, so use is blocked.
			hunter.Status.IsSpBlock = isLimitInvoke && baseLimitNum > 0 && currentRemain <= 0;
			if (button != null) {
				// 回数制限がある場合は回数を表示
				if (baseLimitNum > 0) {
					button.IsDispSub = true;
					button.Number = currentRemain;
					if (withAnim) {
						button.PlayCountAnim ();
					}
				// 回数制限なしである場合は非表示
				} else {
					button.IsDispSub = false;
				}
			}
		}

		/// <summary>
		/// UIを取得
		/// </summary>
		private SkillSelectButton GetSkillSelectButton(Hunter hunter)
		{
			// Returns the option button at index 1 as a SkillSelectButton, or null for other
			// hunters or when the cast fails.
			return hunter.Status.IsMyOwn ? RpgUIManager.ctrlButton.GetButton (RpgIfButtonType.Option, 1) as SkillSelectButton : null;
		}

		/// <summary>
		/// 回数制限を取得する
		/// </summary>
		/// <param name="info">回数制限</param>
		/// <returns>回数制限</returns>
		private int GetLimitNum (Simulation.SimJsonRodInfoData info)
		{
			// Spells with awakeNum above 0 keep their base limit, and the others gain extraNum.
			// For example, limitNum 3 with extraNum 2 gives 5, or 3 for an additional spell.
			return IsAdditionalSpell(info) ? info.limitNum : info.limitNum + extraNum;
		}

		/// <summary>
		/// 追加魔法か
		/// </summary>
		/// <param name="info">魔法情報</param>
		/// <returns>追加魔法か</returns>
		private bool IsAdditionalSpell(Simulation.SimJsonRodInfoData info)
		{
			// 追加魔法であるか
			return info.awakeNum > 0;
		}
	}
}
