/*
 * Lets the local player choose a weapon from a six-item menu, then syncs weapon choices across
 * players. In the first step the choice sets weapon and armor ids on units this client operates.
 * Each unit this client is responsible for sends its ids in a packet and is marked initialized.
 * ReceiveSelectWeapon applies ids from received packets to other units. The second step waits
 * until every player is marked initialized.
 */
using UnityEngine;

namespace Rpg
{
    public class RpgSeqSelectWeapon : DRAROTEC.SysSequenceBase
    {
        public static RpgTestWeaponType testWeapon;
        /// <summary>
        /// -1 until a menu item is picked; the item's index is cast straight to RpgTestWeaponType.
        /// </summary>
        private int result_ = -1;

        public RpgSeqSelectWeapon() : base() { }

        protected override void OnDestroy() { base.OnDestroy(); }
        #region SEQUENCE
        protected override void cmdEntry()
        {
            switch (phase) {
            case 0:
                if (result_ < 0) { return; }
                testWeapon = (RpgTestWeaponType)result_;
                // The two checks are applied to each player separately, so a unit may be set
                // locally, sent, both or neither.
                foreach (var p in RpgUnitManager.players) {
                    // 武器：おまかせ(デフォルト)
                    if (p.isMyOperation) {
                        switch (testWeapon) {
                        // Any value without a case here leaves the unit's existing weapon and
                        // armor ids unchanged.
                        default: break;
                        case RpgTestWeaponType.Sword:
                            p.param.baseParam._weaponId = 1;
                            p.param.baseParam._armorId = 1;
                            break;
                        case RpgTestWeaponType.Sword2:
                            p.param.baseParam._weaponId = 4;
                            p.param.baseParam._armorId = 4;
                            break;
                        case RpgTestWeaponType.Sword3:
                            p.param.baseParam._weaponId = 3;
                            p.param.baseParam._armorId = 3;
                            break;
                        case RpgTestWeaponType.Lance:
                            p.param.baseParam._weaponId = 2;
                            p.param.baseParam._armorId = 2;
                            break;
						case RpgTestWeaponType.Lance2:
							p.param.baseParam._weaponId = 5;
							p.param.baseParam._armorId = 5;
							break;
                        }
                    }
                    if (p.isResponsibility) {
                        var packet = new RpgSpPacketSelectWeapon();
                        packet.unitId = p.unitId;
                        packet.weaponId = p.param.weaponId;
                        packet.armorId = p.param.armorId;
                        RpgSpPacketTransfer<RpgSpPacketSelectWeapon>.SendData(packet);
                        p.param.isWeaponInitialized = true;
                    }
                }
                phase++; break;
            case 1:
                foreach(var p in RpgUnitManager.players) {
                    // Returns and retries on the next step while any player, local or remote, has
                    // not yet been marked initialized.
                    if(p.param.isWeaponInitialized == false) { return; }
                }
                Done();
                break;
            }
        }
        /// <summary>
        /// Applies a received weapon selection to the unit with that id and marks it initialized.
        /// Packets for unit ids the manager does not return are ignored.
        /// </summary>
        public static void ReceiveSelectWeapon(RpgSpPacketSelectWeapon packet)
        {
            var unit = RpgUnitManager.GetUnit(packet.unitId);
            if(unit != null) {
                unit.param.baseParam._weaponId = packet.weaponId;
                unit.param.baseParam._armorId = packet.armorId;
                unit.param.isWeaponInitialized = true;
            }
        }
        public override void OnGUI()
        {
            if (result_ >= 0) { return; }
            // Each entry's position in this list is the value cast to RpgTestWeaponType in the
            // first step.
            int sel = guiSelectItems_(new string[] { "おまかせ", "大剣(青)", "大剣(赤)" ,"大剣(白)", "ランス(男)", "ランス(女)" });
            if(sel >= 0) {
                result_ = sel;
            }
        }
        private int guiSelectItems_(string[] items)
        {
            if (items == null || items.Length == 0) { return -1; }
			float width = Screen.width;
			float height = Screen.height;
			float num = (float)items.Length;
            GUILayout.BeginHorizontal();
            GUILayout.Space(width * 0.5f);
			int result = GUILayout.SelectionGrid(-1, items, 1, GUILayout.Width(width * 0.35f), GUILayout.Height(height * 0.1f * num));
            GUILayout.EndHorizontal();
            return result;
        }
        #endregion
    }
}
