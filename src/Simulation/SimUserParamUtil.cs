/*
 * Copies the home user parameters into the shared resources controller for display, and returns
 * early when no controller is set. Level progress comes from SimPlayerLevelUtil, and the stamina
 * bar is derived as a fraction.
 */
using UnityEngine;

namespace Simulation
{
	/// <summary>
	/// ユーザパラメータユーティリティクラス.
	/// </summary>
	public class SimUserParamUtil
	{
		/// <summary>
		/// UIに適用.
		/// </summary>
		public static void ApplyToUI ()
		{
			if (SimUIManager.resources == null) {
				return;
			}
			
			SimCtrlResources resources = SimUIManager.resources;
			// expMax is the width of the current level band, and at max level expPrev equals
			// expNext, so it is 0. The stamina bar is clamped, so stamina 150 of 100 shows 1.
			SimJsonUserParam userParam = SimParamManager.jsonHome.userParam;
			
			// プレイヤーレベル情報.
			var levelData = SimPlayerLevelUtil.GetLevelData (userParam.exp);
			// レベル.
			resources.level = levelData.level;
			// 現在のレベルでの経験値.
			resources.exp = levelData.expGainOnThisLevel;
			// 現在のレベルでの経験値最大.
			resources.expMax = levelData.expNext - levelData.expPrev;
			// 現在のレベルでの経験値バー.
			resources.expBar = levelData.expRate;
			
			// 名前.
			resources.name = userParam.name;
			
			// スタミナ.
			resources.stamina = userParam.stamina;
			// スタミナ最大.
			resources.staminaMax = userParam.staminaMax;
			// 現在のスタミナのバー.
			resources.staminaBar = Mathf.Clamp01 ((float)userParam.stamina / (float)userParam.staminaMax);
			
			// ゴールド.
			resources.gold = userParam.gold;
			
			// ギア.
			resources.gear = userParam.cp;
			
			// ライセンス.
			resources.license = userParam.license;
			// ライセンス最大.
			resources.licenseMax = userParam.licenseMax;
			
			// サポートボタン表示.
			resources.isSupportDisplay = SimParamManager.jsonLoginData.nextTutorialId == 0;
		}
	}
}
