/*
 * Fills the material panel of the orb slot grow screen: Setup and ReSetup show one material row,
 * set the gold cost and the count of gear held that qualifies, and build the material icon.
 * ReSetup and MaterialGearIconReSetup read the static SimOrbSlotWindow.orbSlotParam to reflect the
 * current selection. Eligibility differs by mode: strength counts any gear with both slot rates
 * and a matching classis, while extension counts gear of the same type from the same or related
 * monster. The window reads needGold, materialButton and materialGearIcon from this component and
 * wires callbacks to button and icon index 0 only.
 */
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
	// -------------------------------------
	// UI用クラス(雛形)
	// -------------------------------------
	public class SimUIOrbSlotMaterial : MonoBehaviour
	{

		/// <summary>
		/// Sizes the UI object and icon arrays; this is separate from the window's ten-slot
		/// material array.
		/// </summary>
		private const int MATERIAL_MAX = 6;

		/// <summary>
		/// Created in SetupIcon, so MaterialGearIconReSetup must not run before Setup.
		/// </summary>
		private SimUIGearIcon[] _gearIcon = null;
		private int _needGold = 0;

		[SerializeField]
		private GameObject[] _materialObject;
		[SerializeField]
		private SimUIButton[] _materialButton;
		[SerializeField]
		private Transform[] _gearIconRoot;

		[SerializeField]
		private UILabel _needGoldLabel;
		[SerializeField]
		private UILabel[] _selectNumLabel;
		[SerializeField]
		private UILabel[] _possessionLabel;
		[SerializeField]
		private UILabel[] _possessionNumLabel;
		[SerializeField]
		private UILabel[] _itemNameLabel;
		[SerializeField]
		private UILabel[] _gearCommentLabel;


		public SimUIButton[] materialButton
		{
			get { return _materialButton;  }
		}

		public SimUIGearIcon[] materialGearIcon
		{
			get { return _gearIcon; }
		}

		public int needGold
		{
			get { return _needGold; }
		}

		/// <summary>
		/// Every row is hidden, then row 0 is shown; when nothing qualifies, its labels turn red
		/// and its button is disabled.
		/// </summary>
		public void Setup(SimJsonGearData gearData, int slotNum,bool isStrength = true)
		{
			var baseData = SimBaseDataUtil.GetBaseData(gearData);

			for (int ii = 0; ii < MATERIAL_MAX; ii ++)
			{
				_materialObject[ii].SetActive(false);
			}

			// 素材Setup.
			_materialObject[0].SetActive(true);

			_needGold = 0;

			// Also updates _needGold, which the window later copies into orbSlotParam.
			SetupNeedGold(gearData, slotNum,isStrength);

			_selectNumLabel[0].text = "0";

			//所持数.
			int num = 0;

			if (isStrength)
			{
				num = PossesionStrengthNum(gearData, false);

				_possessionNumLabel[0].text = num.ToString();

				_itemNameLabel[0].text = SysTextData.GetText("equip_anything_gear", baseData.classisText);
			} else
			{
				num = PossessionNum(gearData, false);

				_possessionNumLabel[0].text = num.ToString();

				_itemNameLabel[0].text = SysTextData.GetText("equip_identity_gear");
			}




			if (num > 0)
			{
				_possessionLabel[0].color = Color.white;
				_possessionNumLabel[0].color = Color.white;
				_gearCommentLabel[0].color = Color.white;
				_gearCommentLabel[0].text = SysTextData.GetText("equip_material_select");

			}
			else
			{
				_possessionLabel[0].color = Color.red;
				_possessionNumLabel[0].color = Color.red;
				_gearCommentLabel[0].color = Color.red;
				_gearCommentLabel[0].text = SysTextData.GetText("equip_material_none");
				_materialButton[0].isEnable = false;
			}

			SetupIcon(gearData,isStrength);			
		}

		//強化に必要なゴールドの設定を行う.
		private void SetupNeedGold(SimJsonGearData gearData, int slotNum , bool isStrength = true)
		{
			var baseData = SimBaseDataUtil.GetBaseData(gearData);

			// rarityData is indexed directly by the base rarity, so that rarity must be a valid
			// index.
			var rarityData = SimParamManager.jsonGameBaseData.rarityData[baseData.rarity];

			var needGold = rarityData.lvup_slot_gold;

			// Extension overrides the cost only for slots 4 to 7, for example slot 5 uses
			// ex_slot2_gold; any other slot keeps lvup_slot_gold.
			if (!isStrength)
			{
				if (slotNum == 4)
				{
					needGold = rarityData.ex_slot1_gold;
				}
				else if (slotNum == 5)
				{
					needGold = rarityData.ex_slot2_gold;
				}
				else if (slotNum == 6)
				{
					needGold = rarityData.ex_slot3_gold;
				}
				else if (slotNum == 7)
				{
					needGold = rarityData.ex_slot4_gold;
				}
			}


			// The label turns red when the cost exceeds the gold held, but _needGold is stored
			// either way.
			if (needGold <= SimParamManager.jsonHome.userParam.gold)
			{
				_needGoldLabel.color = Color.white;
			}
			else
			{
				_needGoldLabel.color = Color.red;
			}

			_needGoldLabel.text = needGold.ToString();

			_needGold = needGold;
		}

		//アイコンのセットアップを行う.
		private void SetupIcon(SimJsonGearData gearData, bool isStrength = true)
		{
			_gearIcon = new SimUIGearIcon[MATERIAL_MAX];

			// アイコン.
			_gearIcon[0] = SysGameObjectExtension.InstantiateAsChild(
				SimResourceManager.GetPrefab("Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUIGearIcon.prefab"),
				_gearIconRoot[0]).GetComponent<SimUIGearIcon>();

			if (isStrength)
			{
				// Strength shows a placeholder icon, since any matching gear qualifies; extension
				// shows a generated copy of the target gear at its level.
				_gearIcon[0].SetupSecret();
				_gearIcon[0].SetSecretPush();
			}
			else
			{
				//拡張の場合は.
				var dummyGear = SimGearLevelUtil.CreateGearData(gearData.id, gearData.level);
				_gearIcon[0].Setup(dummyGear, false, false);
			}

			_materialButton[0].gameObject.SetActive(true);
		}

		// 同じモンスターのオーブかどうか.
		private bool IsSameMonsterId(SimJsonGearBaseData strBase,SimJsonGearBaseData materialBase,int gearId)
		{
			// True when the material's monsterId is in the target's sameMonsterOrbIds, the types
			// match, and the material's gear id is nonzero.
			foreach (var id in strBase.sameMonsterOrbIds)
			{
				if (materialBase.monsterId == id && strBase.type == materialBase.type
					&& gearId != 0
					)
				{
					return true;
				}
			}

			return false;
		}


	


		//素材オーブの選択.
		private int PossessionNum(SimJsonGearData gearData, bool isLimit = false)
		{
			//ギアの再取得
			var jsonEquipDatas = SimParamManager.jsonEquipDatas;


			//初期の呼び出しの場合は, SimParamManager.jsonEquipDatasが存在しないことがあって、落ちるので対策.
			if (jsonEquipDatas == null) return 0;

			int cnt = 0;

			var list = jsonEquipDatas.gear;

			foreach (var gear in list)
			{
				var data = gear;

				//自分自身が素材となるのを防ぐ.
				if (data.uniqueId == gearData.uniqueId)
				{
					continue;
				}

				//拡張スロットに使える経験値をもたないものを除外.
				if (SimBaseDataUtil.GetBaseData(data).orbSlotExRate == 0)
				{
					continue;
				}

				// A material qualifies if it shares the target's monster directly or through
				// sameMonsterOrbIds, and the inner check still requires the same type.
				if (IsSameMonsterId(SimBaseDataUtil.GetBaseData(gearData), SimBaseDataUtil.GetBaseData(data), data.id) ||
					SimBaseDataUtil.GetBaseData(gearData).monsterId == SimBaseDataUtil.GetBaseData(data).monsterId)
				{
					//ギアのタイプが違うものを素材から省く.
					if (SimBaseDataUtil.GetBaseData(gearData).type == SimBaseDataUtil.GetBaseData(data).type)
					{
						cnt++;
					}
				}
			}

			return cnt;
		}

		private int PossesionStrengthNum(SimJsonGearData gearData, bool isLimit = false)
		{
			//ギアの再取得
			var jsonEquipDatas = SimParamManager.jsonEquipDatas;

			// Returns 0 before the equipment list exists instead of failing.
			if (jsonEquipDatas == null) return 0;

			int cnt = 0;

			var list = jsonEquipDatas.gear;

			foreach (var gear in list)
			{
				var data = gear;

				//自分自身が素材となるのを防ぐ.
				if (gearData.uniqueId == data.uniqueId)
				{
					continue;
				}

				//経験値をしようするもの.
				if (SimBaseDataUtil.GetBaseData(data).orbSlotStrRate == 0)
				{
					continue;
				}

				//拡張スロットに使える経験値をもたないものを除外.
				if (SimBaseDataUtil.GetBaseData(data).orbSlotExRate == 0)
				{
					continue;
				}

				//属性チェック.
				if (SimBaseDataUtil.GetBaseData(gearData).classis != 0)
				{
					if (SimBaseDataUtil.GetBaseData(data).classis != SimBaseDataUtil.GetBaseData(gearData).classis)
					{
						continue;
					}
				}

				cnt++;
			}

			return cnt;
		}


		/// <summary>
		/// Replaces the icon in row 0: with no selection, it rebuilds the placeholder and shows the
		/// select button; with a selection, it shows materialGear[0] and hides the button. The
		/// previous icon object is destroyed first.
		/// </summary>
		public void MaterialGearIconReSetup(SimJsonGearData gearData, bool isStrength = true)
		{

			if (SimOrbSlotWindow.orbSlotParam.selectCount == 0)
			{
				GameObject.Destroy(_gearIcon[0].gameObject);
				_gearIcon[0] = null;

				//アイコンのセットアップ.
				_gearIcon[0] = SysGameObjectExtension.InstantiateAsChild(
				SimResourceManager.GetPrefab("Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUIGearIcon.prefab"),
				_gearIconRoot[0]).GetComponent<SimUIGearIcon>();
				if (isStrength)
				{
					_gearIcon[0].SetupSecret();
					_gearIcon[0].SetSecretPush();
				} else
				{
					//拡張の場合は.
					var dummyGear = SimGearLevelUtil.CreateGearData(gearData.id, gearData.level);
					_gearIcon[0].Setup(dummyGear, false, false);
				}

				_materialButton[0].gameObject.SetActive(true);
				return;
			}

			GameObject.Destroy(_gearIcon[0].gameObject);
			_gearIcon[0] = null;

			//アイコンのセットアップ.
			_gearIcon[0] = SysGameObjectExtension.InstantiateAsChild(
			SimResourceManager.GetPrefab("Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUIGearIcon.prefab"),
			_gearIconRoot[0]).GetComponent<SimUIGearIcon>();
			_gearIcon[0].Setup(SimOrbSlotWindow.orbSlotParam.materialGear[0], false, false);

			_materialButton[0].gameObject.SetActive(false);
		}

		/// <summary>
		/// Unlike Setup, this leaves the label colors and the button enable state as they were; it
		/// only refreshes the cost, the selection count and the holdings.
		/// </summary>
		public void ReSetup(SimJsonGearData gearData, int slotNum, bool isStrength = true)
		{
			var baseData = SimBaseDataUtil.GetBaseData(gearData);

			for (int ii = 0; ii < MATERIAL_MAX; ii++)
			{
				_materialObject[ii].SetActive(false);
			}

			// 素材Setup.
			_materialObject[0].SetActive(true);

			//置き換えられた時.
			//必要gold計算.
			SetupNeedGold(gearData, slotNum, isStrength);

			//選択から外されて一つしかないとき対策.
			int i = 0;
			int metCount = 0;
			// Counts non-null slots in the shared material array, for example two entries filled
			// gives "2" and hides the select button and the comment.
			for (i = 0; i < SimOrbSlotWindow.orbSlotParam.materialGear.Length; i++)
			{
				if (SimOrbSlotWindow.orbSlotParam.materialGear[i] != null)
				{
					++metCount;
				}
			}

			if (metCount > 0)
			{
				_materialButton[0].isDisplay = false;
				_gearCommentLabel[0].gameObject.SetActive(false);
			}
			else
			{
				_materialButton[0].isDisplay = true;
				_gearCommentLabel[0].gameObject.SetActive(true);
			}

			//選択された数.
			_selectNumLabel[0].text = metCount.ToString();

			//所持数.
			if (isStrength)
			{
				_possessionNumLabel[0].text = PossesionStrengthNum(gearData,false).ToString();

				_itemNameLabel[0].text = SysTextData.GetText("equip_anything_gear", baseData.classisText);
			} else
			{
				_possessionNumLabel[0].text = PossessionNum(gearData, false).ToString();

				_itemNameLabel[0].text = SysTextData.GetText("equip_identity_gear");
			}
		}

	}
}
