/*
 * Reports achievements given as internal unique ids by translating each to its Google Play games
 * id through socialAchievementBaseData and passing the result to the base manager. Ids with no
 * matching entry are dropped, so [10001, 99] with only 10001 in the table reports one id.
 */
using System;
using UnityEngine;
using DRAROTEC;
using Simulation;
using System.Collections.Generic;

namespace Simulation
{
	public class SocialPlatformManagerPotato : SocialPlatformManager
	{
		public bool ReportAchievements( int[] achievementIDArray )
		{
			SimJsonSocialAchievementBaseData[] achievement = SimParamManager.jsonGameBaseData.socialAchievementBaseData;

			// ポテトIDとGooglePlayゲームIDを変換
			List<string> idList = new List<string>();
			foreach (int id in achievementIDArray) {
				SimJsonSocialAchievementBaseData achiv = Array.Find<SimJsonSocialAchievementBaseData>(achievement, (t) => t.uniq_id == id);
				if (achiv != null) {
					idList.Add( achiv.googleplay_games_id );
				}
			}
			// 実績報告
			return base.ReportAchievements( idList.ToArray () );
		}
	}
}
