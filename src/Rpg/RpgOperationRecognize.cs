/*
 * Turns control-button events into at most one RpgOperationInfo per frame. Setup hooks handlers
 * onto RpgUIManager.ctrlButton's buttons according to their type, and Release unhooks them. The
 * handlers only latch fields such as isAttack0_ or skillNo_. Update picks the highest-priority
 * latch, publishes it through operation and clears the latches, so lower-priority inputs from the
 * same frame are dropped. Only the long-tap gear burst button survives across frames.
 */
using UnityEngine;
using Rpg.Battle;

namespace Rpg
{
    /// <summary>
    /// オペレーションの認識.
    /// </summary>
    public class RpgOperationRecognize : SysSingletonBase<RpgOperationRecognize>
    {
        /// <summary>
        /// 認識結果.
        /// </summary>
        public static RpgOperationInfo operation
        {
            // Throws if no instance exists; between Updates it holds the result chosen by the last
            // Update.
            get { return instance.operation_; }
        }


        /// <summary>
        /// 操作を無効化するかどうか.
        /// </summary>
        public static bool isDisableInput
        {
            get { return instance.isDisableInput_; }
            set { instance.isDisableInput_ = value; }
        }


        /// <summary>
        /// Never null: set to None at awake and replaced on every Update.
        /// </summary>
        private RpgOperationInfo operation_;


        private bool isAttack0_;
        private bool isAttack1_;
        private bool isAttack2_;

        private bool isRelease0_;
        private bool isRelease1_;
        private bool isRelease2_;

        /// <summary>
        /// For skillNo_, monsterBurstNo_, optionNo_ and optionPressNo_, 0 means nothing is latched,
        /// so a button numbered 0 of those types never yields an operation.
        /// </summary>
        private int skillNo_;

        private int monsterBurstNo_;

        private int optionNo_;
        private int optionPressNo_;

        private bool isTouchUnit_;

        private bool isDisableInput_;

        private bool isSetupCallback_;

        /// <summary>
        /// Unlike the other latches, Update does not clear this; it keeps the long-tapped gear
        /// burst button until a press-force event arrives while it is above 0.
        /// </summary>
        private int longTapGearBurstButton_;


        /// <summary>
        /// オペレーションの認識を開始。必ず Release() コールすること.
        /// </summary>
        public static void Setup()
        {
            instance.setup_();
        }


        /// <summary>
        /// オペレーションの認識を終了.
        /// </summary>
        public static void Release()
        {
            instance.release_();
        }


        /// <summary>
        /// 起動直後の初期化.
        /// </summary>
        protected override void OnSingletonAwake()
        {
            // operation プロパティによるアクセスに備えて必ず初期化しておく.
            operation_ = RpgOperationInfo.None;
        }


        /// <summary>
        /// オペレーション認識を終了し RpgOperationRecognize コンポーネントが破棄されるタイミング.
        /// </summary>
        protected override void OnSingletonDestroy()
        {
            // Unhooks the buttons when the singleton goes away; if Release already ran, release_
            // returns early on isSetupCallback_.
            release_();
        }


        /// <summary>
        /// セットアップ.
        /// 前回のリリースなしで連続でセットアップしても安全.
        /// </summary>
        private void setup_()
        {
            // 既にセットアップ済み.
            if (isSetupCallback_)
            {
                return;
            }
            // Set before hooking, so a repeated Setup returns early and cannot add every handler
            // twice.
            isSetupCallback_ = true;

            // リソース管理から操作ボタンそれぞれをアサインしてイベントを登録.
            foreach (var button in RpgUIManager.ctrlButton.buttons)
            {
                // GearBurst gets press, click, press-force and long-tap handlers; MonsterBurst
                // gets click only; Option gets click and press; every other type gets press only.
                // release_ must remove exactly the same set per type.
                switch (button.buttonType)
                {
                    case RpgIfButtonType.GearBurst:
                    {
                        button.onPress += onPressButton;
                        button.onClick += onClickButton;

                        // 長押しイベントの追加.
                        button.onPressForce += onPressForceButton;
                        button.onLongTapForce += onLongTapForceButton;
                        break;
                    }
                    
                    case RpgIfButtonType.MonsterBurst:
                    {
                        button.onClick += onClickButton;
                        break;
                    }

                    case RpgIfButtonType.Option:
                    {
                        button.onClick += onClickButton;
                        button.onPress += onPressButton;
                        break;
                    }

                    default:
                    {
                        button.onPress += onPressButton;
                        break;
                    }
                }
            }
        }


