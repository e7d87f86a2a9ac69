/*
 * Fills the monster profile panel. It writes the pedia text fields, then finds the monster's
 * property and fgType in the base data by id and turns them into labels. It then picks the 8-slot,
 * 4-slot or empty gear panel and passes the pedia data to that panel's SimMonsterGetGear. Last, it
 * decides whether the gear quest buttons are shown and enabled from the gacha quest list.
 */
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
	public class SimMonsterProfile : MonoBehaviour
	{
		private int property_;
		/// <summary>
		/// Copied from the base data entry that matches the monster id passed to Setup.
		/// </summary>
		public int fgType_;
		private float degree_;
		private SimMonsterGetGear gear_;

		[SerializeField]
		private UILabel attribute_;

		[SerializeField]
		private UISprite attributeSprite_;

		[SerializeField]
		private UILabel floatOrGround_;

		[SerializeField]
		private UILabel killCount_;

		[SerializeField]
		private UILabel height_;

		[SerializeField]
		private UILabel weight_;

		[SerializeField]
		private UILabel DescriptionTxt_;

		[SerializeField]
		private GameObject getGear08_;

		[SerializeField]
		private GameObject getGear04_;

		[SerializeField]
		private GameObject getGearNone_;

		[SerializeField]
		private SimUIButton gearQuestButton_;

		[SerializeField]
		private SimUIButton gearQuestShowButton_;

		[SerializeField]
		private GameObject goGearQuestButton_;

		public SimUIButton GearQuestButton { get { return gearQuestButton_; } }
		public GameObject GoGearQuestButton { get { return goGearQuestButton_; } }
		public void Setup(SimJsonMonsterpediaData monpedia, int monsterId)
		{
			if (monpedia != null)
			{
				killCount_.text = monpedia.killNum.ToString();
				height_.text = monpedia.lengthText;
				weight_.text = monpedia.weightText;
				DescriptionTxt_.text = monpedia.flavorText.ToString();
			}
			if (SimParamManager.jsonGameBaseData != null)
			{
				for (int i = 0; i < SimParamManager.jsonGameBaseData.monster.Length; i++)
				{
					// The loop does not break, so when ids repeat the last match wins; when no id
					// matches, the values from earlier calls are kept (0 on first use).
					if (SimParamManager.jsonGameBaseData.monster[i].monsterId == monsterId)
					{
						property_ = SimParamManager.jsonGameBaseData.monster[i].property;
						fgType_ = SimParamManager.jsonGameBaseData.monster[i].fgType;
					}
				}
			}
			WritePropertyData();
			WriteFGTypeData();
			// Panel choice by gear count: for example, 6 gives the 8-slot panel, 3 gives the
			// 4-slot panel, and 0 gives the empty panel with no gear setup.
			if (monpedia.gear.Length == 0)
			{
				getGearNone_.SetActive(true);
				getGear08_.SetActive(false);
				getGear04_.SetActive(false);
			}
			else
			{
				getGearNone_.SetActive(false);
				if (monpedia.gear.Length > 4)
				{
					getGear08_.SetActive(true);
					getGear04_.SetActive(false);
					gear_ = getGear08_.GetComponent<SimMonsterGetGear>();
				}
				else
				{
					getGear08_.SetActive(false);
					getGear04_.SetActive(true);
					gear_ = getGear04_.GetComponent<SimMonsterGetGear>();
				}
				gear_.Setup(monpedia);
			}
			//ギアクエスト遷移ボタン表示
			foreach (var questData in SimParamManager.jsonGachaQuestList.questData)
			{
				if (questData.monsterId == monpedia.monsterId)
				{
					// The buttons are shown whenever a gacha quest exists for this monster, but
					// they are enabled only if at least one gear has a gearGetStatus other than 0.
					gearQuestButton_.isDisplay = true;
					gearQuestShowButton_.isDisplay = true;
					gearQuestButton_.isEnable = false;
					gearQuestShowButton_.isEnable = false;
					foreach (var gear in monpedia.gear)
					{
						if (gear.gearGetStatus != 0)
						{
							gearQuestButton_.isEnable = true;
							gearQuestShowButton_.isEnable = true;
						}
					}
					// Returning here skips the hide step below.
					return;
				}
			}
			// Reached only when no quest in the list matches this monster.
			gearQuestButton_.isDisplay = false;
			gearQuestShowButton_.isDisplay = false;
		}
		private void Update()
		{
		}
		/// <summary>
		/// Properties 1 to 5 set both the text and the sprite; 6 sets only the text and leaves the
		/// sprite unchanged; any other value shows the unknown text.
		/// </summary>
		private void WritePropertyData()
		{
			switch (property_)
			{
				case 1:
					attribute_.text = SysTextData.GetText("equip_fire");
					attributeSprite_.spriteName = "spr_attribute_fire_s";
					break;
				case 2:
					attribute_.text = SysTextData.GetText("equip_water");
					attributeSprite_.spriteName = "spr_attribute_water_s";
					break;
				case 3:
					attribute_.text = SysTextData.GetText("equip_wood");
					attributeSprite_.spriteName = "spr_attribute_wood_s";
					break;
				case 4:
					attribute_.text = SysTextData.GetText("equip_light");
					attributeSprite_.spriteName = "spr_attribute_light_s";
					break;
				case 5:
					attribute_.text = SysTextData.GetText("equip_dark");
					attributeSprite_.spriteName = "spr_attribute_dark_s";
					break;
				case 6:
					attribute_.text = SysTextData.GetText("equip_none");
					break;
				default:
					attribute_.text = SysTextData.GetText("equip_unknown");
					break;
			}
		}
		private void WriteFGTypeData()
		{
			switch (fgType_)
			{
				case 1:
					floatOrGround_.text = SysTextData.GetText("equip_monster_land");
					break;
				case 2:
					floatOrGround_.text = SysTextData.GetText("equip_monster_air");
					break;
				default:
					// Other values build the key from the number, for example 3 gives
					// "equip_monster_type_3"; an empty text falls back to the unknown label.
					floatOrGround_.text = SysTextData.GetText("equip_monster_type_" + fgType_.ToString());
					if (string.IsNullOrEmpty(floatOrGround_.text))
						floatOrGround_.text = SysTextData.GetText("equip_unknown");
					break;
			}
		}
	}
}
