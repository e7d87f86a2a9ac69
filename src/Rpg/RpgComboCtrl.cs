/*
 * Maps a player's combo count to tiers read from ChainComboData, and drives the on-screen combo
 * counter, the damage-bonus label and the gear up/down effects as the combo moves between tiers.
 * RpgComboTable's static helpers look a tier up by index (the gear count) or find the first tier
 * whose comboMin..comboMax range holds a given combo. RpgComboCtrl remembers the last combo and
 * tier, and SetCombo compares the new tier against them to pick the in, out and up animations and
 * the gear effects before storing the new values. Display panels are created in setup_ and
 * destroyed in release_, and SetCombo returns early until initialize_ (from Start or Reset) has
 * set a current tier.
 */
using System;
using UnityEngine;
using DRAROTEC;
using Rpg.Battle;

namespace Rpg
{
	[Serializable]
	public class RpgComboTable
	{
		/// <summary>
		/// コンボの最小回数
		/// </summary>
		public int comboMin;
		/// <summary>
		/// コンボの最大回数
		/// </summary>
		public int comboMax;
		/// <summary>
		/// 武具数
		/// </summary>
		public int gearNum;
		/// <summary>
		/// ダメージボーナス
		/// </summary>
		public int bonus;
		/// <summary>
		/// ダメージボーナスを表示するかどうか
		/// </summary>
		public bool showBonus;
		/// <summary>
		/// 武具数に対応した色
		/// </summary>
		public Color color;
		/// <summary>
		/// 武具数が変わった時のエフェクト
		/// </summary>
		public RpgResourceComboEffect effect;
		/// <summary>
		/// 武具数が変わった時のダメージ常時エフェクト
		/// </summary>
		public RpgResourceComboEffect effectLp;
		/// <summary>
		/// ダメージ付与のSE
		/// </summary>
		public string seName;

		/// <summary>
		/// 武具数をコンボ数から取得
		/// </summary>
		/// <returns>The gear count.</returns>
		/// <param name="combo">コンボ数.</param>
		public static int GetGearCount(int combo)
		{
			// Tiers are scanned in index order from 0, and the first one whose inclusive range
			// contains combo wins. For example, with tiers [0–9] and [10–29] and combo 15, index 0
			// fails, index 1 matches, and 1 is returned.
			int gearCount = 0;
			RpgComboTable table = null;
			while ((table = GetTable(gearCount)) != null) {
				if (table.comboMin <= combo && combo <= table.comboMax) {
					return gearCount;
				}
				gearCount++;
			}

			// When no tier matches, the loop stops at the first index for which GetTable gives
			// null, normally ComboTables.Length, so passing the result back to GetTable yields
			// null.
			return gearCount;
		}

		/// <summary>
		/// コンボテーブル取得
		/// </summary>
		/// <returns>The table.</returns>
		/// <param name="gearCount">武具数.</param>
		public static RpgComboTable GetTable(int gearCount)
		{
			// Negative indexes and indexes past the end give null instead of throwing, and
			// GetGearCount relies on this to end its scan.
			if ( gearCount < 0 || gearCount > ComboTables.Length - 1 ) {
				return null;
			}

			return ComboTables[gearCount];
		}

		/// <summary>
		/// 外部ファイルから設定したコンボテーブルの取得
		/// </summary>
		/// <value>The combo tables.</value>
		public static RpgComboTable[] ComboTables
		{
			get {
				// The array is read from the ChainComboData singleton on every access, so a
				// replaced array is seen on the next call.
				return Rpg.Battle.Data.ChainComboData.Instance.comboTables;
			}
		}
	}

	/// <summary>
	/// コンボの表示を制御
	/// </summary>
	public class RpgComboCtrl : MonoBehaviour
	{
		/// <summary>
		/// プレイヤーのコンボ数
		/// </summary>
		int currentCombo_;
		/// <summary>
		/// プレイヤーの現在のコンボテーブル
		/// </summary>
		RpgComboTable currentComboTable_;
		/// <summary>
		/// コンボ表示の制御クラス
		/// </summary>
		RpgIfComboSet comboSet_;
		/// <summary>
		/// ダメージボーナス表示の制御
		/// </summary>
		RpgIfComboBonus comboBonus_;
		/// <summary>
		/// 武具数変更の際に表示される制御クラス
		/// </summary>
		RpgIfComboGearUp comboGearUp_;
		/// <summary>
		/// ダメージ常時エフェクト
		/// </summary>
		GameObject goLoop_;

