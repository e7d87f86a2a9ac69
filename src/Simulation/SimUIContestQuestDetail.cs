/*
 * Fills the contest quest-detail panel from a SimJsonContestTop. The title and limits come from
 * the quest's base data and qualify data. One gear icon per monster and one row per regulation are
 * then placed into fixed slots assigned in the inspector.
 */
using System;

using UnityEngine;
using DRAROTEC;

namespace Simulation {
	/// <summary>
	/// コンテストのクエスト詳細のUIクラス
	/// </summary>
	public class SimUIContestQuestDetail : MonoBehaviour {

		[SerializeField]
		private Animation _animeWindow;
		[SerializeField]
		private SimUIQuestLimitation _questLimitaion;
		[SerializeField]
		private UILabel _labelTitle;
		[SerializeField]
		private Transform[] _trsMonsters;
		[SerializeField]
		private SimUIButton _buttonSolo;
		[SerializeField]
		private UILabel _labelDetail;
		[SerializeField]
		private RegulationInfo[] _regulations;

		private SimUIGearIcon[] monsterIcons_;

		public SimUIButton buttonSolo { get { return _buttonSolo; } }
		private SimJsonContestTop jsonData_;
		private SimJsonContestQuestData questData_;
		private SimJsonQuestBaseData questBaseData_;

		public void Setup( SimJsonContestTop jsonData ){
			jsonData_ =jsonData;
			questData_ = jsonData_.questData;
			questBaseData_ = SimBaseDataUtil.GetQuestBaseData(questData_.questId);
			_labelTitle.text = SimQuestUtil.GetQuestTitleOneLine( questBaseData_ );
			
			//制限情報
			_questLimitaion.Setup( questData_.qualify );

			//詳細
			_labelDetail.text = questData_.message;

			GameObject gearIconPrefab = SimResourceManager.GetPrefab("Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUIGearIcon.prefab");

			//モンスター情報
			if (questBaseData_.monster.Length != 0) {
				// Icons are capped at the slot count; for example, 5 monsters and 3 slots give 3
				// icons. monsterLv is read at the same index as the monster. With no monsters,
				// monsterIcons_ stays null.
				int monsterLength = questBaseData_.monster.Length;
				if (monsterLength > _trsMonsters.Length) {
					monsterLength = _trsMonsters.Length;
				}
				monsterIcons_ = new SimUIGearIcon[monsterLength];
				for (int i = 0; i < monsterLength; ++i) {
					monsterIcons_[i] = gearIconPrefab.InstantiateAsChild(_trsMonsters[i]).GetComponent<SimUIGearIcon>();
					monsterIcons_[i].Setup(questBaseData_.monster[i], false, questBaseData_.monsterLv[i], false, 0);
					monsterIcons_[i].showLabel = SimUIGearIcon.IconLabel.Level | SimUIGearIcon.IconLabel.Classes;
					SysUIUtil.AddDepthRecursively( monsterIcons_[i].gameObject, 10 );
				}
			}

			var regulations = jsonData_.regulation;
			int regCnt = regulations.Length;				//減点要素数
			//使われていないオブジェクトにはオフを設定
			if( regCnt > _regulations.Length ){
				regCnt = _regulations.Length;
			}
			//内容更新
			for(int reg = 0;reg < regCnt; ++reg ){
				_regulations[reg].goInfo.SetActive(true);
				// iconId is zero-padded to eight digits, so 12 gives score_00000012.png.
				_regulations[reg].texIcon.filename = "Assets/DLC/2DTextures/Score_Icon/score_{0:D8}.png".FormatString(regulations[reg].iconId);
				_regulations[reg].labelText.text = regulations[reg].title;
			}
			for(int reg = regCnt; reg < _regulations.Length; ++reg){
				_regulations[reg].goInfo.SetActive(false);
			}
        }

		[Serializable]
		private class RegulationInfo{
			public SimUITextureLoader texIcon;
			public UILabel labelText;
			public GameObject goInfo;
		}
	}
}
