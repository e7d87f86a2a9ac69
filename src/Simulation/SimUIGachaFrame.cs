/*
 * Lays out one gacha entry of the scrolling list from a SimJsonGachaData. It decides which of four
 * serialized button slots serve as the single and multi draw buttons, and fills in their count,
 * price, icon and balloon. It also sets the lock, campaign tab, info bar, lineup, web and
 * box-gacha widgets. The chosen slots are kept in buttonInfoSingle_ and buttonInfoMulti_, which
 * the public button properties read, so those properties only mean something after Setup. Because
 * Setup switches the new marker off, showNew must be set after Setup.
 */
using UnityEngine;
using System;
using DRAROTEC;

namespace Simulation
{
    ///****************************************************************
    /// <summary>
    /// 縦へスクロール＆ページングのガチャリスト
    /// </summary>
    public class SimUIGachaFrame : MonoBehaviour
    {
        /// <summary>
        /// These constants index into _buttonInfos, so the inspector array needs at least four
        /// entries in this order.
        /// </summary>
        private const int BUTTON_RIGHT = 0;
        private const int BUTTON_LEFT = 1;
        private const int BUTTON_CENTER = 2;
        private const int BUTTON_PAYGACHA_CENTER = 3;

        /// <summary>
        /// One draw button with its parallel label arrays; every label in an array gets the same
        /// text. Serializable lets the inspector fill _buttonInfos.
        /// </summary>
        [Serializable] 
        private class ButtonInfo
        {
            public SimUIButton button;
            public UILabel[] labelNum;
            public UILabel[] labelPrice;
            public UILabel[] labelUnit;
            public SimUITextureLoader texIcon;
            public GameObject goBalloon;
            public UILabel[] labelBalloon;
            public UILabel[] labelBalloonGift;
        }
        private SimJsonGachaData gachaData_;
        /// <summary>
        /// Slots chosen by Setup, or null when this gacha has no draw of that kind.
        /// </summary>
        private ButtonInfo buttonInfoSingle_;
        private ButtonInfo buttonInfoMulti_;
        [SerializeField] private ButtonInfo[] _buttonInfos = null;
        [SerializeField] private SimUIButton _buttonLineup = null;
        [SerializeField] private SimUIButton _buttonBoxLineup = null;
        [SerializeField] private SimUIButton _buttonBoxReset = null;
        [SerializeField] private UILabel _labelLimit = null;
        [SerializeField] private GameObject _goNew = null;
        [SerializeField] private UISprite _spriteCampain = null;
        [SerializeField] private GameObject _goMultiStar = null;
        [SerializeField] private UIPanel _panel = null;
        [SerializeField] private GameObject _goLocked = null;
        [SerializeField] private UILabel _labelLocked = null;
        [SerializeField] private GameObject _goInfoBar = null;
        [SerializeField] private UILabel _labelInfoBar = null;
        [SerializeField] private SimUIButton _buttonWeb = null;
        [SerializeField] private UILabel _labelBoxRemain;
        [SerializeField] private UILabel _labelBoxRemainShadow;

        ///********************************************************
        /// <summary>
        /// シングルボタン
        /// </summary>
        public SimUIButton buttonSingleGacha 
        { 
            // Returns null when Setup picked no single slot, e.g. for a paid-only gacha.
            get { return this.buttonInfoSingle_ != null ? this.buttonInfoSingle_.button : null; } 
        }

        ///********************************************************
        /// <summary>
        /// マルチボタン
        /// </summary>
        public SimUIButton buttonMultiGacha 
        { 
            get { return this.buttonInfoMulti_ != null ? this.buttonInfoMulti_.button : null; } 
        }

        ///********************************************************
        /// <summary>
        /// 景品表示ボタン
        /// </summary>
        public SimUIButton buttonLineup 
        { 
            get { return this._buttonLineup; } 
        }

		///********************************************************
        /// <summary>
        /// BOXガチャリスト表示ボタン
        /// </summary>
        public SimUIButton buttonBoxLineup 
        { 
            get { return this._buttonBoxLineup; } 
        }

