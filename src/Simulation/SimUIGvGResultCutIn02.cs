/*
 * Shows one GvG result on a two-page dialog. Setup fills every label from SimJsonGvGResultData.
 * ShowAnimation runs a coroutine that counts the scores up, plays a win or lose animation, reveals
 * the cells, and then waits for touches. The owning sequence calls Setup before ShowAnimation and
 * polls isDone, which the coroutine sets only after the second touch. _goRoot01 is the page shown
 * first; _goRoot02 replaces it after the first touch.
 */
using System.Collections;
using UnityEngine;

using DRAROTEC;

namespace Simulation
{
	public class SimUIGvGResultCutIn02 : MonoBehaviour
	{
		private SimJsonGvGResultData jsonData_;
		/// <summary>
		/// 勝利アニメーション
		/// </summary>
		[SerializeField]
		Animation _animeWin;
		/// <summary>
		/// 敗北アニメーション
		/// </summary>
		[SerializeField]
		Animation _animeLose;
		/// <summary>
		/// セルアニメーション
		/// </summary>
		[SerializeField]
		Animation _animeCell;
		/// <summary>
		/// タイトル
		/// </summary>
		[SerializeField]
		UILabel _labelTitle;
		/// <summary>
		/// 段位タイトル
		/// </summary>
		[SerializeField]
		UILabel _labelRankTitle;
		/// <summary>
		/// 日付
		/// </summary>
		[SerializeField]
		UILabel _labelDay;

		/// <summary>
		/// 領土数差分ルートオブジェクト
		/// </summary>
		[SerializeField]
		GameObject _goRoot01;
		/// <summary>
		/// 評価ルートオブジェクト
		/// </summary>
		[SerializeField]
		GameObject _goRoot02;

		/// <summary>
		/// ギルド名
		/// </summary>
		[SerializeField]
		UILabel _labelGuildName;
		/// <summary>
		/// 対戦相手ギルド名
		/// </summary>
		[SerializeField]
		UILabel _labelRivalGuildName;
		/// <summary>
		/// 自ギルドスコア
		/// </summary>
		[SerializeField]
		UILabel _labelMyGuildScore;
		/// <summary>
		/// 対戦相手ギルドスコア
		/// </summary>
		[SerializeField]
		UILabel _labelRivalGuildScore;

		/// <summary>
		/// 段位評価
		/// </summary>
		[SerializeField]
		UILabel _labelRankBonus;
		/// <summary>
		/// 次の段位
		/// </summary>
		[SerializeField]
		UILabel _labelRankNext;
		/// <summary>
		/// 段位ポイント獲得数
		/// </summary>
		[SerializeField]
		UILabel _labelRankPointGain;
		/// <summary>
		/// 次の段位になるために必要なポイント
		/// </summary>
		[SerializeField]
		UILabel _labelRankNextPoint;
		/// <summary>
		/// 獲得後の段位累計ポイント
		/// </summary>
		[SerializeField]
		UILabel _labelRankPoint;
		/// <summary>
		/// 対戦相手の獲得後の段位累計ポイント
		/// </summary>
		[SerializeField]
		UILabel _labelRivalRankPoint;

		/// <summary>
		/// ギルド評価
		/// </summary>
		[SerializeField]
		UILabel _labelGuildBonus;
		/// <summary>
		/// スコア
		/// </summary>
		[SerializeField]
		UILabel _labelGuildScore;
		/// <summary>
		/// スコアレートの係数
		/// </summary>
		[SerializeField]
		UILabel _labelGuildPointRate;
		/// <summary>
		/// ギルドポイントの獲得量
		/// </summary>
		[SerializeField]
		UILabel _labelGuildPoint;

		/// <summary>
		/// プレイヤー評価
		/// </summary>
		[SerializeField]
		UILabel _labelPlayerBonus;
		/// <summary>
		/// スコア
		/// </summary>
		[SerializeField]
		UILabel _labelPlayerScore;
		/// <summary>
		/// スコアレートの係数
		/// </summary>
		[SerializeField]
		UILabel _labelPlayerPointRate;
		/// <summary>
		/// プレイヤーポイントの獲得量
		/// </summary>
		[SerializeField]
		UILabel _labelPlayerPoint;

