/*
 * Adds the competition rule's title to the quest detail: the base Setup runs first with the quest
 * data, then the rule title label is filled.
 */
using UnityEngine;

namespace Simulation
{
	/// <summary>
	/// 対戦クエストの詳細：クエストの詳細に対戦のルール名を添える
	/// </summary>
	public class SimUICompeQuestDetail : SimUIQuestDetail
	{
		[SerializeField]
		private UILabel _labelRuleTitle;

		public void Setup(SimJsonQuestData questData, SimJsonQuestBaseData questBaseData, SimJsonCompeRuleData ruleData)
		{
			Setup(questData, questBaseData);
			_labelRuleTitle.text = ruleData.title;
		}
	}
}