		///********************************************************
        /// <summary>
        /// BOXガチャ ボックスリセットボタン
        /// </summary>
        public SimUIButton buttonBoxReset 
        { 
            get { return this._buttonBoxReset; } 
        }

        ///********************************************************
        /// <summary>
        /// new表示
        /// </summary>
        public bool showNew
        {
            // Write-only. Setup always hides the marker, so set this after Setup.
            set{ this._goNew.SetActive(value); }
        }

        ///********************************************************
        /// <summary>
        /// jsonデータのプロパティ
        /// </summary>
        public SimJsonGachaData gachaData { get { return this.gachaData_; } }

        ///********************************************************
        /// <summary>
        /// パネルのプロパティ
        /// </summary>
        public UIPanel panel { get { return this._panel; } }

        ///********************************************************
        /// <summary>
        /// テキスト(ロック中)
        /// </summary>
        public string textLocked
        {
            set { this._labelLocked.text = value; }
        }

        ///********************************************************
        /// <summary>
        /// WEBボタン
        /// </summary>
        public SimUIButton buttonWeb
        {
            get { return this._buttonWeb; }
        }

        ///********************************************************
        /// <summary>
        /// セットアップ
        /// </summary>
        public void Setup(int lineupId, bool isOpen, SimJsonGachaData gachaData)
        {
            this.gachaData_ = gachaData;
            // Both picks are cleared so that a reused frame keeps no slot from a previous gacha.
            this.buttonInfoSingle_ = null;
            this.buttonInfoMulti_ = null;
            
            // PayGacha
            if (gachaData_.paidOnly)
            {
                // paidOnly is checked before isMulti and isSingle, so only the pay-gacha slot is
                // used, acting as the multi button.
                hideButton_(this._buttonInfos[BUTTON_RIGHT]);
                hideButton_(this._buttonInfos[BUTTON_LEFT]);
                hideButton_(this._buttonInfos[BUTTON_CENTER]);

                // Setup clears buttonInfoSingle_ and buttonInfoMulti_ first, so only the slot
                // chosen here is kept.
                this.buttonInfoMulti_ = this._buttonInfos[BUTTON_PAYGACHA_CENTER];

            } else if (gachaData.isMulti && gachaData.isSingle)
            {
                // With both draws, single takes the right slot and multi the left. Unused slots
                // are hidden here; the used ones are shown further down.
                this.buttonInfoSingle_ = this._buttonInfos[BUTTON_RIGHT];
                this.buttonInfoMulti_ = this._buttonInfos[BUTTON_LEFT];

                hideButton_(this._buttonInfos[BUTTON_CENTER]);
                hideButton_(this._buttonInfos[BUTTON_PAYGACHA_CENTER]);

            } else if (gachaData.isMulti)
            {
                // Multi-only takes the center slot. The pay-gacha slot is hidden in every branch
                // except paidOnly.
                this.buttonInfoMulti_ = this._buttonInfos[BUTTON_CENTER];

                hideButton_(this._buttonInfos[BUTTON_RIGHT]);
                hideButton_(this._buttonInfos[BUTTON_LEFT]);
                hideButton_(this._buttonInfos[BUTTON_PAYGACHA_CENTER]);

            } else if (gachaData.isSingle)
            {
                // Single-only also takes the center slot.
                this.buttonInfoSingle_ = this._buttonInfos[BUTTON_CENTER];

                hideButton_(this._buttonInfos[BUTTON_RIGHT]);
                hideButton_(this._buttonInfos[BUTTON_LEFT ]);
                hideButton_(this._buttonInfos[BUTTON_PAYGACHA_CENTER]);

            } else 
            { 
                // With neither draw, all four slots are hidden and both picks stay null, so the
                // single and multi blocks below are skipped.
                DRAROTEC.SysDebug.LogError("No Button");
                hideButton_(this._buttonInfos[BUTTON_RIGHT]);
                hideButton_(this._buttonInfos[BUTTON_LEFT ] );
                hideButton_(this._buttonInfos[BUTTON_CENTER]);
                hideButton_(this._buttonInfos[BUTTON_PAYGACHA_CENTER]);
            }
            
            // 1回
            if (this.buttonInfoSingle_ != null)
            {
                // A locked gacha still shows the button, but disabled.
                this.buttonInfoSingle_.button.isEnable = isOpen;
                this.buttonInfoSingle_.button.isDisplay = true;
                
                this.buttonInfoSingle_.labelNum.ForEach(p => p.text = "1");
                // The price is a full-width x followed by the item count, e.g. 5 becomes ｘ5. A
                // discounted price is coloured green.
                this.buttonInfoSingle_.labelPrice.ForEach(p => p.text = "ｘ" + gachaData.singleItemNum.ToString());
                this.buttonInfoSingle_.labelPrice.ForEach(p => p.color = gachaData.discountSingle ? Color.green : Color.white);
                this.buttonInfoSingle_.labelUnit.ForEach(p => p.text = DRAROTEC.SysTextData.GetText("gacha_prce_single_count"));
                
                this.buttonInfoSingle_.texIcon.filename = SimIconUtil.GetItemIconFilename(gachaData.singleItemId);
                // The balloon shows when either the reward or the discount string is non-empty.
                // When both are empty it is hidden, and its labels keep their old text.
                this.buttonInfoSingle_.goBalloon.SetActive(!(gachaData.discountSingleNum.IsNullOrEmpty() && gachaData.rewardSingle.IsNullOrEmpty()));
                // Reward text takes precedence over discount text and also turns the gift markers
                // on; discount text turns them off.
                if (!gachaData.rewardSingle.IsNullOrEmpty())
                {
                    this.buttonInfoSingle_.labelBalloon.ForEach(p => p.text = gachaData.rewardSingle);
                    this.buttonInfoSingle_.labelBalloonGift.ForEach(p => p.gameObject.SetActive(true));
                } else if (!gachaData.discountSingleNum.IsNullOrEmpty())
                {
                    this.buttonInfoSingle_.labelBalloon.ForEach(p => p.text = gachaData.discountSingleNum);
                    this.buttonInfoSingle_.labelBalloonGift.ForEach(p => p.gameObject.SetActive(false));
                }
            }

            // 複数
            if (this.buttonInfoMulti_ != null)
            {
                this.buttonInfoMulti_.button.isEnable = isOpen;
                
                // ボックスガチャ残り数 < ガチャ回数 は警告状態
                if (gachaData.isBox && gachaData.multiNum > gachaData.itemNumInBox)
                {
                    // Example: a 10-draw on a box with 7 items left is disabled even when open.
                    // This must come after the isOpen assignment above, or it would be
                    // overwritten.
                    this.buttonInfoMulti_.button.isEnable = false;
                }

                this.buttonInfoMulti_.button.isDisplay = true;
                
                // The multi count label shows multiNum, while the single button always shows 1.
                this.buttonInfoMulti_.labelNum.ForEach(p => p.text = gachaData.multiNum.ToString());
                this.buttonInfoMulti_.labelPrice.ForEach(p => p.text = "ｘ" + gachaData.multiItemNum.ToString());
                this.buttonInfoMulti_.labelPrice.ForEach(p => p.color = gachaData.discountMulti ? Color.green : Color.white);
                this.buttonInfoMulti_.labelUnit.ForEach(p => p.text = DRAROTEC.SysTextData.GetText("gacha_prce_multi_count"));
                
                this.buttonInfoMulti_.texIcon.filename = SimIconUtil.GetItemIconFilename(gachaData.multiItemId);
                this.buttonInfoMulti_.goBalloon.SetActive(!(gachaData.discountMultiNum.IsNullOrEmpty() && gachaData.rewardMulti.IsNullOrEmpty()));
                if (!gachaData.rewardMulti.IsNullOrEmpty())
                {
                    this.buttonInfoMulti_.labelBalloon.ForEach(p => p.text = gachaData.rewardMulti);
                    this.buttonInfoMulti_.labelBalloonGift.ForEach(p => p.gameObject.SetActive(true));
                } else if (!gachaData.discountMultiNum.IsNullOrEmpty())
                {
                    this.buttonInfoMulti_.labelBalloon.ForEach(p => p.text = gachaData.discountMultiNum);
                    this.buttonInfoMulti_.labelBalloonGift.ForEach(p => p.gameObject.SetActive(false));
                }
            }
            
            // このガチャにレアな装備が入っている場合はマークを表示する
            this._goMultiStar.SetActive(gachaData.multiStar);
            
            // ロック中は鍵を表示する
            this._goLocked.SetActive(!isOpen);
            if (!isOpen) 
            {
                // lineupId is integer-divided by 100 for the locked text, e.g. 305 gives 3.
                this._labelLocked.text = DRAROTEC.SysTextData.GetText("gacha_locked", (lineupId / 100).ToString());
            }

            // 期間表示
            this._labelLimit.text = gachaData.limit;

            // new表示をしない
            this._goNew.SetActive(false);

            // キャンペーン表示
            switch (gachaData.gachaType)
            {
                // Types 3, 2 and 4 show a tab sprite; every other type hides it.
                case 3:
                    this._spriteCampain.gameObject.SetActive(true);
                    this._spriteCampain.spriteName = "btn_gacha_tab_campaign";
                    break;
                case 2:
                case 4:
                    this._spriteCampain.gameObject.SetActive(true);
                    // The tab name is built from the chapter number padded to two digits, with
                    // _lock appended when closed, e.g. chapter 3 locked gives
                    // btn_gacha_tab_03_lock.
                    this._spriteCampain.spriteName = "btn_gacha_tab_{0:d2}{1}".FormatString(SimGachaUtil.GetChapterNo(lineupId), isOpen ? string.Empty : "_lock");
                    break;
                default:
                    this._spriteCampain.gameObject.SetActive(false);
                    break;
            }

            // 案内バー設定
            this._goInfoBar.SetActive(gachaData.advertise != string.Empty);
            // A null advertise string also differs from string.Empty, so it shows the bar.
            this._labelInfoBar.text = gachaData.advertise;

            // 景品表示ボタン
            this._buttonLineup.isDisplay = gachaData.showLineup;
            // The web button is shown only for a non-empty url.
            this._buttonWeb.isDisplay = !DRAROTEC.SysStringExtension.IsNullOrEmpty(gachaData.url);

			/////////////////////////////////////////////////////			
			/////    ボックスガチャ用(繰) 設定
			
			Transform[] t = this.gameObject.GetComponentsInChildren<Transform>(true);
			// Searches all descendants, inactive ones included, by exact name. A later match with
			// the same name overwrites an earlier one, and when nothing matches the serialized
			// reference stays.
			foreach (Transform tt in t)
			{
				if (tt.name == "BtnLineupBox" ){
					this._buttonBoxLineup = tt.gameObject.GetComponent<SimUIButton>();
				}
				if (tt.name == "BtnResetBoxGacha"){
					this._buttonBoxReset  = tt.gameObject.GetComponent<SimUIButton>();
				}
				if(tt.name == "txt_label_box_remain"){
					this._labelBoxRemain = tt.gameObject.GetComponent<UILabel>();
				}
				if(tt.name == "txt_label_box_remain_shadow"){
					this._labelBoxRemainShadow = tt.gameObject.GetComponent<UILabel>();
				}
			}
		
			// ボタン表示設定
			this._buttonBoxLineup.isDisplay         = gachaData.isBox;
			this._buttonBoxReset.isDisplay          = gachaData.isBox;
			// The reset button is shown for any box gacha but enabled only when isBoxResetable.
			this._buttonBoxReset.isEnable           = gachaData.isBoxResetable;
			
			// The main and shadow labels get the same gacha_box_remain text, built from nowBoxStep
			// and itemNumInBox.
			this._labelBoxRemain.text               = DRAROTEC.SysTextData.GetText("gacha_box_remain", gachaData.nowBoxStep, gachaData.itemNumInBox );
			this._labelBoxRemainShadow.text         = DRAROTEC.SysTextData.GetText("gacha_box_remain", gachaData.nowBoxStep, gachaData.itemNumInBox );

        }
        

        ///********************************************************
        /// <summary>
        /// ボタン隠す
        /// </summary>
        private void hideButton_(ButtonInfo info)
            {
            // Only the button and its balloon are hidden; the slot's labels and icon keep whatever
            // an earlier Setup wrote.
            info.button.isDisplay = false;
            info.goBalloon.SetActive(false);
        }

    }
}
