/*
 * Lets the player pick how many of one gem to feed a moncore gear as material, using plus/minus
 * buttons and a slider. Setup stores the gem, gear and free slot count, then SetupLabel fills the
 * labels and computes the maximum from the gem stock, gems already chosen, free slots and the
 * experience still needed. SliderButtonPlusMinus then moves the selected count between 1 and that
 * maximum and keeps the slider position roughly in step.
 */
namespace Simulation
{
    using DRAROTEC;
    using UnityEngine;

    public class SimUIMoncoreNumSelect : MonoBehaviour
    {
        [SerializeField] private UILabel _nameLabel = null;
        public UILabel nameLabel { get { return _nameLabel; } set { _nameLabel = value; } }

        [SerializeField] private UILabel _minNumLabel = null;
        public UILabel minNumLabel { get { return _minNumLabel; } set { _minNumLabel = value; } }

        [SerializeField] private UILabel _maxNumLabel = null;
        public UILabel maxNumLabel { get { return _maxNumLabel; } set { _maxNumLabel = value; } }

        [SerializeField] private UILabel _nowNumLabel = null;
        public UILabel nowNumLabel { get { return _nowNumLabel; } set { _nowNumLabel = value; } }

        [SerializeField] private SimUIButton _okButton = null;
        public SimUIButton okButton { get { return _okButton; } set { _okButton = value; } }

        [SerializeField] private SimUIButton _cancelButton = null;
        public SimUIButton cancelButton { get { return _cancelButton; } set { _cancelButton = value; } }

        [SerializeField]
        private SimUIButton _plusButton = null;
        public SimUIButton plusButton { get { return _plusButton; } set { _plusButton = value; } }

        [SerializeField]
        private SimUIButton _minusButton = null;
        public SimUIButton minusButton { get { return _minusButton; } set { _minusButton = value; } }
        [SerializeField] private UISlider _countSlider = null;

        public UISlider countSlider
        {
            get { return _countSlider; }
            set { _countSlider = value; }
        }

        /// <summary>
        /// Read-only from outside; only SetupLabel computes it.
        /// </summary>
        public int maxCount
        {
            get { return maxCount_; }
        }

        public int selectNum
        {
            get { return selectNum_; }
            set { selectNum_ = value; }
        }

        /// <summary>最大選択可能数</summary>
        private int maxCount_ = 0;

        /// <summary>選択数</summary>
        private int selectNum_ = 0;

        /// <summary>モンコアの空きスロット数</summary>
        private int freeSlot_ = 0;

        /// <summary>モンコアのギア</summary>
        private SimJsonGearData gearData_ = null;

        /// <summary>素材のジェムデータ</summary>
        private SimJsonGemData gemData_ = null;

        // アイテム画像が表示される場所
        [SerializeField] private Transform _itemIconRoot = null;

        // アイテム画像のSprite
        [SerializeField] private UISprite _itemSprite = null;
        public UISprite itemSprite { get { return _itemSprite; } set { _itemSprite = value; } }

        public Transform itemIconRoot
        {
            get
            {
                return _itemIconRoot;
            }
        }

        [SerializeField] private Animation _anime = null;
        public Animation anim
        {
            get { return _anime; }
        }

        public void Setup(SimJsonGemData gemData, int freeSlot, SimJsonGearData gearData)
        {
            // Must run before any plus/minus step, since SetupLabel and the step logic read the
            // values stored here.
            freeSlot_ = freeSlot;
            gemData_ = gemData;
            gearData_ = gearData;

            SetupLabel(gemData);
        }

        private void SetupLabel(SimJsonGemData gemData)
        {
            var gemBaseData = SimBaseDataUtil.GetGemBaseData(gemData.id);

            _nameLabel.text = gemBaseData.name;

            _minNumLabel.text = "1" + SysTextData.GetText("item_count_ko");

            _nowNumLabel.text = "1";

            // 最大ぶち込める経験値
            int defaultExp = (SimGearLevelUtil.getLimitMoncoreLevelMax(gearData_) - 1) * 250000;
            int needExp = defaultExp - (gearData_.moncoreExp + SimParamManager.strengthParameter.getExp);

            // 既に選択している数
            var alreadyCount = 0;
            // Gems with the same id already chosen as materials are subtracted from the stock, so
            // the same stock is not offered twice.
            for (int j = 0; j < SimParamManager.strengthParameter.materialGem.Length; j++)
            {
                if (SimParamManager.strengthParameter.materialGem[j] == null) continue;

                if (gemData.id == SimParamManager.strengthParameter.materialGem[j].id) alreadyCount++;
            }

            maxCount_ = gemData.num - alreadyCount;
            // freeSlot_ caps the count only when positive; 0 or less means no slot cap.
            if (freeSlot_ > 0 && maxCount_ > freeSlot_) maxCount_ = freeSlot_;

            // Rounds up needExp / exp: 600000 with gem exp 200000 gives 3 + 1, then 2 remainder 0
            // brings it to 3; with exp 250000 it is 2 + 1 = 3. A gem exp of 0 would throw on
            // division.
            int needMax = needExp / gemBaseData.exp + 1;
            if (needExp % gemBaseData.exp == 0) needMax--;

            if (maxCount_ > needMax) maxCount_ = needMax;

            var strMax = maxCount.ToString();
            _maxNumLabel.text = strMax + SysTextData.GetText("item_count_ko");

            // スライダー初期化
            _countSlider.value = 0;

            // 選択数初期化
            selectNum_ = 1;
            // A new gem icon is instantiated under _itemIconRoot on each call; the slider was set
            // to 0 to match the starting count of 1.
            var goIcon = SimResourceManager.GetPrefab("Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUIGemIcon.prefab")
                .InstantiateAsChild(_itemIconRoot);
            goIcon.GetComponent<SimUIGemIcon>().Setup(gemData, false);
        }

        public void SliderButtonPlusMinus(bool isPlus = true)
        {
            // Stops at 1 going down and at maxCount_ going up; with maxCount_ 1 both directions
            // are blocked.
            if ((selectNum_ == 1 && !isPlus) || (selectNum_ == maxCount_ && isPlus)) return;

            int plusMinus = 1;
            if (!isPlus) plusMinus = -1;

            selectNum_ = selectNum_ + plusMinus;

            // One step is 1/maxCount_ of the slider: 0.2 for maxCount_ 5.
            float sliderRot = 1.0f / maxCount_ * plusMinus;

            if ((selectNum_ == maxCount_ - 1) && (!isPlus))
            {
                // Stepping down from the top uses a shorter step: 5 to 4 with maxCount_ 5 moves 1
                // to 0.84.
                sliderRot *= 0.8f;
            }

            _countSlider.value = _countSlider.value + sliderRot;

            // The ends snap exactly: count 1 sets 0 and count maxCount_ sets 1.
            if (selectNum_ == 1)
            {
                _countSlider.value = 0;
                return;
            }
            else if (selectNum_ == maxCount_)
            {
                _countSlider.value = 1;
                return;
            }
            else if (selectNum_ == 2 && isPlus)
            {
                // Stepping up to 2 sets the slider directly: maxCount_ 5 gives 0.2 * 2.1 = 0.42.
                _countSlider.value = sliderRot * 2.1f;
                return;
            }
        }
    }
}
