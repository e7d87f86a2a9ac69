/*
 * Fills a quest detail panel from a quest and its base data: title, stamina, clear count, limits,
 * continue rule, best clear times for solo and multi play, difficulty icons, play buttons, and
 * icons for the boss and each monster. Setup first calls releaseData_ to destroy icons made by a
 * previous call, so the panel can be reused for another quest. Monster icons show real data only
 * for raid bosses or quests already cleared; otherwise they show the secret form.
 */
using UnityEngine;
using System;
using DRAROTEC;

namespace Simulation
{
	public class SimUIQuestDetail : MonoBehaviour
	{
		[SerializeField] private UILabel _labelTitle;
		[SerializeField] private UILabel _labelStamina;
		[SerializeField] private UILabel _labelClear;

		[SerializeField] private SysUILabelSetter _labelMyBestScore;
		[SerializeField] private SysUILabelSetter _labelMyBestScoreMilli;
		[SerializeField] private SysUILabelSetter _labelMyBestName;
		[SerializeField] private SysUILabelSetter _labelMyBestNone;

		[SerializeField] private SysUILabelSetter _labelFriendBestScore;
		[SerializeField] private SysUILabelSetter _labelFriendBestScoreMilli;
		[SerializeField] private SysUILabelSetter _labelFriendBestName;
		[SerializeField] private SysUILabelSetter _labelFriendBestNone;

		[SerializeField] private SysUILabelSetter _labelGuildBestScore;
		[SerializeField] private SysUILabelSetter _labelGuildBestScoreMilli;
		[SerializeField] private SysUILabelSetter _labelGuildBestName;
		[SerializeField] private SysUILabelSetter _labelGuildBestNone;

		[SerializeField] private SysUILabelSetter _labelMyBestScoreMulti;
		[SerializeField] private SysUILabelSetter _labelMyBestScoreMilliMulti;
		[SerializeField] private SysUILabelSetter _labelMyBestNameMulti;
		[SerializeField] private SysUILabelSetter _labelMyBestNoneMulti;

		[SerializeField] private SysUILabelSetter _labelFriendBestScoreMulti;
		[SerializeField] private SysUILabelSetter _labelFriendBestScoreMilliMulti;
		[SerializeField] private SysUILabelSetter _labelFriendBestNameMulti;
		[SerializeField] private SysUILabelSetter _labelFriendBestNoneMulti;

		[SerializeField] private SysUILabelSetter _labelGuildBestScoreMulti;
		[SerializeField] private SysUILabelSetter _labelGuildBestScoreMilliMulti;
		[SerializeField] private SysUILabelSetter _labelGuildBestNameMulti;
		[SerializeField] private SysUILabelSetter _labelGuildBestNoneMulti;

		[SerializeField] private Transform _trsBossMonster;
		[SerializeField] private Transform[] _trsMonsters;
		[SerializeField] private SimUIButton _buttonSolo;
		public SimUIButton buttonSolo {
			get { return _buttonSolo; }
		}
		[SerializeField] private SimUIButton _buttonMulti;
		public SimUIButton buttonMulti {
			get { return _buttonMulti; }
		}
		[SerializeField] private SimUIButton _buttonMultiFriend;
		public SimUIButton buttonMultiFriend {
			get { return _buttonMultiFriend; }
		}
		[SerializeField] private Animation _anime;
		public Animation anime {
			get { return _anime; }
		}

		[SerializeField] private UISprite[] _spriteDifficulty;

		[Serializable]
		private class SmallDifficulty {
			public GameObject _goDifficult;
			public UISprite[] _sprDifficulties;
		}
		[SerializeField] private SmallDifficulty[] _spriteDifficultySmall;
		[SerializeField] private UILabel _labelDifficulty;
		[SerializeField] private UILabel _labelEvent;

		[SerializeField] private SimUIQuestLimitation _questLimitaion;

		[SerializeField] GameObject _goContinue;
		[SerializeField] UILabel _labelContinue;

