/*
 * A list cell that shows one orb's name, level text and possession count, with at most one of
 * three action buttons visible. It keeps the orb record together with its base and level data,
 * which the rarity, getOrder and gearKind properties read. It can be filled from an owned orb,
 * from base data plus a level, for the sell list, or as a remove entry whose placeholder data is
 * built from the first orb in the cached list.
 */
using UnityEngine;
using DRAROTEC;
using System.Collections.Generic;

namespace Simulation
{
    /// <summary>
    /// 装備品選択セル
    /// </summary>
    public class SimUICellOrb : SimUICell
    {
        /// <summary>
        /// Stays null after the base-data Setup overload, which does not set it; getOrder then
        /// returns 0.
        /// </summary>
        SimJsonOrbData orbData_;
        /// <summary>
        /// A Setup call must set this before rarity or gearKind is read.
        /// </summary>
        SimJsonOrbBaseData orbBaseData_;
        SimJsonOrbLevelBaseData orbLevelBaseData_;

        [SerializeField]
        UILabel _labelName;
        [SerializeField]
        UILabel _labelText;
        [SerializeField]
        SimUIButton _generateButton;
        [SerializeField]
        SimUIButton _equipButton;
        [SerializeField]
        SimUIButton _removeButton;
        [SerializeField]
        SimUIButton _cellButton;

        [SerializeField]
        GameObject _orbObject;

        [SerializeField]
        GameObject _possessionObject;
        [SerializeField]
        UILabel _labelPossession;
        [SerializeField]
        GameObject _orbDataObject; //手持ちの印
        [SerializeField]
        GameObject _equippedObject; //装備中の印
        [SerializeField]
        GameObject _materialNoneObject;

        ///==============================================================================

        /// <summary>
        /// エレメンツサークル選択ボタン
        /// </summary>
        public SimUIButton generateButton
        {
            get { return _generateButton; }
        }

        /// <summary>
        /// エレメンツサークル選択ボタン
        /// </summary>
        public SimUIButton equipButton
        {
            get { return _equipButton; }
        }

        /// <summary>
        /// 外すボタン
        /// </summary>
        public SimUIButton removeButton
        {
            get { return _removeButton; }
        }

        /// <summary>
        /// セルボタン
        /// </summary>
        public SimUIButton cellButton
        {
            get { return _cellButton; }
        }

        public UILabel labelText
        {
            get { return _labelText; }
        }

        /// <summary>
        /// 装備品アイコン.
        /// </summary>
        public GameObject orbObject
        {
            get { return _orbObject; }
            set { _orbObject = value; }
        }

        /// <summary>
        /// 装備品.
        /// </summary>
        public SimJsonOrbData orbData
        {
            get { return orbData_; }
            set { orbData_ = value; }
        }

        /// <summary>
        /// 装備品基本データ.
        /// </summary>
        public SimJsonOrbBaseData orbBaseData
        {
            set { orbBaseData_ = value; }
            get { return orbBaseData_; }
        }
      
        /// <summary>
        /// 装備品レベル基本データ.
        /// </summary>
        public SimJsonOrbLevelBaseData orbLevelBaseData
        {
            set { orbLevelBaseData_ = value; }
            get { return orbLevelBaseData_; }
        }

        /// <summary>
        /// マークオブジェクト.
        /// </summary>
        public GameObject equippedObject
        {
            get { return _equippedObject; }
            set { _equippedObject = value; }
        }

        public GameObject possessionObject
        {
            get { return _possessionObject; }
            set { _possessionObject = value; }
        }

        public GameObject materialNoneObject
        {
            get { return _materialNoneObject; }
            set { _materialNoneObject = value; }
        }

        /// <summary>
        /// プロパティ：レア度の取得.
        /// </summary>
        public int rarity
        {
            get { return orbBaseData_.rarity; }
        }

        /// <summary>
        /// プロパティ：取得順の取得.
        /// </summary>
        public long getOrder
        {
            // Cells without orb data return 0.
            get { return ((orbData_ != null) ? orbData_.uniqueId : 0); }
        }