		/// <summary>
		/// プレイヤーのコンボ数でコンボ表示を設定
		/// </summary>
		/// <param name="combo">コンボ数.</param>
		/// <param name="gearCount">武具数.</param>
		public void SetCombo(int combo, int gearCount)
		{
			// Both the new tier and the stored tier must exist; otherwise the call changes neither
			// the display nor the stored combo and tier.
			RpgComboTable table = RpgComboTable.GetTable(gearCount);
			if (table == null || currentComboTable_ == null) {
				return;
			}

			//!< 武具数の変化を通知しない
			if( BattleContext.Instance.HideGearUpDownEffect == false )
			{
				//!< 武具数が変化したら、エフェクトを表示
				if (table.gearNum > currentComboTable_.gearNum) {
					// Up or down is decided by the tiers' gearNum fields, not their indexes, and
					// an equal gearNum triggers neither. HideGearUpDownEffect suppresses only
					// these effects; the counter and the bonus label below still update.
					effectGearUp_(table);
				}
				if (table.gearNum < currentComboTable_.gearNum) {
					effectGearDown_();
				}
			}

			// A drop from a running combo to 0 only plays combo_out and leaves the number and
			// colour as they were. Otherwise the shown count is clamped into the tier's range; for
			// example, combo 35 on a 10–29 tier shows 29.
			if (currentCombo_ != 0 && combo == 0) {
				//!< コンボ終了
				comboSet_.anime.Play("combo_out");
			} else {
				//!< コンボ表示設定
				comboSet_.comboNum = Mathf.Clamp(combo, table.comboMin, table.comboMax);
				comboSet_.gearNum = table.gearNum;
				comboSet_.color = table.color;

				// combo_in plays only on the 0 to nonzero step. A rise within a running combo
				// plays combo_up on the separate animeUp, and a drop to another nonzero value
				// plays nothing.
				if (currentCombo_ == 0 && combo != 0) {
					//!< コンボ開始
					comboSet_.anime.Play("combo_in");
					comboSet_.visible = true;
				} else if (currentCombo_ < combo) {
					//!< コンボ加算
					comboSet_.animeUp.Play("combo_up");
				}
			}

			//!< ダメージボーナス表示設定
			if (currentComboTable_.showBonus && !table.showBonus) {
				// The bonus label fades out when leaving a showBonus tier for one without it. In
				// every other case its value is refreshed, and it fades in only when entering a
				// showBonus tier from one without.
				comboBonus_.anime.Play("combo_out");
			} else {
				comboBonus_.bonus = table.bonus;
				if (!currentComboTable_.showBonus && table.showBonus) {
					comboBonus_.anime.Play("combo_in");
					comboBonus_.visible = true;
				}
			}

			// These are stored last so the next call compares against this call's values,
			// including after a combo ends.
			currentCombo_ = combo;
			currentComboTable_ = table;
		}

		/// <summary>
		/// 最大に装備できる武具数を設定
		/// </summary>
		/// <param name="maxGearCount">武具数.</param>
		public void SetMaxGear( int maxGearCount )
		{
			// maxGearNum is set one above the argument; comboSet_ exists only after setup_ has
			// run.
			comboSet_.maxGearNum = maxGearCount + 1;
		}

		/// <summary>
		/// コンボ表示のリセット
		/// </summary>
		public void Reset()
		{
			// release_ destroys the old panels, initialize_ resets to combo 0 and tier 0, and
			// setup_ builds fresh hidden panels. SetCombo(0, 0) then applies tier 0's number,
			// colour and bonus with no animation, because the combo stays 0 and the tier is
			// unchanged.
			release_();

			initialize_();
			setup_();

			SetCombo(0, 0);
		}

		/// <summary>
		/// コンボ管理画面
		/// </summary>
		/// <value>The go combo set.</value>
		public GameObject goComboSet
		{
			get {
				return comboSet_.gameObject;
			}
		}

		/// <summary>
		/// This reads through comboSet_, so it is only usable after setup_.
		/// </summary>
		public Vector3 ComboCountPos { get { return comboSet_.ComboCountPos; } }

		/// <summary>
		/// 初期セットアップ
		/// </summary>
		public void Setup()
		{
			setup_();
		}
		/// <summary>
		/// 解放処理
		/// </summary>
		public void Release()
		{
			release_();
		}

		/// <summary>
		/// Start only sets the counters; panels are not created until Setup or Reset is called.
		/// </summary>
		void Start()
		{
			initialize_();
		}
		/// <summary>
		/// The panels and the looping effect created by this component are destroyed along with it.
		/// </summary>
		void OnDestroy()
		{
			release_();
		}

		/// <summary>
		/// 初期化
		/// </summary>
		void initialize_()
		{
			currentCombo_ = 0;
			currentComboTable_ = RpgComboTable.GetTable(0);
		}

