/*
 * Shows a monster's classis, familia, rarity and name taken from the game base data, and swaps
 * between two labels. Awake starts with the info label shown; ChangeLabel swaps it with the
 * gearquest label on each call.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
    public class SimUIMonsterProfileTitle : MonoBehaviour
    {
        [SerializeField]
        private UILabel _labelClassis;

        [SerializeField]
        private UILabel _labelFamilia;

        [SerializeField]
        private UILabel _labelRarity;

        [SerializeField]
        private UILabel _labelName;

        [SerializeField]
        private GameObject _gearquestLabel;
        public GameObject GearquestLabel { get { return _gearquestLabel; } }

        [SerializeField]
        private GameObject _infoLabel;
        public GameObject InfoLabel { get { return _infoLabel; } }

        private void Awake()
        {
            GearquestLabel.SetActive(false);
            InfoLabel.SetActive(true);
        }

        public void Setup(int monsterId)
        {
            if (SimParamManager.jsonGameBaseData != null)
            {
                // Scans every entry without stopping, so with duplicate ids the last match wins;
                // no match or missing base data leaves the labels unchanged.
                for (int i = 0; i < SimParamManager.jsonGameBaseData.monster.Length; i++)
                {
                    if (SimParamManager.jsonGameBaseData.monster[i].monsterId == monsterId)
                    {
                        _labelClassis.text = SimParamManager.jsonGameBaseData.monster[i].classisText;
                        _labelFamilia.text = SimParamManager.jsonGameBaseData.monster[i].familiaText;
                        // The rarity follows a star, e.g. a rarity of 5 shows "★5".
                        _labelRarity.text = "★" + SimParamManager.jsonGameBaseData.monster[i].rarity;
                        _labelName.text = SimParamManager.jsonGameBaseData.monster[i].name;
                    }
                }
            }
        }

        public void ChangeLabel()
        {
            // The gearquest label's active state alone decides the swap, so after any call the two
            // labels are in opposite states.
            if (GearquestLabel.activeSelf)
            {
                GearquestLabel.SetActive(false);
                InfoLabel.SetActive(true);
            }
            else
            {
                GearquestLabel.SetActive(true);
                InfoLabel.SetActive(false);
            }

        }



    }
}
