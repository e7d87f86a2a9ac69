/*
 * Shows a gear's stats before and after evolution. Setup fills the first evolutionParam entry from
 * the current gear and builds a level 1 gear for the evolution target, carrying over exceedLimit
 * and orb, for the second entry. It also shows warning labels for an unmaxed level or a missing
 * awakening and lists the evolution comments with icons. SetupIcon separately instantiates the two
 * gear icons under the param entries' icon roots, so evolutionParam needs at least two entries for
 * either call.
 */
using UnityEngine;

namespace Simulation {
	public class SimUIEvolutionStatus : MonoBehaviour {
		/// <summary>
		/// 進化前武器データ
		/// </summary>
		private SimJsonGearData gearData_;
		/// <summary>
		/// 進化後武器データ
		/// </summary>
		private SimJsonGearData evolutionGearData_;
		private SimJsonGearEvolutionBaseData evolutionBaseData_;
		/// <summary>
		/// 武器アイコン
		/// </summary>
		private SimUIGearIcon _gearIcon;
		private SimUIGearIcon _gearEvolveIcon;
		/// <summary>
		/// 進化のステータスパラメーター
		/// </summary>
		[SerializeField]
		private SimUIEvolutionParam[] evolutionParam;
		/// <summary>
		/// 進化のテキスト
		/// </summary>
		[SerializeField]
		private UILabel[] _specialTextLabel;
		/// <summary>
		/// 進化のスプライト
		/// </summary>
		[SerializeField]
		private UISprite[] _specialTextSprite;
		/// <summary>
		/// レベル上限未到達
		/// </summary>
		[SerializeField]
		private UILabel _noneMaxLabel;
		/// <summary>
		/// 武器の覚醒
		/// </summary>
		[SerializeField]
		private UILabel _noneAwakeLabel;

		#region Property


		public SimUIGearIcon gearIcon {
			get {
				return this._gearIcon;
			}
		}

		public SimUIGearIcon gearEvolveIcon {
			get {
				return this._gearEvolveIcon;
			}
		}
		#endregion

		public void Setup(SimJsonGearData gearData,SimJsonGearEvolutionBaseData evolutionData) {
			gearData_ = gearData;
			evolutionBaseData_ = evolutionData;

			// The level cap comes from getLimitLevelMax with a second argument of 0. At or above
			// the cap the warning is hidden; below it the label shows the cap.
			if (gearData_.level >= SimGearLevelUtil.getLimitLevelMax(SimBaseDataUtil.GetBaseData(gearData_), 0)) {
				_noneMaxLabel.gameObject.SetActive(false);
			} else {
				_noneMaxLabel.text = DRAROTEC.SysTextData.GetText("equip_not_level_max", SimGearLevelUtil.getLimitLevelMax(SimBaseDataUtil.GetBaseData(gearData_), 0).ToString());
				_noneMaxLabel.gameObject.SetActive(true);
			}
			_noneAwakeLabel.gameObject.SetActive(false);
			// The awakening warning appears only when the evolution requires awakening and the
			// gear has never awakened.
			if (evolutionBaseData_.isAwake && gearData_.awakeCount == 0) {
				_noneAwakeLabel.gameObject.SetActive(true);
			}

			//--
			// evolutionParam
			evolutionParam[0].Setup(gearData_, false);
			evolutionGearData_ = SimGearLevelUtil.CreateGearData(evolutionBaseData_.gearId, 1);
			evolutionGearData_.exceedLimit = gearData_.exceedLimit;
			evolutionGearData_.orb =gearData_.orb;
			evolutionParam[1].Setup(evolutionGearData_,true);
			SetupEvolution(evolutionBaseData_);
		}

		public void SetupIcon(SimJsonGearData gearData, SimJsonGearEvolutionBaseData evolutionData) {
			//--
			// gearIcon
			_gearIcon = DRAROTEC.SysGameObjectExtension.InstantiateAsChild(SimResourceManager.GetPrefab("Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUIGearIcon.prefab"), evolutionParam[0].iconRoot).GetComponent<SimUIGearIcon>();
			_gearIcon.Setup(gearData.id, false, gearData.level, false, gearData.awakeCount);
			//--
			// gearEvolveIcon
			_gearEvolveIcon = DRAROTEC.SysGameObjectExtension.InstantiateAsChild(SimResourceManager.GetPrefab("Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUIGearIcon.prefab"), evolutionParam[1].iconRoot).GetComponent<SimUIGearIcon>();
			// The evolved icon shows level 1 with zero awakenings, matching the gear data Setup
			// builds.
			_gearEvolveIcon.Setup(evolutionData.gearId, false, 1, false, 0);
		}

		private void SetupEvolution(SimJsonGearEvolutionBaseData evolutionData) {
			// Hides every slot first, so a shorter comment list leaves nothing over from an
			// earlier Setup. comment must be no longer than the label and sprite arrays, and
			// iconId is read at the same index.
			for (int i = 0; i < _specialTextSprite.Length;i++ ) {
				_specialTextLabel[i].gameObject.SetActive(false);
				_specialTextSprite[i].gameObject.SetActive(false);
			}
			for (int i = 0; i < evolutionData.comment.Length; i++ ) {
				_specialTextLabel[i].gameObject.SetActive(true);
				_specialTextLabel[i].text = evolutionData.comment[i];
				// Ids with no sprite name leave the sprite hidden. For example, iconId 3 shows
				// spr_attribute_fire, while 8 shows only the text.
				if (GetIconSpriteName(evolutionData.iconId[i]) != string.Empty) {
					_specialTextSprite[i].gameObject.SetActive(true);
					_specialTextSprite[i].spriteName = GetIconSpriteName(evolutionData.iconId[i]);
				}
			}
		}

		private string GetIconSpriteName(int iconId) {
			const int EXPLOSION = 1;
			const int ABILITY = 2;
			const int HONO = 3;
			const int MIDORI = 5;
			const int MIZU = 4;
			const int HIKARI = 6;
			const int YAMI = 7;

			switch (iconId) {
				case ABILITY:
					return "spr_icon_ability";
				case EXPLOSION:
					return "spr_icon_gearburst";
				case HONO:
					return "spr_attribute_fire";
				case MIDORI:
					return "spr_attribute_wood";
				case MIZU:
					return "spr_attribute_water";
				case HIKARI:
					return "spr_attribute_light";
				case YAMI:
					return "spr_attribute_dark";
			}

			return string.Empty;
		} 

	}
}
