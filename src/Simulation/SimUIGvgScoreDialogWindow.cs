/*
 * Exposes the score dialog's inspector-assigned animation, scroll view, scroll root and OK button
 * through read-only properties; each reference stays null unless it is assigned on the prefab.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// ギルド戦スコアダイアログ.
	/// </summary>
	public class SimUIGvgScoreDialogWindow : MonoBehaviour
	{

		#region Private Member

		/// <summary>
		/// SerializeField lets Unity fill these private fields from the prefab while other code
		/// sees only the getters.
		/// </summary>
		[SerializeField]
		private Animation _anime = null;

		[SerializeField]
		private SimUIScrollView _scrollView = null;

		[SerializeField]
		private Transform _scrollRoot = null;

		[SerializeField]
		private SimUIButton _buttonOk = null;
		#endregion Private Member


		#region Public Member

		/// <summary>
		/// アニメーション.
		/// </summary>
		public Animation anime
		{
			get
			{
				return _anime;
			}
		}

		/// <summary>
		/// スクロールView.
		/// </summary>
		public SimUIScrollView scrollView
		{
			get
			{
				return _scrollView;
			}
		}

		/// <summary>
		/// スクロールルート.
		/// </summary>
		public Transform scrollRoot
		{
			get
			{
				return _scrollRoot;
			}
		}

		/// <summary>
		/// OKボタン.
		/// </summary>
		public SimUIButton buttonOk
		{
			get
			{
				return _buttonOk;
			}
		}

		public void Setup(SimJsonGvGRewardData rewardData)
		{
		}
		#endregion Public Member

	}
}
