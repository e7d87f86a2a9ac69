using UnityEngine;

namespace Rpg.Battle.Widget
{
	/// <summary>
	/// 冒険失敗時の連続チャレンジダイアログ
	/// </summary>
	public class ContinueDialog : ConfirmDialog
	{
		/// <summary>
		/// 表示内容
		/// </summary>
		public enum Mode
		{
			/// <summary>
			/// 連続チャレンジするか尋ねる
			/// </summary>
			Ask,

			/// <summary>
			/// 帰還してよいか確かめる
			/// </summary>
			Confirm,

			/// <summary>
			/// 他のハンターの決定を待つ
			/// </summary>
			Notice
		}

		/// <summary>
		/// One node per Mode, in Mode order; only the node of the opened mode is shown.
		/// </summary>
		[SerializeField] GameObject[] modeNodes = null;
		/// <summary>
		/// Shown instead of the mode's message when items were taken before the clear.
		/// </summary>
		[SerializeField] GameObject itemGotNode = null;
		[SerializeField] UILabel dispCpNum = null;
		[SerializeField] UILabel dispCount = null;

		/// <summary>
		/// 残りカウント (a negative count hides it)
		/// </summary>
		public int Count
		{
			set
			{
				if (dispCount != null)
				{
					dispCount.gameObject.SetActive(value >= 0);
					dispCount.text = value.ToString();
				}
			}
		}

		/// <summary>
		/// 残り連続チャレンジ回数
		/// </summary>
		public int RemainContinueNum
		{
			set
			{
				if (dispCpNum != null)
				{
					dispCpNum.text = value.ToString();
				}
			}
		}

		public static ContinueDialog Open(Mode mode, bool isGetItemWithoutClear)
		{
			ContinueDialog dialog = Dialog.Open("ContinueDialog") as ContinueDialog;
			if (dialog != null)
			{
				dialog.Setup(mode, isGetItemWithoutClear);
				dialog.SetupHandler();
			}
			return dialog;
		}

		void Setup(Mode mode, bool isGetItemWithoutClear)
		{
			if (modeNodes != null)
			{
				for (int i = 0; i < modeNodes.Length; ++i)
				{
					if (modeNodes[i] != null)
					{
						modeNodes[i].SetActive(i == (int)mode);
					}
				}
			}
			if (itemGotNode != null)
			{
				itemGotNode.SetActive(isGetItemWithoutClear);
			}
		}
	}
}