		[SerializeField] private GameObject _goMultiNotice;
		/// <summary>
		/// Created by Setup and destroyed by releaseData_; both stay null until Setup reaches the
		/// icon step.
		/// </summary>
		private SimUIGearIcon bossIcon_;
		private SimUIGearIcon[] monsterIcons_;
		#region Initialize
		public void Setup(SimJsonQuestData questData, SimJsonQuestBaseData questBaseData)
		{
			releaseData_();
			// Icons are already released here, so missing data leaves an empty icon area while the
			// labels keep their previous values.
			if (questData == null || questBaseData == null)
				return;
			_labelTitle.text = SimQuestUtil.GetQuestTitleOneLine(questBaseData);
			_labelStamina.text = questData.stamina.ToString();
			_labelClear.text = questData.numClear.ToString();

			_questLimitaion.Setup (questData.QuestQualifyData);
			_goMultiNotice.SetActive (questBaseData.noPremiumBonus);

			_goContinue.SetActive (questData.isLimitedContinue);
			// A positive continuableNum is passed into the enable text; zero or less picks the
			// disable text.
			_labelContinue.text = questData.continuableNum > 0 ? SysTextData.GetText ("quest_dialog_continue_enable", questData.continuableNum.ToString ()) : SysTextData.GetText ("quest_dialog_continue_disable");

			ClearTimeSet (questData);
			_labelEvent.text = questData.eventMessage;

			// Each full icon stands for 5 difficulty points and the remainder goes to a small row;
			// e.g. difficulty 12 lights 2 full icons, and the small row at index 2 lights 2 of its
			// icons.
			var showDifficulty = (questBaseData.difficulty / 5);
			var showDifficultyPoint = (questBaseData.difficulty % 5);
			for (var i = 0; i < _spriteDifficulty.Length; ++i) {
				_spriteDifficulty[i].spriteName = i < showDifficulty ? "spr_icon_difficulty_02" : "spr_trance";
			}
			for (var i = 0; i < _spriteDifficultySmall.Length; ++i)
			{
				_spriteDifficultySmall[i]._goDifficult.SetActive(false);
				// Only the small row just after the full icons is shown, and only when there is a
				// remainder; difficulty 10 shows none.
				if (i == showDifficulty && showDifficultyPoint != 0) {
					_spriteDifficultySmall[i]._goDifficult.SetActive(true);
					for (var iSmall = 0; iSmall < _spriteDifficultySmall[i]._sprDifficulties.Length; iSmall++) {
						_spriteDifficultySmall [i]._sprDifficulties [iSmall].spriteName = iSmall < showDifficultyPoint ? "spr_icon_difficulty_01" : "spr_trance";
					}
				}
			}
			_labelDifficulty.text = questBaseData.difficulty.ToString();

			// playLimit 2 disables solo play, and 1 disables both multi buttons; any other value
			// enables all three.
			if (buttonSolo != null)
				buttonSolo.isEnable = questBaseData.playLimit != 2;
			if (buttonMulti != null)
				buttonMulti.isEnable = questBaseData.playLimit != 1;
			if (buttonMultiFriend != null)
				buttonMultiFriend.isEnable = questBaseData.playLimit != 1;

			var prefabBase = SimResourceManager.GetPrefab("Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUIGearIcon.prefab");
			bossIcon_ = prefabBase.InstantiateAsChild(_trsBossMonster).GetComponent<SimUIGearIcon>();
			if (showMonsterIcons_(questData))
			{
				bossIcon_.Setup(questBaseData.boss, false, questBaseData.bossLv, false, 0);
				bossIcon_.showLabel = (SimUIGearIcon.IconLabel.Level | SimUIGearIcon.IconLabel.Classes);
			}
			else
			{
				bossIcon_.SetupSecret();
			}
			// Raises the icon's depth by 10 so it draws above the panel.
			SysUIUtil.AddDepthRecursively(bossIcon_.gameObject, 10);

			// Each monster needs a matching entry in _trsMonsters and monsterLv, since all three
			// are read with the same index.
			if (questBaseData.monster.Length != 0)
			{
				monsterIcons_ = new SimUIGearIcon[questBaseData.monster.Length];
				for (int i = 0; i < questBaseData.monster.Length; i++)
				{
					monsterIcons_[i] = prefabBase.InstantiateAsChild(_trsMonsters[i]).GetComponent<SimUIGearIcon>();
					if (showMonsterIcons_(questData))
					{
						monsterIcons_[i].Setup(questBaseData.monster[i], false, questBaseData.monsterLv[i], false, 0);
						monsterIcons_[i].showLabel = (SimUIGearIcon.IconLabel.Level | SimUIGearIcon.IconLabel.Classes);
					}
					else
					{
						monsterIcons_[i].SetupSecret();
					}
					SysUIUtil.AddDepthRecursively(monsterIcons_[i].gameObject, 10);
				}
			}
		}

