/*
 * Keeps battle debug flags as toggles in a "Debug Flag" debug-menu window, and stores each
 * toggle's menu info in flagInfos_ so scripts read and write the same values. Initialize must run
 * after RpgDebugMenu has created its root window, since the new window is added under it. A change
 * made from the menu or through SetFlag is broadcast to callbacks registered with
 * AddEventOnSwitchFlag. The static accessors do nothing, or return false, while no instance
 * exists.
 */
using System;
using System.Collections.Generic;
using DRAROTEC;

namespace Rpg
{
    /// <summary>
    /// デバッグ用フラグ管理.
    /// デバッグメニューからフラグを切り替えることができる.
    /// </summary>
    public class RpgDebugFlag : SysSingletonBase<RpgDebugFlag>
    {
        /// <summary>
        /// フラグが切り替えられたら飛んでくるイベントのデリゲート.
        /// </summary>
        public delegate void DelegateOnSwitchFlag(RpgDebugFlagType flag, bool isOn);


        /// <summary>
        /// Titles are looked up by the flag's integer value, so this order must follow
        /// RpgDebugFlagType; index 0 holds a row of dashes.
        /// </summary>
        private static readonly string[] flagNames_ = new string[]{
            "-----------------",
            "Hunter Max",
            "No Damage",
            "Monster No Damage",
            "Show Debug Buttons",
            "Debug Battle Sequence",
            "AI Hunter Activity Off",
            "AI Monster Activity Off",
            "Disable Orb Effect",
            "Hunter No Dead",
            "Infinity Counter",
            "Monster Sudden Attack",
        };


        private SysDebugMenuWindow debugFlagWindow_;

        // スクリプトからフラグ操作を行うためのディクショナリ.
        private Dictionary<RpgDebugFlagType, SysDebugMenuInfo> flagInfos_ = new Dictionary<RpgDebugFlagType, SysDebugMenuInfo>();

        /// <summary>
        /// Starts with an empty handler so it can be invoked without a null check when nobody has
        /// subscribed.
        /// </summary>
        private event Action<RpgDebugFlagType, bool> cbOnSwitchFlag_ = (RpgDebugFlagType flag, bool isOn) => { };


        /// <summary>
        /// フラグを取得.
        /// </summary>
        public static bool GetFlag(RpgDebugFlagType flag)
        {
            // With an instance, a flag that was never added through AddToggle throws from the
            // dictionary lookup.
            if (instance == null)
            {
                return false;
            }
            return instance.getFlag_(flag);
        }


        /// <summary>
        /// フラグを ON.
        /// </summary>
        public static void SetFlag(RpgDebugFlagType flag)
        {
            SetFlag(flag, true);
        }


        /// <summary>
        /// フラグを OFF.
        /// </summary>
        public static void ResetFlag(RpgDebugFlagType flag)
        {
            SetFlag(flag, false);
        }


        /// <summary>
        /// フラグを ON or OFF.
        /// </summary>
        public static void SetFlag(RpgDebugFlagType flag, bool bit)
        {
            if (instance == null)
            {
                return;
            }
            instance.setFlag_(flag, bit);
        }


        /// <summary>
        /// 同じフラグを切り替えた時に呼ばれるイベントのコールバックを追加.
        /// </summary>
        public void AddEventOnSwitchFlag(Action<RpgDebugFlagType, bool> func)
        {
            cbOnSwitchFlag_ += func;
        }


        /// <summary>
        /// 同じフラグが切り替わった時に呼ばれるイベントのコールバックを削除.
        /// </summary>
        public void RemoveEventOnSwitchFlag(Action<RpgDebugFlagType, bool> func)
        {
            cbOnSwitchFlag_ -= func;
        }


        /// <summary>
        /// 初期化.
        /// </summary>
        public static void Initialize()
        {
            // Unlike the other statics, this does not check instance for null.
            instance.initialize_();
        }


        private void initialize_()
        {
            debugFlagWindow_ = createDebugFlagWindow_();

            RpgDebugMenu.rootWindow.AddChildWindow("Debug Flag", debugFlagWindow_);
        }


        /// <summary>
        /// デバッグメニューのウィンドウを生成する.
        /// </summary>
        private SysDebugMenuWindow createDebugFlagWindow_()
        {
            var window = new SysDebugMenuWindow();

            AddToggle(window, RpgDebugFlagType.HunterMax);
            AddToggle(window, RpgDebugFlagType.NoDamage);
            AddToggle(window, RpgDebugFlagType.MonsterNoDamage);
            AddToggle(window, RpgDebugFlagType.ShowDebugButtons);
            AddToggle(window, RpgDebugFlagType.DebugBattleSequence);
            AddToggle(window, RpgDebugFlagType.AIHunterActivityOff);
            AddToggle(window, RpgDebugFlagType.AIMonsterActivityOff);
            AddToggle(window, RpgDebugFlagType.DisableOrbEffect);
            AddToggle(window, RpgDebugFlagType.HunterNoDead);
            AddToggle(window, RpgDebugFlagType.InfinityCounter);
            AddToggle(window, RpgDebugFlagType.MonsterSuddenAttack);

            return window;
        }


        /// <summary>
        /// フラグの取得.
        /// </summary>
        bool getFlag_(RpgDebugFlagType flag)
        {
            return flagInfos_[flag].boolValue;
        }


        /// <summary>
        /// フラグの ON / OFF 切り替え.
        /// </summary>
        void setFlag_(RpgDebugFlagType flag, bool bit)
        {
            // Setting a flag to its current value is ignored, so callbacks fire only on a real
            // change; calling SetFlag(NoDamage) twice notifies once.
            if (getFlag_(flag) == bit)
            {
                // 変更がない場合は無視.
                return;
            }

            flagInfos_[flag].boolValue = bit;

            cbOnSwitchFlag_(flag, bit);
        }


        /// <summary>
        /// フラグが OFF ⇔ ON 切り替わった通知を受け取るコールバック.
        /// </summary>
        void cbChange_(SysDebugMenuInfo info)
        {
            // The flag comes back from the user parameter given to AddToggle, unboxed through int.
            RpgDebugFlagType flag = (RpgDebugFlagType)(int)info.userParam;

            cbOnSwitchFlag_(flag, info.boolValue);
        }


        private string getTitle_(RpgDebugFlagType flag)
        {
            return flagNames_[(int)flag];
        }

        /// <summary>
        /// フラグ切り替え用のトグルを作成.
        /// </summary>
        private void AddToggle(SysDebugMenuWindow window, RpgDebugFlagType flag, bool defaultToggle = false)
        {
            // The flag is passed as the toggle's user parameter so cbChange_ can tell which toggle
            // changed; adding the same flag twice overwrites its earlier entry in flagInfos_.
            var info = window.AddToggle(getTitle_(flag),
                                        (p) => { cbChange_(p); },
                                        defaultToggle,
                                        flag);

            flagInfos_[flag] = info;
        }
    }
}