        /// <summary>
        /// プロパティ：装備品種別の取得.
        /// </summary>
        public int gearKind
        {
            get { return orbBaseData_.parts; }
        }
        
        /// <summary>
        /// オーブデータからセットアップ
        /// </summary>
        public void Setup(SimJsonOrbData orbData, int orbNum = 0, OrbCellButtonType type = OrbCellButtonType.Generate)
        {
            orbData_ = orbData;

            // Base and level data are looked up from the orb's own record.
            orbBaseData_ = SimBaseDataUtil.GetBaseData(orbData_);
            orbLevelBaseData_ = SimBaseDataUtil.GetLevelBaseData(orbData_);
            _labelName.text = orbBaseData_.name;
            _labelText.text = orbLevelBaseData_.text;
            // orbNum is shown as given and defaults to 0.
            _labelPossession.text = orbNum.ToString();
            ButtonTypeSet(type);
        }

        /// <summary>
        /// オーブベースデータからセットアップ
        /// </summary>
        public void Setup(SimJsonOrbBaseData baseData, int orbNum = 0, OrbCellButtonType type = OrbCellButtonType.Generate,int level=1)
        {
            orbBaseData_ = baseData;
            // level defaults to 1, so when no level is given, the level-1 text is shown.
            orbLevelBaseData_ = SimBaseDataUtil.GetOrbLevelBaseData(baseData.id, level);
            _labelName.text = baseData.name;
            _labelText.text = orbLevelBaseData_.text;
            _labelPossession.text = orbNum.ToString();
            ButtonTypeSet(type);
        }

        /// <summary>
        /// 売却リストUI用セットアップ
        /// </summary>
        public void SetupSell()
        {
            ButtonTypeSet(OrbCellButtonType.None);
            // Together with ButtonTypeSet(None), this hides every action button and the possession
            // count.
            _possessionObject.SetActive(false);
        }

        /// <summary>
        /// 外すUI用セットアップ
        /// </summary>
        /// <param name="orbData">装備品データ</param>
        /// <param name="type">装備品種別</param>
        public void SetupRemove(SimJsonOrbData orbData, int type)
        {
            orbData_ = new SimJsonOrbData();
            // The placeholder's uniqueId is one below that of the first cached orb, so 500 becomes
            // 499 and getOrder places it just under that orb. Because it reads orb[0], the cached
            // list must hold at least one entry.
            orbData_.uniqueId = SimParamManager.jsonEquipDatas.orb[0].uniqueId - 1;
            orbBaseData_ = new SimJsonOrbBaseData();
            // The placeholder base data carries the given part type and a rarity of 5. The labels,
            // however, come from the orbData passed in.
            orbBaseData_.parts = type;
            orbBaseData_.rarity = 5;
            orbLevelBaseData_ = new SimJsonOrbLevelBaseData();
            _labelName.text = SimBaseDataUtil.GetBaseData(orbData).name;
            _labelText.text = SimBaseDataUtil.GetLevelBaseData(orbData).text;
            ButtonTypeSet(OrbCellButtonType.Remove);

            _possessionObject.SetActive(false);
            _orbDataObject.SetActive(false);
        }

        public void ButtonTypeSet(OrbCellButtonType type)
        {
            // All three buttons are hidden first, so only the chosen one stays visible; None or
            // any other value shows none. cellButton is never touched here.
            _generateButton.gameObject.SetActive(false);
            _equipButton.gameObject.SetActive(false);
            _removeButton.gameObject.SetActive(false);

            switch (type) {
            case OrbCellButtonType.Generate:
                _generateButton.gameObject.SetActive(true);
                break;
            case OrbCellButtonType.Equip:
                _equipButton.gameObject.SetActive(true);
                break;
            case OrbCellButtonType.Remove:
                _removeButton.gameObject.SetActive(true);
                break;
            default:
                break;
            }
        }
    }
}
