/*
 * Cycles an attribute icon through a list of attribute data. SetupIconData stores the list and
 * shows or hides the sprite. Update calls IconSwitching every frame, which moves a shared counter
 * on once more than changeTime_ seconds have built up. AttributeSpriteName then maps the chosen
 * entry's effect id to a sprite name.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Simulation {
	public class AttributeIconSwitching : MonoBehaviour {
		/// <summary>
		/// 属性アイコン
		/// </summary>
		[SerializeField]
		private UISprite attributeSprite;

		/// <summary>
		/// SetupIconData does not reset this counter, so a new list carries on from the old count.
		/// The first switch uses index 1 % Count, which is element 0 for a one-item list.
		/// </summary>
		private int count_ = 0;
		private float timeCounter_ = 0.0f;
		private List<MoncoreAttributeData> attributeDataList_ = new List<MoncoreAttributeData>();
		private float changeTime_ = 2.0f;

		/// <summary>
		/// Passing null hides the sprite and stops the rotation. Passing an empty list keeps it
		/// visible but leaves its sprite as it is.
		/// </summary>
		public void SetupIconData(List<MoncoreAttributeData> dataList) {
			attributeDataList_ = dataList;
			if (dataList == null) {
				attributeSprite.gameObject.SetActive(false);
			} else {
				attributeSprite.gameObject.SetActive(true);
			}
		}

		private void IconSwitching() {
			if (attributeDataList_ == null || attributeDataList_.Count == 0) return;

			timeCounter_ += Time.deltaTime;

			if (timeCounter_ > changeTime_) {
				// The timer is set back to zero rather than reduced by changeTime_, so any time
				// past the threshold is dropped.
				timeCounter_ = 0.0f;
				count_++;
				attributeSprite.spriteName = AttributeSpriteName(attributeDataList_[count_ % attributeDataList_.Count].moncoreBaseData);
			}
		}

		private string AttributeSpriteName(SimJsonAbilityMoncoreBaseData moncoreData) {
			// Effect ids outside the ten listed cases return this empty name.
			string name = string.Empty;

			switch (moncoreData.effect_id) {
				case	GameDef.MONCORE_EFFECT_STATUS_UP_FIRE_ATTACK:
				case	GameDef.MONCORE_EFFECT_STATUS_UP_FIRE_DEFENSE:
					name = "spr_attribute_fire";
					break;
				case	GameDef.MONCORE_EFFECT_STATUS_UP_WATER_ATTACK:
				case	GameDef.MONCORE_EFFECT_STATUS_UP_WATER_DEFENSE:
					name = "spr_attribute_water";
					break;
				case	GameDef.MONCORE_EFFECT_STATUS_UP_WOOD_ATTACK:
				case	GameDef.MONCORE_EFFECT_STATUS_UP_WOOD_DEFENSE:
					name = "spr_attribute_wood";
					break;
				case	GameDef.MONCORE_EFFECT_STATUS_UP_DARK_ATTACK:
				case	GameDef.MONCORE_EFFECT_STATUS_UP_DARK_DEFENSE:
					name = "spr_attribute_dark";
					break;
				case	GameDef.MONCORE_EFFECT_STATUS_UP_LIGHT_ATTACK:
				case	GameDef.MONCORE_EFFECT_STATUS_UP_LIGHT_DEFENSE:
					name = "spr_attribute_light";
					break;
			}

			return name;
		}

		private void Update() {
			IconSwitching();
		}
	}
}