        /// <summary>
        /// リリース.
        /// </summary>
        private void release_()
        {
            // まだセットアップしてないなら終了.
            if (!isSetupCallback_)
            {
                return;
            }
            isSetupCallback_ = false;

            // 操作ボタンそれぞれを検査したらイベントを外す.
            foreach (var button in RpgUIManager.ctrlButton.buttons)
            {
                switch (button.buttonType)
                {
                    case RpgIfButtonType.GearBurst:
                    {
                        button.onPress -= onPressButton;
                        button.onClick -= onClickButton;

                        // 長押しイベントの削除.
                        button.onPressForce -= onPressForceButton;
                        button.onLongTapForce -= onLongTapForceButton;
                        break;
                    }

                    case RpgIfButtonType.MonsterBurst:
                    {
                        button.onClick -= onClickButton;
                        break;
                    }

                    case RpgIfButtonType.Option:
                    {
                        button.onClick -= onClickButton;
                        button.onPress -= onPressButton;
                        break;
                    }

                    default:
                    {
                        button.onPress -= onPressButton;
                        break;
                    }
                }
            }
        }

        // ボタンを押した。（gearburstを除く）
        private void onPressButton(bool isPress, RpgIfButtonType buttonType, int buttonNo)
        {
            // Guard is reported as an attack on button 0 whatever its own number; other types,
            // including GearBurst, fall through here without effect.
            switch (buttonType)
            {
                // ガード.
                case RpgIfButtonType.Guard:
                {
                    onAttack(isPress, 0);
                    break;
                }

                // 攻撃.
                case RpgIfButtonType.Attack:
                {
                    onAttack(isPress, buttonNo);
                    break;
                }

                // オプション.
                case RpgIfButtonType.Option:
                {
                    onOptionPress(isPress, buttonNo);
                    break;
                }
            }
        }

        // 長押しされた（gearburstのみ）
        private void onPressForceButton(bool isPress, RpgIfButtonType buttonType, int buttonNo)
        {
            switch (buttonType)
            {
                // スキル利用.
                case RpgIfButtonType.GearBurst:
                {
                    // Clears the long-tap selection and this frame's button 0 attack; isPress is
                    // not checked, so a press and a release both do this.
                    if( longTapGearBurstButton_ > 0 )
                    {
                        longTapGearBurstButton_ = 0;
                        isAttack0_ = false;
                    }
                    break;
                }
            }
        }

        // ボタンをクリック。
        private void onClickButton(RpgIfButtonType buttonType, int buttonNo)
        {
            switch (buttonType)
            {
                // スキル利用.
                case RpgIfButtonType.GearBurst:
                {
                    // Clicks have no release path, so onGearBurst and onMonsterBurst are only ever
                    // called with true.
                    onGearBurst(true, buttonNo);
                    break;
                }
                // ブキ利用.
                case RpgIfButtonType.MonsterBurst:
                {
                    onMonsterBurst(true, buttonNo);
                    break;
                }
            }
        }

        // 長クリック。gearburstのみ有効
        private void onLongTapForceButton(RpgIfButtonType buttonType, int buttonNo)
        {
            switch (buttonType)
            {
                // スキル利用.
                case RpgIfButtonType.GearBurst:
                {
                    onGearBurstInfo(buttonNo);
                    break;
                }
            }
        }

        // 攻撃関連操作.
        private void onAttack(bool isPress, int buttonNo)
        {
            if (isPress)
            {
                if (buttonNo == 0)
                {
                    isAttack0_ = true;
                }
                if (buttonNo == 1)
                {
                    isAttack1_ = true;
                }
                if (buttonNo == 2)
                {
                    isAttack2_ = true;

                    // Only button 2 notifies the tutorial, with two triggers in a row.
                    TutorialEventHandler.Trigger(TutorialEventTrigger.PressSpAttack);

                    // 砲撃が始まるイベントの通知（チュートリアル）.
                    TutorialEventHandler.Trigger( TutorialEventTrigger.CannonInput );
                }
            }
            else
            {
                if (buttonNo == 0)
                {
                    // If a button is pressed and released within one frame, only the Attack is
                    // reported, because attacks are checked before releases.
                    isRelease0_ = true;
                }
                if (buttonNo == 1)
                {
                    isRelease1_ = true;
                }
                if (buttonNo == 2)
                {
                    isRelease2_ = true;
                }
            }
        }

        private void onGearBurstInfo(int buttonNo)
        {
            // A long tap also latches a button 0 attack; a long tap on button 3 yields type
            // Attack, buttonNo 0 and longTapGearBurstButton 3 for that frame.
            isAttack0_ = true;
            longTapGearBurstButton_ = buttonNo;
        }

        // スキル利用操作.
        private void onGearBurst(bool isPress, int buttonNo)
        {
            if (isPress)
            {
                skillNo_ = buttonNo;
            }
        }

        // ブキ利用操作.
        private void onMonsterBurst(bool isPress, int buttonNo)
        {
            if (isPress)
            {
                monsterBurstNo_ = buttonNo;
            }
        }

