/*
 * Drives the equipment preview of a gacha lineup entry: labels, rarity markers and colour sprites,
 * plus two SimUIHunterModel components on _gearRoot that are shown in turn. SetupGearSet and
 * SetupGear add both model components and set them up for a gear set or for a single gear.
 * ReSetupGearSet and ReSetupGear repeat that work on the components already added, so one of the
 * first pair must have run before them. SetupMedalGearSet and SetupMedalGear only fill the
 * medal-exchange title area and swap the equipment list for it. Update spins _gearRoot every frame
 * and flips between the two models on a timer through activeModelFemale_.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
    ///****************************************************************
    /// <summary>
    /// ガチャの族用の装備プレビューUI
    /// </summary>
    public class SimUIGachaCommonParts : MonoBehaviour
    {
        /// <summary>
        /// Accumulates without wrapping at 360 while the preview spins.
        /// </summary>
        private float degree_;                  // プレビュー回転度数
        private float rotateDirection_;         // プレビュー回転方向( -1 or 1 )
        /// <summary>
        /// Seconds since the last model flip, compared against _autoChangeModel in Update.
        /// </summary>
        private float changeModel_;             // モデルを変えるタイマー
        /// <summary>
        /// Picks the visible model: false shows _gearModel and true shows _gearModel2. Every gear
        /// setup applies it, and Update flips it.
        /// </summary>
        private bool activeModelFemale_;        // trueモデルを女性を表示する

        /// <summary>
        /// Both models are added at run time by SetupGearSet or SetupGear rather than assigned in
        /// the inspector. They sit on _gearRoot and get the layer name derived from index.
        /// </summary>
        private SimUIHunterModel _gearModel;         // 装備モデル
        private SimUIHunterModel _gearModel2;        // 装備モデル

        [SerializeField] private Transform _gearRoot = null;
        [SerializeField] private Camera _gearCamera = null;
        [SerializeField] private UILabel _labelName = null;
        [SerializeField] private UILabel _labelTitle = null;
        [SerializeField] private GameObject[] _goRarity = null;
        [SerializeField] private UISprite _sprFlame = null;
        [SerializeField] private UISprite _sprPlate = null;

        [SerializeField] private SimUIButton _buttonLarge = null;
        /// <summary>
        /// Seconds between model flips.
        /// </summary>
        [SerializeField] private float _autoChangeModel = 10f;
        /// <summary>
        /// Spin speed in degrees per second; at 15 the preview turns a full circle in 24 seconds.
        /// </summary>
        [SerializeField] private float _autoRotateSpeed = 15f;

        [SerializeField] private UILabel _labelDateTime = null;
        [SerializeField] private UILabel _labelNameTitle = null;
        [SerializeField] private GameObject[] _goTitleRarity = null;
        [SerializeField] private GameObject _goEquipList = null;
        [SerializeField] private GameObject _goMedalExchange = null;

        [SerializeField] private SimUIButton _buttonEvolution = null;
        [SerializeField] private UILabel _labelEvolution = null;

        [SerializeField] private UILabel[] _labelBalloon = null;
        [SerializeField] private GameObject _goBalloon = null;

        ///********************************************************
        /// <summary>
        /// 大きく表示ボタンのプロパティ
        /// </summary>
        public SimUIButton buttonLarge { get { return _buttonLarge; } }

        ///********************************************************
        /// <summary>
        /// ボタンのプロパティ
        /// </summary>
        public SimUIButton buttonEvolution { get { return _buttonEvolution; } }

        ///********************************************************
        /// <summary>
        /// ラベルのプロパティ
        /// </summary>
        public UILabel labelEvolution { get { return _labelEvolution; } }

        ///********************************************************
        /// <summary>
        /// セットアップ
        /// </summary>
        public void SetupGearSet(int weaponId, int helmetId, int armorId, int gauntletId, string title, string name, int rarity, int index, string balloonText = "")
        {
            SimJsonGearBaseData baseData = SimBaseDataUtil.GetGearBaseData(weaponId);

            // テキスト
            this._labelTitle.text = title;
            // The set name is passed as an argument into the gacha_lineup_set text entry rather
            // than shown as is.
            this._labelName.text = DRAROTEC.SysTextData.GetText("gacha_lineup_set", name);

            // レアリティ
            rarity = Mathf.Clamp(rarity, 1, 6);
            // The rarity marker allows up to 6 here, but frame and plate sprites only exist for
            // colours 1..5, so rarity 6 reuses the colour-5 sprites.
            int colorRarity = Mathf.Clamp(rarity, 1, 5);

            // Marker i is lit only when i+1 equals the clamped rarity, so rarity 3 shows
            // _goRarity[2], and rarity 0 is first raised to 1 and shows _goRarity[0].
            for (int i = 0; i < this._goRarity.Length; i++) 
            { 
                this._goRarity[i].SetActive(i + 1 == rarity); 
            }
            // The 0{0} format puts a literal zero before the colour, giving suffixes 01 to 05,
            // e.g. colour 4 gives spr_gacha_weapon_list_flame_04.
            this._sprFlame.spriteName = "spr_gacha_weapon_list_flame_0{0}".FormatString(colorRarity);
            this._sprPlate.spriteName = "spr_gacha_arm_plate_0{0}".FormatString(colorRarity);

            // モデル
            this._gearModel = this._gearRoot.gameObject.AddComponent<SimUIHunterModel>();
            // Each call adds two new components to _gearRoot. The ReSetup methods rely on the pair
            // stored in these fields.
            this._gearModel2 = this._gearRoot.gameObject.AddComponent<SimUIHunterModel>();

            // セットアップ
            this._gearModel.SetupHunterDetail(weaponId, helmetId, armorId, gauntletId, 1, -1, SimHunterUtil.GetCullingLayerName(index), false);
            // The two models get identical gear and the same layer name; they differ in the fifth
            // argument (1 or 2) and in the last flag (false or true).
            this._gearModel2.SetupHunterDetail(weaponId, helmetId, armorId, gauntletId, 2, -1, SimHunterUtil.GetCullingLayerName(index), true);

            // 表示レイヤー指定
            this._gearModel.isDisplay = !this.activeModelFemale_;
            // Applies the current flip state, so a fresh setup shows the same model that Update
            // would choose.
            this._gearModel2.isDisplay = this.activeModelFemale_;
            // The camera mask is taken from the first model alone; both models were given the same
            // layer name from index.
            this._gearCamera.cullingMask = this._gearModel.layerMask;

            // 装備リスト
            this._goEquipList.SetActive(true);
            this._goMedalExchange.SetActive(false);

            // 吹き出し
            this._goBalloon.SetActive(false);
            // A null balloonText also differs from string.Empty and turns the balloon on. Both
            // balloon labels always receive the same text.
            if (balloonText != string.Empty)
            {
                this._labelBalloon[0].text = balloonText;
                this._labelBalloon[1].text = balloonText;
                this._goBalloon.SetActive(true);
            }
        }

        ///********************************************************
        /// <summary>
        /// セットアップ
        /// </summary>
        public void SetupGear(SimJsonGearData gearData, string title, int index, string balloonText = "")
        {
            // Follows the same flow as SetupGearSet, but the name and rarity come from the gear's
            // base data, and the models are set up from the gear id.
            SimJsonGearBaseData baseData = SimBaseDataUtil.GetBaseData(gearData);
            
            // テキスト
            this._labelTitle.text = title;
            this._labelName.text = baseData.name;

            // レアリティ
            int rarity = Mathf.Clamp(baseData.rarity, 1, 6);
            // The rarity marker may reach 6, but the frame and plate colour stops at 5.
            int colorRarity = Mathf.Clamp(baseData.rarity, 1, 5);
            for (int i = 0; i < this._goRarity.Length; i++) 
            { 
                this._goRarity[i].SetActive(i + 1 == rarity); 
            }
            this._sprFlame.spriteName = "spr_gacha_weapon_list_flame_0{0}".FormatString(colorRarity);
            this._sprPlate.spriteName = "spr_gacha_arm_plate_0{0}".FormatString(colorRarity);

            // モデル
            this._gearModel = this._gearRoot.gameObject.AddComponent<SimUIHunterModel>();
            this._gearModel2 = this._gearRoot.gameObject.AddComponent<SimUIHunterModel>();

            // セットアップ
            this._gearModel.SetupGearDetail(gearData.id, 1110000000, 1, -1, SimHunterUtil.GetCullingLayerName(index), false);
            // Both models receive the same fixed second argument; only the fifth argument and the
            // last flag differ between them.
            this._gearModel2.SetupGearDetail(gearData.id, 1110000000, 2, -1, SimHunterUtil.GetCullingLayerName(index), true);

            // 表示レイヤー指定
            this._gearModel.isDisplay = !this.activeModelFemale_;
            this._gearModel2.isDisplay = this.activeModelFemale_;
            this._gearCamera.cullingMask = this._gearModel.layerMask;

            // 装備リスト
            this._goEquipList.SetActive(true);
            this._goMedalExchange.SetActive(false);

            // 吹き出し
            this._goBalloon.SetActive(false);
            if (balloonText != string.Empty)
            {
                this._labelBalloon[0].text = balloonText;
                this._labelBalloon[1].text = balloonText;
                this._goBalloon.SetActive(true);
            }
        }

        ///********************************************************
        /// <summary>
        /// セットアップ
        /// </summary>
        public void SetupMedalGearSet(string name, int rarity, string limitTime)
        {
            // テキスト
            this._labelNameTitle.text = DRAROTEC.SysTextData.GetText("gacha_lineup_set", name);
            // Writes only the medal title area; the equipment-list labels and the models keep
            // their current state.
            this._labelDateTime.text = limitTime;

            // レアリティ
            rarity = Mathf.Clamp(rarity, 1, 6);
            // Uses the same marker rule as the equipment list, applied to _goTitleRarity with
            // rarity clamped to 1..6.
            for (int i = 0; i < _goTitleRarity.Length; i++)
            {
                _goTitleRarity[i].SetActive(i + 1 == rarity);
            }

            // 装備リスト
            this._goEquipList.SetActive(false);
            // Switches the panel from the equipment list to the medal exchange; each gear setup
            // switches it back.
            this._goMedalExchange.SetActive(true);
        }

        ///********************************************************
        /// <summary>
        /// セットアップ
        /// </summary>
        public void SetupMedalGear(SimJsonGearData gearData, string limitTime)
        {
            SimJsonGearBaseData baseData = SimBaseDataUtil.GetBaseData(gearData);

            // テキスト
            this._labelNameTitle.text = baseData.name;
            this._labelDateTime.text = limitTime;

            // レアリティ
            int rarity = Mathf.Clamp(baseData.rarity, 1, 5);
            for (int i = 0; i < this._goTitleRarity.Length; i++)
            {
                this._goTitleRarity[i].SetActive(i + 1 == rarity);
            }

            // 装備リスト
            this._goEquipList.SetActive(false);
            this._goMedalExchange.SetActive(true);
        }

        ///********************************************************
        /// <summary>
        /// セットアップ
        /// </summary>
        public void ReSetupGearSet(int weaponId, int helmetId, int armorId, int gauntletId, string title, string name, int rarity, int index, string balloonText = "")
        {
            // No components are added here. The models created by an earlier SetupGearSet or
            // SetupGear are set up again, so calling this first would act on null fields.
            SimJsonGearBaseData baseData = SimBaseDataUtil.GetGearBaseData(weaponId);

            // テキスト
            this._labelTitle.text = title;
            this._labelName.text = DRAROTEC.SysTextData.GetText("gacha_lineup_set", name);

            // レアリティ
            rarity = Mathf.Clamp(rarity, 1, 6);
            int colorRarity = Mathf.Clamp(rarity, 1, 5);

            for (int i = 0; i < this._goRarity.Length; i++) 
            { 
                this._goRarity[i].SetActive(i + 1 == rarity); 
            }
            this._sprFlame.spriteName = "spr_gacha_weapon_list_flame_0{0}".FormatString(colorRarity);
            this._sprPlate.spriteName = "spr_gacha_arm_plate_0{0}".FormatString(colorRarity);

            // セットアップ
            this._gearModel.SetupHunterDetail(weaponId, helmetId, armorId, gauntletId, 1, -1, SimHunterUtil.GetCullingLayerName(index), false);
            this._gearModel2.SetupHunterDetail(weaponId, helmetId, armorId, gauntletId, 2, -1, SimHunterUtil.GetCullingLayerName(index), false);

            // 表示レイヤー指定
            this._gearModel.isDisplay = !this.activeModelFemale_;
            this._gearModel2.isDisplay = this.activeModelFemale_;
            this._gearCamera.cullingMask = this._gearModel.layerMask;

            // 装備リスト
            this._goEquipList.SetActive(true);
            this._goMedalExchange.SetActive(false);

            // 吹き出し
            this._goBalloon.SetActive(false);
            if (balloonText != string.Empty)
            {
                this._labelBalloon[0].text = balloonText;
                this._labelBalloon[1].text = balloonText;
                this._goBalloon.SetActive(true);
            }
        }

        ///********************************************************
        /// <summary>
        /// セットアップ
        /// </summary>
        public void ReSetupGear(SimJsonGearData gearData, string title, int index, string balloonText = "")
        {
            // Refreshes the single-gear view on the existing model pair, following SetupGear but
            // adding no components.
            SimJsonGearBaseData baseData = SimBaseDataUtil.GetBaseData(gearData);

            // テキスト
            this._labelTitle.text = title;
            this._labelName.text = baseData.name;
            
            // レアリティ
            int rarity = Mathf.Clamp(baseData.rarity, 1, 6);
            int colorRarity = Mathf.Clamp(baseData.rarity, 1, 5);
            
            for (int i = 0; i < this._goRarity.Length; i++) 
            { 
                this._goRarity[i].SetActive(i + 1 == rarity); 
            }
            this._sprFlame.spriteName = "spr_gacha_weapon_list_flame_0{0}".FormatString(colorRarity);
            this._sprPlate.spriteName = "spr_gacha_arm_plate_0{0}".FormatString(colorRarity);

            // セットアップ
            this._gearModel.SetupGearDetail(gearData.id, 1110000000, 1, -1, SimHunterUtil.GetCullingLayerName(index), false);
            this._gearModel2.SetupGearDetail(gearData.id, 1110000000, 2, -1, SimHunterUtil.GetCullingLayerName(index), false);
            
            // 表示レイヤー指定
            this._gearModel.isDisplay = !this.activeModelFemale_;
            this._gearModel2.isDisplay = this.activeModelFemale_;
            this._gearCamera.cullingMask = this._gearModel.layerMask;
            
            // 装備リスト
            this._goEquipList.SetActive(true);
            this._goMedalExchange.SetActive(false);
            
            // 吹き出し
            this._goBalloon.SetActive(false);
            if (balloonText != string.Empty)
            {
                this._labelBalloon[0].text = balloonText;
                this._labelBalloon[1].text = balloonText;
                this._goBalloon.SetActive(true);
            }
        }

        ///********************************************************
        /// <summary>
        /// 初期化
        /// </summary>
        void Start()
        {
            // Starts the spin at 90 degrees in the positive direction with the flip timer at zero;
            // activeModelFemale_ keeps whatever value it already had.
            this.degree_ = 90f;
            this.rotateDirection_ = 1f;
            this.changeModel_ = 0f;
        }

        ///********************************************************
        /// <summary>
        /// 更新
        /// </summary>
        void Update()
        {
            // プレビュー自動回転
            this.degree_ += this._autoRotateSpeed * Time.deltaTime * this.rotateDirection_;
            // The angle grows by speed × frame time × direction, e.g. 15 × 0.02 × 1 adds 0.3
            // degrees in a 20 ms frame.
            this._gearRoot.SetLocalEulerAngleY(this.degree_); // 回転角度をセット

            // プレビュー表示
            this._gearRoot.gameObject.SetActive(true);

            // 一定間隔でモデル変更
            this.changeModel_ += Time.deltaTime;
            // The flip uses both model fields, so a gear setup must have run before the first
            // interval elapses.
            if (this.changeModel_ > this._autoChangeModel)
            {
                // Subtracting the interval instead of resetting to zero keeps the overshoot, e.g.
                // a timer at 10.03 with a 10-second interval restarts at 0.03, so flips do not
                // drift later over time.
                this.changeModel_ -= this._autoChangeModel;
                this.activeModelFemale_ = !this.activeModelFemale_;

                // After each flip exactly one model is displayed; the camera mask is left
                // unchanged.
                this._gearModel.isDisplay = !this.activeModelFemale_;
                this._gearModel2.isDisplay = this.activeModelFemale_;
            }
        }
    }
}
