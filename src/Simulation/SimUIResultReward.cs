/*
 * Holds one reward panel of the result screen. It covers the reward slots, the gold amount and its
 * effect copy, the empty and continue labels, and the time-bonus widgets. It also has a page
 * label, a next button and an optional scroll view. Setters write the text directly into their
 * labels.
 */
namespace Simulation
{
	using UnityEngine;
	using DRAROTEC;

	public class SimUIResultReward : MonoBehaviour 
	{
		[SerializeField]
		private  Transform[] _trsReward;
		public Transform[] trsReward {
			get {
				return _trsReward;
			}
		}

		[SerializeField]
		private  UILabel _labelGold;

		[SerializeField]
		private  UILabel _labelGoldEf;

		[SerializeField]
		private  UILabel _labelEmpty;

		[SerializeField]
		private  UILabel _labelContinue;

		public int numGold
		{
			set
			{
				// The effect label always shows the same number as the plain gold label.
				_labelGoldEf.text = _labelGold.text = value.ToString();
			}
		}

		[SerializeField]
		private Animation _animGold;
		public Animation animGold {
			get {
				return _animGold;
			}
		}

		[SerializeField]
		private UITweener _tweenerGold;
		public UITweener tweenerGold {
			get {
				return _tweenerGold;
			}
		}

		public UILabel labelGoldEf
		{
			get
			{
				return _labelGoldEf;
			}
		}

		public UILabel labelEmpty
		{
			get
			{
				return _labelEmpty;
			}
		}

		[SerializeField]
		private UILabel _labelTimeBonus;

		public bool dispTimeBonus 
		{
			set
			{
				// The time-bonus label and the continue label are never enabled together.
				_labelTimeBonus.enabled = value;
				_labelContinue.enabled = !value;
			}
		}

		[SerializeField]
		private GameObject _bonusTime;
		public GameObject bonusTime {
			get {
				return _bonusTime;
			}
		}

		[SerializeField]
		private UISprite _sprTimeIcon;
		public UISprite sprTimeIcon {
			get {
				return _sprTimeIcon;
			}
		}

		[SerializeField]
		private UILabel _labelTargetTime;
		public UILabel labelTargetTime {
			get {
				return _labelTargetTime;
			}
		}

		/// <summary>
		/// Formats a time in milliseconds as minutes, seconds and hundredths. For example, 83456
		/// gives ms 45 (456 / 10), 83 s, which splits into 1 min 23 s. So "01", "23" go into
		/// quest_detail_score, ".45" is appended, and the whole is wrapped in result_clear_time.
		/// Hundredths are truncated, not rounded.
		/// </summary>
		public void targetTime(int time)
		{
			int ms_d = time % 1000;
			int ms = ms_d / 10;
			int s = time / 1000;
			int m = s / 60;
			s = s % 60;
			var timeString = SysTextData.GetText("quest_detail_score", m.ToString("00"), s.ToString("00")) + "." + ms.ToString("00");
			_labelTargetTime.text = SysTextData.GetText("result_clear_time", timeString);
		}

		[SerializeField]
		private  UILabel _labelPage;
		public UILabel labelPage {
			get {
				return _labelPage;
			}
		}

		[SerializeField]
		private  SimUIButton _buttonNext;

		public SimUIButton buttonNext
		{
			get
			{
				return _buttonNext;
			}
		}

		[SerializeField]
		private UIScrollView _scrollView;
		
		public void UpdateScrollbars()
		{
			// The scroll view may be left unset in the inspector; then this does nothing.
			if (_scrollView != null) {
				_scrollView.UpdateScrollbars();
			}
		}
	}
}
