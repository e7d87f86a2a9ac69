/*
 * Fills a ranking header: the first-place entry with its hunter model and message, the player's
 * rank and score, and a row of range buttons with cursors. Three setups fill it from PvP ranking
 * data, from a general ranking list, or from the guild fields of that list. They differ in the
 * score label, the rank label and whether a score icon is shown. The PvP and general setups print
 * a Rival-range score as a time and other ranges as a plain number; the guild setup always prints
 * a number. Each setup highlights the range button whose index equals the range enum value.
 */
using System;
using UnityEngine;
using DRAROTEC;


namespace Simulation
{
	/// <summary>
	/// イベントの１位ランキング.
	/// </summary>
	public class SimUIEventQuestRanking : MonoBehaviour
	{
		#region members
		[SerializeField]
		private SimUIEventQuestRankingCell _first = null;

		[SerializeField]
		private SimUIHunterModel _firstHunter = null;

		[SerializeField]
		private UILabel[] _labelFirstMessages = null;

		[SerializeField]
		private UILabel[] _playerRanks = null;

		[SerializeField]
		private UILabel _playerScore = null;

		[SerializeField]
		private SimUITextureLoader _texScore = null;

		[SerializeField]
		private UILabel _labelRank = null;

		[SerializeField]
		private UILabel _labelScore = null;

		[SerializeField]
		private SimUIButton _buttonLeft = null;

		[SerializeField]
		private SimUIButton _buttonRight = null;

		[SerializeField]
		private SimUIButton[] _buttonRange = null;

		[SerializeField]
		private GameObject[] _goCursor = null;
		#endregion


		#region property
		/// <summary>
		/// 1位のセルオブジェクトのプロパティ.
		/// </summary>
		public SimUIEventQuestRankingCell first { get { return _first; } }

		/// <summary>
		/// おまんじゅうボタンのプロパティ.
		/// </summary>
		public SimUIButton buttonLeft { get { return _buttonLeft; } }

		/// <summary>
		/// おまんじゅうボタンのプロパティ.
		/// </summary>
		public SimUIButton buttonRight { get { return _buttonRight; } }

		/// <summary>
		/// 範囲選択ボタン.
		/// </summary>
		public SimUIButton[] buttonRange { get { return _buttonRange; } }
		#endregion


		#region methods
		/// <summary>
		/// ラベルから探して格納する.
		/// </summary>
		private void Awake() {
			// If the inspector left this unassigned, the label is looked up by child path, and it
			// stays null when that path is missing.
			if(_labelRank == null) {
				//自分ランキング.
				var rank = gameObject.transform.Find("my_ranking/root/rank/txt_label")?.gameObject;
				if(rank != null) {
					_labelRank = rank.GetComponent<UILabel>();
				}
			}
		}

		/// <summary>
		/// Returns minute and second text plus a separate hundredths suffix. For example, 83456
		/// gives milSec 45, sec 83, then min 1 and sec 23, so the score text for 01 and 23 is
		/// followed by ".45".
		/// </summary>
		private string[] timeString(int time) {
			string[] txtMin = new string[2];
			// Any negative time shows dashes in every field.
			if(time < 0) {
				txtMin[0] = SysTextData.GetText("quest_detail_score", "--", "--");
				txtMin[1] = ".--";
			}
			else {
				int milSec = time % 1000 / 10;
				int sec = time / 1000;
				int min = sec / 60;
				sec = sec % 60;
				txtMin[0] = SysTextData.GetText("quest_detail_score", min.ToString("00"), sec.ToString("00"));
				txtMin[1] = "." + milSec.ToString("00");
			}
			return txtMin;
		}

