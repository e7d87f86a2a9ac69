/*
 * Drives the hunter profile detail panel. Its serialized widgets are exposed to callers through
 * read-only properties. It plays the ability panel's in and out clips, builds a breed egg icon on
 * demand, and shows or hides the moncore set button based on the hunter's four equipped gears.
 * Setup picks the zoom state and looks up by scene name any moncore button references left empty
 * in the inspector. It should therefore run before SetMoncoreButton, which reads those references
 * without null checks. The breed icon is created once and reused by later SetBreedIcon calls.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
    public class SimUIDetailHunterProfile : MonoBehaviour
    {
        #region Serialize

        [SerializeField] private Animation _zoomAnimation;
        [SerializeField] private SimUIButton _zoomButton;
        [SerializeField] private UISprite _zoomIn;
        [SerializeField] private UISprite _zoomOut;
        [SerializeField] private SimUIButton _noneAllButton;
        [SerializeField] private SimUIMenuSubSwitch _menuSubSwitch;
        [SerializeField] private SimUILeaderAbilityLine _abilityLine;
        [SerializeField] private Animation _abilityAnimation;
        [SerializeField] private SimUIHeadAbility _headAbility;
        [SerializeField] private SimUIPotentialButton _potentialButton;
        [SerializeField] private Transform _breedIconRoot;
        [SerializeField] private SimUIButton _breedButton;
        [SerializeField] private SimUIButton _moncoreSetButton;
		[SerializeField] private UISprite _moncoreSetButtonSp;
		[SerializeField] private SimUITextureLoader _moncoreSetButtonTextureLoader;
        [SerializeField] private UILabel _moncoreSetButtonLvLabel;

        #endregion

        #region Public Properties

        public Animation zoomAnimation
        {
            get { return _zoomAnimation; }
        }

        public Animation animationAbility
        {
            get { return _abilityAnimation; }
        }

        public UISprite zoomIn
        {
            get { return _zoomIn; }
        }

        public UISprite zoomOut
        {
            get { return _zoomOut; }
        }

        public SimUIButton zoomButton
        {
            get { return _zoomButton; }
        }

        public SimUIButton noneAllButton
        {
            get { return _noneAllButton; }
        }

        public SimUIMenuSubSwitch menuSubSwitch
        {
            get { return _menuSubSwitch; }
        }

        public SimUILeaderAbilityLine abilityLine
        {
            get { return _abilityLine; }
        }

        public SimUIHeadAbility headAbility
        {
            get { return _headAbility; }
        }

        public SimUIPotentialButton potentialButton
        {
            get { return _potentialButton; }
        }

        public SimUIButton breedButton
        {
            get { return _breedButton; }
        }

        /// <summary>
        /// Null until the first SetBreedIcon call that gets past its early return; after that, the
        /// same icon instance is always returned.
        /// </summary>
        public SimUIGearIcon breedIcon
        {
            get { return breedIcon_; }
        }

        public SimUIButton moncoreSetButton
        {
            get { return _moncoreSetButton; }
        }

        #endregion

        #region Variables

        private SimUIGearIcon breedIcon_;
        private Animation buttonAbilityAnim_;

        public Animation buttonAbilityAnim
        {
            get { return buttonAbilityAnim_; }
        }

        #endregion

        #region Public Method

        /// <summary>
        /// Type 0 plays the in clip and 1 plays the out clip. Any other value, including a negative
        /// one, plays the out-all clip.
        /// </summary>
        public void AbilityAnimation(int type)
        {
            if (type == 0)
                _abilityAnimation.PlayForward("profile_detail_in");
            else if (type == 1)
                _abilityAnimation.PlayForward("profile_detail_out");
            else
                _abilityAnimation.PlayForward("profile_detail_out_all");
        }

        /// <summary>
        /// When there is no root to attach to or the monster id is 0, the breed button is hidden
        /// and the method returns; this path never sets isDisplay back to true. Otherwise the egg
        /// id is derived from the monster id and shown through a single SimUIGearIcon. That icon is
        /// instantiated under _breedIconRoot on the first call and reconfigured on later ones, with
        /// only its level label shown.
        /// </summary>
        public void SetBreedIcon(int monsterId, int level = 1)
        {
            if (_breedIconRoot == null || monsterId == 0)
            {
                if (_breedButton != null)
                    _breedButton.isDisplay = false;
                return; 
            }

            int eggId = SimItemUtil.GetBreedEggId(monsterId);

            // 未生成であれば UIGearIcon を生成
            if (breedIcon_ == null)
            {
                breedIcon_ = SimResourceManager
                    .GetPrefab("Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUIGearIcon.prefab")
                    .InstantiateAsChild(_breedIconRoot)
                    .GetComponent<SimUIGearIcon>();
            }

            breedIcon_.Setup(eggId, false, level, false, 0);

            breedIcon_.showLabel = SimUIGearIcon.IconLabel.Level;
        }

        /// <summary>
        /// The button is shown only when helmet, gauntlet, armor and weapon are all present and
        /// each one's base data has categoryId 5 and rarity 7. A missing slot or any mismatch hides
        /// it. When it is shown, the SimMoncoreUtil set check picks between two faces: the monster
        /// icon plus total level label, or the plain sprite alone.
        /// </summary>
        public void SetMoncoreButton(SimJsonHunterData hunterData)
        {
            //装備4点がすべてモンコアの場合にセット効果発動のボタンを表示
			if (hunterData.helmet != null && hunterData.gauntlet != null && hunterData.armor != null && hunterData.weapon != null &&
                SimBaseDataUtil.GetBaseData(hunterData.helmet).categoryId == 5 && SimBaseDataUtil.GetBaseData(hunterData.gauntlet).categoryId == 5 && SimBaseDataUtil.GetBaseData(hunterData.armor).categoryId == 5 && SimBaseDataUtil.GetBaseData(hunterData.weapon).categoryId == 5 &&
				SimBaseDataUtil.GetBaseData(hunterData.helmet).rarity == 7 && SimBaseDataUtil.GetBaseData(hunterData.gauntlet).rarity == 7 && SimBaseDataUtil.GetBaseData(hunterData.armor).rarity == 7 && SimBaseDataUtil.GetBaseData(hunterData.weapon).rarity == 7
				)
            {
                // The button is activated before the set check, so it is visible in both branches.
                // The icon path built below uses the item base id of the monster of
                // moncoreArmor[0], zero-padded to seven digits; for example, base id 123 gives
                // mo_0000123.png.
                moncoreSetButton.gameObject.SetActive(true);
                //モンコアセット確認
                if(SimMoncoreUtil.EquipMoncoreSetCheck(hunterData)){
					//モンコアの発動レベル合計を表示
					_moncoreSetButtonLvLabel.text = DRAROTEC.SysTextData.GetText ("equip_moncore_lv", SimMoncoreUtil.TotalMoncoreLevel(hunterData).ToString());
					//モンスターアイコンをセット
					_moncoreSetButtonTextureLoader.filename = string.Format("Assets/DLC/2DTextures/Monster_Icon/mo_{0:D7}.png", SimItemUtil.GetItemBaseId(SimBaseDataUtil.GetBaseData(hunterData.moncoreArmor [0]).monsterId));
					_moncoreSetButtonSp.gameObject.SetActive (false);
					_moncoreSetButtonTextureLoader.gameObject.SetActive(true);
					_moncoreSetButtonLvLabel.gameObject.SetActive(true);
                }else{
					// Without a complete set only the plain sprite stays visible. The hidden level
					// label keeps whatever text an earlier call gave it.
					_moncoreSetButtonSp.gameObject.SetActive (true);
					_moncoreSetButtonTextureLoader.gameObject.SetActive(false);
					_moncoreSetButtonLvLabel.gameObject.SetActive(false);
                }
            }else{
                moncoreSetButton.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// With isZoom true the zoom button gets number 0 and only the zoom-in sprite shows. With
        /// false it gets number 1 and only the zoom-out sprite shows.
        /// </summary>
        public void Setup(bool isZoom = true)
        {
            if (isZoom)
            {
                _zoomButton.buttonNo = 0;
                _zoomIn.gameObject.SetActive(true);
                _zoomOut.gameObject.SetActive(false);
            }
            else
            {
                _zoomButton.buttonNo = 1;
                _zoomIn.gameObject.SetActive(false);
                _zoomOut.gameObject.SetActive(true);
            }

            // A moncore reference not set in the inspector is found by GameObject name. Find only
            // sees active objects; if none matches, it returns null and the chained GetComponent
            // call throws a NullReferenceException. References that are already set are left
            // untouched, so repeated calls do no further lookups.
            if (_moncoreSetButton == null)
            {
                _moncoreSetButton = GameObject.Find("btn_moncore").GetComponent<SimUIButton>();
            }
            if (_moncoreSetButtonSp == null)
            {
                _moncoreSetButtonSp = GameObject.Find("spr_icon_moncore").GetComponent<UISprite>();
            }
            if (_moncoreSetButtonTextureLoader == null)
            {
                _moncoreSetButtonTextureLoader = GameObject.Find("icon_moncore_monster").GetComponent<SimUITextureLoader>();
            }
            if (_moncoreSetButtonLvLabel == null)
            {
                _moncoreSetButtonLvLabel = GameObject.Find("label_moncore_lv").GetComponent<UILabel>();
            }
        }

        #endregion
    }
}
