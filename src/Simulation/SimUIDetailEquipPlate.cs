/*
 * Fills one equipment plate from gear data: the text labels, a gear icon created once and reused,
 * the orb slots, and an optional quest lock mark. Orb icons come from SimObjectPool and are kept
 * in orbIcons_ by slot index. releaseOrb_ returns them to the pool before each fill and on
 * destroy, so each Setup starts with no pooled icons.
 */
using UnityEngine;
using System;
using DRAROTEC;


namespace Simulation
{
//---------------------------------------------------------------------------
// 装備詳細プレートのコントローラ
//---------------------------------------------------------------------------
public class SimUIDetailEquipPlate : MonoBehaviour
{
	//---------------------------------------------
	// プロパティ
	//---------------------------------------------
	public UISprite[] orbIcons    { get { return _orbIcons;    } }
	public String textCategory  { get { return _labelCategory.text; } set { _labelCategory.text = value; } }
	public String textName      { get { return _labelName.text;     } set { _labelName.text     = value; } }
	public String textGearBurst { get { return _labelGearBurst.text;} set { _labelGearBurst.text= value; } }
	public String textAbility   { get { return _labelAbility.text;  } set { _labelAbility.text  = value; } }
	public SimUIGearIcon gearIcon{ get { return gearIcon_;          } }
	public SimUIButton buttonEquip  { get { return _buttonEquip;            } }
	public SimUIButton button       { get { return _button;                  } }


	//---------------------------------------------
	// パブリック関数
	//---------------------------------------------
	/** 初期化 */
	public void Setup(SimJsonGearData gearData,SimJsonQuestData questData = null)
	{
		// When no base data is found, the plate is left exactly as it was.
		SimJsonGearBaseData baseData = SimBaseDataUtil.GetBaseData(gearData);
		if (baseData == null) { return; }

		// テキスト.
		textCategory  = baseData.typeText;
		textName      = baseData.name;
		textGearBurst = baseData.gearBurstName;
		_labelCost.text = baseData.cost.ToString();
		// Shows the ability of the gear's current awakening stage, chosen by awakeCount; gear with
		// no awake entries gets an empty label.
		if (baseData.awake.Length > 0) {
			textAbility = baseData.awake[gearData.awakeCount].abilityName;
		} else {
			textAbility = String.Empty;
		}

		// Created on the first Setup only; later calls reuse the same icon.
		if (gearIcon_ == null) {
			gearIcon_        = _prefabGearIcon.InstantiateAsChild(_rootEquipIcon).GetComponent<SimUIGearIcon>();
		}
		// オーヴ.
		releaseOrb_();

		Int32 orbSlot = baseData.orbSlot;
		// Loops over the base's slot count. A slot with no gear orb entry or a negative slotLevel
		// is hidden. An empty slot (no orb data, or orb id 0) shows a slot sprite by level. Any
		// other slot gets a pooled orb icon.
		for (Int32 i = 0; i < orbSlot; i++)
		{
			// Turned on first; the branches below may switch it off again.
			_orbIcons[i].enabled = true;
			SimJsonOrbBaseData orbData = null;
			if (i < gearData.orb.Length) {
				orbData = SimBaseDataUtil.GetBaseData(gearData.orb[i]);
			}
			if(i >= gearData.orb.Length || gearData.orb[i].slotLevel < 0){
				_orbIcons[i].enabled = false;
			}else if (orbData == null || orbData.id == 0) {
				{//ギルドカードのオーブスロット開放見た目切り替え-----				
					bool hasses2 = false;
					bool careArrows2 = false;
					int awakeCount = 0;
					// Slots 0–3 give a negative cardSlot and never match, so only slot 4 onward is
					// checked; e.g. i = 5 checks orbSlotOpen[1] of each awake stage.
					int cardSlot = i - 4;
					// awakeCount ends as the index of the first stage that opens this slot; if the
					// third stage opens it, awakeCount is 2.
					foreach(SimJsonGearAwakeBaseData ainfo in baseData.awake){
						if (cardSlot >= 0 && ainfo.orbSlotOpen.Length > cardSlot && ainfo.orbSlotOpen[cardSlot] > 0){
							hasses2 = true;
							break;
						}
						awakeCount ++;
					}
					// True when some stage opens the slot and the gear has not yet reached that
					// stage.
					if (hasses2 && gearData.awakeCount < awakeCount){
						careArrows2 = true;
					}
					// A level-0 slot still waiting on awakening is tinted red; any other empty
					// slot is white. orbIcons is the same array as _orbIcons.
					if(gearData.orb[i].slotLevel == 0 && careArrows2){
						orbIcons[i].color = Color.red;
					}else{
						orbIcons[i].color = Color.white;
					}
				}//---------------------ギルドカードのオーブスロット開放見た目切り替え-----
				// The sprite is chosen by level, e.g. slotLevel 2 gives "spr_orb_slot_s_2".
				_orbIcons[i].spriteName = "spr_orb_slot_s_" + gearData.orb[i].slotLevel;
				_orbIcons[i].gameObject.SetActive(true);
			} else 
			{
				// releaseOrb_ has already nulled every entry, so a fresh pooled icon is created
				// under this slot's sprite here.
				if (orbIcons_[i] == null) {
					orbIcons_[i] = SimObjectPool.CreateOrbIcon(_orbIcons[i].transform);
				}
				orbIcons_[i].Setup(gearData.orb[i]);
				// Shrunk to 0.32 scale with its level, type and possession labels hidden so it
				// fits the small slot.
				orbIcons_[i].transform.SetLocalScale ( 0.32f, 0.32f, 0.32f );
				orbIcons_[i].showLevel  = false;
				orbIcons_[i].showType   = false;
				orbIcons_[i].showPossession   = false;
			}
		}
		gearIcon_.Setup(gearData, false );
		gearIcon_.showLabel   = SimUIGearIcon.IconLabel.Level|SimUIGearIcon.IconLabel.Classes|SimUIGearIcon.IconLabel.Family;
		QuestLockIcon(gearData,questData);
	}