		/// <summary>
		/// Fills six rows: the player's, a friend's, and a guild member's best time, once for solo
		/// and once for multi play.
		/// </summary>
		private void ClearTimeSet(SimJsonQuestData questData) {
			SetClearTime (questData.clearTime, _labelMyBestScore, _labelMyBestScoreMilli, _labelMyBestName, _labelMyBestNone, SimParamManager.jsonHome.userParam.name);
			SetClearTime (questData.friendClearTime, _labelFriendBestScore, _labelFriendBestScoreMilli, _labelFriendBestName, _labelFriendBestNone, questData.friendName);
			SetClearTime (questData.guildMemberClearTime, _labelGuildBestScore, _labelGuildBestScoreMilli, _labelGuildBestName, _labelGuildBestNone, questData.guildMemberName);

			SetClearTime (questData.clearTimeMulti, _labelMyBestScoreMulti, _labelMyBestScoreMilliMulti, _labelMyBestNameMulti, _labelMyBestNoneMulti, SimParamManager.jsonHome.userParam.name);
			SetClearTime (questData.friendClearTimeMulti, _labelFriendBestScoreMulti, _labelFriendBestScoreMilliMulti, _labelFriendBestNameMulti, _labelFriendBestNoneMulti, questData.friendNameMulti);
			SetClearTime (questData.guildMemberClearTimeMulti, _labelGuildBestScoreMulti, _labelGuildBestScoreMilliMulti, _labelGuildBestNameMulti, _labelGuildBestNoneMulti, questData.guildMemberNameMulti);
		}

		/// <summary>
		/// A negative clearTime means no record, so only the none label is shown.
		/// </summary>
		private void SetClearTime(int clearTime, DRAROTEC.SysUILabelSetter labelScore, DRAROTEC.SysUILabelSetter labelScoreMilli, DRAROTEC.SysUILabelSetter labelName, DRAROTEC.SysUILabelSetter labelNone, string name) {
			if (clearTime < 0) {
				labelName.cachedLabel.enabled = labelScoreMilli.cachedLabel.enabled = labelScore.cachedLabel.enabled = false;
				labelNone.cachedLabel.enabled = true;
				return;
			}
			// Splits milliseconds into minutes, seconds and hundredths; e.g. 125678 gives
			// hundredths 67, 125 seconds, 2 minutes and 5 seconds, shown as 02, 05 and 67.
			var total_milli = clearTime;
			var mili = total_milli % 1000 / 10;
			var total_sec = total_milli / 1000;
			var min = total_sec / 60;
			var sec = total_sec - (min * 60);
			// Times of 100 minutes or more are shown as 99:59, with the hundredths left unchanged.
			if (min > 99) {
				min = 99;
				sec = 59;
			}
			labelName.cachedLabel.enabled = labelScoreMilli.cachedLabel.enabled = labelScore.cachedLabel.enabled = true;
			labelNone.cachedLabel.enabled = false;
			labelScore.SetArgs (min.ToString ("D2"), sec.ToString ("D2"));
			labelScoreMilli.SetArgs (mili.ToString ("D2"));
			labelName.SetArgs (name);
		}

		/// <summary>
		/// Raid bosses always show their monsters; other quests show them only after at least one
		/// clear.
		/// </summary>
		private bool showMonsterIcons_(SimJsonQuestData questData)
		{
			if (SimParamManager.GetQuestKind(questData.questId).questType == (int)eQUEST_TYPE.RAID_BOSS)
				return true;
			if (questData.numClear > 0)
				return true;
			return false;
		}
		#endregion Initialize

		#region Release
		/// <summary>
		/// Destroys the icon objects made by Setup and nulls the references, so calling it twice is
		/// harmless.
		/// </summary>
		public void releaseData_()
		{
			if (bossIcon_ != null)
			{
				Destroy(bossIcon_.gameObject);
				bossIcon_ = null;
			}
			if (monsterIcons_ != null)
			{
				for (int i = 0; i < monsterIcons_.Length; i++)
				{
					Destroy(monsterIcons_[i].gameObject);

				}
				monsterIcons_ = null;
			}
		}
		#endregion Release
	}
}
