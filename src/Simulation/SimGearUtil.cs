/*
 * Maps numeric equip types to icon names, localized names, model suffixes, toggle sprite names and
 * sort orders. Types 101 to 103 are guard parts, 111 to 117 are weapon kinds, and 100 and 110 are
 * the "all" and "weapon" entries used in lists. Each mapping is its own switch, so a new equip
 * type must be added to each one. CheckSameEquipGearCategory compares the category of a hunter's
 * four equipped pieces.
 */
using DRAROTEC;
using UnityEngine;
using Simulation;

namespace Simulation {
    /// <summary>
    /// Gear category that decides whether monster cores are sent with a deck: 5, the category of the
    /// monster-core gear (SimUIDetailHunterProfile.SetMoncoreButton, HammerCustomData).
    /// </summary>
    public enum GearEquipMoncoreCheck {
        NoEquip = 5,
    }

    public class SimGearUtil {
        public static string GetIconName(SimJsonGearBaseData baseData) {
            // Passes the gear's affectId along so that bow and cannon icons can get their affect
            // suffix.
            return GetIconName(baseData.type, baseData.affectId);
        }

        public static string GetIconName(int equipType) {
            // An unlisted type still yields a name, built from the number itself; for example, 120
            // gives "spr_icon_120".
            string	result = "spr_icon_" + GetIconPostFix(equipType);
            return	result;
        }

        public static string GetIconName(int equipType, int affectId) {
            string	result = GetIconName(equipType);

            // Only bow (115) and cannon (116) icons vary. For example, a bow whose affect
            // parameter is 4 gives "spr_icon_bow_poison". Missing affect data, or an affect id not
            // listed, leaves the plain name.
            if ((equipType == 115) ||
                (equipType == 116)) {
                SimJsonGearAffectBaseData	affectData = SimBaseDataUtil.GetGearAffectBaseData(affectId);
                if (affectData != null) {
                    switch (affectData.parameter.affectId) {
                        case 4: {
                            result += "_poison";
                        }	break;
                        case 5: {
                            result += "_darkness";
                        }	break;
                        case 6: {
                            result += "_weak";
                        }	break;
                        case 114: {
                            result += "_fire";
                        }	break;
                        case 115: {
                            result += "_ice";
                        }	break;
                        case 116: {
                            result += "_tree";
                        }	break;
                    }
                }
            }

            return	result;
        }

        public static string GetIconPostFix(int equipType) {
            switch (equipType) {
                case 101:		return	"head";
                case 102:		return	"body";
                case 103:		return	"arm";

                case 111:		return	"sword";
                case 112:		return	"lance";
                case 113:		return	"hammer";
                // Type 114 is "twinsword" for icons but "dagger" in GetName's key and in the model
                // suffix.
                case 114:		return	"twinsword";
                case 115:		return	"bow";
                case 116:		return	"cannon";
                case 117:		return	"rod";
            }

            return equipType.ToString();
        }

        public static string	GetName(int equipType) {
            string result;
            // Each known type maps to a text key that is looked up in SysTextData; an unknown type
            // returns an empty string without any lookup.
            switch (equipType) {
                case 100:		result = "gear_all";		break;
                case 101:		result = "gear_head";		break;
                case 102:		result = "gear_body";		break;
                case 103:		result = "gear_arm";		break;

                case 110:		result = "gear_weapon";		break;

                case 111:		result = "weapon_sword";	break;
                case 112:		result = "weapon_lance";	break;
                case 113:		result = "weapon_hammer";	break;
                case 114:		result = "weapon_dagger";	break;
                case 115:		result = "weapon_bow";		break;
                case 116:		result = "weapon_cannon";	break;
                case 117:		result = "weapon_rod";		break;

                default :
                    return	string.Empty;
            }

            return SysTextData.GetText(result);
        }

        public static string	GetModelPostFix(int equipType, int gender = 1) {
            switch (equipType) {
                // Guard parts pick their model by gender: 1 gives the "m" codes and any other
                // value gives the "f" codes. Weapons ignore gender, and an unlisted type returns
                // null.
                case 101:		return	(gender == 1) ? "m00" : "f10";
                case 102:		return	(gender == 1) ? "m01" : "f11";
                case 103:		return	(gender == 1) ? "m02" : "f12";

                case 111:		return	"sword";
                case 112:		return	"lance";
                case 113:		return	"hammer";
                case 114:		return	"dagger";
                case 115:		return	"bow";
                case 116:		return	"cannon";
                case 117:		return	"rod";
            }
            return	null;
        }

