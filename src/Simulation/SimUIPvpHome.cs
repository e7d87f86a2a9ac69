/*
 * Fills the PvP home screen from one SimJsonPvPData snapshot and keeps its stamina display live.
 * Setup writes the rank, badge, reward, last-battle, season-best and ranking labels once. Update
 * then refreshes stamina every frame from SimParamManager.jsonPvPHome, which the window sets after
 * the home request succeeds, so no stamina updates happen before that. The button properties
 * expose the serialized buttons so the window can attach press handlers.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimUIPvpHome : MonoBehaviour
	{
		private SimJsonGuildData jsonGuildData_;
		private SimJsonGuildShrineData jsonShrineData_;
		private SimJsonGvGOpenData jsonGvGOpenData_;
		private SimJsonGvGCloseData jsonGvGCloseData_;

		[SerializeField]
		private SimUIButton _buttonHelp;
		[SerializeField]
		private SimUIButton _buttonFormation;
		[SerializeField]
		private SimUIButton _buttonBreed;
		[SerializeField]
		private SimUIButton _buttonResultLog;
		[SerializeField]
		private SimUIButton _buttonRanking;
		[SerializeField]
		private SimUIButton _buttonRewardRank;
		[SerializeField]
		private SimUIButton _buttonMatching;

		[SerializeField]
		private SimUIHunterRank _hunterRank;

		[SerializeField]
		private UILabel _labelRankName;

		[SerializeField]
		private UILabel _labelBadge;

		[SerializeField]
		private UILabel _labelBadgeUp;

		[SerializeField]
		private UILabel _labelBadgeDown;

		[SerializeField]
		private UILabel _labelBattleCount;

		[SerializeField]
		private GameObject _goRewardGet;

		[SerializeField]
		private UILabel _labelTime;

		[SerializeField]
		private UILabel _labelRate;

		[SerializeField]
		private SimUIHunterRank _hunterRankBest;

		[SerializeField]
		private UILabel _labelMaxRankName;

		[SerializeField]
		private UILabel _labelMaxRanking;

		[SerializeField]
		private UILabel _labelMaxBadge;

		[SerializeField]
		private UILabel _labelCutBadge;

		[SerializeField]
		private UILabel _labelResourceStamina;

		[SerializeField]
		private UILabel _labelStaminaTime;

		[SerializeField]
		private GameObject _goStaminaTime;

		[SerializeField]
		private UISprite _sprStaminaBar;

		[SerializeField]
		private UILabel _labelRankingAll;

		[SerializeField]
		private UILabel _labelRankingRival;

		public SimUIButton buttonHelp { get { return _buttonHelp; } }

		public SimUIButton buttonFormation { get { return _buttonFormation; } }

		public SimUIButton buttonBreed { get { return _buttonBreed; } }

		public SimUIButton buttonResultLog { get { return _buttonResultLog; } }

		public SimUIButton buttonRanking { get { return _buttonRanking; } }

		public SimUIButton buttonRewardRank { get { return _buttonRewardRank; } }

		public SimUIButton buttonMatching { get { return _buttonMatching; } }

		/// <summary>
		/// セットアップ
		/// </summary>
		public void Setup(SimJsonPvPData data)
		{
			SimJsonHunterRankBaseData jsonHunterRankBaseData = SimBaseDataUtil.GetHunterRankBaseData(data.hunteRank);
			// Without base data for the current rank the whole setup is skipped, and every label
			// keeps its previous contents.
			if(jsonHunterRankBaseData == null)
			{
				return;
			}

			//狩人順位
			_hunterRank.Setup(data.hunteRank);
			_labelRankName.text = jsonHunterRankBaseData.name;
			_labelBadge.text = SysTextData.GetText("equip_soul_num", data.badge);
			_labelBadgeUp.text = SysTextData.GetText("equip_soul_num", data.promoteRank);
			_labelBadgeDown.text = SysTextData.GetText("equip_soul_num", data.demoteRank);

			// While rewards remain, the count is shown and the reward-get marker hidden; at zero
			// the count is cleared and the marker shown.
			if(data.rewardCount > 0)
			{
				_labelBattleCount.text = SysTextData.GetText("pvp_remaining_count", data.rewardCount);
				_goRewardGet.SetActive(false);
			}
			else
			{
				_labelBattleCount.text = string.Empty;
				_goRewardGet.SetActive(true);
			}

			//最終対戦日時
			_labelTime.text = SysTime.GetDateTime(data.time).ToString("yyyy/MM/dd/H:mm");
			_labelRate.text = data.rate;

			//季節最高順位
			_hunterRankBest.Setup(data.maxRank);
			// A best rank without base data (none recorded yet) clears its name.
			SimJsonHunterRankBaseData jsonMaxRankBaseData = SimBaseDataUtil.GetHunterRankBaseData(data.maxRank);
			_labelMaxRankName.text = (jsonMaxRankBaseData != null) ? jsonMaxRankBaseData.name : string.Empty;
			// A season-best ranking of 0 is shown as "-" through the same text entry.
			if (data.maxRanking != 0)
			{
				_labelMaxRanking.text = SysTextData.GetText("pvp_ranking_rank", data.maxRanking);
			}
			else
			{
				_labelMaxRanking.text = SysTextData.GetText("pvp_ranking_rank", "-");
			}
			_labelMaxBadge.text = SysTextData.GetText("equip_soul_num", data.maxBadge);
			_labelCutBadge.text = SysTextData.GetText("equip_soul_num", data.cutBadge);

			//順位
			_labelRankingAll.text = SysTextData.GetText("pvp_ranking_rank", data.rank);
			_labelRankingRival.text = SysTextData.GetText("pvp_ranking_rank", data.rankRival);
		}

		/// <summary>
		/// 解放.
		/// </summary>
		private void OnDestroy()
		{
			release_();
		}

		/// <summary>
		/// 解放.
		/// </summary>
		private void release_()
		{
		}

		private void Update()
		{
			// Until the window publishes the home data there is nothing to read, so the stamina
			// display stays as it is.
			if(SimParamManager.jsonPvPHome == null)
			{
				return;
			}

			//スタミナとか
			UpDateStamina();
		}

		/// <summary>
		/// スタミナ時間更新
		/// </summary>
		public void UpDateStamina()
		{
			//スタミナが上限かどうか
			bool isStaminaMax = false;
			// Stamina at or above the cap hides the timer by passing -1. Otherwise the remaining
			// seconds are rounded up by adding 0.999 and truncating: 12.3 becomes 13, while 12.0
			// stays 12.
			if (SimParamManager.jsonPvPHome.pvpData.stamina >= SimParamManager.jsonPvPHome.pvpData.staminaMax)
			{
				isStaminaMax = true;
			}

			//スタミナ数値
			SetStamina(SimParamManager.jsonPvPHome.pvpData.stamina, SimParamManager.jsonPvPHome.pvpData.staminaMax);
			//スタミナゲージ
			staminaBar = Mathf.Clamp01((float)SimParamManager.jsonPvPHome.pvpData.stamina / SimParamManager.jsonPvPHome.pvpData.staminaMax);
			//スタミナ回復時間
			staminaTime = isStaminaMax ? -1 : (int)(SimRecoveryTimeManager.instance.staminaPvPNextTime + 0.999f);
		}

		/// <summary>
		/// スタミナ数値表示設定.
		/// </summary>
		/// <param name="stamina">スタミナ.</param>
		public void SetStamina(int stamina, int staminaMax)
		{
			// Example: 3 of 5 shows "3/5"; 7 of 5 shows the cap as both numbers plus the excess,
			// "5/5 (+2)".
			if (staminaMax >= stamina)
			{
				_labelResourceStamina.text = "{0}/{1}".FormatString(stamina, staminaMax);
			}
			else
			{
				//上限を超えてた場合は最大値表示に0/0 (+超えた分)を表示
				_labelResourceStamina.text = "{0}/{0} (+{1})".FormatString(staminaMax, stamina - staminaMax);
			}
		}

		public int staminaTime
		{
			set
			{
				// Negative values hide the timer object and stop; otherwise the timer is shown and
				// filled in.
				_goStaminaTime.SetActive(value >= 0);
				if (value < 0)
				{
					return;
				}

				// Splits seconds into hours, minutes and seconds: 3725 gives 1, (3725 - 3600) / 60
				// = 2 and 3725 % 60 = 5, shown as "1:02:05". Hours are not padded.
				int h = value / 3600;
				int m = (value - h * 3600) / 60;
				int s = value % 60;
				// 359999 seconds is 99:59:59, the largest value this format shows, so anything at
				// or above it is pinned there.
				if (value >= 359999)
				{
					h = 99;
					m = 59;
					s = 59;
				}
				_labelStaminaTime.text = "{0}:{1:D2}:{2:D2}".FormatString(h, m, s);
			}
		}

		public float staminaBar
		{
			set
			{
				// Clamped to 0..1 again, so the fill amount stays in range for any caller, not
				// only UpDateStamina.
				_sprStaminaBar.fillAmount = Mathf.Clamp01(value);
			}
		}
	}
}