		/// <summary>
		/// 初期設定
		/// </summary>
		void setup_()
		{
			//!< コンボ表示画面
			if (comboSet_ == null) {
				// Each panel is created only when its reference is null, so repeated setup_ calls
				// keep the existing ones, and each new panel starts hidden.
				comboSet_ = SysUIPanelManager.Instantiate2d(SysUIPanelId.Main, SysUIAnchorType.TopRight,
			                                             RpgResourceManager.GetPrefab(RpgResourceType.ComboEffect, RpgResourceComboEffect.ComboSet)).GetComponent<RpgIfComboSet>();
				comboSet_.visible = false;
			}

			//!< ダメージボーナス表示画面
			if (comboBonus_ == null) {
				comboBonus_ = SysUIPanelManager.Instantiate2d(SysUIPanelId.Main, SysUIAnchorType.TopRight,
			                                           RpgResourceManager.GetPrefab(RpgResourceType.ComboEffect, RpgResourceComboEffect.ComboBonus)).GetComponent<RpgIfComboBonus>();
				comboBonus_.visible = false;
			}

			//!< 武具数変更の際に表示される画面
			if (comboGearUp_ == null) {
				// The gear-up panel goes at the centre of the Above panel, while the counter and
				// the bonus label sit top-right on Main.
				comboGearUp_ = SysUIPanelManager.Instantiate2d(RpgUIManager.GetPanelId(RpgUIPanelId.Above), SysUIAnchorType.Center,
			                                         RpgResourceManager.GetPrefab(RpgResourceType.ComboEffect, RpgResourceComboEffect.ComboGearUp)).GetComponent<RpgIfComboGearUp>();
				comboGearUp_.visible = false;
			}
		}
		/// <summary>
		/// 解放
		/// </summary>
		void release_()
		{
			// Each reference is nulled after Destroy so that setup_ will create it again.
			if (comboSet_ != null) {
				Destroy(comboSet_.gameObject);
				comboSet_ = null;
			}

			if (comboBonus_ != null) {
				Destroy(comboBonus_.gameObject);
				comboBonus_ = null;
			}

			if (comboGearUp_ != null) {
				Destroy(comboGearUp_.gameObject);
				comboGearUp_ = null;
			}

			if (goLoop_ != null) {
				Destroy(goLoop_);
				goLoop_ = null;
			}
		}

		/// <summary>
		/// 武具アップ演出
		/// </summary>
		/// <param name="table">Table.</param>
		void effectGearUp_(RpgComboTable table)
		{
			comboGearUp_.visible = true;
			comboGearUp_.gearNum = table.gearNum;
			comboGearUp_.bonus = table.bonus;
			comboGearUp_.color = table.color;
			comboGearUp_.anime.Play("combo_damage_bonus_zoom");

			// Any earlier loop effect is removed first, so at most one exists; a tier without
			// showBonus leaves none running.
			if (goLoop_ != null) {
				Destroy(goLoop_);
				goLoop_ = null;
			}
			if (table.showBonus) {
				GameObject objOneShot = SysUIPanelManager.Instantiate2d(RpgUIManager.GetPanelId(RpgUIPanelId.Above), SysUIAnchorType.Center,
			                                                     RpgResourceManager.GetPrefab(RpgResourceType.ComboEffect, table.effect));
				// The one-shot effect removes itself after 5 seconds, while the loop effect stays
				// in goLoop_ until the next gear change or release_.
				Destroy(objOneShot, 5.0f);

				goLoop_ = SysUIPanelManager.Instantiate2d(SysUIPanelId.Main, SysUIAnchorType.Center,
				                                           RpgResourceManager.GetPrefab(RpgResourceType.ComboEffect, table.effectLp));
			}
			// A sound effect plays only when the tier names one.
			if (!string.IsNullOrEmpty(table.seName)) {
				SysAudioPlayer.PlaySE(table.seName);
			}
		}

		/// <summary>
		/// 武具ダウン演出
		/// </summary>
		void effectGearDown_()
		{
			if (goLoop_ != null) {
				Destroy(goLoop_);
				goLoop_ = null;
			}

			// A gear drop always shows the same EffBtlGearDown one-shot, whatever the new tier is.
			GameObject objOneShot = SysUIPanelManager.Instantiate2d(RpgUIManager.GetPanelId(RpgUIPanelId.Above), SysUIAnchorType.Center,
			                                                 RpgResourceManager.GetPrefab(RpgResourceType.ComboEffect, RpgResourceComboEffect.EffBtlGearDown));
			Destroy(objOneShot, 5.0f);
		}
	}
}