        public static void GetReferenceSpriteName(int equipType, out string onSpriteName, out string offSpriteName) {
            // "_02" is the on sprite and "_01" the off sprite. Both out values are assigned on
            // every path and are empty for non-weapon types.
            switch (equipType) {
                case 111:
                    onSpriteName  = "spr_weapon_02";
                    offSpriteName = "spr_weapon_01";
                    return;

                case 112:
                    onSpriteName  = "spr_lance_02";
                    offSpriteName = "spr_lance_01";
                    return;

                case 113:
                    onSpriteName  = "spr_hammer_02";
                    offSpriteName = "spr_hammer_01";
                    return;

                case 114:
                    onSpriteName  = "spr_twinsword_02";
                    offSpriteName = "spr_twinsword_01";
                    return;

                case 115:
                    onSpriteName  = "spr_bow_02";
                    offSpriteName = "spr_bow_01";
                    return;

                case 116:
                    onSpriteName  = "spr_cannon_02";
                    offSpriteName = "spr_canon_01";
                    return;

                case 117:
                    onSpriteName  = "spr_rod_02";
                    offSpriteName = "spr_rod_01";
                    return;
            }

            onSpriteName  = string.Empty;
            offSpriteName = string.Empty;
        }

        public static int	GetEquipTypeFromTutorialQuestId(int questId) {
            int result;
            switch (questId) {
                case 2:		result = 111;					break;
                case 3:		result = 114;					break;
                case 4:		result = 113;					break;
                case 5:		result = 112;					break;
                case 6:		result = 115;					break;
                case 7:		result = 116;					break;
                case 8:		result = 117;					break;
                // Quests 2 to 8 map to weapon kinds in tutorial order. Any other quest continues
                // on from 117; for example, quest 9 gives 118 and quest 1 gives 110.
                default:	result = 117 + (questId-8);	break;
            }
            return	result;
        }

        public static int	GetSortGearKind(int equipType) {
            // Ranks the kinds for sorting, with guards first and weapons in a fixed order that
            // differs from the numeric one. An unlisted type gets 0, a value no listed type uses
            // here.
            switch (equipType) {
                case 101:
                    return 1;		// 頭
                case 102:
                    return 2;		// 胴
                case 103:
                    return 3;		// 腕

                case 114:
                    return 4;		// 双剣
                case 115:
                    return 5;		// 弓
                case 112:
                    return 6;		// 槍
                case 113:
                    return 7;		// ハンマー
                case 111:
                    return 8;		// 太刀
                case 116:
                    return 9;		// ガンナー
                case 117:
                    return 10;		// マギア
            }

            return 0;
        }

        public static int	GetSortOrbKind(int equipType) {
            // Same order as GetSortGearKind, but with "all" at 0 and "weapon" at 4, so each weapon
            // rank is one higher. An unlisted type also gets 0, the same as "all".
            switch (equipType) {
                case 100:
                    return 0;		// 全て

                case 101:
                    return 1;		// 頭
                case 102:
                    return 2;		// 胴
                case 103:
                    return 3;		// 腕

                case 110:
                    return 4;		// 武器

                case 114:
                    return 5;		// 双剣
                case 115:
                    return 6;		// 弓
                case 112:
                    return 7;		// 槍
                case 113:
                    return 8;		// ハンマー
                case 111:
                    return 9;		// 太刀
                case 116:
                    return 10;		// ガンナー
                case 117:
                    return 11;		// マギア
            }

            return 0;
        }

        // チェックのみで、もし揃ってないものがあってもスルー
        public static bool CheckSameEquipGearCategory(SimJsonHunterData hunterData, int gearCagegory) {

			// Returns true only when weapon, helmet, armor and gauntlet all have the given
			// category; the first mismatch returns false.
			if (SimBaseDataUtil.GetBaseData(hunterData.weapon).categoryId != gearCagegory) {
                return false;
            }
			if (SimBaseDataUtil.GetBaseData(hunterData.helmet).categoryId != gearCagegory) {
                return false;
            }
			if (SimBaseDataUtil.GetBaseData(hunterData.armor).categoryId != gearCagegory) {
                return false;
            }
			if (SimBaseDataUtil.GetBaseData(hunterData.gauntlet).categoryId != gearCagegory) {
                return false;
            }

            return true;
        }

    }
}
