/*
 * Collects the social achievement ids the player has earned and reports them through the platform
 * manager, all in one cmdEntry call, since each phase sets phase and jumps to the next with goto.
 * Cleared worlds add ids 10001 to 10006, level thresholds add 20001 to 20009, and an empty list
 * skips the report.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// ソーシャル実績報酬の達成情報取得から報告処理
	/// </summary>
	public class SimSeqSocialAchievement : SysSequenceBase
	{
		public SimSeqSocialAchievement(int level = -1)
			: base()
		{
			level_ = level;
			// A negative level, the default, means the current level from the home data is used.
			if (level_ < 0) {
				level_ = SimParamManager.jsonHome.userParam.level;
			}
		}

		protected override void OnDestroy()
		{
			release_();
		}

		protected override void cmdEntry()
		{
			switch (phase) {
			case 0:
				phase = 0x0;
				goto case 0x64;
			case 0x64:
				phase = 0x64;
				// Without quest list data the world checks are skipped and only level achievements
				// are gathered.
				if (SimParamManager.jsonQuestList != null) {
					goto case 0x65;
				}
				goto case 0xC8;
			case 0x65:
				phase = 0x65;
				foreach (var world in SimParamManager.jsonQuestList.world) {
					// A world counts as cleared when none of its quests is uncleared, so a world
					// with an empty quest array also counts.
					var isClear = !Array.Exists (world.quest, (q) => {
						return !q.clear;
					});
					if (isClear) {
						// World ids other than 100 to 600 add nothing.
						switch (world.worldId)
						{
						case 100:
							achievementList_.Add(10001);
							break;
						case 200:
							achievementList_.Add(10002);
							break;
						case 300:
							achievementList_.Add(10003);
							break;
						case 400:
							achievementList_.Add(10004);
							break;
						case 500:
							achievementList_.Add(10005);
							break;
						case 600:
							achievementList_.Add(10006);
							break;
						}
					}
				}
				goto case 0xC8;
			case 0xC8:
				phase = 0xC8;
				// Thresholds are cumulative: level 45 adds 20001, 20002 and 20003.
				if (level_ >= 20) {
					achievementList_.Add(20001);
				}
				if (level_ >= 30) {
					achievementList_.Add(20002);
				}
				if (level_ >= 40) {
					achievementList_.Add(20003);
				}
				if (level_ >= 50) {
					achievementList_.Add(20004);
				}
				if (level_ >= 60) {
					achievementList_.Add(20005);
				}
				if (level_ >= 70) {
					achievementList_.Add(20006);
				}
				if (level_ >= 80) {
					achievementList_.Add(20007);
				}
				if (level_ >= 90) {
					achievementList_.Add(20008);
				}
				if (level_ >= 100) {
					achievementList_.Add(20009);
				}
				goto case 0x3E8;
			case 0x3E8:
				phase = 0x3E8;
				if (achievementList_.Count > 0) {
					// 実績報告
					var platform = SocialPlatformManager.instance as SocialPlatformManagerPotato;
					platform.ReportAchievements(achievementList_.ToArray ());
				}
				goto case 0x270F;
			case 0x270F:
				phase = 0x270F;
				Done (null);
				break;
			}
		}

		/// <summary>リソース解放</summary>
		private void release_()
		{
		}

		private SimSeqHttpRequestQuestList questList_;
		private int level_;
		private List<int> achievementList_ = new List<int> ();
	}
}
