/*
 * A host's requirement setting panel. Each requirement in the game data gets a selectable button,
 * and picking one disables that button and shows its detail text. A comment input is trimmed to
 * fit, and three rule toggles are kept as the active state of their sprites. Setup runs once, from
 * Start or an earlier call, and loads values from SimQuestRequirement. The OK button writes
 * everything back, saves, and raises onPressOK.
 */
using System;
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
	public class SimUIQuestRequirementSetting : MonoBehaviour
	{
		#region // type

		[Serializable]
		public class ButtonInfo
		{
			[SerializeField] public SimUIButton button;
			[SerializeField] public UILabel label;
		}

		[Serializable]
		public class RuleInfo
		{
			[SerializeField] public SimUIButton button;
			[SerializeField] public UISprite sprite;
		}

		#endregion


		#region // member

		/// <summary>
		/// The requirement id currently picked, kept in step with the detail label and button
		/// states by the selectedId setter.
		/// </summary>
		int selectedId_;
		/// <summary>
		/// Becomes true after OK is pressed and is never reset here.
		/// </summary>
		bool onPressOK_;
		bool isSetup_;

		#endregion


		#region // visual member

		[SerializeField] SimUIButton _buttonOK;
		[SerializeField] UIInput _inputComment;
		[SerializeField] ButtonInfo[] _buttonInfo;
		[SerializeField] Animation _anime;
		[SerializeField] UILabel _labelDetail;
		[SerializeField] RuleInfo _ruleContinueLimited;
		[SerializeField] RuleInfo _ruleAutoDisable;
		[SerializeField] RuleInfo _ruleMultiBonus;

		#endregion


		#region // accessor

		public string comment
		{
			get { return _inputComment.value; }
			set { _inputComment.value = value; }
		}

		public int selectedId
		{
			get { return selectedId_; }

			set
			{
				selectedId_ = value;
				// The detail label shows the text of the requirement whose id matches the new
				// value.
				var jsonData = SimParamManager.jsonGameBaseData.requirementBase.Find( p => p.id == selectedId_ );
				detail = jsonData.detail;
				
				foreach ( var info in _buttonInfo )
				{
					// Every button is enabled except the one whose button number equals the
					// selected id, so the current choice cannot be pressed again.
					info.button.isEnable = (info.button.buttonNo != value);
				}
			}
		}

		public string detail
		{
			get { return _labelDetail.text; }
			set { _labelDetail.text = value; }
		}

		public bool onPressOK { get { return onPressOK_; } }
		public Animation anime { get { return _anime; } }
		public RuleInfo ruleContinueLimited { get { return _ruleContinueLimited; } }
		public RuleInfo ruleAutoDisable { get { return _ruleAutoDisable; } }
		public RuleInfo ruleMultiBonus { get { return _ruleMultiBonus; } }

		#endregion

		void Start()
		{
			Setup();
		}
		
		#region // function

		public void Setup()
		{
			// The assert runs on every call, before the once-only guard.
			SysDebug.Assert( SimParamManager.jsonGameBaseData.requirementBase.Length <= _buttonInfo.Length );

			// The guard stops a second call from adding the += handlers again, which would run
			// each of them twice per press.
			if ( isSetup_ )
			{
				return;
			}
			isSetup_ = true;
			
			for ( int i = 0; i < SimParamManager.jsonGameBaseData.requirementBase.Length; ++i )
			{
				var jsonData = SimParamManager.jsonGameBaseData.requirementBase[i];

				_buttonInfo[i].button.isDisplay = true;
				_buttonInfo[i].label.enabled = true;
				_buttonInfo[i].button.buttonNo = jsonData.id;
				_buttonInfo[i].label.text = jsonData.name;

				// A press passes the button's id into selectedId, which refreshes the detail text
				// and button states.
				_buttonInfo[i].button.onPressOn += ( id ) =>
				{
					selectedId = id;
				};
			}

			for ( int i = SimParamManager.jsonGameBaseData.requirementBase.Length; i < _buttonInfo.Length; ++i )
			{
				_buttonInfo[i].button.isDisplay = false;
				_buttonInfo[i].label.enabled = false;
			}

			// Stored values are loaded after the buttons get their ids, because the selectedId
			// setter compares against those ids.
			comment = SimQuestRequirement.comment;
			selectedId = SimQuestRequirement.selectedId;
			
			ruleContinueLimited.sprite.gameObject.SetActive( SimQuestRequirement.continueLimited );
			ruleAutoDisable.sprite.gameObject.SetActive( SimQuestRequirement.autoDisable );
			ruleMultiBonus.sprite.gameObject.SetActive( SimQuestRequirement.multiBonus );
			// The multi-bonus toggle can be pressed only when the home data enables it, though its
			// sprite still shows the stored value.
			ruleMultiBonus.button.isEnable = SimParamManager.jsonHome.premiumPackMultiBonus;

			// The rule states are read from the sprites' active flags, because the sprites are the
			// only record of each toggle.
			_buttonOK.onPressOn += ( _ ) =>
			{
				SimQuestRequirement.comment = comment;
				SimQuestRequirement.selectedId = selectedId;
				SimQuestRequirement.continueLimited = ruleContinueLimited.sprite.gameObject.activeSelf;
				SimQuestRequirement.autoDisable = ruleAutoDisable.sprite.gameObject.activeSelf;
				SimQuestRequirement.multiBonus = ruleMultiBonus.sprite.gameObject.activeSelf;
				SimQuestRequirement.Save();
				onPressOK_ = true;
			};

			// The comment is refitted and trimmed on each edit through onChange.
			_inputComment.onChange.Add( new EventDelegate( onChange ) );

			// アクティブを管理するスプライトをactive/non actveでスイッチするように
			ruleContinueLimited.button.onClick += ( _ ) =>
			{
				// Each click flips the sprite's active state, which acts as the toggle value.
				ruleContinueLimited.sprite.gameObject.SetActive( ! ruleContinueLimited.sprite.gameObject.activeSelf );
			};
			ruleAutoDisable.button.onClick += ( _ ) =>
			{
				ruleAutoDisable.sprite.gameObject.SetActive( ! ruleAutoDisable.sprite.gameObject.activeSelf );
			};
			ruleMultiBonus.button.onClick += ( _ ) =>
			{
				ruleMultiBonus.sprite.gameObject.SetActive( ! ruleMultiBonus.sprite.gameObject.activeSelf );
			};
		}
		
		#endregion


		#region // private

		/// <summary>
		/// Fits the comment text and, while its printed height exceeds 60, removes the last
		/// character until it fits or the text is empty.
		/// </summary>
		void onChange()
		{
			SimTextUtil.JustFit( _inputComment );

			// 文字数が決まった行数を超える場合、表示テキストから一文字ずつ削除する
			if ( _inputComment.label.printedSize.y > 60 )
			{
				while ( _inputComment.label.printedSize.y > 60 )
				{
					if ( _inputComment.label.text.Length == 0 )
					{
						break;
					}
					_inputComment.label.text = _inputComment.label.text.Substring( 0, _inputComment.label.text.Length - 1 );
				}
				// Only after trimming is the input value replaced with the shortened label text,
				// so the stored comment matches what is shown.
				_inputComment.value = _inputComment.label.text;
			}
		}
		
		#endregion
	}
}
