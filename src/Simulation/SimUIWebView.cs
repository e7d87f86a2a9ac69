using UnityEngine;

namespace Simulation
{
	/// <summary>
	/// ウェブページ表示（SimWebView.prefab）
	/// No browser is built in: the page's title and address are shown, with a close button.
	/// </summary>
	public class SimUIWebView : MonoBehaviour
	{
		[SerializeField]
		private UILabel _labelTitle;
		[SerializeField]
		private UILabel _labelUrl;
		[SerializeField]
		private SimUIButton _buttonClose;

		public UILabel labelTitle { get { return _labelTitle; } }
		public UILabel labelUrl { get { return _labelUrl; } }
		public SimUIButton buttonClose { get { return _buttonClose; } }

		public void Setup(string title, string url)
		{
			_labelTitle.text = title;
			_labelUrl.text = url;
		}
	}
}
