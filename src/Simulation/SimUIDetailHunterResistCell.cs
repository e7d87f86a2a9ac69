/*
 * Shows one resistance entry as a labelled button and switches on exactly one of its five state
 * objects, based on the entry's gear-plus-orb totals.
 */
using UnityEngine;

namespace Simulation
{
    /// <summary>
    /// ハンターの軽減・無効値
    /// </summary>
    public class SimUIDetailHunterResistCell : MonoBehaviour
    {
        [SerializeField] private SimUIButton _button;
        [SerializeField] private UILabel _buttonText;

        [SerializeField] private GameObject[] _dispButtonList;

        private SimJsonHunterResistData _resist;

        public SimUIButton button { get { return _button; } }

        public SimJsonHunterResistData resist { get { return _resist; } }

        /// <summary>
        /// All states are cleared first, then the checks run in priority order. No reduction or
        /// invalidation gives slot 0, invalidation of 100 or more gives 1, reduction of 100 or more
        /// gives 3, partial invalidation gives 2, and partial reduction alone gives 4. Example:
        /// invalidation 30 with reduction 100 gives slot 3. The array needs at least five entries.
        /// </summary>
        public void Setup(SimJsonHunterResistData resist)
        {
            ButtonClear();

            _buttonText.text = resist.Subject;

            _resist = resist;

            if(resist.GearInvalidationValue + resist.OrbInvalidationValue <= 0f && resist.GearReductionValue + resist.OrbReductionValue <= 0f)
            {
                _dispButtonList[0].SetActive(true);
            }
            else if(resist.GearInvalidationValue + resist.OrbInvalidationValue >= 100f)
            {
                _dispButtonList[1].SetActive(true);
            }
            else if(resist.GearReductionValue + resist.OrbReductionValue >= 100f)
            {
                _dispButtonList[3].SetActive(true);
            }
            else if(resist.GearInvalidationValue + resist.OrbInvalidationValue > 0f)
            {
                _dispButtonList[2].SetActive(true);
            }
            else
            {
                _dispButtonList[4].SetActive(true);
            }
        }

        private void ButtonClear()
        {
            foreach(GameObject go in _dispButtonList)
            {
                go.SetActive(false);
            }
        }
    }
}