		/// <summary>
		/// セル用ウィジェット
		/// </summary>
		[SerializeField]
		UIWidget[] _widgetCells;

		/// <summary>
		/// 勝利オブジェクト
		/// </summary>
		[SerializeField]
		GameObject _goWin;
		/// <summary>
		/// 敗北オブジェクト
		/// </summary>
		[SerializeField]
		GameObject _goLose;

		/// <summary>
		/// Marked serializable so that _itemInfos can be filled in the inspector; each entry is one
		/// reward row, which Setup shows or hides.
		/// </summary>
		[System.Serializable]
		private class ItemInfo
		{
			/// <summary>
			/// セルオブジェクト
			/// </summary>
			[SerializeField]
			public GameObject goRoot;
			/// <summary>
			/// タイトル
			/// </summary>
			[SerializeField]
			public UILabel labelTitle;
			/// <summary>
			/// アイコン
			/// </summary>
			[SerializeField]
			public SimUICommonIcon icon;
			/// <summary>
			/// ラベルテキスト
			/// </summary>
			[SerializeField]
			public UILabel labelText;
		}

		/// <summary>
		/// リスト制御するリスト用オブジェクト
		/// </summary>
		[SerializeField]
		ItemInfo[] _itemInfos;

		/// <summary>
		/// 演出完了
		/// </summary>
		public bool isDone{get; private set;}

		/// <summary>
		/// 準備
		/// </summary>
		public void Setup(SimJsonGvGResultData jsonData)
		{
			jsonData_ = jsonData;

			_labelTitle.text = jsonData_.title;
			_labelRankTitle.text = SysTextData.GetText("guild_result_rank_title", jsonData_.rank);
			_labelDay.text = SysTime.GetDateTime(jsonData_.startTime).ToString("yyyy/MM/dd");

			// This single win or lose text is reused by the rank, guild and player bonus labels
			// below.
			string rankStr = jsonData_.isWin ? SysTextData.GetText("guild_result_bonus_win", jsonData_.rank) : SysTextData.GetText("guild_result_bonus_lose", jsonData_.rank);

			_labelGuildName.text = jsonData_.guildName;
			_labelRivalGuildName.text = jsonData_.rivalName;
			_labelMyGuildScore.text = jsonData_.guildScore.ToString();
			_labelRivalGuildScore.text = jsonData_.rivalScore.ToString();

			_labelRankBonus.text = rankStr;
			_labelRankNext.text = SysTextData.GetText("guild_result_rank", jsonData_.nextRrank);
			// Signs use full-width plus and minus characters. A gain of -15 is negated before
			// formatting and shown as "－15", while 0 is shown with no sign.
			if(jsonData_.rankPointGain > 0)
			{
				_labelRankPointGain.text = "＋" + jsonData_.rankPointGain.ToString();
			}
			else if(jsonData_.rankPointGain < 0)
			{
				_labelRankPointGain.text = "－" + (-jsonData_.rankPointGain).ToString();
			}
			else
			{
				_labelRankPointGain.text = "0";
			}
			_labelRankNextPoint.text = jsonData_.nextRankPoint.ToString();
			_labelRankPoint.text = jsonData.rankPoint.ToString();
			_labelRivalRankPoint.text = jsonData.rivalRankPoint.ToString();

			_labelGuildBonus.text = rankStr;
			_labelGuildScore.text = jsonData_.guildScore.ToString();
			// "F1" formats to one decimal place, so a rate of 2 shows as "×2.0".
			_labelGuildPointRate.text = "×" + jsonData_.guildPointRate.ToString("F1");
			_labelGuildPoint.text = jsonData_.guildPoint.ToString();

			_labelPlayerBonus.text = rankStr;
			_labelPlayerScore.text = jsonData_.playerScore.ToString();
			_labelPlayerPointRate.text = "×" + jsonData_.playerPointRate.ToString("F1");
			_labelPlayerPoint.text = jsonData_.playerPoint.ToString();

			// Rows past the reward count are hidden: with three rows and two rewards, rows 0 and 1
			// are filled and row 2 is deactivated. Rewards past the row count are not shown.
			int count = jsonData_.reward.Length;
			for (int i = 0; i < _itemInfos.Length; ++i)
			{
				if (i < count)
				{
					_itemInfos[i].goRoot.SetActive(true);
					_itemInfos[i].labelTitle.text = jsonData_.reward[i].title;

					// With iconId 0 the icon is released and a fixed no-item text is shown in
					// place of the reward text.
					if (jsonData_.reward[i].reward.iconId != 0)
					{
						_itemInfos[i].icon.Setup(jsonData_.reward[i].reward.iconId, jsonData_.reward[i].reward.itemParameter, false);
						_itemInfos[i].labelText.text = jsonData_.reward[i].reward.text;
					}
					else
					{
						_itemInfos[i].icon.Release();
						_itemInfos[i].labelText.text = SysTextData.GetText("guild_result_item_none");
					}
				}
				else
				{
					_itemInfos[i].goRoot.SetActive(false);
				}
			}
		}

