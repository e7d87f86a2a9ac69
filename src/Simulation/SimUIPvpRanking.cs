/*
 * Fills the ranking header: the first-place entry with its hunter model and message, the player's
 * own rank and score, and a row of range buttons with cursors. One Setup overload takes a PvP
 * ranking and shows the score as a number beside an item icon. The other takes a contest ranking,
 * formats the score as points and hides the icon. Both mark the button whose index equals the
 * given range as the current one.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	// PVPの1位を表す
	public class SimUIPvpRanking : MonoBehaviour
	{
		[SerializeField] private SimUIPvpRankingCell _first;			// 上段の表示
		[SerializeField] private SimUIHunterModel _firstHunter;			// モンスター+ハンター
		[SerializeField] private UILabel[] _labelFirstMessages;			// メッセージ
		[SerializeField] private UILabel[] _playerRanks;				// あなたの順位
		[SerializeField] private UILabel _playerScore;
		[SerializeField] private SimUITextureLoader _texScore;
		[SerializeField] private UILabel _labelScore;
		[SerializeField] private SimUIButton _buttonLeft;
		[SerializeField] private SimUIButton _buttonRight;
		[SerializeField] private SimUIButton[] _buttonRange;			// 自身 / ライバル 切り替えボタン
		[SerializeField] private GameObject[] _goCursor;

		public SimUIPvpRankingCell first { get { return _first; } }
		public SimUIButton buttonLeft { get { return _buttonLeft; } }
		public SimUIButton buttonRight { get { return _buttonRight; } }
		public SimUIButton[] buttonRange { get { return _buttonRange; } }

		public void Setup(SimJsonPvPRanking jsonData,int itemId,SimPvpRankingRange range = SimPvpRankingRange.Rival)
		{
			// A userId of 0 means there is no first-place entry, so its block is hidden.
			if ( jsonData.first.userId != 0 ) {
				_first.gameObject.SetActive(true);
				_first.Setup(jsonData.first, jsonData.firstScore, itemId,true,SimPvpRankingRange.Rival);
				_firstHunter.Setup(jsonData.first, null,false);
				_labelFirstMessages.ForEach(p=>p.text = jsonData.first.message);
			} else {
				_first.gameObject.SetActive(false);
			}
			// A rank of zero or less is shown as a dash instead of a number.
			_playerRanks.ForEach(p=>p.text = SysTextData.GetText("pvp_ranking_rank",jsonData.playerRank>0?jsonData.playerRank.ToString() : "-"));
			_playerScore.text = jsonData.playerScore.ToString();
			// The icon path is built from itemId; for example, an itemId of 5 gives item_5.png.
			_texScore.filename = SysStringExtension.FormatString("Assets/DLC/2DTextures/Item_Icon/item_{0}.png", itemId);
			_labelScore.text = SysTextData.GetText("pvp_ranking_badge");
			//三ボタン設定
			for(int n = 0;n<_buttonRange.Length;n++)
			{
				// With range 1, button 1 is undimmed and its collider is off, so the current range
				// cannot be pressed again, and only cursor 1 is shown. The other buttons stay
				// dimmed and pressable. buttonNo is set to the index, which the window reads back
				// as the new range. _goCursor needs at least as many entries as _buttonRange.
				_buttonRange[n].isDim = !((int)range == n);
				_buttonRange[n].disableCollider = ((int)range == n);
				_buttonRange[n].buttonNo = n;
				_goCursor[n].SetActive((int)range == n);
			}
		}

		public void Setup(SimJsonContestRanking jsonData,SimPvpRankingRange range = SimPvpRankingRange.All )
		{
			if ( jsonData.first.userId != 0 ) {
				_first.gameObject.SetActive(true);
				_first.Setup(jsonData.first, jsonData.firstScore, 0, false,SimPvpRankingRange.Rival);
				_firstHunter.Setup(jsonData.first, null,false);
				_labelFirstMessages.ForEach(p=>p.text = jsonData.first.message);
			} else {
				_first.gameObject.SetActive(false);
			}
			_playerRanks.ForEach(p=>p.text = SysTextData.GetText("pvp_ranking_rank",jsonData.playerRanking>0?jsonData.playerRanking.ToString() : "-"));
			_playerScore.text = SysTextData.GetText("compe_point",jsonData.playerScore);
			// The contest score has no item icon, so the texture object is hidden.
			_texScore.gameObject.SetActive(false);
			_labelScore.text = SysTextData.GetText("guild_gvg_result_score");
			//三ボタン設定
			for(int n = 0;n<_buttonRange.Length;n++)
			{
				_buttonRange[n].isDim = !((int)range == n);
				_buttonRange[n].disableCollider = ((int)range == n);
				_buttonRange[n].buttonNo = n;
				_goCursor[n].SetActive((int)range == n);
			}
		}
	}
}
