/*
 * Fills a gacha banner from one SimJsonGachaBannerData: a rarity marker, caption and background
 * textures, the monster name, three stat labels, two hunter models and a monster model, all placed
 * on the culling layer derived from cullingNo. Setup applies the data at once, while SetupLater
 * only stores it so that a later SetupNow can apply it. setupCore_ does its work at most once per
 * component, guarded by isSetup_. Callers poll isBusy to wait until the textures and models have
 * loaded.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
    ///****************************************************************
    /// <summary>
    /// バナーガチャ情報
    /// </summary>
    public class SimUIGachaBannerLineup : MonoBehaviour
    {
        private SimJsonGachaBannerData jsonData_;
        private int cullingNo_;
        private UIWidget widgetFrame_;
        private bool isSetup_;

        [SerializeField] private GameObject[] _goRarity = null;
        [SerializeField] private SimUITextureLoader[] _texCatchcopy = null;
        [SerializeField] private SimUITextureLoader _texBg = null;
        [SerializeField] private UILabel[] _labelMonster = null;
        [SerializeField] private UILabel _labelPower;
        [SerializeField] private UILabel _labelHP;
        [SerializeField] private UILabel _labelTotalPower;
        [SerializeField] private SimUIHunterModel[] _hunter = null;
        [SerializeField] private SimUIMonsterModel _monster = null;

        [SerializeField] Animation _anime = null;

        ///****************************************************************
        /// <summary>
        /// Animation プロパティ
        /// </summary>
        public Animation anime { get { return _anime; } }


        ///****************************************************************
        /// <summary>
        /// セットアップ
        /// </summary>
        public void Setup(SimJsonGachaBannerData jsonData, int cullingNo, UIWidget widgetFrame)
        {
            this.jsonData_ = jsonData;      // 親オブジェクトが動いていない＆エフェクトが出ている場合のケアで保存しておく
            this.cullingNo_ = cullingNo;
            this.widgetFrame_ = widgetFrame;

            this.setupCore_(jsonData, cullingNo, widgetFrame);
        }

        /// <summary>
        /// Stores the arguments without touching any widget; nothing is shown until SetupNow runs.
        /// </summary>
        public void SetupLater(SimJsonGachaBannerData jsonData, int cullingNo, UIWidget widgetFrame)
        {
            this.jsonData_ = jsonData;
            this.cullingNo_ = cullingNo;
            this.widgetFrame_ = widgetFrame;
        }

        /// <summary>
        /// Applies whatever Setup or SetupLater last stored; it does nothing once setupCore_ has
        /// already run.
        /// </summary>
        public void SetupNow() { this.setupCore_(this.jsonData_, this.cullingNo_, this.widgetFrame_); }

        private void setupCore_(SimJsonGachaBannerData jsonData, int cullingNo, UIWidget widgetFrame)
        {
            // Every call after the first returns here, so a second Setup or SetupNow with new data
            // leaves the banner showing the first data.
            if (this.isSetup_) { return; }
            this.isSetup_ = true;

            // レアリティ
            int rarity = Mathf.Clamp(jsonData.rarity, 1, 5);
            // Rarity is clamped to 1..5 and only marker rarity-1 is lit, e.g. rarity 7 becomes 5
            // and shows _goRarity[4]; null entries are skipped.
            for (int i = 0; i < this._goRarity.Length; i++)
            {
                if (this._goRarity[i] != null)
                {
                    this._goRarity[i].SetActive(i == rarity - 1);
                }
            }

            // キャッチコピー
            foreach (var tex in this._texCatchcopy)
            {
                // Every caption loader gets the same file, named from the gear base id of
                // monsterId padded to seven digits, e.g. 42 becomes 0000042.
                tex.filename = "Assets/DLC/2DTextures/Gacha_Banners_Caption/tex_banner_{0:D7}.png".FormatString(SimHunterUtil.GetGearBaseId(jsonData.monsterId));
            }
            // 背景テクスチャ
            this._texBg.filename = "Assets/DLC/2DTextures/Gacha_Banners_Bg/Gacha_Banners_BG_{0:D4}.png".FormatString(SimHunterUtil.GetGearBaseId(jsonData.bgId));

            // モンスター名
            foreach (var l in this._labelMonster)
            {
                // Each monster label receives the same name, looked up again for every label.
                l.text = SimBaseDataUtil.GetMonsterBaseData(jsonData.monsterId).name;
            }
            // パラメータ
            this._labelPower.text = jsonData.power.ToString();
            this._labelHP.text = jsonData.hp.ToString();
            this._labelTotalPower.text = jsonData.totalPower.ToString();

            // 装備
            this._hunter[0].layerName = SimHunterUtil.GetCullingLayerName(cullingNo);
            // Both hunter models get the same four gear ids and differ only in the fifth argument,
            // 1 or 2.
            this._hunter[0].SetupBanner(jsonData.weaponId, jsonData.helmetId, jsonData.armorId, jsonData.gauntletId, 1, -1);
            this._hunter[1].layerName = SimHunterUtil.GetCullingLayerName(cullingNo);
            this._hunter[1].SetupBanner(jsonData.weaponId, jsonData.helmetId, jsonData.armorId, jsonData.gauntletId, 2, -1);

            // The monster model uses the same culling layer as the two hunter models.
            this._monster.layerName = SimHunterUtil.GetCullingLayerName(cullingNo);
            this._monster.SetupBanner(jsonData.monsterId);

        }

        ///****************************************************************
        /// <summary>
        /// ロード中か
        /// </summary>
        public bool isBusy
        {
            // Reports busy while any caption texture, the background texture, either hunter model
            // or the monster model is still busy; it returns false only when all of them are idle.
            get
            {
                foreach (var tex in this._texCatchcopy)
                {
                    if (tex.isBusy) { return true; }
                }
                if (this._texBg.isBusy) { return true; }
                if (this._hunter[0].isBusy) { return true; }
                if (this._hunter[1].isBusy) { return true; }
                if (this._monster.isBusy) { return true; }

                return false;
            }
        }
    }
}
