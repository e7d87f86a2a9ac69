using System;
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// クエストユーティリティクラス.
	/// </summary>
	public class SimQuestUtil
	{
		/// <summary>
		/// クエスト困難度を取得.
		/// </summary>
		/// <returns>The quest class.</returns>
		/// <param name="questClass">Quest class id.</param>
		public static string GetQuestClass (int questClass)
		{
			// Normal quests show no difficulty, so both title helpers return the bare title.
			if (questClass == GameDef.QUEST_CLASS_NONE) {
				return string.Empty;
			}
			// Text key is built from the raw class id, e.g. class 2 reads "quest_difficulty_2".
			return SysTextData.GetText ("quest_difficulty_{0}".FormatString (questClass));
		}
		
		/// <summary>
		/// クエストのタイトルを一行取得.
		/// </summary>
		/// <returns>The quest title one line.</returns>
		/// <param name="questId">Quest identifier.</param>
		public static string GetQuestTitleOneLine (int questId)
		{
			return GetQuestTitleOneLine (SimBaseDataUtil.GetQuestBaseData (questId));
		}
		
		/// <summary>
		/// クエストのタイトルを一行取得.
		/// </summary>
		/// <returns>The quest title one line.</returns>
		/// <param name="questBaseData">Quest base data.</param>
		public static string GetQuestTitleOneLine (SimJsonQuestBaseData questBaseData)
		{
			if (questBaseData == null) {
				return string.Empty;
			}
			// クエスト困難度を取得.
			string questClass = GetQuestClass (questBaseData.questClass);
			// An empty difficulty text, whether normal class or an empty text entry, drops the
			// brackets so no "()" is shown.
			if (questClass.IsNullOrEmpty ()) {
				return questBaseData.title;
			}
			return questBaseData.title + "(" + questClass + ")";
		}
		
		/// <summary>
		/// クエストのタイトルを二行で取得.
		/// </summary>
		/// <returns>The quest title two line.</returns>
		/// <param name="questId">Quest identifier.</param>
		public static string GetQuestTitleTwoLine (int questId)
		{
			return GetQuestTitleTwoLine (SimBaseDataUtil.GetQuestBaseData (questId));
		}
		
		/// <summary>
		/// クエストのタイトルを二行で取得.
		/// </summary>
		/// <returns>The quest title two line.</returns>
		/// <param name="questBaseData">Quest base data.</param>
		public static string GetQuestTitleTwoLine (SimJsonQuestBaseData questBaseData)
		{
			if (questBaseData == null) {
				return string.Empty;
			}
			// クエスト困難度を取得.
			string questClass = GetQuestClass (questBaseData.questClass);
			if (questClass.IsNullOrEmpty ()) {
				return questBaseData.title;
			}
			// The two-line form puts the difficulty on its own line instead of in brackets.
			return questBaseData.title + "\n" + questClass;
		}
		
		/// <summary>
		/// ワールド名を取得.
		/// </summary>
		/// <returns>The world name.</returns>
		/// <param name="worldId">World identifier.</param>
		public static string GetWorldName (int worldId)
		{
			// Unknown world ids give an empty name rather than null.
			SimJsonWorldBaseData findData = SimParamManager.jsonGameBaseData.worldBase.Find (p => p.worldId == worldId);
			if (findData == null) {
				return string.Empty;
			}
			return findData.title;
		}
		
		/// <summary>
		/// 属性をUILabelに適用.
		/// </summary>
		/// <param name="label">Label.</param>
		/// <param name="attribute">Attribute.</param>
		public static void SetAttribute (UILabel label, int attribute)
		{
			// Each element gets its own text key and colour; any other value, including no
			// element, shows the "equip_none" text in white.
			switch (attribute) {
			case GameDef.ATTRIBUTE_FIRE:
				label.text = SysTextData.GetText ("equip_fire");
				label.color = new Color32 (255, 81, 69, 255);
				break;
			case GameDef.ATTRIBUTE_WATER:
				label.text = SysTextData.GetText ("equip_water");
				label.color = new Color32 (106, 218, 255, 255);
				break;
			case GameDef.ATTRIBUTE_WOOD:
				label.text = SysTextData.GetText ("equip_wood");
				label.color = new Color32 (64, 236, 65, 255);
				break;
			case GameDef.ATTRIBUTE_LIGHT:
				label.text = SysTextData.GetText ("equip_light");
				label.color = new Color32 (255, 243, 77, 255);
				break;
			case GameDef.ATTRIBUTE_DARK:
				label.text = SysTextData.GetText ("equip_dark");
				label.color = new Color32 (205, 109, 255, 255);
				break;
			default:
				label.text = SysTextData.GetText ("equip_none");
				label.color = new Color32 (255, 255, 255, 255);
				break;
			}
		}
	}
}
