/*
 * Draws one slot of the home ranking carousel: a player from the shared list with hunter model,
 * name, total attack, ranking marks, degree, rank and guild, or, for indexes past the list, a
 * darkened placeholder with free friend or guild slot counts and invite buttons. Setup stores the
 * list, gives the slot its own culling layer and computes free slots, then ReSetup draws a ranking
 * index; the wrap content calls ReSetup again as slots are recycled. Static gear fields choose the
 * placeholder's weapon and gender and are advanced by StepNextGear.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimUIHomeCharaCenter : MonoBehaviour
	{
		[SerializeField]
		private Transform _trsChara;
		[SerializeField]
		private SimUINumber _numberRanking;
		[SerializeField]
		private UISprite[] _spriteRankings;
		[SerializeField]
		private UISprite _spriteRankingNone;
		[SerializeField]
		private UILabel _labelName;
		[SerializeField]
		private UILabel _labelPt;
		[SerializeField]
		private UILabel _labelNumFriend;
		[SerializeField]
		private SimUIButton[] _buttons;
		[SerializeField]
		private SimUIButton _buttonFriend;
		[SerializeField]
		private SimUIButton _buttonSuguFriend;
		[SerializeField]
		private SimUIButton _buttonScout;
		[SerializeField]
		private Animation _animeOpen;
		[SerializeField]
		private SimUIClippingCamera _clippingCamera;
		[SerializeField]
		private SimUIHunterModel _hunterModel;
		[SerializeField]
		private GameObject _goName;
		[SerializeField]
		private UIEventListener[] _eventListeners;
		[SerializeField]
		private UIWidget[] _widgets;
		[SerializeField]
		private GameObject[] _goPlates;
		[SerializeField]
		private GameObject[] _goEffLefts;
		[SerializeField]
		private GameObject[] _goEffRights;
		[SerializeField]
		private UISizeManipulator _manipulator;
		[SerializeField]
		private SimUIHunterDegree _degree;
		[SerializeField]
		private SimUIHunterGuild _guild;
		[SerializeField]
		private SimUIHunterRank _hunterRank;

		private int layerId_;
		private SimJsonPlayerData[] playerDatas_;
		/// <summary>
		/// -1 means nothing drawn yet, so the first ReSetup always draws.
		/// </summary>
		private int rankingIndex_ = -1;
		/// <summary>
		/// showNamePlate_ and showRanking_ are outside switches, while isNumberRanking_ and
		/// isNamePlate_ say whether the current entry uses them; both must be true for the item to
		/// show.
		/// </summary>
		private bool showNamePlate_ = true;
		private bool showRanking_ = true;
		private bool isNumberRanking_ = false;
		private bool isNamePlate_ = false;
		/// <summary>
		/// Placeholder gear is chosen once per instance; 0 means not chosen yet.
		/// </summary>
		private int weaponKind_ = 0;
		private int genderId_ = 0;
		/// <summary>
		/// Free friend or guild slots, computed in Setup.
		/// </summary>
		private int restNumber_;

		/// <summary>
		/// Shared by all instances and advanced by StepNextGear.
		/// </summary>
		private static int genWeaponKind_ = 114;
		private static int genGenderId_ = 1;

		public int rankingNum
		{
			set
			{
				// The showRanking setter can still hide the number afterwards.
				if (value > 0)
				{
					// 数字も更新
					_numberRanking.isDisplay = true;
					_numberRanking.number = value;
					_spriteRankingNone.gameObject.SetActive(false);
				}
				else
				{
					_numberRanking.isDisplay = false;
					_spriteRankingNone.gameObject.SetActive(true);
				}
			}
		}

		public string playerName
		{
			set
			{
				_labelName.text = value;
			}
		}

		public string pt
		{
			set
			{
				_labelPt.text = value;
			}
		}

		public SimUIButton[] buttons { get { return _buttons; } }
		public SimUIButton buttonSuguFriend { get { return _buttonSuguFriend; } }
		public SimUIButton buttonFriend { get { return _buttonFriend; } }
		public SimUIButton buttonScout { get { return _buttonScout; } }
		public Animation animeOpen { get { return _animeOpen; } }
		public bool showNamePlate { set { showNamePlate_ = value; _goName.SetActive(isNamePlate_ && showNamePlate_); } }
		/// <summary>
		/// The number shows only when the entry uses numbers, ranking is on and the no-rank sprite
		/// is off; the badge at rankingIndex_ shows only for indexes inside the list. Reads
		/// playerDatas_, so Setup must run first.
		/// </summary>
		public bool showRanking { set { showRanking_ = value; _numberRanking.isDisplay = isNumberRanking_ && showRanking_ && !_spriteRankingNone.gameObject.activeSelf; for (int i = 0; i < _spriteRankings.Length; i++) { _spriteRankings[i].gameObject.SetActive(i == rankingIndex_ && i < playerDatas_.Length && showRanking_); } } }
		public int rankingIndex { get { return rankingIndex_; } }
		public SimUIHunterDegree degree { get { return _degree; } }
		public SimUIHunterModel hunterModel { get { return _hunterModel; } }

		public void Setup(SimJsonPlayerData[] playerDatas, int ranking, int index)
		{
			playerDatas_ = playerDatas;

			// Reset so ReSetup redraws even if the index matches the one drawn from a previous
			// list.
			rankingIndex_ = -1;

			// A per-slot layer lets this slot's clipping camera render only its own model.
			_hunterModel.layerName = SimHunterUtil.GetCullingLayerName(index);
			_clippingCamera.cachedCamera.cullingMask = _hunterModel.layerMask;

			if (SimParamManager.showGuildMemberOnHome)
			{
				// Free slots are maximum minus current, e.g. 30 max and 27 members gives 3.
				restNumber_ = SimParamManager.jsonHome.guildMemberMax - SimParamManager.jsonHome.guildMemberNum;
			}
			else
			{
				restNumber_ = SimParamManager.jsonHome.userParam.friendMax - SimParamManager.jsonHome.userParam.friendNum;
			}

			ReSetup(ranking);
		}

		public void ReSetup(int newRankingIndex)
		{
			// An unchanged index is skipped, avoiding a model reload when the slot is recycled to
			// the same entry.
			if (rankingIndex_ == newRankingIndex)
			{
				return;
			}
			rankingIndex_ = newRankingIndex;

			// Indexes inside the list draw a player; any other index draws the placeholder.
			if (rankingIndex_ < playerDatas_.Length)
			{
				// 数字ランキングの利用
				if (rankingIndex_ < 3)
				{
					isNumberRanking_ = false;
				}
				else
				{
					isNumberRanking_ = true;
				}

				// 名前プレートの利用
				isNamePlate_ = true;

				// ランキング数
				if (playerDatas_[rankingIndex_].isOutOfRank)
				{
					rankingNum = -1;
				}
				else
				{
					// Rank is index plus one, e.g. index 4 shows 5.
					rankingNum = rankingIndex_ + 1;
				}

				// 名前
				playerName = playerDatas_[rankingIndex_].name;

				// ポイント
				pt = SysTextData.GetText("profile_total_atk") + " " + playerDatas_[rankingIndex_].hunter.totalPower.ToString();

				_hunterModel.hideFace = false; 

				// プレイヤー情報
				_hunterModel.Setup(playerDatas_[rankingIndex_], null, false, null, SimUIHunterModel.RelicsEffectType.Only);

				bool compAwake = SimHunterUtil.CompleteAndAwake(playerDatas_[rankingIndex_].hunter);
				// Complete's result indexes _widgets to choose the plate frame; compAwake adds
				// side effects on that plate only.
				int comp = SimHunterUtil.Complete(playerDatas_[rankingIndex_].hunter);

				_manipulator.widget = _widgets[comp];
				_clippingCamera.widget = _widgets[comp];

				// _goPlates, _goEffLefts and _goEffRights must be the same length; a plate is
				// active when it is the chosen widget's object.
				for (int i = 0; i < _goPlates.Length; ++i)
				{
					bool active = _goPlates[i] == _widgets[comp].gameObject;
					_goPlates[i].SetActive(active);
					_goEffLefts[i].SetActive(compAwake && active);
					_goEffRights[i].SetActive(compAwake && active);
				}

				for (int i = 0; i < _spriteRankings.Length; ++i)
				{
					_spriteRankings[i].gameObject.SetActive(rankingIndex_ == i);
				}

				showNamePlate = showNamePlate_;
				showRanking = showRanking_;

				// Invite buttons and the slot count belong to placeholders only.
				buttonFriend.isDisplay = false;
				buttonSuguFriend.isDisplay = false;
				if (buttonScout != null)
				{
					buttonScout.isDisplay = false;
				}
				_labelNumFriend.gameObject.SetActive(false);

				_degree.Setup(playerDatas_[rankingIndex_].degreeData);

				// 狩人ランク
				_hunterRank.Setup(playerDatas_[rankingIndex_].rank);

				// ギルド名
				if (playerDatas_[rankingIndex_].guildName != string.Empty)
				{
					_guild.Setup(playerDatas_[rankingIndex_].guildName, playerDatas_[rankingIndex_].guildLv);
				}
				else
				{
					_guild.Hide();
				}
			}
			else
			{
				// Gear is taken from the static values current at the first placeholder draw and
				// then kept.
				if(weaponKind_ == 0)
				{
					// 初回のみ武器をどうぞ
					weaponKind_ = genWeaponKind_;
					genderId_ = genGenderId_;
				}

				_hunterModel.hideFace = true;

				_hunterModel.Setup(SimHunterUtil.GetBlackModelId(weaponKind_), SimHunterUtil.GetBlackModelId(101), SimHunterUtil.GetBlackModelId(102), SimHunterUtil.GetBlackModelId(103), genderId_, -1, null, false, null, SimUIHunterModel.RelicsEffectType.Only, false);

				isNumberRanking_ = false;
				isNamePlate_ = false;
				showNamePlate = showNamePlate_;
				showRanking = showRanking_;

				// フレンド状態
				if (SimParamManager.showGuildMemberOnHome)
				{
					buttonFriend.isDisplay = false;
					buttonSuguFriend.isDisplay = false;
					if (buttonScout != null)
					{
						// The scout button needs free guild slots and a guildPosition other than
						// 3.
						buttonScout.isDisplay = restNumber_ > 0 && SimParamManager.jsonPlayerData.guildPosition != 3;
					}
					_labelNumFriend.gameObject.SetActive(true);
					if (restNumber_ > 0)
					{
						_labelNumFriend.text = SysTextData.GetText("top_guild_num", restNumber_.ToString());
					}
					else
					{
						_labelNumFriend.text = SysTextData.GetText("top_guild_full");
					}
				}
				else
				{
					buttonFriend.isDisplay = true;
					// The quick friend button is hidden when HideLocation returns true.
					buttonSuguFriend.isDisplay = (SimSeqGetLocation.HideLocation() ? false : true);
					if (buttonScout != null)
					{
						buttonScout.isDisplay = false;
					}
					_labelNumFriend.gameObject.SetActive(true);
					if (restNumber_ > 0)
					{
						_labelNumFriend.text = SysTextData.GetText("top_friend_num", restNumber_.ToString());
					}
					else
					{
						_labelNumFriend.text = SysTextData.GetText("top_friend_full");
					}
				}

				// Placeholders always use plate and widget index 3, so both arrays need at least
				// four entries.
				for (int i = 0; i < _goPlates.Length; ++i)
				{
					_goPlates[i].SetActive(i == 3);
				}

				_manipulator.widget = _widgets[3];
				_clippingCamera.widget = _widgets[3];
			}
		}

		public static void StepNextGear()
		{
			// Weapon kind steps by one and wraps from 116 to 111, so from 114 it goes 115, 111,
			// 112; gender alternates between 1 and 2.
			genWeaponKind_++;
			if(genWeaponKind_ >= 116)
			{
				genWeaponKind_ = 111;
			}
			genGenderId_ = (genGenderId_==1 ? 2 : 1);
		}
	}
}
