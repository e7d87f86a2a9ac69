/*
 * Builds a paged grid of resistance cells, one for each ability search entry of the damage type.
 * Each cell is filled with how much damage reduction and invalidation the hunter's equipment gives
 * against that entry. SimJsonHunterResistData holds one entry's labels, condition ids and four
 * totals. Init creates the entries and cells, and Setup recomputes the totals from abilities
 * collected off the four gear slots and their orbs, keeping the gear and orb sources separate.
 * Pressing a cell opens a dialog with its percentages, while two arrow buttons, numbered just past
 * the last cell, page through 28 cells at a time with wrap-around.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Rpg.Battle;
using DRAROTEC;

namespace Simulation
{
    /// <summary>
    /// Per-entry record. The display strings and both condition ids are fixed at construction. The
    /// four values stay 0 until Setup stores them: reduction values come from the short condition
    /// id and invalidation values from the avoid condition id.
    /// </summary>
    public class SimJsonHunterResistData
    {
        private string _subject;
        private string _subjectShort;

        private float _gearInvalidationValue;
        private float _orbInvalidationValue;

        private float _gearReductionValue;
        private float _orbReductionValue;

        private int _resistCondShortId;
        private int _resistCondAvoidId;

        public SimJsonHunterResistData(string subject, string subjectShort, int resistCondShortId, int resistCondAvoidId)
        {
            _subject = subject;
            _subjectShort = subjectShort;
            _resistCondShortId = resistCondShortId;
            _resistCondAvoidId = resistCondAvoidId;
        }

        public string Subject { get { return _subject; } }
        public string SubjectShort { get { return _subjectShort; } }

        public float GearInvalidationValue { get { return _gearInvalidationValue; } }
        public float OrbInvalidationValue { get { return _orbInvalidationValue; } }

        public float GearReductionValue { get { return _gearReductionValue; } }
        public float OrbReductionValue { get { return _orbReductionValue; } }

        public int ResistCondShortId { get { return _resistCondShortId; } }
        public int ResistCondAvoidId { get { return _resistCondAvoidId; } }

        /// <summary>
        /// Parameter order is reduction first, then invalidation, which differs from the field
        /// order, so callers must pass values in this order.
        /// </summary>
        public void Setup(float gearReductionValue, float orbReductionValue, float gearInvalidationValue, float orbInvalidationValue)
        {
            _gearInvalidationValue = gearInvalidationValue;
            _orbInvalidationValue = orbInvalidationValue;

            _gearReductionValue = gearReductionValue;
            _orbReductionValue = orbReductionValue;
        }
    }

    public class SimUIDetailHunterResist : MonoBehaviour
    {
        enum ResourceType
        {
            SimUIDetailHunterResistCell,	// SimUIDetailHunterResistCell

            Num
        }

        [SerializeField] private Animation _moveAnimation;

        /// <summary>
        /// Holds every cell's dialog button, followed by the left and right arrow buttons when
        /// there are more than 28 entries. BeginAcceptButtonPress and EndAcceptButtonPress walk
        /// this whole array.
        /// </summary>
        private SimUIDialogButton[] _buttons;

        [SerializeField] private SimUIDialogButton _buttonLeft;
        [SerializeField] private SimUIDialogButton _buttonRight;
        [SerializeField] private Transform buttonBase;

        /// <summary>
        /// Zero-based page currently shown. The next field is the number of cells per page, laid
        /// out as 4 columns by 7 rows.
        /// </summary>
        int _nowPageNo = 0;
        int _onePageMaxDisp = 28;

        List<GameObject> _resistCellList = new List<GameObject>();
        List<SimUIDetailHunterResistCell> _resistCellScriptList = new List<SimUIDetailHunterResistCell>();

        /// <summary>
        /// Entry count. It is also the button number given to the left arrow (count + 1 goes to the
        /// right arrow), which lets OnButtonPressOn tell arrows from cells.
        /// </summary>
        int _resistLength;
        private SimJsonHunterResistData[] _resistData;

        /// <summary>
        /// The object is activated before the in clip plays so the clip runs on a visible panel.
        /// The out clip leaves the object active.
        /// </summary>
        public void MoveAnimation(bool isIn)
        {
            if (isIn)
            {
                gameObject.SetActive(true);
                _moveAnimation.PlayForward("profile_in");
            }
            else
            {
                _moveAnimation.PlayForward("profile_out");
            }
        }

        // アニメーションのチェック
        public bool isMoveAnimation()
        {
            if (_moveAnimation.isPlaying)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Does nothing when the cell prefab is null. Setup returns early until this has run. The
        /// cell lists are appended to, not cleared, so the index num below matches i only when they
        /// start empty.
        /// </summary>
        public void Init(GameObject hunterResistCell)
        {
            if (hunterResistCell == null)
            {
                return;
            }

            
            var jsonElementData = SimParamManager.jsonGameBaseData.abilitySearchData;

            var jsonResistData = jsonElementData.Where(p => (p.type == (uint)AbilitySearchType.Damege)).ToArray();

            _resistData = new SimJsonHunterResistData[jsonResistData.Length];
            int num = 0;

            _nowPageNo = 0;
            // Two extra slots for the arrow buttons are reserved only when the entries overflow
            // one page.
            if (jsonResistData.Length > 28)
                _buttons = new SimUIDialogButton[jsonResistData.Length + 2];
            else
                _buttons = new SimUIDialogButton[jsonResistData.Length];
            
            for (int i = 0; i < jsonResistData.Length; i++)
            {
                var jsonResist = jsonResistData[i];
                _resistData[i] = new SimJsonHunterResistData(DRAROTEC.SysTextData.GetText("equip_resist_button_label", jsonResist.title),
                    DRAROTEC.SysTextData.GetText("equip_resist_button_label", jsonResist.title),
                    jsonResist.resist_cond_short_id,
                    jsonResist.resist_cond_avoid_id);

                // Every page uses the same 4 by 7 layout. For num 13, caseNum 13 is column 1, row
                // 3, giving x 150 and y -5 - 255 = -260. For num 30 on the second page, caseNum 2
                // gives x 300 and y -5.
                int caseNum = num % _onePageMaxDisp;

                _resistCellList.Add(Instantiate(hunterResistCell) as GameObject);
                _resistCellList[num].transform.parent = buttonBase;
                _resistCellList[num].transform.localPosition = new Vector3(150f * (caseNum % 4), -5 - 85f * (caseNum / 4), 0);
                _resistCellList[num].transform.localScale = new Vector3(1f, 1f, 1f);

                _resistCellScriptList.Add(_resistCellList[num].GetComponent<SimUIDetailHunterResistCell>());
                // Each cell's button number is its entry index, which OnButtonPressOn uses to look
                // the cell up.
                _resistCellScriptList[num].button.buttonNo = i;

                _buttons[num] = _resistCellList[num].GetComponent<SimUIDialogButton>();
                _buttons[num].button.buttonNo = i;
                num++;
            }

            // Right after building, only page 0 is shown and the other cells are hidden.
            dispPage(_nowPageNo);
            if (jsonResistData.Length > _onePageMaxDisp)
            {
                _buttons[num] = _buttonLeft;
                _buttons[num].button.buttonNo = num;
                _buttons[num + 1] = _buttonRight;
                _buttons[num + 1].button.buttonNo = num + 1;
            }
            
            _resistLength = _resistData.Length;

            // Subscribes after the arrow buttons are stored in _buttons, so the arrows get the
            // handler too.
            BeginAcceptButtonPress();
		}
        
        /// <summary>
        /// Returns without change when the hunter is null or Init has not built entries. The gear
        /// and orb ability lists are gathered once and reused for every entry. Entry i is pushed
        /// into cell i, which relies on Init building both lists in the same order.
        /// </summary>
        public void Setup(SimJsonHunterData hunterData)
        {
            if (hunterData == null)
            {
                return;
            }

            if (_resistData == null)
            {
                return;
            }

            List<HunterAbilityBehaviour> gearAbilityList = GetGearAbilityList(hunterData);
            List<HunterAbilityBehaviour> orbAbilityList = GetOrbAbilityList(hunterData);
            
            for (int i = 0; i < _resistData.Length; i++)
            {
                SimJsonHunterResistData resistData = _resistData[i];

                resistData.Setup(
                    CalcParamas(resistData.ResistCondShortId, (int)AbilityAffect.Damage, gearAbilityList),
                    CalcParamas(resistData.ResistCondShortId, (int)AbilityAffect.Damage, orbAbilityList),
                    CalcParamas(resistData.ResistCondAvoidId, (int)AbilityAffect.AvoidRateRp, gearAbilityList),
                    CalcParamas(resistData.ResistCondAvoidId, (int)AbilityAffect.AvoidRateRp, orbAbilityList)
                );

				_resistCellScriptList[i].Setup(resistData);
			}
		}

        /// <summary>
        /// Adds param1 for abilities whose first condition and affect both match, and param2 for
        /// those whose second pair matches, so one ability can count twice. Condition 0 or a null
        /// list gives 0. Example: abilities (cond 12, Damage, 30) and (cond 12, Damage, 50) against
        /// condition 12 and Damage give 80.
        /// </summary>
        private int CalcParamas(int condition, int affect, List<HunterAbilityBehaviour> abilityList)
        {
            if (condition == 0)
            {
                return 0;
            }

            if (abilityList == null)
            {
                return 0;
            }

            int value = 0;

            foreach (var ability in abilityList)
            {
                if (ability.BaseData.condId1 == condition && ability.BaseData.affectId1 == affect)
                {
                    value += ability.BaseData.param1;
                }

                if (ability.BaseData.condId2 == condition && ability.BaseData.affectId2 == affect)
                {
                    value += ability.BaseData.param2;
                }
            }

            return value;
        }

        /// <summary>
        /// Collects the abilities for each gear slot's current awake level, in helmet, gauntlet,
        /// armor, weapon order. A slot whose base data lookup returns null adds nothing.
        /// </summary>
        private List<HunterAbilityBehaviour> GetGearAbilityList(SimJsonHunterData hunterData)
        {
            List<HunterAbilityBehaviour> retAbility = new List<HunterAbilityBehaviour>();

            if (hunterData == null)
            {
                return retAbility;
            }

            SimJsonGearBaseData helmet = SimBaseDataUtil.GetBaseData(hunterData.helmet);
            if (helmet != null)
            {
                retAbility.AddRange(GetGearAbilityList(GearType.Helmet, SimBaseDataUtil.GetGearAwakeBaseData(helmet, hunterData.helmet.awakeCount)));
            }

            SimJsonGearBaseData gauntlet = SimBaseDataUtil.GetBaseData(hunterData.gauntlet);
            if (gauntlet != null)
            {
                retAbility.AddRange(GetGearAbilityList(GearType.Gauntlet, SimBaseDataUtil.GetGearAwakeBaseData(gauntlet, hunterData.gauntlet.awakeCount)));
            }

            SimJsonGearBaseData armor = SimBaseDataUtil.GetBaseData(hunterData.armor);
            if (armor != null)
            {
                retAbility.AddRange(GetGearAbilityList(GearType.Armor, SimBaseDataUtil.GetGearAwakeBaseData(armor, hunterData.armor.awakeCount)));
            }

            SimJsonGearBaseData weapon = SimBaseDataUtil.GetBaseData(hunterData.weapon);
            if (weapon != null)
            {
                retAbility.AddRange(GetGearAbilityList(GearType.Weapon, SimBaseDataUtil.GetGearAwakeBaseData(weapon, hunterData.weapon.awakeCount)));
            }

            return retAbility;
        }

        /// <summary>
        /// Wraps each awake ability id that has base data in a HunterAbilityBehaviour tagged with
        /// the slot. Ids without base data are skipped, and null awake data gives an empty list.
        /// </summary>
        private List<HunterAbilityBehaviour> GetGearAbilityList(GearType gearType, SimJsonGearAwakeBaseData gearAwakeBaseData)
        {
            List<HunterAbilityBehaviour> retAbility = new List<HunterAbilityBehaviour>();

            if (gearAwakeBaseData != null)
            {
                foreach (int baseAbilityId in gearAwakeBaseData.abilityIds)
                {
                    SimJsonAbilityBaseData abilityBaseData = SimBaseDataUtil.GetAbilityBaseData(baseAbilityId);

                    if (abilityBaseData != null)
                    {
                        HunterAbilityBehaviour ability = new HunterAbilityBehaviour(gearType, abilityBaseData);

                        if (ability != null)
                        {
                            retAbility.Add(ability);
                        }
                    }
                }
            }

            return retAbility;
        }

        /// <summary>
        /// The slot order here differs from GetGearAbilityList. This leaves CalcParamas totals
        /// unchanged, since it only adds values.
        /// </summary>
        private List<HunterAbilityBehaviour> GetOrbAbilityList(SimJsonHunterData hunterData)
        {
            List<HunterAbilityBehaviour> retAbility = new List<HunterAbilityBehaviour>();

            if (hunterData == null)
            {
                return retAbility;
            }

            retAbility.AddRange(GetAbilitieListFromOrb(GearType.Helmet, hunterData.helmet));
            retAbility.AddRange(GetAbilitieListFromOrb(GearType.Armor, hunterData.armor));
            retAbility.AddRange(GetAbilitieListFromOrb(GearType.Weapon, hunterData.weapon));
            retAbility.AddRange(GetAbilitieListFromOrb(GearType.Gauntlet, hunterData.gauntlet));

            return retAbility;
        }

        /// <summary>
        /// For each orb in the gear, looks up its level data and wraps every ability id that has
        /// base data. A null gear, or an orb with no level data, adds nothing.
        /// </summary>
        private List<HunterAbilityBehaviour> GetAbilitieListFromOrb(GearType gearType, SimJsonGearData gearData)
        {
            List<HunterAbilityBehaviour> retAbility = new List<HunterAbilityBehaviour>();

            if (gearData == null)
            {
                return retAbility;
            }

            foreach (SimJsonOrbData orbData in gearData.orb)
            {
                SimJsonOrbLevelBaseData orbLevelBaseData = SimBaseDataUtil.GetLevelBaseData(orbData);
                if (orbLevelBaseData != null)
                {
                    foreach (int baseAbilityId in orbLevelBaseData.abilityIds)
                    {
                        SimJsonAbilityBaseData abilityBaseData = SimBaseDataUtil.GetAbilityBaseData(baseAbilityId);

                        if (abilityBaseData != null)
                        {
                            HunterAbilityBehaviour ability = new HunterAbilityBehaviour(gearType, abilityBaseData);
                            if (ability != null)
                            {
                                retAbility.Add(ability);
                            }
                        }
                    }
                }
            }

            return retAbility;
        }

        /// <summary>
        /// Cell i belongs to page i / 28, so with 60 cells page 2 shows only cells 56 to 59.
        /// </summary>
        private void dispPage(int pageNo = 0)
        {
            for (int i = 0; i < _resistCellList.Count; i++)
            {
                if (i / _onePageMaxDisp == pageNo)
                    _resistCellList[i].SetActive(true);
                else
                    _resistCellList[i].SetActive(false);
            }
        }

        /// <summary>
        /// Each call adds another handler, so calling this twice without EndAcceptButtonPress makes
        /// one press run OnButtonPressOn twice.
        /// </summary>
        public void BeginAcceptButtonPress()
        {
            for (int i = 0; i < _buttons.Length; i++)
            {
                _buttons[i].button.onPressOn += OnButtonPressOn;
            }
        }

        public void EndAcceptButtonPress()
        {
            for (int i = 0; i < _buttons.Length; i++)
            {
                _buttons[i].button.onPressOn -= OnButtonPressOn;
            }
        }

        /// <summary>
        /// With 60 entries the last page is (60 - 1) / 28 = 2. Left from page 0 wraps to page 2,
        /// and right from page 2 wraps to page 0. Any other number is used as a cell index into
        /// _resistCellScriptList.
        /// </summary>
        protected void OnButtonPressOn(int buttonNo)
        {
            if (buttonNo == _resistLength)
            {
                _nowPageNo--;
                if (_nowPageNo < 0)
                {
                    _nowPageNo = (_resistLength - 1) / _onePageMaxDisp;
                }
                dispPage(_nowPageNo);
            }
            else if (buttonNo == _resistLength + 1)
            {
                _nowPageNo++;
                if (_nowPageNo > (_resistLength - 1) / _onePageMaxDisp)
                {
                    _nowPageNo = 0;
                }
                dispPage(_nowPageNo);
            }
            else
            {
                SimJsonHunterResistData resistData = _resistCellScriptList[buttonNo].resist;

                // The dialog, titled with the entry's Subject, lists the invalidation caption with
                // gear and orb percentages, then the reduction caption with gear and orb
                // percentages.
                string msg = string.Format(
                        "{0}\n{1}{2}％\n{3}{4}％\n{5}\n{6}{7}％\n{8}{9}％",
                        DRAROTEC.SysTextData.GetText("equip_invalidation_dialog_caption"),
                        DRAROTEC.SysTextData.GetText("equip_gear_dialog_label"), resistData.GearInvalidationValue,
                        DRAROTEC.SysTextData.GetText("equip_orb_dialog_label"), resistData.OrbInvalidationValue,
                        DRAROTEC.SysTextData.GetText("equip_reduction_dialog_caption"),
                        DRAROTEC.SysTextData.GetText("equip_gear_dialog_label"), resistData.GearReductionValue,
                        DRAROTEC.SysTextData.GetText("equip_orb_dialog_label"), resistData.OrbReductionValue
                    );

                var messageDialog = SimSeqMessageDialog.CreateClose(resistData.Subject, msg, DRAROTEC.SysUIPanelId.Dialog);
            }
        }
    }
}
