/*
 * Splits gear ids into a kind (id / 10,000,000) and a base id (the remainder), and builds model,
 * animation and layer names from them. Kind 110 and up is a weapon; anything lower is a guard.
 * Model names replace the base id with the master data's modelId when one is set, except for the
 * black model base id. Complete and CompleteAndAwake check a hunter's four equipped pieces for a
 * matching set.
 */
using DRAROTEC;
using UnityEngine;

namespace Simulation {
    public class SimHunterUtil {
		public const int BlackModelBaseId = 9990000;

		// Culling layer of a hunter model; the face select in SimHunterNameView uses layer 0.
		public enum HUNTER_COLOR {
			NORMAL = 0,
		}

        public static int GetGearKind(int gearId) {
            // Example: 1120000123 gives kind 112 and base id 123.
            return gearId / 10000000;
        }

        public static int GetGearBaseId(int gearId) {
            return gearId % 10000000;
        }

        public static bool IsWeapon(int gearId) {
            return GetGearKind(gearId) >= 110;
        }

        public static bool IsGuard(int gearId) {
            return !IsWeapon(gearId);
        }

        public static	string	GetPostFix(int gearId, int gender = 1) {
			return	SimGearUtil.GetModelPostFix (GetGearKind(gearId), gender);
        }

        public static	string	GetBaseModelName(int gearId) {
			// Only weapons have a base model; a guard id returns null.
			if (SysDebug.Verify (IsWeapon(gearId)) == false) {
				return	null;
			}

			// BaseModelを取得する
			return	"BaseModels_sim/Prefabs/" + "ht_0000000" + "_" + GetPostFix(gearId, 1)+ "_sim";
        }

		public static	string	GetAnimationName(int weaponId, int gender, string animeName, string animeName2 = "") {
			if (SysDebug.Verify (IsWeapon(weaponId)) == false) {
				return	string.Empty;
			}

			// The suffix is looked up with gender 1, and gender only picks the "M" or "F" tag. For
			// example, a sword with "attack" and gender 2 gives "sword_attack_F".
			string	postfix = GetPostFix(weaponId, 1);

			return	postfix + "_" + animeName + "_" + ((gender==1) ? "M" : "F") + animeName2;
		}

		public static	string	GetAnimationFolder() {
			return	"Assets/DLC/Hunters/BaseModels_sim/Animations/";
		}

        public static	string	GetModelName(int gearId, int gender) {
            int baseId = GetGearBaseId(gearId);
            // The black model keeps its base id. Other gear use modelId when the master record
            // exists and modelId is 0 or more.
            if (baseId != BlackModelBaseId) {
                SimJsonGearBaseData data = SimBaseDataUtil.GetGearBaseData(gearId);
                if(data != null && data.modelId >= 0)
                    baseId = data.modelId;//特殊モデルがあったら置き換え
            }
			string	postfix = GetPostFix(gearId, gender);
			//装備は装備部位を表すポストフィックスモデルを１つ持つ
			//武器は武器種を表すポストフィックスモデルに１以上の数字のポストフィックスを持つ

			if (IsWeapon(gearId)) {
				// Example: weapon kind 111 with base 123 gives "Prefabs/ht_0000123_sword00", and
				// guard kind 101 with base 123 and gender 2 gives "Prefabs/ht_0000123_f10".
				postfix += "00";
			}

			return	string.Format("Prefabs/ht_{0:D7}_{1}", baseId, postfix);
        }

        public static string GetBlackModelName(int kindId, int gender)
        {
            // Example: kind 111 gives id 1119990000, whose base id is the black model id.
            return GetModelName(kindId * 10000000 + BlackModelBaseId, gender);
        }

        public static int GetBlackModelId(int kindId)
        {
            return kindId * 10000000 + BlackModelBaseId;
        }

		public static	string	GetCullingLayerName(int layerNo) {
			// Example: 3 gives "Culling03".
			return	"Culling{0:d2}".FormatString(layerNo);
		}

        public static int Complete(SimJsonHunterData data)
        {
            // 武器と防具のベースIDが揃っていない
            if (GetGearBaseId(data.weapon.id) != GetGearBaseId(data.helmet.id))
                return 0;
            // Every piece must share the weapon's base id, or the result is 0.
            if (GetGearBaseId(data.weapon.id) != GetGearBaseId(data.armor.id))
                return 0;
            if (GetGearBaseId(data.weapon.id) != GetGearBaseId(data.gauntlet.id))
                return 0;

            // With a full matching set, the weapon's rarity is returned, capped at 5; for example,
            // rarity 7 gives 5.
            int completeRarily = SimBaseDataUtil.GetBaseData(data.weapon).rarity;

            if (completeRarily > 5)
                completeRarily = 5;
            
            return completeRarily;
        }

        public static bool CompleteAndAwake(SimJsonHunterData data)
        {
            // Each of the four pieces needs rarity 3 or more, an awakeCount other than 0, and the
            // weapon's base id; the first piece that fails returns false.
            int baseId = GetGearBaseId(data.weapon.id);

            // ★３未満、未覚醒、ベースIDが揃っていないギアがあれば対象外
            if (SimBaseDataUtil.GetBaseData(data.weapon).rarity < 3 ||
                data.weapon.awakeCount == 0 ||
                GetGearBaseId(data.weapon.id) != baseId)
            {
                return false;
            }
            if (SimBaseDataUtil.GetBaseData(data.helmet).rarity < 3 ||
                data.helmet.awakeCount == 0 ||
                GetGearBaseId(data.helmet.id) != baseId)
            {
                return false;
            }
            if (SimBaseDataUtil.GetBaseData(data.armor).rarity < 3 ||
                data.armor.awakeCount == 0 ||
                GetGearBaseId(data.armor.id) != baseId)
            {
                return false;
            }
            if (SimBaseDataUtil.GetBaseData(data.gauntlet).rarity < 3 ||
                data.gauntlet.awakeCount == 0 ||
                GetGearBaseId(data.gauntlet.id) != baseId)
            {
                return false;
            }
            return true;
        }
    }
}
