/*
 * Drives the battle resource bar: the menu and auto buttons, battle count, elapsed timer, role
 * icon and two item slots. Slot 1 always shows coins, while slot 0 rotates through item kinds
 * every alterInterval seconds via AlterBoard, which reads counts and levels from BattleContext.
 * Initialize starts the rotation at Misc, but the wrap goes back to Gear, so Misc appears only
 * once after each Initialize. Every Update* method resets alterTime, so any explicit update
 * postpones the next rotation. Effects started by DispItem are hidden again in Update once their
 * animation ends.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Rpg;
using Rpg.Battle;
using Rpg.Battle.Data;

namespace Rpg
{
	public class RpgIfResourceBar : MonoBehaviour
	{
		public  Action            onOpenMenu;
		public  Action            onCloseMenu;

		/// <summary>
		/// Seconds slot 0 shows one item kind before AlterBoard moves on.
		/// </summary>
		public float alterInterval = 5f;

		/// <summary>
		/// ItemKindNum is the count of kinds and serves as the wrap point in AlterBoard.
		/// </summary>
		private enum ItemKind
		{
			Misc, Gear, Soul, Orb, Recipe, ItemKindNum,
		}

		/// <summary>
		/// Display parts of one slot; itemInfos index 0 is the rotating item slot and index 1 the
		/// coin slot.
		/// </summary>
		[System.Serializable]
		class ItemInfo
		{
			public UISprite               dispIcon;
			public UILabel                dispNum;
			public GameObject             dispEff;
			public Animation              animEff;
		}

		[SerializeField] private RpgIfButton	menuButton;
		[SerializeField] private UILabel		battleNum;
		[SerializeField] private UILabel		dispTimer1;
		[SerializeField] private UILabel		dispTimer2;
		[SerializeField] private UISprite		roleIcon;
		[SerializeField] private ItemInfo[]		itemInfos;
		[SerializeField] private GameObject     autoRoot;
		[SerializeField] private GameObject     dummyAutoButton;
		[SerializeField] private UIToggle       autoButton;
		private UICamera						uiCam;
		/// <summary>
		/// Initialize sets this back to Misc before the first rotation.
		/// </summary>
		private ItemKind                        itemKindId = ItemKind.Gear;
		private float                           alterTime;   

		/// <summary>
		/// オートボタンが切り替えられた時に呼ばれるイベントリスト
		/// </summary>
		public  List<EventDelegate>     onChangeAuto        { get { return autoButton != null ? autoButton.onChange : null; } }


		public bool IsEnableMenu
		{
			get { return menuButton.isEnable; }
			// Every assignment of false calls onCloseMenu before the button is disabled, even if
			// the button was already disabled.
			set { if (value == false && onCloseMenu != null) onCloseMenu(); menuButton.isEnable = value; }
		}

		public bool IsShowMenu
		{
			get { return menuButton.gameObject.activeSelf; }
			set { menuButton.gameObject.SetActive (value); }
		}

		public bool ForceDisableMenu
		{
			get { return menuButton.forceDisable; }
			set { menuButton.forceDisable = value; }
		}

		public bool IsShowAuto
		{
			// autoRoot and autoButton may be unassigned; the getters then return false and the
			// setters do nothing.
			get { return autoRoot != null ? autoRoot.activeSelf : false; }
			set { if (autoRoot != null) autoRoot.SetActive (value); }
		}

		public bool IsEnableAuto
		{
			get { return autoButton != null ? autoButton.gameObject.activeSelf : false; }
			// The dummy button is shown exactly when the real auto button is hidden, so one of the
			// two takes the slot.
			set { if (autoButton != null) autoButton.gameObject.SetActive (value);
				  if (dummyAutoButton != null) dummyAutoButton.SetActive (!value);
			}
		}

		public bool IsAutoMode
		{
			get { return autoButton != null ? autoButton.value : false; }
			set { if (autoButton != null) autoButton.value = value; }
		}

		public int Position
		{
			set
			{
				// Values 0 to 2 pick one of three role icons; any other value hides the icon.
				switch (value)
				{
				case 0:
					roleIcon.spriteName = "spr_icon_role_01s";
					roleIcon.enabled = true;
					break;
				case 1:
					roleIcon.spriteName = "spr_icon_role_02s";
					roleIcon.enabled = true;
					break;
				case 2:
					roleIcon.spriteName = "spr_icon_role_03s";
					roleIcon.enabled = true;
					break;
				default:
					roleIcon.enabled = false;
					break;
				}
			}
		}

		public string  numBattles { set { battleNum.text = value; } }
		public int     passTime
		{
			set
			{
				// The value is in milliseconds: 83456 gives i=83 and ms=456, shown as "01:23." and
				// "45". The last digit is cut off, not rounded.
				int   i  = value / 1000;
				int   ms = value % 1000;
				dispTimer1.text = string.Format ("{0:D2}:{1:D2}.", (i / 60), (i % 60));
				dispTimer2.text = string.Format ("{0:D2}", ms / 10);
			}
		}

		public bool isLockBoard  { get; set; }
		/// <summary>
		/// Coins use slot 1 and all other kinds share slot 0, because they take turns there. uiCam
		/// is set in Awake, so these need Awake to have run.
		/// </summary>
		public Vector3              CoinScreenPos       { get { return uiCam.cachedCamera.WorldToScreenPoint (GetTargetPosition (1));  } }
		public Vector3              MiscScreenPos       { get { return uiCam.cachedCamera.WorldToScreenPoint (GetTargetPosition (0));  } }
		public Vector3              GearScreenPos       { get { return uiCam.cachedCamera.WorldToScreenPoint (GetTargetPosition (0));  } }
		public Vector3              SoulScreenPos       { get { return uiCam.cachedCamera.WorldToScreenPoint (GetTargetPosition (0));  } }
		public Vector3              OrbScreenPos        { get { return uiCam.cachedCamera.WorldToScreenPoint (GetTargetPosition (0));  } }
		public Vector3              RecipeScreenPos     { get { return uiCam.cachedCamera.WorldToScreenPoint (GetTargetPosition (0));  } }
		///-------------------------------------------------------------------------------------------------
		void Awake ()
		{                
			numBattles = "-";
			passTime = 0;
			uiCam = UICamera.FindCameraForLayer (gameObject.layer);
			// A click opens the menu only while the menu is enabled and a handler is attached.
			menuButton.onClick += (RpgIfButtonType buttonType, int buttonNo) => 
			{ 
				if (IsEnableMenu && onOpenMenu != null) onOpenMenu();         
			};
		}

		///-------------------------------------------------------------------------------------------------
		void Update()
		{
			// While isLockBoard is set, alterTime does not grow, so the rotation pauses on the
			// current kind.
			if (!isLockBoard)
			{
				alterTime += Time.deltaTime;
				// AlterBoard calls an Update* method, which resets alterTime to 0 for the next
				// interval.
				if (alterTime >= alterInterval)   AlterBoard ();
			}

			// Hides each slot effect whose animation has stopped playing.
			foreach (ItemInfo info in itemInfos)
			if (info.dispEff.activeSelf && !info.animEff.isPlaying) info.dispEff.SetActive (false);
		}

		/// <summary>リソースバーの初期化.</summary>
		public void Initialize(bool isShowRoleIcon)
		{
			roleIcon.gameObject.SetActive (isShowRoleIcon);
			itemKindId = ItemKind.Misc;
			alterTime = 0;
	        
			BattleContext info = BattleContext.Instance;
			UpdateCoins (info.HasCoinSum, false);
			// Shows Misc at once and advances itemKindId to Gear for the next rotation.
			AlterBoard ();                                                                                  // アイテム表示の切り替え
		}

		/// <summary>アイテム表示の切り替え.</summary>
		public void AlterBoard()
		{
			BattleContext info = BattleContext.Instance;

			switch (itemKindId)
			{
			case ItemKind.Misc:   UpdateMiscs   (info.HasMiscNum,   info.DispMiscLevel,   false);	break;
			case ItemKind.Gear:   UpdateGears   (info.HasGearNum,   info.DispGearLevel,   false);	break;
			case ItemKind.Soul:   UpdateSouls   (info.HasSoulNum,   info.DispSoulLevel,   false);	break;
			case ItemKind.Orb:    UpdateOrbs    (info.HasOrbNum,    info.DispOrbLevel,    false);	break;
			case ItemKind.Recipe: UpdateRecipes (info.HasRecipeNum, info.DispRecipeLevel, false);   break;
			}

			// After Recipe the id reaches ItemKindNum and wraps to Gear, so the repeating cycle is
			// Gear, Soul, Orb, Recipe.
			itemKindId = itemKindId + 1;
			if (itemKindId >= ItemKind.ItemKindNum) itemKindId = ItemKind.Gear;
		}

		/// <summary>ゴールド情報を更新する.</summary>
		public void UpdateCoins(int num, bool isAnim)
		{
			DispItem(1, "spr_icon_money", num, isAnim);
		}

		/// <summary>トレジャー情報を更新する.</summary>
		public void UpdateMiscs(int num, int level, bool isAnim)
		{
			// A level below 1 uses the base icon, level 1 the second icon and any higher level the
			// third.
			DispItem(0, level < 1 ? "spr_icon_treasure" :
			level < 2 ? "spr_icon_treasure_2" : "spr_icon_treasure_3", num, isAnim);
			alterTime = 0;
		}

		/// <summary>ギア情報を更新する.</summary>
		public void UpdateGears(int num, int level, bool isAnim)
		{
			DispItem(0, level < 1 ? "spr_icon_weapon" :
			level < 2 ? "spr_icon_weapon_02" : "spr_icon_weapon_03", num, isAnim);
			alterTime = 0;
		}

		/// <summary>ソウル情報を更新する.</summary>
		public void UpdateSouls(int num, int level, bool isAnim)
		{
			DispItem(0, level < 1 ? "spr_icon_soul" :
			level < 2 ? "spr_icon_soul_02" : "spr_icon_soul_03", num, isAnim);
			alterTime = 0;
		}

		/// <summary>オーヴ情報を更新する.</summary>
		public void UpdateOrbs(int num, int level, bool isAnim)
		{
			DispItem(0, level < 1 ? "spr_icon_orb" :
			level < 2 ? "spr_icon_orb_02" : "spr_icon_orb_03", num, isAnim);
			alterTime = 0;
		}

		/// <summary>レシピ情報を更新する.</summary>
		public void UpdateRecipes(int num, int level, bool isAnim)
		{
			DispItem(0, level < 1 ? "spr_icon_recipe" :
			level < 2 ? "spr_icon_recipe_02" : "spr_icon_recipe_03", num, isAnim);
			alterTime = 0;
		}

		///-------------------------------------------------------------------------------------------------
		public static GameObject GetPrefab()
		{
			// The prefab is looked up by name through BattleResources.
			string   path = BattleResources.UIModelPath ("BtlIfResourseBar");
			return BattleResources.GetPrefab (path);
		}

		private Vector3 GetTargetPosition(int id)
		{
			// The count label's position marks where the slot sits on screen.
			return itemInfos [id].dispNum.transform.position;
		}

		private void DispItem(int id, string sprName, int num, bool isAnim)
		{
			ItemInfo    itemInfo    = itemInfos [id];
			itemInfo.dispIcon.spriteName = sprName;
			itemInfo.dispNum.text        = num.ToString ();
			if (isAnim)
			{
				itemInfo.dispEff.SetActive (true);
				// Rewinding before Play restarts the effect from its start, even if it is still
				// playing.
				itemInfo.animEff.Rewind(); 
				itemInfo.animEff.Play ();
			}
			else
			{
				itemInfo.dispEff.SetActive (false);
			}
		}
	}
}
