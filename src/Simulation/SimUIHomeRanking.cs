/*
 * Exposes the ranking carousel's serialized parts, wrap content, scroll view, center-on-child and
 * panel, as read-only properties for other code.
 */
using UnityEngine;

namespace Simulation
{
	public class SimUIHomeRanking : MonoBehaviour
	{
		[SerializeField]
		private SimUIWrapHomeChara _wrapContent;
		[SerializeField]
		private UIScrollView _scrollView;
		[SerializeField]
		private UICenterOnChild _centerOnChild;
		[SerializeField]
		private UIPanel _panel;

		public SimUIWrapHomeChara wrapContent { get { return _wrapContent; } }
		public UIScrollView scrollView { get { return _scrollView; } }
		public UICenterOnChild centerOnChild { get { return _centerOnChild; } }
		public UIPanel panel { get { return _panel; } }
	}
}