	//---------------------------------------------
	// 内部関数
	//---------------------------------------------

	private void QuestLockIcon(SimJsonGearData gearData,SimJsonQuestData questData)
	{
		// Without quest data the icon's lock label and dim state are not touched.
		if (questData == null) { return; }

		// Array.Find returns 0 when no element matches, so a non-zero result means this gear's
		// uniqueId is in the quest's lockGear list and the icon is dimmed and labelled.
		if (System.Array.Find ( questData.lockGear , p => p == gearData.uniqueId) != 0)
		{
			this.gearIcon_.labelGeneral=  SysTextData.GetText("tower_lock_gear");
			this.gearIcon_.button.isDim = true;
		}else{
			this.gearIcon_.labelGeneral="";
			this.gearIcon_.button.isDim = false;
		}
	}

	private void releaseOrb_()
	{
		// Returns each pooled icon and clears its entry, so later code can treat null as "no icon
		// in this slot".
		for (Int32 i = 0; i < orbIcons_.Length; i++)
		{
			if (orbIcons_[i] != null)
			{
				SimObjectPool.ReleaseOrbIcon(orbIcons_[i]);
				orbIcons_[i] = null;
			}
		}		
	}


	//---------------------------------------------
	// 参照
	//---------------------------------------------
	[SerializeField] private UISprite[]       _orbIcons;
	[SerializeField] private UILabel        _labelCategory;
	[SerializeField] private UILabel        _labelName;
	[SerializeField] private UILabel        _labelGearBurst;
	[SerializeField] private UILabel        _labelAbility;
	[SerializeField] private UILabel        _labelCost;
	[SerializeField] private SimUIButton    _button;
	[SerializeField] private SimUIButton    _buttonEquip;
	[SerializeField] private GameObject     _prefabGearIcon;
	[SerializeField] private Transform      _rootEquipIcon;


	//---------------------------------------------
	// 変数
	//---------------------------------------------
	private SimUIOrbIcon[]          orbIcons_ = new SimUIOrbIcon[ 8 ];
	private SimUIGearIcon           gearIcon_;

	//------------------------------------------
	// 継承 / UnityScript FunctionEvent
	//------------------------------------------

	private void OnDestroy()
	{
		// Returns pooled orb icons when the plate is destroyed.
		releaseOrb_();
	}

}
}
