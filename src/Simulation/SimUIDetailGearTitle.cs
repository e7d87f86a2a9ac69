/*
 * Writes one gear's title fields (class, family, rarity, name, attack type and type icon) from its
 * base record looked up through SimBaseDataUtil.
 */
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
	public class SimUIDetailGearTitle : MonoBehaviour
    {

		[SerializeField] private                UILabel         _labelClassis;
		[SerializeField] private                UILabel         _labelFamilia;
		[SerializeField] private                UILabel         _labelRarity;
		[SerializeField] private                UILabel         _labelName;
		[SerializeField] private                UILabel         _labelKind;
		[SerializeField] private                UISprite        _spriteKind;

        public void Setup(SimJsonGearData gearData)
        {
            var gearBase = SimBaseDataUtil.GetBaseData(gearData);
            // Returns without touching any label when no base record is found, so the previous
            // gear's title stays on screen.
            if (!SysDebug.VerifyNotNull(gearBase))
            {
                return;
            }

            _labelClassis.text                      = gearBase.classisText;
            _labelFamilia.text                      = gearBase.familiaText;
            // Rarity is drawn as a star followed by the number, e.g. rarity 5 shows ★5.
            _labelRarity.text                       = "★" + gearBase.rarity;
            _labelName.text                         = gearBase.name;
            _labelKind.text                         = gearBase.attackType.ToString();
            _spriteKind.spriteName                  = SimIconUtil.GetEquipIconName(gearBase);
        }
    }
}
