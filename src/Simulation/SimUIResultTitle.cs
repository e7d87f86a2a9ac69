/*
 * Shows a quest result title: questName reads and writes the quest-name label's text directly, and
 * difficulty writes its label while switching that label and its heading on or off together.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// クエスト結果画面の上部タイトル
	/// </summary>
	public class SimUIResultTitle : MonoBehaviour
	{
		[SerializeField]
		private UILabel _labelQuestName;		// クエスト名
		[SerializeField]
		private UILabel _labelDifficultyTitle;	// 難易度テキスト
		[SerializeField]
		private UILabel _labelDifficulty;		// 難易度
		
		/// <summary>
		/// クエスト名
		/// </summary>
		public string questName
		{
			get	{ return _labelQuestName.text; }
			set	{ _labelQuestName.text = value; }
		}

		/// <summary>
		/// 難易度
		/// </summary>
		public string difficulty
		{
			get	{ return _labelDifficulty.text; }
			// Both labels are enabled only when IsNullOrEmpty reports the value as not empty.
			set
			{
				_labelDifficulty.text = value;
				_labelDifficulty.enabled = !value.IsNullOrEmpty();
				_labelDifficultyTitle.enabled = !value.IsNullOrEmpty();
			}
		}
	}
}
