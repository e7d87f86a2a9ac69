/*
 * Drives the quantity dialog for an alchemy recipe. It shows the product as a pooled icon or a
 * sprite, labels the range from 1 to the largest affordable count, and moves a slider as the count
 * is stepped. Setup stores the caller's exchange limit before SetupLabel runs, because
 * GetMaxAlchemy reads it. GetMaxAlchemy caps the count by the remaining exchanges, every recipe's
 * held materials, the player's gold and that limit, and never returns less than 1.
 * SliderButtonPlusMinus then keeps selectNum_ between 1 and maxCount_ and places the slider to
 * match.
 */
using UnityEngine;
using Simulation;

namespace Simulation
{
    public class SimUIAlchemyDialogWindow : MonoBehaviour {

        SimUICommonIcon commonIcon_;
        /// <summary>
        /// Largest selectable count, set by SetupLabel; the slider step is its reciprocal.
        /// </summary>
        int maxCount_;
        /// <summary>
        /// Currently chosen count, reset to 1 by SetupLabel and moved by SliderButtonPlusMinus.
        /// </summary>
        int selectNum_;
        /// <summary>
        /// Extra cap from the caller; a value of 0 or below means no cap.
        /// </summary>
        int exchangeCount_;

        [SerializeField]
        UILabel _nameLabel;

        [SerializeField]
        UILabel _minNumLabel;

        [SerializeField]
        UILabel _maxNumLabel;

        [SerializeField]
        UILabel _nowNumLabel;

        [SerializeField]
        SimUIButton _okButton;

        [SerializeField]
        SimUIButton _cancelButton;

        [SerializeField]
        UISlider _countSlider;
        
        [SerializeField]
        Transform _itemIconRoot;

        [SerializeField]
        UISprite _itemSprite;
        
        [SerializeField]
        GameObject _limitObject;
        
        [SerializeField]
        UILabel _limitLabel;

        [SerializeField]
        Animation _anime;

        [SerializeField]
        SimUIButton _plusButton;

        [SerializeField]
        SimUIButton _minusButton;
        
        //-----------------------------------
        // Getter / Setter
        
        public UILabel nameLabel
        {
            get { return _nameLabel; }
            set { _nameLabel = value; }
        }
        
        public UILabel minNumLabel
        {
            get { return _minNumLabel; }
            set { _minNumLabel = value; }
        }
        
        public UILabel maxNumLabel
        {
            get { return _maxNumLabel; }
            set { _maxNumLabel = value; }
        }
        
        public UILabel nowNumLabel
        {
            get { return _nowNumLabel; }
            set { _nowNumLabel = value; }
        }
        
        public SimUIButton okButton
        {
            get { return _okButton; }
            set { _okButton = value; }
        }
        
        public SimUIButton cancelButton
        {
            get { return _cancelButton; }
            set { _cancelButton = value; }
        }
        
        public SimUIButton plusButton
        {
            get { return _plusButton; }
            set { _plusButton = value; }
        }
        
        public SimUIButton minusButton
        {
            get { return _minusButton; }
            set { _minusButton = value; }
        }

        public UISlider countSlider
        {
            get { return _countSlider; }
            set { _countSlider = value; }
        }

        public Transform itemIconRoot {
            get { return _itemIconRoot; }
        }

        public UISprite itemSprite
        {
            get { return _itemSprite; }
            set { _itemSprite = value; }
        }
        
        public GameObject limitObject
        {
            get { return _limitObject; }
            set { _limitObject = value; }
        }
        
        public UILabel limitLabel
        {
            get { return _limitLabel; }
            set { _limitLabel = value; }
        }

        public Animation anime
        {
            get { return _anime; }
        }

        public int maxCount
        {
            get { return maxCount_; }
        }

        public int selectNum
        {
            get { return selectNum_; }
            set { selectNum_ = value; }
        }


        //------------------------------------

        public void Setup(SimJsonAlchemyData alchemyData, int exchangeCount)
        {
            exchangeCount_ = exchangeCount;
            // 錬成物の生成
            if(alchemyData.itemType == 1){
            SetupSingle(alchemyData);
            }else if(alchemyData.itemType ==2){
                SetupSprite(alchemyData,"spr_treasure");
            }else if(alchemyData.itemType ==3){
                SetupSprite(alchemyData,"spr_treasure");
            }
            SetupLabel(alchemyData);
        }

