/*
 * Drives a single-choice option dialog for guild settings and search filters. SetupInit sizes the
 * public button array and resets the selection. Setup fills the visible buttons with the title and
 * choice list for one SimGuildSetupDialogType. ButtonUpDate moves the highlight and records the
 * chosen slot and its id. Choices come from the game base data's guild lists, where each entry
 * holds an id and a display text.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimUIGuildSetupDialog : MonoBehaviour {

		public Animation anim{
			get{
				return _anime;
			}
		}

		/// <summary>
		/// selectId_ is the id held by the selected slot and selectNo_ is the slot position; both
		/// change only in SetupInit and ButtonUpDate.
		/// </summary>
		int selectId_ = 0;
		public int selectId{
			get{
				return selectId_;
			}
		}

		int selectNo_ = 0;
		public int selectNo{
			get{
				return selectNo_;
			}
		}

		SimUIButton[] buttons_;
		public SimUIButton[] buttons{
			get {
				return buttons_;
			}
		}

		[SerializeField]
		UILabel _labelTitle;

		[SerializeField]
		Animation _anime;
		

		[SerializeField]
		SimSwitchButton[] _button;

		[SerializeField]
		SimUIButton _buttonChange;
		public SimUIButton buttonChange{
			get {
				return _buttonChange;
			}
		}

		/// <summary>
		/// One choice slot: the button to press, its label, the background shown when selected, and
		/// the id that slot currently stands for.
		/// </summary>
		[System.Serializable]
		class SimSwitchButton{
			public SimUIButton button;
			public UILabel lebel;
			public UISprite bg;
			public int id;
		}

		public void SetupInit()
		{
			// buttons_ exposes the same SimUIButton objects in slot order, with buttonNo set to
			// each slot's position.
			buttons_ = new SimUIButton[_button.Length];

			selectId_ = 0;
			selectNo_ = 0;
			for (int i=0; i<_button.Length; ++i) {
				_button[i].button.buttonNo = i;
				_button[i].button.isDisplay = false;
				buttons_ [i] = _button[i].button;
			}

			// Selecting slot 0 here records whatever id slot 0 holds, before Setup has filled in
			// any ids.
			ButtonUpDate (selectNo_);
		}

		public void Setup(SimGuildSetupDialogType type,bool isSearch = false)
		{
			// ofset shifts list entries right by one when the search choice keyed guild_select_all
			// takes slot 0 with id 0.
			int ofset = 0;

			// 一旦すべてを非表示にしておく
			for (int i=0; i<_button.Length; ++i) {
				_button[i].button.isDisplay = false;
			}

			// 検索用。リスト一覧作り直し
			if (isSearch == true) {
				_button[0].button.isDisplay = true;
				_button [0].id = 0;
				_button [0].lebel.text = SysTextData.GetText("guild_select_all");
				ofset = 1;
			}

			switch (type) {
			case SimGuildSetupDialogType.ActiveTime:
				_labelTitle.text = SysTextData.GetText ("guild_active_time");
				// Entries past the last button are dropped: with isSearch set, three activeTime
				// entries and six buttons fill slots 1 to 3 from entries 0 to 2, and slots 4 and 5
				// stay hidden.
				for (int i=0+ofset; i<SimParamManager.jsonGameBaseData.guildBase.activeTime.Length+ofset; ++i) {
					if (i >= _button.Length) {

						break;
					}

					_button [i].button.isDisplay = true;
					_button [i].id = SimParamManager.jsonGameBaseData.guildBase.activeTime[i-ofset].id;
					_button [i].lebel.text = SimParamManager.jsonGameBaseData.guildBase.activeTime[i-ofset].text;
				}
				break;

			// Policy, Join, Scale, Level and Rank follow the same fill pattern, each with its own
			// list and title key.
			case SimGuildSetupDialogType.Policy:
				_labelTitle.text = SysTextData.GetText ("guild_action_policy");
				for (int i=0+ofset; i<SimParamManager.jsonGameBaseData.guildBase.activity.Length+ofset; ++i) {
					if (i >= _button.Length) {

						break;
					}

					_button [i].button.isDisplay = true;
					_button [i].id = SimParamManager.jsonGameBaseData.guildBase.activity[i-ofset].id;
					_button [i].lebel.text = SimParamManager.jsonGameBaseData.guildBase.activity[i-ofset].text;
				}
				break;
			case SimGuildSetupDialogType.Join:
				_labelTitle.text = SysTextData.GetText ("guild_join");
				for (int i=0+ofset; i<SimParamManager.jsonGameBaseData.guildBase.admission.Length+ofset; ++i) {
					if (i >= _button.Length) {
						break;
					}

					_button [i].button.isDisplay = true;
					_button [i].id = SimParamManager.jsonGameBaseData.guildBase.admission[i-ofset].id;
					_button [i].lebel.text = SimParamManager.jsonGameBaseData.guildBase.admission[i-ofset].text;
				}
				break;
			case SimGuildSetupDialogType.Scale:
			
				_labelTitle.text = SysTextData.GetText ("guild_num_member");
				for (int i=0+ofset; i<SimParamManager.jsonGameBaseData.guildBase.scale.Length+ofset; ++i) {
					if (i >= _button.Length) {
						break;
					}

					_button [i].button.isDisplay = true;
					_button [i].id = SimParamManager.jsonGameBaseData.guildBase.scale[i-ofset].id;
					_button [i].lebel.text = SimParamManager.jsonGameBaseData.guildBase.scale[i-ofset].text;
				}
				break;

			case SimGuildSetupDialogType.Level:

				_labelTitle.text = SysTextData.GetText ("guild_guild_lv");
				for (int i=0+ofset; i<SimParamManager.jsonGameBaseData.guildBase.level.Length+ofset; ++i) {
					if (i >= _button.Length) {
						break;
					}

					_button [i].button.isDisplay = true;
					_button [i].id = SimParamManager.jsonGameBaseData.guildBase.level[i-ofset].id;
					_button [i].lebel.text = SimParamManager.jsonGameBaseData.guildBase.level[i-ofset].text;
				}

				break;
			case SimGuildSetupDialogType.Rank:
				_labelTitle.text = SysTextData.GetText ("guild_gvg_rank");
				for (int i=0+ofset; i<SimParamManager.jsonGameBaseData.guildBase.gvgRank.Length+ofset; ++i) {
					if (i >= _button.Length) {

						break;
					}

					_button [i].button.isDisplay = true;
					_button [i].id = SimParamManager.jsonGameBaseData.guildBase.gvgRank[i-ofset].id;
					_button [i].lebel.text = SimParamManager.jsonGameBaseData.guildBase.gvgRank[i-ofset].text;
				}
				break;
			}
		}

		/// <summary>
		/// Setup does not call this, so after Setup changes slot ids this must run again for
		/// selectId to match the highlighted slot.
		/// </summary>
		public void ButtonUpDate( int select)
		{
			selectNo_ = select;

			for (int i=0; i<_button.Length; ++i) {
				_button[i].bg.gameObject.SetActive (false);

				// An index outside the slot range hides every background and leaves selectId_ at
				// its previous value.
				if (i == selectNo_) {
					_button [i].bg.gameObject.SetActive (true);
					selectId_ = _button [i].id;
				}
			}
		}
	}
}
