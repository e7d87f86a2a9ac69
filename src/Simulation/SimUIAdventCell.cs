/*
 * Shows one ruins quest: a banner chosen by banner id, the monster's name on every name label, the
 * key cost, the clear count, the remaining tries, a clear mark and an icon for the page's item.
 * Setup stores the page and quest data and must run first, since deltaTryCount reads the stored
 * quest.
 */
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
	/// <summary>
	/// セル.
	/// </summary>
	public class SimUIAdventCell : SimUICell
	{
		[SerializeField] SimUITextureLoader _texBanner;

		[SerializeField] UILabel[] _labelMonsterNames;
		[SerializeField] UILabel _labelConsumptionKey;

		[SerializeField] UILabel _labelNumClear;
		[SerializeField] UILabel _labelChallengeWeek;

		[SerializeField] SimUIButton _button;

		[SerializeField] Animation _animeClear;
		[SerializeField] UISprite _spriteClear;

		[SerializeField] Transform _rootIcon;

		SimJsonAdventQuestPage questPage_;
		SimJsonAdventQuestData questData_;
		SimUICommonIcon icon_;
		
		/// <summary>
		/// ボタン.
		/// </summary>
		public SimUIButton button
		{
			get { return _button; }
		}

		/// <summary>
		/// Animation.
		/// </summary>
		public Animation animeClear
		{
			get { return _animeClear; }
		}

		/// <summary>
		/// 挑戦可能回数を増減.
		/// </summary>
		public int deltaTryCount
		{
			// Changes only the label, never the data; e.g. numClear 1 with value -1 shows 0. A
			// negative value also hides the clear mark, and setting 0 later restores the count
			// without showing the mark again.
			set
			{
				_labelNumClear.text = (value + questData_.numClear).ToString();
				if (value < 0) _spriteClear.gameObject.SetActive(false);
			}
		}

		public void Setup(SimJsonAdventQuestPage questPage, SimJsonAdventQuestData questData)
		{
			questPage_ = questPage;
			questData_ = questData;

			// The banner id is zero-padded to four digits, e.g. 12 gives monster_0012.png.
			_texBanner.filename = "Assets/DLC/2DTextures/Quest_Ruins_monster/monster_{0:0000}.png".FormatString(new object[] { questData_.bannerId });
			var monsterBaseData = SimBaseDataUtil.GetMonsterBaseData(questData_.monsterId);
			// An unknown monster id leaves every name label empty.
			var name = monsterBaseData != null ? monsterBaseData.name : string.Empty;
			_labelMonsterNames.ForEach(p => p.text = name);
			_labelConsumptionKey.text = questData_.key.ToString();
			_labelNumClear.text = questData_.numClear.ToString();
			_labelChallengeWeek.text = questData_.remain.ToString();
			_spriteClear.gameObject.SetActive(questData_.numClear > 0);

			// Each Setup call creates a new pooled icon under _rootIcon.
			icon_ = SimObjectPool.CreateCommonIcon(_rootIcon);
			icon_.Setup(questPage_.itemId);
		}
	}
}
