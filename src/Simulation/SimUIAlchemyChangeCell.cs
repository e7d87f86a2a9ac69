/*
 * Fills one recipe row of the alchemy list from a SimJsonAlchemyData and reports whether that
 * recipe can be made now. Setup first runs SetupPossible, which checks gold, the remaining
 * exchange count and every recipe requirement against the player's holdings. It then sets the
 * title, the counters, the alchemy and reset buttons, and the result icon. The two private
 * counters read SimParamManager.jsonEquipDatas.gear directly and, with isLimit set, add each
 * matching entry's exceedLimit on top of one per entry.
 */
using UnityEngine;

namespace Simulation
{
	public class SimUIAlchemyChangeCell : MonoBehaviour
	{
		private SimUICommonIcon commonIcon_;

		[SerializeField]
		private SimUIButton _buttonAlchemy;
		[SerializeField]
		private SimUIButton _buttonReset;
		[SerializeField]
		private SimUIButton _buttonSet;
		[SerializeField]
		private UILabel _labelTitle;
		[SerializeField]
		private UILabel _labelTradeCount;
		[SerializeField]
		private GameObject _goTrade;
		[SerializeField]
		private Transform _iconRoot;
		[SerializeField]
		private UISprite _sprSetIcon;
		[SerializeField]
		private GameObject _goNoReset;
		[SerializeField]
		private UILabel _labelNoResetTradeCount;
		[SerializeField]
		private UILabel _labelPossible;

		public SimUIButton buttonAlchemy
		{
			get { return _buttonAlchemy; }
		}

		public SimUIButton buttonReset
		{
			get { return _buttonReset; }
		}

		public SimUIButton buttonSet
		{
			get { return _buttonSet; }
		}

		public SimUICommonIcon icon
		{
			get { return commonIcon_; }
		}

		public void Setup(SimJsonAlchemyData alchemyData)
		{
			SetupPossible(alchemyData);

			_labelTitle.text = alchemyData.name;

			// Held count of the item that pays for a reset; it is compared against resetUseCount
			// below.
			int resetItemNum = SimItemUtil.GetItemNumber(20000008);

			if (!alchemyData.isInfinite) {
				if (alchemyData.isHideReset) {
					_goTrade.SetActive(false);
					_goNoReset.SetActive(true);
					_labelNoResetTradeCount.text = alchemyData.exchange.ToString();
				}
				else {
					_goTrade.SetActive(true);
					_goNoReset.SetActive(false);
					_labelTradeCount.text = alchemyData.exchange.ToString();
				}

				// With no exchanges left only reset can be pressed, and with some left only
				// alchemy can; the check below may still disable reset.
				if (alchemyData.exchange <= 0) {
					_buttonAlchemy.isEnable = false;
					_buttonReset.isEnable = true;
				}
				else {
					_buttonAlchemy.isEnable = true;
					_buttonReset.isEnable = false;
				}

				// Reset stays disabled when none of the reset item is held, or when fewer are held
				// than resetUseCount, for example 2 held against a use count of 3.
				if(resetItemNum == 0 || resetItemNum - alchemyData.resetUseCount < 0) {
					_buttonReset.isEnable = false;
				}
			}
			else {
				_goTrade.SetActive(false);
				_goNoReset.SetActive(false);
			}

			// アイコン
			_buttonSet.enabled = false;
			_sprSetIcon.gameObject.SetActive(false);

			// Gear and gear sets show only the set sprite, and every other type gets a pooled
			// common icon, so the icon property is assigned only on that branch.
			if (SimItemUtil.GetItemType(alchemyData.itemuId) == SimItemType.Gear ||
				SimItemUtil.GetItemType(alchemyData.itemuId) == SimItemType.GearSet) {
				_sprSetIcon.gameObject.SetActive(true);
			}
			else {
				// アイコン
				commonIcon_ = SimObjectPool.CreateCommonIcon(_iconRoot);
				commonIcon_.Setup(alchemyData.itemuId, 1, false);
			}
		}