		/// <summary>
		/// アニメーション開始
		/// </summary>
		public void ShowAnimation()
		{
			StartCoroutine(cShowAnimation_());
		}

		/// <summary>
		/// アニメーションを制御
		/// </summary>
		private IEnumerator cShowAnimation_()
		{
			// Resets to the first page with the win, lose and cell objects hidden, so each
			// playback starts from the same state.
			isDone = false;
			_goRoot01.SetActive(true);
			_goRoot02.SetActive(false);
			_goWin.SetActive(false);
			_goLose.SetActive(false);
			foreach(var p in _widgetCells)
			{
				p.gameObject.SetActive(false);
			}

			float counter = 0;
			const float TIME = 1f;
			// Counts both scores up linearly over one second. counter is clamped to TIME so the
			// last frame reaches the full value; for example, a score of 500 at counter 0.5 shows
			// 250.
			while(counter < TIME)
			{
				counter += Time.deltaTime;
				if(counter > TIME)
				{
					counter = TIME;
				}
				_labelMyGuildScore.text = ((int)(jsonData_.guildScore * counter/TIME)).ToString();
				_labelRivalGuildScore.text = ((int)(jsonData_.rivalScore * counter/TIME)).ToString();
				yield return null;
			}

			_labelMyGuildScore.text = jsonData_.guildScore.ToString();
			_labelRivalGuildScore.text = jsonData_.rivalScore.ToString();

			Animation anime = null;
			if (jsonData_.isWin == true)
			{
				_goWin.SetActive(true);
				anime = _animeWin;
			}
			else
			{
				_goLose.SetActive(true);
				anime = _animeLose;
			}

			// Waits for the chosen result animation before the cells are revealed and their
			// animation plays.
			anime.Play();
			while(anime.isPlaying)
			{
				yield return null;
			}
			foreach(var p in _widgetCells)
			{
				p.gameObject.SetActive(true);
			}

			_animeCell.Play();
			while(_animeCell.isPlaying)
			{
				yield return null;
			}

			// Each page waits 0.3 seconds and then for SimTouch.isTouchEnd; the first touch
			// switches to the second page and the second touch sets isDone.
			yield return new WaitForSeconds(0.3f);
			while(!SimTouch.isTouchEnd)
			{
				yield return null;
			}

			_goRoot01.SetActive(false);
			_goRoot02.SetActive(true);
			yield return new WaitForSeconds(0.3f);
			while(!SimTouch.isTouchEnd)
			{
				yield return null;
			}

			// SimSeqGvGResult polls this flag and destroys the dialog once it is set.
			isDone = true;
		}
	}
}