        private void onOptionPress(bool isPress, int buttonNo)
        {
            if (isPress)
            {
                // Press latches OptionPress and release latches Option; with both in one frame,
                // Update reports Option.
                optionPressNo_ = buttonNo;
            }
            else
            {
                optionNo_ = buttonNo;
            }
        }


        /// <summary>
        /// ユニットのタッチ.
        /// </summary>
        public void onUnitPressDown(RpgInteraction interaction)
        {
            isTouchUnit_ = true;
        }


        /// <summary>
        /// 更新.
        /// </summary>
        private void Update()
        {
            // 操作指示がなければデフォルトでは未操作.
            operation_ = (Input.touchCount == 0) && !Input.anyKey ?
                              RpgOperationInfo.NoKey :
                              RpgOperationInfo.None;

            // The default is NoKey only while no touch and no key or mouse button is held,
            // otherwise None. Checks then run in priority order: attack, release, gear burst,
            // option, option press, monster burst. The first latched one replaces operation_ and
            // the rest are skipped. Attack 1 and gear burst 3 in one frame report Attack 1, and
            // the gear burst is lost when the latches are cleared below.
            if (updateAttack_())
            {
            }
            else if (updateRelease_())
            {
            }
            else if (updateGearBurst_())
            {
            }
            else if (updateOption_())
            {
            }
            else if (updateOptionPress_())
            {
            }
            else if( updateMonsterBurst_() )
            {
            }

            // Copied onto whichever operation was chosen, which on idle frames is the shared None
            // or NoKey instance.
            operation_.longTapGearBurstButton = longTapGearBurstButton_;

            // Clearing every latch makes each event count for one frame at most;
            // longTapGearBurstButton_ is deliberately left alone.
            isAttack0_ = false;
            isAttack1_ = false;
            isAttack2_ = false;
            isRelease0_ = false;
            isRelease1_ = false;
            isRelease2_ = false;
            isTouchUnit_ = false;
            skillNo_ = 0;
            monsterBurstNo_ = 0;
            optionNo_ = 0;
            optionPressNo_ = 0;
        }

        private bool updateAttack_()
        {
            // The lowest button number wins when several attacks latch in one frame; buttons 0 and
            // 2 together report 0.
            if (isAttack0_)
            {
                operation_ = new RpgOperationInfo
                                 {
                                     type = RpgOperationType.Attack,
                                     buttonNo = 0
                                 };
                return true;
            }
            else if (isAttack1_)
            {
                operation_ = new RpgOperationInfo
                                 {
                                     type = RpgOperationType.Attack,
                                     buttonNo = 1
                                 };
                return true;
            }
            else if (isAttack2_)
            {
                operation_ = new RpgOperationInfo
                                 {
                                     type = RpgOperationType.Attack,
                                     buttonNo = 2
                                 };
                return true;
            }
            return false;
        }

        private bool updateRelease_()
        {
            // Releases follow the same order, lowest button first.
            if (isRelease0_)
            {
                operation_ = new RpgOperationInfo
                                 {
                                     type = RpgOperationType.Release,
                                     buttonNo = 0
                                 };
                return true;
            }
            else if (isRelease1_)
            {
                operation_ = new RpgOperationInfo
                                 {
                                     type = RpgOperationType.Release,
                                     buttonNo = 1
                                 };
                return true;
            }
            else if (isRelease2_)
            {
                operation_ = new RpgOperationInfo
                                 {
                                     type = RpgOperationType.Release,
                                     buttonNo = 2
                                 };
                return true;
            }
            return false;
        }

        private bool updateGearBurst_()
        {
            if (skillNo_ != 0)
            {
                operation_ = new RpgOperationInfo
                                 {
                                     type = RpgOperationType.GearBurst,
                                     buttonNo = skillNo_
                                 };
                return true;
            }
            return false;
        }

        private bool updateMonsterBurst_()
        {
            if( monsterBurstNo_ != 0 )
            {
                operation_ = new RpgOperationInfo
                                {
                                    type = RpgOperationType.MonsterBurst,
                                    buttonNo = monsterBurstNo_
                                };
                return true;
            }
            return false;
        } 

        private bool updateOption_()
        {
            if (optionNo_ != 0)
            {
                operation_ = new RpgOperationInfo
                {
                    type = RpgOperationType.Option,
                    buttonNo = optionNo_
                };
                return true;
            }
            return false;
        }

        private bool updateOptionPress_()
        {
            if (optionPressNo_ != 0)
            {
                operation_ = new RpgOperationInfo
                                 {
                                     type = RpgOperationType.OptionPress,
                                     buttonNo = optionPressNo_
                                 };
                return true;
            }
            return false;
        }
    }
}
