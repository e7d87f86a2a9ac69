/*
 * Holds the references for the main result screen: the title, top, level-up, boss clear, the
 * reward panel and two bonus panels, and the frame. It also holds the record widgets and the multi
 * and gear bonus markers. The clear time and best time setters take milliseconds. Each splits its
 * value through timeString into a minutes:seconds label and a hundredths label.
 */
namespace Simulation
{
	using DRAROTEC;
	using UnityEngine;

	public class SimUIResultRoot : MonoBehaviour
	{
		[SerializeField]
		private SimUIResultTitle	_title;
		public SimUIResultTitle title {
			get {
				return _title;
			}
		}

		[SerializeField]
		private SimUIResultTop	_top;
		public SimUIResultTop top {
			get {
				return _top;
			}
		}

		[SerializeField]
		private SimUIResultLevelUp	_levelup;
		public SimUIResultLevelUp levelUp {
			get {
				return _levelup;
			}
		}

		[SerializeField]
		private SimUIResultBossClear  _bossClear;
		public SimUIResultBossClear  bossClear {
			get {
				return _bossClear;
			}
		}

		[SerializeField]
		private SimUIResultReward	_reward;
		public SimUIResultReward reward {
			get {
				return _reward;
			}
		}

		[SerializeField]
		private SimUIResultReward	_bonus1;
		public SimUIResultReward bonus1 {
			get {
				return _bonus1;
			}
		}

		[SerializeField]
		private SimUIResultReward	_bonus2;
		public SimUIResultReward bonus2 {
			get {
				return _bonus2;
			}
		}

		[SerializeField]
		private UISprite _frame;
		public UISprite frame {
			get {
				return _frame;
			}
		}

		/// <summary>
		/// A displayed time is split across two labels: minutes:seconds, and the hundredths with
		/// their leading dot.
		/// </summary>
		[System.Serializable]
		public class ResultTime
		{
			public UILabel	min_sec;
			public UILabel	millsec;
		}
		[SerializeField]
		private ResultTime _labelClearTime;

		[SerializeField]
		private ResultTime _labelBestTimeGuild;

		[SerializeField]
		private ResultTime _labelBestTimeFriend;

		public int clearTime
		{
			set
			{
				var sTime = timeString(value);
				_labelClearTime.min_sec.text = sTime[0];
				_labelClearTime.millsec.text = sTime[1];
			}
		}

		public int bestTimeGuild
		{
			set
			{
				var sTime = timeString(value);
				_labelBestTimeGuild.min_sec.text = sTime[0];
				_labelBestTimeGuild.millsec.text = sTime[1];
			}
		}

		public int bestTimeFriend
		{
			set
			{
				var sTime = timeString(value);
				_labelBestTimeFriend.min_sec.text = sTime[0];
				_labelBestTimeFriend.millsec.text = sTime[1];
			}
		}

		[SerializeField]
		private UISprite _newRecord;
		public UISprite newRecord {
			get {
				return _newRecord;
			}
		}

		[SerializeField]
		private Animation _animNum;
		public Animation animNum {
			get {
				return _animNum;
			}
		}

		[SerializeField]
		private GameObject _mulchBonusGold;
		public GameObject mulchBonusGold {
			get {
				return _mulchBonusGold;
			}
		}

		[SerializeField]
		private GameObject _mulchBonusGear;
		public GameObject mulchBonusGear {
			get {
				return _mulchBonusGear;
			}
		}

		[SerializeField]
		private GameObject _mulchBonusSoul;
		public GameObject mulchBonusSoul {
			get {
				return _mulchBonusSoul;
			}
		}

		[SerializeField]
		private GameObject _mulchBonusGoldPremium;
		public GameObject mulchBonusGoldPremium {
			get {
				return _mulchBonusGoldPremium;
			}
		}

		[SerializeField]
		private GameObject _mulchBonusGearPremium;
		public GameObject mulchBonusGearPremium {
			get {
				return _mulchBonusGearPremium;
			}
		}

		[SerializeField]
		private GameObject _gearCategoryBonus;
		public GameObject gearCategoryBonus {
			get {
				return _gearCategoryBonus;
			}
		}

		#region private Method

		/// <summary>
		/// Returns {minutes:seconds, ".hundredths"}. Any negative time shows "--" placeholders in
		/// both parts. For example, 125678 gives ms 67, 125 s, which is 2 min 5 s, so the result is
		/// "02","05" and ".67". Minutes are not capped: 6000000 gives "100".
		/// </summary>
		private string[] timeString(int time)
		{
			var rv = new string[2];
			if (time < 0)
			{
				rv[0] = SysTextData.GetText("quest_detail_score", "--", "--");
				rv[1] = ".--";
			}
			else
			{
				int ms_d = time % 1000;
				int ms = ms_d / 10;
				int s = time / 1000;
				int m = s / 60;
				s = s % 60;
				rv[0] = SysTextData.GetText("quest_detail_score", m.ToString("00"), s.ToString("00"));
				rv[1] = "." + ms.ToString("00");
			}
			return rv;
		}

		/// <summary>
		/// Takes whole seconds rather than milliseconds, e.g. 65 gives "01" and "05". A negative
		/// value gives the "--" form.
		/// </summary>
		private string timeStringL(int sec)
		{
			if (sec < 0)
			{
				return SysTextData.GetText("quest_detail_score", "--", "--");
			}
			int m = sec / 60;
			int s = sec % 60;
			return SysTextData.GetText("quest_detail_score", m.ToString("00"), s.ToString("00"));
		}

		private string timeStringS(int msec)
		{
			if (msec < 0)
			{
				return ".--";
			}
			// The value is printed as given, with no division: 5 gives ".05" and 123 gives ".123".
			return "." + msec.ToString("00");
		}

		#endregion
	}
}
