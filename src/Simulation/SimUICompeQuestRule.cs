/*
 * Shows a competition rule's title and body text. The OK button is exposed so the caller can hook
 * the close action, since this class registers no handler itself.
 */
using UnityEngine;

namespace Simulation
{
	/// <summary>
	/// 対戦のルール（名前と本文）、閉じるボタン
	/// </summary>
	public class SimUICompeQuestRule : MonoBehaviour
	{
		[SerializeField]
		private UILabel _labelTitle;
		[SerializeField]
		private UILabel _labelRule;
		[SerializeField]
		private SimUIButton _okButton;

		public SimUIButton okButton { get { return _okButton; } }

		public void Setup(SimJsonCompeRuleData ruleData)
		{
			_labelTitle.text = ruleData.title;
			_labelRule.text = ruleData.rule;
		}
	}
}
