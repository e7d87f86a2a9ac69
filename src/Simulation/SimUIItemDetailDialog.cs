/*
 * Sets isDone when the inherited okButton is pressed. The handler removes itself, so later presses
 * change nothing, and a caller polls isDone.
 */
using UnityEngine;

namespace Simulation
{
	/// <summary>
	/// 閉じるボタンまで自分で待つアイテム詳細（SimItemDetailDialog.prefab）
	/// </summary>
	public class SimUIItemDetailDialog : SimUIItemDetail
	{
		/// <summary>
		/// 閉じるボタンが押された
		/// </summary>
		public bool isDone { get; private set; }

		void Start()
		{
			okButton.onPressOn += onPressOk_;
		}

		void onPressOk_(int buttonNo)
		{
			okButton.onPressOn -= onPressOk_;
			isDone = true;
		}
	}
}
