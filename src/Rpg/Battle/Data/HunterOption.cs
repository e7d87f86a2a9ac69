/*
 * Holds per-weapon hunter settings that are imported from a profile row and looked up by weaponId.
 */
using UnityEngine;

namespace Rpg.Battle.Data
{
	/// <summary>
	/// ハンターごとに基本情報
	/// </summary>
	[System.Serializable]
	public class HunterOption
	{
		public int weaponId;	// 武器ID
		public BattleWeapon weaponType;	// 武器の種類
		public DefenceType defenceType;	// 防具種別
		public string animPrefix;	// アニメプレフィクス
		public string baseModel;
		public string defaultWeapon;
		public int revise;
		public int maxNormalHitNum;	// 通常攻撃の最大ヒット数
		public int maxGearBurstDamageNum;	// 武器演出で表示するダメージ数値の最大数
		/// <summary>
		/// Starts as an empty array; the JSON import replaces it with the effectNode column values.
		/// </summary>
		public string[] effectNodes = new string[0];	// エフェクトを取り付けるノード
	}
}