		/// <summary>
		/// Setup with SimJsonPvPRanking.
		/// </summary>
		public void Setup(SimJsonPvPRanking jsonData, int itemId, SimPvpRankingRange range = SimPvpRankingRange.Rival)
		{
			//一位.
			if(jsonData.first.userId != 0) {
				// A first-place userId of 0 hides the whole first-place cell and leaves the
				// message labels untouched.
				_first.gameObject.SetActive(true);
				_first.Setup(jsonData.first, jsonData.firstScore, itemId, true, range);
				_firstHunter.Setup(jsonData.first, null, false);

				Array.ForEach(
					_labelFirstMessages,
					p => p.text = jsonData.first.message
				);
			}
			else {
				_first.gameObject.SetActive(false);
			}

			//自分の
			Array.ForEach(_playerRanks, p => p.text = SysTextData.GetText("pvp_ranking_rank",
				jsonData.playerRank > 0 ? jsonData.playerRank.ToString(): "-"));
			// Rival scores go through timeString as milliseconds, while other ranges show the raw
			// number.
			if(range == SimPvpRankingRange.Rival)
				_playerScore.text = timeString(jsonData.playerScore)[0] + timeString(jsonData.playerScore)[1];
			else
				_playerScore.text = jsonData.playerScore.ToString();

			// Unlike the list cell's icon paths, {0} leaves the id unpadded here, so 123 gives
			// item_123.png.
			_texScore.filename = SysStringExtension.FormatString(
				"Assets/DLC/2DTextures/Item_Icon/item_{0}.png",
				itemId
			);

			_labelScore.text = SysTextData.GetText("pvp_ranking_badge");
			_labelRank.text = SysTextData.GetText("guild_gvg_result_rank");

			// _goCursor must be at least as long as _buttonRange. The selected button is undimmed
			// with its collider disabled, the others are dimmed and clickable, and buttonNo
			// carries the index i.
			for (int i = 0; i < _buttonRange.Length; i++)
			{
				_buttonRange[i].isDim = (int)range != i;
				_buttonRange[i].disableCollider = (int)range == i;
				_buttonRange[i].buttonNo = i;

				_goCursor[i].SetActive((int)range == i);
			}
		}

		public void Setup(SimJsonRankingList2 jsonData, SimPvpRankingRange range = SimPvpRankingRange.Rival)
		{
			//一位.
			if (jsonData.first.userId != 0) {
				_first.gameObject.SetActive(true);
				// Passes 0 and false where the PvP setup passes the item id and true; the score
				// icon is hidden below.
				_first.Setup(jsonData.first, jsonData.firstScore, 0, false, range);
				_firstHunter.Setup(jsonData.first);

				Array.ForEach(
					_labelFirstMessages,
					p => p.text = jsonData.first.message
				);
			}
			else {
				_first.gameObject.SetActive(false);
			}

			Array.ForEach(_playerRanks, p => p.text = SysTextData.GetText("pvp_ranking_rank",
				jsonData.playerRanking > 0 ? jsonData.playerRanking.ToString() : "-"));
			_labelRank.text = SysTextData.GetText("guild_gvg_result_rank");

			// Both the score format and its label follow the range: time plus time-record text for
			// Rival, plain number plus score text otherwise.
			if (range == SimPvpRankingRange.Rival) {
				_playerScore.text = timeString(jsonData.playerScore)[0] + timeString(jsonData.playerScore)[1];
				_labelScore.text = SysTextData.GetText("quest_ranking_clear_time_record");
			}
			else {
				_playerScore.text = jsonData.playerScore.ToString();
				_labelScore.text = SysTextData.GetText("guild_gvg_result_score");
			}

			_texScore.gameObject.SetActive(false);

			for (int i = 0; i < _buttonRange.Length; i++)
			{
				_buttonRange[i].isDim = (int)range != i;
				_buttonRange[i].disableCollider = (int)range == i;
				_buttonRange[i].buttonNo = i;

				_goCursor[i].SetActive((int)range == i);
			}
		}

		public void SetupGuild(SimJsonRankingList2 jsonData, SimPvpRankingRange range = SimPvpRankingRange.Rival)
		{
			//一位.
			if (jsonData.firstGuildLeader.userId != 0) {
				_first.gameObject.SetActive(true);
				_first.Setup(jsonData.firstGuildLeader, jsonData.firstGuildScore, 0, false, range);
				_firstHunter.Setup(jsonData.firstGuildLeader);

				Array.ForEach(
					_labelFirstMessages,
					p => p.text = jsonData.firstGuildLeader.message
				);
			}
			else {
				_first.gameObject.SetActive(false);
			}

			Array.ForEach(_playerRanks, p => p.text = SysTextData.GetText("pvp_ranking_rank",
				jsonData.playerGuildRanking > 0 ? jsonData.playerGuildRanking.ToString() : "-"));

			// Guild scores are always plain numbers, whatever the range.
			_playerScore.text = jsonData.playerGuildScore.ToString();

			_labelScore.text = SysTextData.GetText("guild_gvg_result_guild_score");
			_labelRank.text = SysTextData.GetText("guild_gvg_result_guild_rank");

			_texScore.gameObject.SetActive(false);

			// The range buttons get the same highlighting as in the other two setups.
			for (int i = 0; i < _buttonRange.Length; i++)
			{
				_buttonRange[i].isDim = (int)range != i;
				_buttonRange[i].disableCollider = (int)range == i;
				_buttonRange[i].buttonNo = i;

				_goCursor[i].SetActive((int)range == i);
			}
		}
		#endregion
	}
}
