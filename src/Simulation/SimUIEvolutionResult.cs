/*
 * Fills the evolution result panel with the evolved gear's name, burst and ability texts, the
 * step's special comment lines with their icons, the gear icon and the orb slots. The serialized
 * objects and animations are exposed as properties so that the caller can drive the result
 * presentation. The orb slots are colored with the same locked-slot rule as the parameter panel,
 * and each slot's icon is created only once.
 */
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
    /// <summary>
    /// 武器屋_武具進化 武具進化ウィンドウ
    /// 進化結果ウィンドウ生成
    /// </summary>
    public class SimUIEvolutionResult : MonoBehaviour
    {
        private SimUIGearIcon _gearIcon;

        [SerializeField]
        private Transform _iconRoot;

        [SerializeField]
        private SimUIButton _skipButton;
        public SimUIButton skipButton
        {
            get { return _skipButton; }
            set { _skipButton = value; }
        }

        [SerializeField]
        private SimUIButton _okButton;
        public SimUIButton okButton
        {
            get { return _okButton; }
            set { _okButton = value; }
        }

        [SerializeField]
        private UILabel _gearNameLabel;

        [SerializeField]
        private UILabel _burstNameLabel;
        [SerializeField]
        private UILabel _abilityNameLabel;

        [SerializeField]
        private UILabel _burstTextLabel;
        [SerializeField]
        private UILabel _abilityTextLabel;

        [SerializeField]
        private GameObject _rarityUpObjct;
        public GameObject rarityUpObjct
        {
            get { return _rarityUpObjct; }
            set { _rarityUpObjct = value; }
        }

        [SerializeField]
        private Animation _rarityUpAnim;
        public Animation rarityUpAnim
        {
            get { return _rarityUpAnim; }
            set { _rarityUpAnim = value; }
        }

        [SerializeField]
        private GameObject _abilityObjct;
        public GameObject abilityObjct
        {
            get { return _abilityObjct; }
            set { _abilityObjct = value; }
        }

        [SerializeField]
        private Animation _abilityChangeAnim;
        public Animation abilityChangeAnim
        {
            get { return _abilityChangeAnim; }
            set { _abilityChangeAnim = value; }
        }

        [SerializeField]
        private GameObject _burstObject;
        public GameObject burstObject
        {
            get { return _burstObject; }
            set { _burstObject = value; }
        }

        [SerializeField]
        private Animation _burstChangeAnim;
        public Animation burstChangeAnim
        {
            get { return _burstChangeAnim; }
            set { _burstChangeAnim = value; }
        }

        [SerializeField]
        private UILabel[] _specialTextLabel;
        [SerializeField]
        private UISprite[] _specialTextSprite;
        [SerializeField]
        private Transform[] _orbIconTransform;
        private SimUIOrbIcon[] orbIcon_ = new SimUIOrbIcon[8];

        [SerializeField]
        private UISprite[] _orbSprites;

        public void Setup(SimJsonGearData gearData, SimJsonGearEvolutionBaseData evolutionData)
        {
            SimJsonGearBaseData baseData = SimBaseDataUtil.GetBaseData(gearData);

            _gearNameLabel.text = baseData.name;

            _burstNameLabel.text = baseData.gearBurstName;
            // The burst detail text comes from the burst base data linked to the gear's base data.
            _burstTextLabel.text = SimBaseDataUtil.GetGearBurstBaseData(baseData).detail;

            if (baseData.awake.Length > 0)
            {
                // Name and detail both come from the awake entry at the gear's current awakeCount.
                _abilityNameLabel.text = baseData.awake[gearData.awakeCount].abilityName;
                _abilityTextLabel.text = baseData.awake[gearData.awakeCount].abilityDetail;
            }
            else
            {
                _abilityNameLabel.text = string.Empty;
                _abilityTextLabel.text = string.Empty;
            }

            SetupEvolution(evolutionData);

            _gearIcon = SimResourceManager.GetPrefab("Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUIGearIcon.prefab").
                InstantiateAsChild(_iconRoot).GetComponent<SimUIGearIcon>();
            _gearIcon.Setup(gearData.id);

            // Slots are colored red only when they are empty and open at an awake stage beyond
            // awakeCount; the same rule is traced in SimUIEvolutionParam.SetupOrb. Every slot
            // sprite is activated here.
            for (int i = 0; i < gearData.orb.Length; i++)
            {
                bool AbilityUp = false;
                bool flag = false;
                int j = 0;
                int Num = i - 4;
                foreach (SimJsonGearAwakeBaseData gearAwake in SimBaseDataUtil.GetBaseData(gearData).awake)
                {
                    if (Num >= 0 && gearAwake.orbSlotOpen.Length > Num && gearAwake.orbSlotOpen[Num] > 0)
                    {
                        AbilityUp = true;
                        break;
                    }
                    ++j;
                }
                if (AbilityUp && gearData.awakeCount < j)
                {
                    flag = true;
                }
                if (gearData.orb[i].slotLevel == 0 && flag)
                {
                    _orbSprites[i].color = Color.red;
                }
                else
                {
                    _orbSprites[i].color = Color.white;
                }
                _orbSprites[i].gameObject.SetActive(true);
                _orbSprites[i].spriteName = "spr_orb_slot_s_" + gearData.orb[i].slotLevel;

                if (gearData.orb[i].id == 0)
                {
                    continue;
                }

                // まだオーブアイコンがなければ生成
                if (orbIcon_[i] == null)
                {
                    // An existing icon for a slot is kept, so repeated Setup calls neither stack
                    // icons nor update an icon that is already there.
                    SimUIOrbIcon icon = SimResourceManager.GetPrefab("Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUIOrbIcon.prefab").InstantiateAsChild(_orbIconTransform[i]).GetComponent<SimUIOrbIcon>();
                    orbIcon_[i] = icon;
                    orbIcon_[i].Setup(gearData.orb[i]);
                    orbIcon_[i].showType = false;
                }
            }
        }

        private void SetupEvolution(SimJsonGearEvolutionBaseData evolutionData)
        {
            // All special lines are hidden first, so lines beyond this step's comment count stay
            // hidden.
            for (int i = 0; i < _specialTextSprite.Length; i++)
            {
                _specialTextLabel[i].gameObject.SetActive(false);
                _specialTextSprite[i].gameObject.SetActive(false);
            }

            // comment[i] is paired with iconId[i].
            for (int i = 0; i < evolutionData.comment.Length; i++)
            {
                _specialTextLabel[i].gameObject.SetActive(true);
                _specialTextLabel[i].text = evolutionData.comment[i];
                // An icon id with no sprite name leaves that line's sprite hidden while its text
                // still shows.
                if (GetIconSpriteName(evolutionData.iconId[i]) != string.Empty)
                {
                    _specialTextSprite[i].gameObject.SetActive(true);
                    _specialTextSprite[i].spriteName = GetIconSpriteName(evolutionData.iconId[i]);
                }
            }
        }

        /// <summary>
        /// Ids 1 to 7 map to fixed sprite names; any other id returns the empty string, which
        /// callers treat as no icon.
        /// </summary>
        private string GetIconSpriteName(int iconId)
        {
            switch (iconId)
            {
                case 1: return "spr_icon_gearburst";
                case 2: return "spr_icon_ability";
                case 3: return "spr_attribute_fire";
                case 4: return "spr_attribute_water";
                case 5: return "spr_attribute_wood";
                case 6: return "spr_attribute_light";
                case 7: return "spr_attribute_dark";
                default: break;
            }
            return string.Empty;
        }
    }
}