        void SetupSingle(SimJsonAlchemyData alchemyData){
            _itemSprite.enabled = false;
            commonIcon_ = SimObjectPool.CreateCommonIcon(_itemIconRoot);
            commonIcon_.Setup(alchemyData.itemuId, 1, false);
            _nameLabel.text = alchemyData.name;
        }

        void SetupSprite(SimJsonAlchemyData alchemyData,string str)
        {
            _itemSprite.enabled = true;
            _itemSprite.spriteName = str;
            // Clearing commonIcon_ means no icon is kept for sprite types.
            commonIcon_ = null;
            _nameLabel.text = alchemyData.name;
        }

        void SetupLabel(SimJsonAlchemyData alchemyData){
            _nameLabel.text = alchemyData.name;

            // 最少錬成数は必ず１なので固定
            _minNumLabel.text = "1" + DRAROTEC.SysTextData.GetText("gacha_prce_single_count");
            _nowNumLabel.text = "1";
            
            // 最大錬成可能回数を取得する
            maxCount_ = GetMaxAlchemy(alchemyData);
            
            // Read after GetMaxAlchemy has stored it, so the label shows the new maximum.
            string maxStr = maxCount.ToString();
            _maxNumLabel.text = maxStr + DRAROTEC.SysTextData.GetText("gacha_prce_single_count");
            // A slider value of 0 matches the starting count of 1.
            _countSlider.value = 0;
            selectNum_ = 1;
            
            _limitObject.SetActive(false);
            
            // The remaining-count box is shown only for entries with a finite exchange count.
            if (!alchemyData.isInfinite) {
                _limitObject.SetActive(true);
                _limitLabel.text = DRAROTEC.SysTextData.GetText("alchemy_residue_count", alchemyData.exchange);
            }
        }

        int GetMaxAlchemy(SimJsonAlchemyData alchemyData)
        {
            // 100 is the ceiling for infinite entries; finite entries start from their remaining
            // exchange count.
            int maxCount = 100;
            int count = 0;
            
            if(SimParamManager.jsonEquipDatas == null)
            {
                // Without equipment data no holdings can be counted, so one alchemy is offered.
                return 1;
            }

            if(!alchemyData.isInfinite)
            {
                maxCount = alchemyData.exchange;
            }
            
            foreach(SimJsonAlchemyRecipeData recipe in alchemyData.recipeData)
            {
                // Skipping a zero quantity also avoids a division by zero below.
                if(recipe.num == 0)
                {
                    // レシピ数が０の場合はスルー
                    continue;
                }
                
                count = 0;
                if(recipe.itemId.Length > 0)
                {
                    foreach(int itemId in recipe.itemId)
                    {
                        count += PossessionNum(itemId, true, 1);
                    }
                }
                else
                {
                    count += PossesionNoIdNum(recipe, true);
                }
                
                // Integer division gives whole batches: 10 held of a recipe needing 3 allows 3,
                // which lowers the running maximum if it is smaller.
                count /= recipe.num;
                if(count < maxCount)
                {
                    maxCount = count;
                }
            }
            
            // ゴールドチェック
            if(alchemyData.gold != 0)
            {
                if(maxCount > 0)
                {
                    // Gold only lowers the maximum: at 500 gold each, a maximum of 3 costs 1500,
                    // so a player holding 1200 gets 1200 / 500 = 2.
                    if(alchemyData.gold * maxCount > SimParamManager.jsonHome.userParam.gold)
                    {
                        maxCount = SimParamManager.jsonHome.userParam.gold / alchemyData.gold;
                    }
                }
            }
            
            // The caller's limit applies only when it is positive, and it can only lower the
            // maximum.
            if(exchangeCount_ > 0) {
                if(maxCount > exchangeCount_) {
                    maxCount = exchangeCount_;
                }
            }
            
            // Zero or negative results are raised to 1, so the dialog always offers at least one.
            if(maxCount <= 1)
            {
                return 1;
            }
            
            return maxCount;
        }
        
