/*
 * Fills a compact player profile panel from a SimJsonPlayerData through Setup, using write-only
 * properties that push values into serialized labels and toggle marker objects. Ranking switches
 * between top-3 badges, a number and a no-rank sprite, while friend, favorite, blacklist, guild
 * and guild-member markers come from the player data and the global blacklist.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimUICharaProfileEasy : MonoBehaviour
	{
		[SerializeField]
		private UILabel _labelMessage;
		[SerializeField]
		private UILabel _labelPlayerName;
		[SerializeField]
		private UILabel _labelDegree;
		[SerializeField]
		private UILabel _labelLevel;
		[SerializeField]
		private UILabel _labelTotalPower;
		[SerializeField]
		private UILabel _labelHP;
		[SerializeField]
		private UILabel _labelPower;
		[SerializeField]
		private SimUINumber _numberRanking;
		[SerializeField]
		private UISprite _spriteRankingNone;
		[SerializeField]
		private GameObject[] _goRankingTop3;
		[SerializeField]
		private SimUIButton _button;
		[SerializeField]
		private SimUIButton _buttonEdit;
		[SerializeField]
		private SimUIButton _buttonGuild;
		[SerializeField]
		private Animation _animeShow;
		[SerializeField]
		private GameObject _goFavorite;
		[SerializeField]
		private GameObject _goFriend;
		[SerializeField]
		private GameObject _goRealFriend;
		[SerializeField]
		private GameObject _goBlackList;
		[SerializeField]
		private SimUIHunterRank _hunterRank;
		[SerializeField]
		private SimUIHunterDegree _degree;
		[SerializeField]
		private UISprite _spriteGuildIcon;
		[SerializeField]
		private GameObject _goGuildMember;

		public string message { set { _labelMessage.text = value; } }
		public string playerName { set { _labelPlayerName.text = value; } }
		/// <summary>
		/// The degree label is optional and skipped when null.
		/// </summary>
		public string degree { set { if (_labelDegree != null) { _labelDegree.text = value; } } }
		public int level { set { _labelLevel.text = value.ToString(); } }
		public int totalPower { set { _labelTotalPower.text = value.ToString(); } }
		public int hp { set { _labelHP.text = value.ToString(); } }
		public int power { set { _labelPower.text = value.ToString(); } }
		public SimUIButton button { get { return _button; } }
		public SimUIButton buttonEdit { get { return _buttonEdit; } }
		public SimUIButton buttonGuild { get { return _buttonGuild; } }
		public Animation animeShow { get { return _animeShow; } }
		public int ranking
		{
			set
			{
				// Positive values set the number but show it only from 4 up; 1 to 3 light a badge
				// instead; zero or less shows the no-rank sprite. E.g. 2 hides the number and
				// lights the second badge; 7 shows 7 with no badge.
				if (value > 0)
				{
					// 数字も一応更新
					_numberRanking.number = value;
					_numberRanking.isDisplay = value >= 4;
					_spriteRankingNone.gameObject.SetActive(false);
				}
				else
				{
					_numberRanking.isDisplay = false;
					_spriteRankingNone.gameObject.SetActive(true);
				}

				for (int i = 0; i < 3; ++ i)
				{
					// _goRankingTop3 needs at least three entries.
					_goRankingTop3[i].SetActive(value == i + 1);
				}
			}
		}

		public void Setup(SimJsonPlayerData playerData, int rank)
		{
			message = playerData.message;
			playerName = playerData.name;
			degree = playerData.degree;
			level = playerData.level;
			totalPower = playerData.hunter.totalPower;
			hp = playerData.hunter.hp;
			power = playerData.hunter.power;

			// Out-of-rank players get -1, so the no-rank sprite shows whatever rank was passed.
			ranking = playerData.isOutOfRank ? -1 : rank;

			_goFavorite.SetActive(playerData.favorite);
			// A friend value of 1 or 2 selects one of two markers; any other value shows neither.
			_goFriend.SetActive(playerData.friend == 1);
			_goRealFriend.SetActive(playerData.friend == 2);
			if(SimParamManager.jsonBlackList != null)
			{
				// Blacklisted when any entry shares the userId; with no blacklist loaded the
				// marker stays hidden.
				_goBlackList.SetActive( SimParamManager.jsonBlackList.black_list.Find( p => p.userId == playerData.userId) != null );
			}
			else
			{
				_goBlackList.SetActive(false);
			}

			// Hunter rank and degree widgets are optional.
			if (_hunterRank != null)
			{
				_hunterRank.Setup(playerData.rank);
			}

			if ( _degree != null)
			{
				_degree.Setup(playerData.degreeData);
			}

			// ギルドロゴ
			_spriteGuildIcon.enabled = false;
			// The guild icon appears only for guildStatus 2, its sprite picked by guild level.
			if (playerData.guildStatus == 2)
			{
				_spriteGuildIcon.enabled = true;
				_spriteGuildIcon.spriteName = SimBaseDataUtil.GetGuildRank(playerData.guildLv);
			}

			// ギルドメンバーならギルドメンバーフラグ
			_goGuildMember.SetActive(playerData.isGuildMember);
		}
	}
}
