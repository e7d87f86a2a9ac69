/*
 * Builds a filter dialog from the game's quest category and requirement data and the choices
 * stored in SimQuestRequirement. Save writes the toggles back and persists them. Setup must run
 * before Save, because Save reads the category list that Setup builds. All story categories
 * (questType 1) collapse into one toggle, which Save expands back to every story category id.
 */
using System;
using System.Collections.Generic;
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
	public class SimUIQuestRequirementSelectDialog : MonoBehaviour
	{
		#region // member

		SimJsonQuestCategoryBaseData[] categoryBases_;

		#endregion


		#region // visual member

		[SerializeField] SimUIButton _button;
		[SerializeField] SimUIQuestRequirementSelect[] _selectCategory;
		[SerializeField] SimUIQuestRequirementSelect[] _selectRequirement;
		[SerializeField] Animation _anime;
		[SerializeField] SimUIQuestRequirementSelect _locked;
		[SerializeField] SimUIQuestRequirementSelect _auto;
		[SerializeField] SimUIQuestRequirementSelect _continueLimit;

		#endregion


		#region // accessor

		public SimUIButton button { get { return _button; } }
		public SimUIQuestRequirementSelect[] selectCategory { get { return _selectCategory; } }
		public SimUIQuestRequirementSelect[] selectRequirement { get { return _selectRequirement; } }
		public Animation anime { get { return _anime; } }
		public SimUIQuestRequirementSelect locked { get { return _locked; } }
		public SimUIQuestRequirementSelect auto { get { return _auto; } }
		public SimUIQuestRequirementSelect continueLimit { get { return _continueLimit; } }

		#endregion


		#region // function

		public void Setup()
		{
			var list = new List<SimJsonQuestCategoryBaseData>();

			// Ensures only the first enabled story category gets a toggle; later story entries are
			// skipped.
			bool isSetupedStory = false;

			for ( int i = 0; i < SimParamManager.jsonGameBaseData.questCategoryBase.Length; ++i )
			{
				SimJsonQuestCategoryBaseData baseData = SimParamManager.jsonGameBaseData.questCategoryBase[i];

				if (!baseData.enable)
				{
					continue;
				}

				if (baseData.questType == 1)
				{
					if (isSetupedStory)
					{
						continue;
					}

					// The first enabled story entry is replaced by a new object, so the shared
					// game data is not changed. The copy keeps that entry's id and other fields
					// but takes the story tag text as its short name.
					isSetupedStory = true;

					// コピー
					baseData = new SimJsonQuestCategoryBaseData()
					{
						id = baseData.id,
						questType = baseData.questType,
						eventType = baseData.eventType,
						name = baseData.name,
						shortName = SysTextData.GetText("quest_tag_story"),
						enable = baseData.enable,
						priority = baseData.priority,
						color = baseData.color
					};
				}
				
				list.Add(baseData);
			}

			// Disabled categories are absent from this array, so toggle index i maps to the i-th
			// enabled category, not to the raw data index.
			categoryBases_ = list.ToArray();

			// カテゴリのセットアップ
			{
				SysDebug.Assert( categoryBases_.Length <= _selectCategory.Length );
				// Only as many toggles are filled as both the data and the toggles allow; the
				// assert flags an excess of data in debug builds.
				int max = Math.Min( categoryBases_.Length, _selectCategory.Length );

				for ( int i = 0; i < max; ++i )
				{
					_selectCategory[i].button.isDisplay = true;
					_selectCategory[i].button.buttonNo = categoryBases_[i].id;
					_selectCategory[i].check = SimQuestRequirement.GetCategoryChoice( categoryBases_[i].id );
					_selectCategory[i].label.text = categoryBases_[i].shortName;

					// A tint is applied only when the colour has at least three components. Each
					// is cast to byte, and alpha is always opaque; otherwise the base sprite
					// colour is left unchanged.
					if ( 3 <= categoryBases_[i].color.Length )
					{
						_selectCategory[i].sprBase.color = new Color32( (byte)categoryBases_[i].color[0], (byte)categoryBases_[i].color[1], (byte)categoryBases_[i].color[2], 255 );
					}
				}

				// Unused toggles are hidden so none show stale entries.
				for ( int i = max; i < _selectCategory.Length; ++i )
				{
					_selectCategory[i].button.isDisplay = false;
				}
			}

			// 条件のセットアップ
			{
				SysDebug.Assert( SimParamManager.jsonGameBaseData.requirementBase.Length <= _selectRequirement.Length );
				int max = Math.Min( SimParamManager.jsonGameBaseData.requirementBase.Length, _selectRequirement.Length );

				for ( int i = 0; i < max; ++i )
				{
					_selectRequirement[i].button.isDisplay = true;
					_selectRequirement[i].button.buttonNo = SimParamManager.jsonGameBaseData.requirementBase[i].id;
					_selectRequirement[i].check = SimQuestRequirement.GetRequirementChoice( SimParamManager.jsonGameBaseData.requirementBase[i].id );
					_selectRequirement[i].label.text = SimParamManager.jsonGameBaseData.requirementBase[i].name;
				}

				for ( int i = max; i < _selectRequirement.Length; ++i )
				{
					_selectRequirement[i].button.isDisplay = false;
				}
			}
			{
				// These three toggles load exclusion settings rather than choices.
				_locked.check = SimQuestRequirement.GetLockedExclude();
				_auto.check = SimQuestRequirement.GetAutoExclude();
				_continueLimit.check = SimQuestRequirement.GetContinueLimitExclude();
			}
		}

		public void Save()
		{
			// カテゴリのセーブ
			{
				int max = Math.Min(categoryBases_.Length, _selectCategory.Length);

				for (int i = 0; i < max; ++i)
				{
					var selectCategory = _selectCategory[i];
					// The category is found by the id stored as the button number during Setup;
					// for the merged story toggle, that is the first story category's id.
					var baseData = categoryBases_.Find(p => p.id == selectCategory.button.buttonNo);
					
					if (baseData.questType == 1)
					{
						// ストーリー関連の category ID はここで一気に保存する
						foreach (var story in SimParamManager.jsonGameBaseData.questCategoryBase)
						{
							if (story.questType == 1)
							{
								SimQuestRequirement.SetCategoryChoice(story.id, selectCategory.check);
							}
						}
					}
					else
					{
						SimQuestRequirement.SetCategoryChoice(selectCategory.button.buttonNo, selectCategory.check);
					}
				}
			}

			// 条件のセーブ
			{
				int max = Math.Min( SimParamManager.jsonGameBaseData.requirementBase.Length, _selectRequirement.Length );

				for ( int i = 0; i < max; ++i )
				{
					// The button number holds the requirement id set in Setup, so the choice is
					// stored under that id.
					SimQuestRequirement.SetRequirementChoice( _selectRequirement[i].button.buttonNo, _selectRequirement[i].check );
				}
			}

			SimQuestRequirement.SetLockedExclude( _locked.check );
			SimQuestRequirement.SetAutoExclude( _auto.check );
			SimQuestRequirement.SetContinueLimitExclude( _continueLimit.check );

			// Persisting happens once, after all setters have run.
			SimQuestRequirement.Save();
		}

		#endregion
	}
}