        /// <summary>
        /// Returns the held count by item type. Soul and Recipe take the num of the last matching
        /// entry, Gear counts entries plus exceedLimit when isLimit is set, and unlisted types give
        /// 0.
        /// </summary>
        private int PossessionNum(int itemId, bool isLimit = false, int level = 1)
        {
            int num = 0;
            
            switch (SimItemUtil.GetItemType(itemId)) {
            case SimItemType.Orb:
                num = SimItemUtil.GetNoneEquipPossession(itemId, level);
                break;
                
            case SimItemType.Gear:
                foreach (SimJsonGearData gearData in SimParamManager.jsonEquipDatas.gear) {
                    if (gearData.id == itemId) {
                        num += 1;
                        if (isLimit) {
                            num += gearData.exceedLimit;
                        }
                    }
                }
                break;
                
            case SimItemType.Soul:
                foreach (SimJsonSoulData data in SimParamManager.jsonEquipDatas.soul) {
                    if (data.id == itemId) {
                        num = data.num;
                    }
                }
                break;
                
            case SimItemType.Recipe:
                foreach (SimJsonOrbRecipeData data in SimParamManager.jsonEquipDatas.orbRecipe) {
                    if (data.receiptId == itemId) {
                        num = data.num;
                    }
                }
                break;

            case SimItemType.Item:
                num = SimItemUtil.GetItemNumber(itemId);
                break;
            }
            
            return num;
        }
        
        /// <summary>
        /// Counts held gear that passes every filter set on the recipe. A filter value of 0, or 100
        /// for parts, means no filter, and with isFrog false only gear whose base purpose is 1 is
        /// counted. Each match adds one, plus its exceedLimit when isLimit is set.
        /// </summary>
        private int PossesionNoIdNum(SimJsonAlchemyRecipeData recipe, bool isLimit = false)
        {
            int i = 0;
            foreach (SimJsonGearData gear in SimParamManager.jsonEquipDatas.gear) {
                if (!recipe.isFrog && SimBaseDataUtil.GetBaseData(gear).purpose != 1) {
                    continue;
                }
                if (recipe.genus != 0 && SimBaseDataUtil.GetBaseData(gear).classis != recipe.genus) {
                    continue;
                }
                if (recipe.raity != 0 && SimBaseDataUtil.GetBaseData(gear).rarity != recipe.raity) {
                    continue;
                }
                if (recipe.parts != 0 && recipe.parts != 100 && (SimBaseDataUtil.GetBaseData(gear).type != recipe.parts || recipe.parts == 110 && SimBaseDataUtil.GetBaseData(gear).type < 110)) {
                    continue;
                }
                if (recipe.attribute != 0 && SimBaseDataUtil.GetMonsterBaseData(SimBaseDataUtil.GetBaseData(gear).monsterId).property != recipe.attribute) {
                    continue;
                }
                
                i++;
                
                if (isLimit) {
                    i += gear.exceedLimit;
                }
            }
            
            return i;
        }

        public void SliderButtonPlusMinus(bool isPlus = true)
        {
            // Stepping stops at 1 and at maxCount_; when maxCount_ is 1, both directions return
            // here.
            if(selectNum_ == 1 && !isPlus) return;
            if(selectNum_ == maxCount_ && isPlus) return;
               
            int valueNormal = 1;
            if(!isPlus) {
                valueNormal = -1;
            }
            selectNum_ += valueNormal;
            // Each step moves the slider by 1/maxCount_, so with a maximum of 5 one step is 0.2.
            float rateValue = (1.0f / (float)maxCount_) * valueNormal;

            // Stepping down to one below the maximum moves only 80 percent of a step, which is
            // 0.16 with a maximum of 5.
            if(selectNum_ == maxCount_ -1 && !isPlus) {
                rateValue *= 0.8f;
            }
            _countSlider.value += rateValue;

            // The ends snap to exactly 0 and 1. Stepping up to 2 replaces the added step with 2.1
            // steps, which is 0.42 with a maximum of 5.
            if(selectNum_ == 1){
                _countSlider.value = 0;
            }else if(selectNum_ == maxCount_){
                _countSlider.value = 1;
            }else{
                if(selectNum_ == 2 && isPlus){
                    _countSlider.value = rateValue * 2.1f;
                }
            }
        }
    }
}
