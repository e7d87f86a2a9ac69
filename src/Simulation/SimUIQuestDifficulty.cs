/*
 * Fills a quest difficulty panel from a list of quest records. Each record drives one difficulty
 * slot: stamina, event text, clear check, attribute, difficulty icons and class sprite. The shared
 * reward area, monster icon and advent key marker are then set. The four Setup overloads only
 * derive a title, a monster id and two reward flags, then hand them to setupCore_. The shown
 * slots' buttons are exposed through buttons in record order, and releaseData_ destroys the
 * monster icon that setupCore_ creates.
 */
using DRAROTEC;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Simulation
{
	public class SimUIQuestDifficulty : MonoBehaviour
	{
		#region // types

		[Serializable]
		class Difficulty
		{
			[Serializable]
			public class SmallDifficulty
			{
				public GameObject _goDifficult;
				public UISprite[] _sprDifficulties;
			}

			public UILabel _labelStamina;
			public UILabel _labelEvent;
			public UILabel _labelEventTime;
			public SimUIButton _button;
			public GameObject _goClearBase;
			public GameObject _goClearCheck;
			public UISprite[] _sprDifficulties;
			[SerializeField] public SmallDifficulty[] _spriteDifficultySmall;
			public UILabel _labelDifficulty;
			public UISprite _sprClass;
			public UILabel _labelProperty;
		}

		#endregion


		#region // member

		SimUIGearIcon monsterIcon_;
		SimUIButton[] buttons_;
		int adventKey_;

		#endregion


		#region // visual member

		[SerializeField] Difficulty[] _difficulties;
		[SerializeField] UILabel _labelTitle;
		[SerializeField] Transform _trsMonster;
		[SerializeField] SimUIButton _buttonCancel;
		[SerializeField] Animation _anime;
		[SerializeField] GameObject _goReward;
		[SerializeField] UILabel _labelRewardClear;
		[SerializeField] UISlider _sliderRewardClear;
		[SerializeField] SysUILabelSetter _labelRewardTitle;
		[SerializeField] UISprite _spriteRewardIcon;
		[SerializeField] SimUIQuestLimitation _questLimitaion;
		[SerializeField] GameObject _goAdventKey;
		[SerializeField] GameObject _goAdventKeyClear;
		[SerializeField] GameObject _goAdventKeyNotClear;
		[SerializeField] SimUIButton _rankingButton;
		
		#endregion


		#region // accessor

		public SimUIButton buttonCancel { get { return _buttonCancel; } }
		public Animation anime { get { return _anime; } }
		public SimUIButton[] buttons { get { return buttons_; } }
		public SimUIButton rankingButton { get { return _rankingButton; } }

		#endregion


		#region // function

		public void Setup( SimJsonGachaQuestData gachaQuestData, SimJsonQuestData[] questDatas )
		{
			// questDatas must hold at least one entry, since the title comes from the first
			// record's base data.
			string hendleName = SimBaseDataUtil.GetBaseData( questDatas[0] ).title;
			SimJsonMonsterBaseData monster = SimBaseDataUtil.GetMonsterBaseData( gachaQuestData.monsterId );
			// Monsters of rarity 3 or above get the rainbow reward title and icon; lower rarities
			// get silver.
			bool isRaiboow = monster.rarity >= 3;

			setupCore_( hendleName, gachaQuestData.monsterId, questDatas, true, isRaiboow );
		}

		public void Setup( SimJsonEventQuestData eventQuestData, SimJsonQuestData[] questDatas )
		{
			// Only this overload assigns adventKey_. The other overloads keep whatever an earlier
			// call stored, which is 0 on a new component and hides the key marker.
			adventKey_ = eventQuestData.adventKey;

			// Event panels pass monster id 0 and always use the rainbow reward display; whether
			// the reward area shows follows the event's hasCompReward flag.
			setupCore_( eventQuestData.title, 0, questDatas, eventQuestData.hasCompReward, true );
		}

		public void Setup( SimJsonAdventQuestData adventQuestData, SimJsonQuestData[] questDatas )
		{
			string hendleName = SimBaseDataUtil.GetBaseData( questDatas[0] ).title;

			// Advent panels hide the completion reward area and use the silver reward display.
			setupCore_( hendleName, adventQuestData.monsterId, questDatas, false, false );
		}
		
		public void Setup( SimJsonSuperAdventQuestData superAdventQuestData, SimJsonQuestData[] questDatas )
		{
			string hendleName = SimBaseDataUtil.GetBaseData( questDatas[0] ).title;

			setupCore_( hendleName, superAdventQuestData.monsterId, questDatas, false, false );
		}
		
		public void setupCore_( string title, int monsterId, SimJsonQuestData[] questDatas, bool hasCompReward, bool isRaibow )
		{
			// When the ranking button was not assigned in the inspector, it is looked up at the
			// child path root/rankingBtn; it stays null if either object is missing.
			if ( _rankingButton == null )
			{
				var tr_root = gameObject.transform.Find("root");
				if ( tr_root != null )
				{
					var tr = tr_root.transform.Find("rankingBtn");
					if ( tr != null )
					{
						_rankingButton = tr.GetComponent<SimUIButton>();
					}
				}
			}

			
			// タイトルはhendleNameからセットする
			_labelTitle.text = title;

			// clearCounter counts records cleared at least once and counter counts filled slots;
			// both feed the reward progress label and slider.
			int clearCounter = 0;
			int counter = 0;
			List<SimUIButton> buttonList = new List<SimUIButton>();
			// Set when any record carries a qualify message. The limitation panel ends up showing
			// the last such message, because each Setup call replaces the one before.
			bool limitSetted = false;

			for ( int i = 0; i < questDatas.Length; ++i )
			{
				SimJsonQuestData questData = questDatas[i];
				SimJsonQuestBaseData baseData = SimBaseDataUtil.GetBaseData( questData );
				
				if ( 0 < questData.numClear )
				{
					clearCounter++;
				}

				// The slot index always equals the record index, so _difficulties needs at least
				// as many entries as questDatas.
				_difficulties[counter]._labelEvent.text = questData.eventMessage;
				_difficulties[counter]._labelEventTime.text = questData.eventLimit;
				_difficulties[counter]._labelStamina.text = questData.stamina.ToString();
				_difficulties[counter]._goClearBase.SetActive( hasCompReward );
				// The clear check appears only when the completion reward area is shown and the
				// quest has been cleared at least once.
				_difficulties[counter]._goClearCheck.SetActive( hasCompReward && questData.numClear > 0 );
				_difficulties[counter]._button.isDisplay = true;

				SimQuestUtil.SetAttribute( _difficulties[counter]._labelProperty, baseData.property );

				buttonList.Add( _difficulties[counter]._button );

				// ここから難易度
				int large = baseData.difficulty / 5;
				// The difficulty splits into full units of five plus a remainder. For example,
				// difficulty 13 gives large 2 and small 3: two large icons are lit, and the small
				// group at index 2 is shown with its first three icons lit.
				int small = baseData.difficulty % 5;

				for ( int j = 0; j < _difficulties[counter]._sprDifficulties.Length; ++j )
				{
					_difficulties[counter]._sprDifficulties[j].spriteName = ( j < large ) ? "spr_icon_difficulty_02" : "spr_trance";
				}
				for ( int j = 0; j < _difficulties[counter]._spriteDifficultySmall.Length; ++j )
				{
					var diff = _difficulties[counter]._spriteDifficultySmall[j];
					diff._goDifficult.SetActive( false );
					// Only the small group right after the last lit large icon is shown. None is
					// shown when the difficulty is an exact multiple of five, and every other
					// group stays hidden.
					if ( j == large && small != 0 )
					{
						diff._goDifficult.SetActive( true );
						for ( int k = 0; k < diff._sprDifficulties.Length; ++k )
						{
							diff._sprDifficulties[k].spriteName = ( k < small ) ? "spr_icon_difficulty_01" : "spr_trance";
						}
					}
				}

				_difficulties[counter]._labelDifficulty.text = baseData.difficulty.ToString();

				// Class values outside 1 to 7 leave the class sprite unchanged.
				switch ( baseData.questClass )
				{
				case 1: _difficulties[counter]._sprClass.spriteName = "spr_easy"; break;
				case 2: _difficulties[counter]._sprClass.spriteName = "spr_normal"; break;
				case 3: _difficulties[counter]._sprClass.spriteName = "spr_hard"; break;
				case 4: _difficulties[counter]._sprClass.spriteName = "spr_superhard"; break;
				case 5: _difficulties[counter]._sprClass.spriteName = "spr_ultimate"; break;
				case 6: _difficulties[counter]._sprClass.spriteName = "spr_jigoku"; break;
				case 7: _difficulties[counter]._sprClass.spriteName = "spr_hakai"; break;
				}
				
				++counter;

				if (!SysStringExtension.IsNullOrEmpty(questData.QuestQualifyData.message))
				{
					_questLimitaion.Setup(questData.QuestQualifyData);
					limitSetted = true;
				}
			}
			if (!limitSetted)
			{
				_questLimitaion.Clear();
			}
			
			buttons_ = buttonList.ToArray();
			
			// Slots past the last record are hidden, so a panel reused with fewer quests shows no
			// leftover slots.
			for ( int i = counter; i < _difficulties.Length; ++i )
			{
				_difficulties[i]._button.isDisplay = false;
			}

			// ここから報酬表示系
			GameObject gearPrefab = SimResourceManager.GetPrefab( "Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUIGearIcon.prefab" );
			// Each call creates a new icon under _trsMonster; only the latest one is held in
			// monsterIcon_ for releaseData_ to destroy.
			monsterIcon_ = gearPrefab.InstantiateAsChild(_trsMonster).GetComponent<SimUIGearIcon>();
			monsterIcon_.Setup( monsterId, false, 1, false, 0 );

			_goReward.SetActive( hasCompReward );
			// Example: 2 cleared records out of 3 give the label :2/3 and a slider value of about
			// 0.67.
			_labelRewardClear.text = SysStringExtension.FormatString( ":{0}/{1}", clearCounter, counter );
			_sliderRewardClear.value = (float)clearCounter / (float)counter;
			
			if ( isRaibow )
			{
				_labelRewardTitle.labelKey = "quest_reward_rainbow";
				_spriteRewardIcon.spriteName = "spr_icon_rainbow_gear";
			}
			else
			{
				_labelRewardTitle.labelKey = "quest_reward_silver";
				_spriteRewardIcon.spriteName = "spr_icon_silver_gear";
			}
			
			// アドベントキー表示
			switch ( adventKey_ )
			{
			// Key value 1 shows the key marker in its not-cleared state and 2 in its cleared
			// state; any other value hides the marker.
			case 1:
				_goAdventKey.SetActive( true );
				_goAdventKeyClear.SetActive( false );
				_goAdventKeyNotClear.SetActive( true );
				break;
			case 2:
				_goAdventKey.SetActive( true );
				_goAdventKeyClear.SetActive( true );
				_goAdventKeyNotClear.SetActive( false );
				break;
			default:
				_goAdventKey.SetActive( false );
				break;
			}
		}

		public void releaseData_()
		{
			// A second call finds the field already null and does nothing.
			if ( monsterIcon_ != null )
			{
				Destroy( monsterIcon_.gameObject );
				monsterIcon_ = null;
			}
		}

		#endregion
	}
}
