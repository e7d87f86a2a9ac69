/*
 * Shows the description of a selected lineup entry and, for a single gear or a gear set, a pair of
 * models on a shared root. Setup picks by lineup type: 1 builds one gear model pair, 2 builds a
 * set from the first four gear ids, and 3 shows only the sub text. While a model exists, Update
 * spins the root. Every _autoChangeModel seconds it also swaps which model of the pair is
 * displayed, using activeModelFemale_ as the shared toggle.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation {
    public class SimUIAlchemyDetail : MonoBehaviour {
        //--------------------------
        // モデルの回転用
        //--------------------------
        private float degree_;
        private float rotateDirection_;
        private float changeModel_;
        private bool activeModelFemale_;

        private SimUIHunterModel _gearModel;
        private SimUIHunterModel _gearModel2;

        [SerializeField]
        private UILabel _labelMain;
        [SerializeField]
        private UILabel _labelSub;
        [SerializeField]
        private GameObject _goMain;
        [SerializeField]
        private GameObject _goSub;

        [SerializeField]
        private Transform _modelRoot;
        [SerializeField]
        private Camera _gearCamera;
        [SerializeField]
        private UISprite _sprFlame;
        [SerializeField]
        private UISprite _sprPlate;

        [SerializeField]
        private float _autoChangeModel = 10.0f;
        [SerializeField]
        private float _autoRotateSpeed = 15.0f;

        //------------------------

        public void Setup(SimJsonAlchemyLineupData lineupData) {
            _goMain.SetActive(true);
            _goSub.SetActive(false);
            // Type 1 needs at least one gear entry and type 2 at least four; with fewer, the text
            // is still shown but no model is built.
            if (lineupData.type == 1) {
                _labelMain.text = lineupData.detail;
                if (lineupData.gearList.Length >= 1) {
                    SetupGear(lineupData.gearList[0]);
                }
            } else if(lineupData.type == 2){
                _labelMain.text = lineupData.detail;
                if (lineupData.gearList.Length >= 4) {
                    SetupGearSet(	lineupData.gearList[0].id,
				                  	lineupData.gearList[1].id,
				                    lineupData.gearList[2].id,
				                    lineupData.gearList[3].id);
                }
            } else if(lineupData.type == 3){
				_labelSub.text = lineupData.detail;
				// Clearing _gearModel makes Update return early, so the root is not rotated for
				// this type.
				_gearModel = null;
				_goMain.SetActive(false);
				_goSub.SetActive(true);
			}
        }


        public void SetupGearSet(int weaponId, int helmetId, int armorId, int gauntletId, int index = 0) {
            // Each call adds two new model components to the root; the first is set up with 1 and
            // the second with 2, and only one of them is displayed at a time.
            _gearModel = _modelRoot.gameObject.AddComponent<SimUIHunterModel>();
            _gearModel2 = _modelRoot.gameObject.AddComponent<SimUIHunterModel>();

            _gearModel.SetupHunterDetail(weaponId, helmetId, armorId, gauntletId, 1, -1, SimHunterUtil.GetCullingLayerName(index));
            _gearModel2.SetupHunterDetail(weaponId, helmetId, armorId, gauntletId, 2, -1, SimHunterUtil.GetCullingLayerName(index));

            _gearModel.isDisplay = !activeModelFemale_;
            _gearModel2.isDisplay = activeModelFemale_;

            // The camera renders only the first model's layer mask; both models are set up with
            // the same culling layer name.
            _gearCamera.cullingMask = _gearModel.layerMask;

            // Rarity is clamped to 1..5, so the frame and plate sprite names run from _01 to _05;
            // a rarity of 7 picks _05.
            int rarity = Mathf.Clamp(SimBaseDataUtil.GetGearBaseData(weaponId).rarity, 1, 5);

            _sprFlame.spriteName = DRAROTEC.SysStringExtension.FormatString("spr_gacha_weapon_list_flame_0{0}", rarity);
            _sprPlate.spriteName = DRAROTEC.SysStringExtension.FormatString("spr_gacha_arm_plate_0{0}", rarity);
        }  
		public void SetupGear(SimJsonGearData gearData, int index = 0) {
            _gearModel = _modelRoot.gameObject.AddComponent<SimUIHunterModel>();
            _gearModel2 = _modelRoot.gameObject.AddComponent<SimUIHunterModel>();

            _gearModel.SetupGearDetail(gearData.id, 1110000000, 1, -1, SimHunterUtil.GetCullingLayerName(index));
            _gearModel2.SetupGearDetail(gearData.id, 1110000000, 2, -1, SimHunterUtil.GetCullingLayerName(index));

            _gearModel.isDisplay = !activeModelFemale_;
            _gearModel2.isDisplay = activeModelFemale_;

            _gearCamera.cullingMask = _gearModel.layerMask;

            int rarity = Mathf.Clamp(SimBaseDataUtil.GetBaseData(gearData).rarity, 1, 5);

            _sprFlame.spriteName = DRAROTEC.SysStringExtension.FormatString("spr_gacha_weapon_list_flame_0{0}", rarity);
            _sprPlate.spriteName = DRAROTEC.SysStringExtension.FormatString("spr_gacha_arm_plate_0{0}", rarity);
        }

        //----------------------------------
        // Unity built-in methods

        private void Start() {
            // Starting angle is 90 degrees with positive rotation, and the swap timer starts at
            // zero.
            degree_ = 90f;
            rotateDirection_ = 1.0f;
			changeModel_ = 0;
        }

        // Update is called once per frame
        private void Update() {
			if(_gearModel == null) {
				return;
			}

            // At the default 15 degrees per second, the root turns a full circle in 24 seconds.
            degree_ += (_autoRotateSpeed * Time.deltaTime) * rotateDirection_;
            _modelRoot.SetLocalEulerAngleY(degree_);
            _modelRoot.gameObject.SetActive(true);

            changeModel_ += Time.deltaTime;
            if (changeModel_ > _autoChangeModel) {
                // Subtracting rather than zeroing keeps the overshoot: at 10.02 seconds with the
                // default period of 10, 0.02 carries into the next period.
                changeModel_ -= _autoChangeModel;
                activeModelFemale_ = !activeModelFemale_;

                _gearModel.isDisplay = !activeModelFemale_;
                _gearModel2.isDisplay = activeModelFemale_;
                
            }
        }

    }

}