		public void SetupPossible(SimJsonAlchemyData alchemyData)
		{
			// 錬成可能かどうか
			bool isPossible = true;

			// お金チェック
			if (SimParamManager.jsonHome.userParam.gold < alchemyData.gold) {
				isPossible = false;
			}

			// カウント数
			if (!alchemyData.isInfinite && alchemyData.exchange == 0) {
				isPossible = false;
			}
			
			// 素材
			foreach (SimJsonAlchemyRecipeData recipe in alchemyData.recipeData) {
				// Any failed check stops the loop at the start of the next recipe; the switch
				// cases below rely on this by using continue.
				if (!isPossible) {
					break;
				}

				// With no item id, the requirement is counted through the attribute filters in
				// PossesionNoIdNum.
				if (recipe.itemId.Length == 0) {
					// レシピが武具or防護珠or魂
					if (recipe.num > PossesionNoIdNum(recipe)) {
						isPossible = false;
						break;
					}
					continue;
				}
				else if (recipe.itemId.Length > 1) {
					int numPossession = 0;
					int index = 0;
					foreach (int itemId in recipe.itemId) {
						numPossession += PossesionGearNum(recipe.itemId[index], true);
						index++;
					}
					if (recipe.num > numPossession) {
						isPossible = false;
						break;
					}
					continue;
				}
				
				// レシピが特定のアイテム
				switch (SimItemUtil.GetItemType(recipe.itemId[0])) {

				case SimItemType.Gear:
					if (recipe.num > PossesionGearNum(recipe.itemId[0], true)) {
						isPossible = false;
						continue;
					}
					break;
					
				case SimItemType.Soul:
					if (recipe.num > SimItemUtil.GetEquipSoulNumber(recipe.itemId[0])) {
						isPossible = false;
						continue;
					}
					break;
					
				case SimItemType.Orb:
					if (recipe.num > SimItemUtil.GetOrbPossession(recipe.itemId[0], 1)) {
						isPossible = false;
						continue;
					}
					break;
				case SimItemType.Recipe:
					if (recipe.num > SimItemUtil.GetOrbRecipeNum(recipe.itemId[0])) {
						isPossible = false;
						continue;
					}
					break;

				case SimItemType.Item:
					if (recipe.num > SimItemUtil.GetItemNumber(recipe.itemId[0])) {
						isPossible = false;
						continue;
					}
					break;
				}
			}
			
			if (isPossible) {
				_labelPossible.text = DRAROTEC.SysTextData.GetText("alchemy_possible");
			}
			else {
				_labelPossible.text = DRAROTEC.SysTextData.GetText("alchemy_impossible");
			}
		}

		/// <summary>
		/// Counts held gear entries with this id; with isLimit set each entry also adds its
		/// exceedLimit, so two copies with exceedLimit 0 and 2 give 4.
		/// </summary>
		int PossesionGearNum(int itemId, bool isLimit = true)
		{
			int i = 0;
			foreach (SimJsonGearData gear in SimParamManager.jsonEquipDatas.gear) {
				if (gear.id == itemId) {
					i++;

					if (isLimit) {
						i += gear.exceedLimit;
					}
				}
			}

			return i;
		}
		
		/// <summary>
		/// Counts held gear that passes every filter set on the recipe. A filter value of 0, or 100
		/// for parts, means no filter, and with isFrog false only gear whose base purpose is 1
		/// qualifies.
		/// </summary>
		private int PossesionNoIdNum(SimJsonAlchemyRecipeData recipe, bool isLimit = true)
		{
			int i = 0;
			foreach (SimJsonGearData gear in SimParamManager.jsonEquipDatas.gear) {
				if (!recipe.isFrog && SimBaseDataUtil.GetBaseData(gear).purpose != 1) {
					continue;
				}
				if (recipe.genus != 0 && SimBaseDataUtil.GetBaseData(gear).classis != recipe.genus) {
					continue;
				}
				if (recipe.raity != 0 && SimBaseDataUtil.GetBaseData(gear).rarity != recipe.raity) {
					continue;
				}
				if (recipe.parts != 0 && recipe.parts != 100 && (SimBaseDataUtil.GetBaseData(gear).type != recipe.parts || recipe.parts == 110 && SimBaseDataUtil.GetBaseData(gear).type < 110)) {
					continue;
				}
				if (recipe.attribute != 0 && SimBaseDataUtil.GetMonsterBaseData(SimBaseDataUtil.GetBaseData(gear).monsterId).property != recipe.attribute) {
					continue;
				}

				i++;

				if (isLimit) {
					i += gear.exceedLimit;
				}
			}

			return i;
		}
	}
}
