/*
 * Fills the medal exchange panel for a gear-set trade. It shows attack, HP, total power and medal
 * price, and builds four exchange cells from a prefab, one per piece. Each call destroys the
 * previous cells first. Non-set trades hide the panel and its frame.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
    public class SimUIMedalExchangeListSet : MonoBehaviour
    {
        [SerializeField]
        private GameObject _goFrame;

        [SerializeField]
        private Transform[] _trsCells;

        [SerializeField]
        private UILabel _labelAttack;

        [SerializeField]
        private UILabel _labelHp;

        [SerializeField]
        private UILabel _labelTotalPower;

        [SerializeField]
        private UILabel _labelPrice;

        [SerializeField]
        private SimUIButton _button;

        private SimUIMedalExchangeCell[] _cells = new SimUIMedalExchangeCell[4];

        public SimUIButton button { get { return _button; } }
        public SimUIMedalExchangeCell[] cells { get { return _cells; } }

        public void Setup(SimJsonTradeData tradeData)
        {
            // Only cell-1 gear-set trades are shown; anything else hides both the object and its
            // frame.
            if (tradeData == null || tradeData.cell != 1)
            {
                gameObject.SetActive(false);
                _goFrame.SetActive(false);
                return;
            }

            gameObject.SetActive(true);
            _goFrame.SetActive(true);
            _labelAttack.text = tradeData.power.ToString();
            _labelHp.text = tradeData.hp.ToString();
            _labelTotalPower.text = tradeData.totalPower.ToString();
            _labelPrice.text = "x" + tradeData.medal.ToString();
            // New cells are created on every call; earlier ones are destroyed first so
            // repeated Setup calls do not stack instances under each anchor.
            for (int i = 0; i < _cells.Length; i++)
            {
                if (_cells[i] != null)
                {
                    Destroy(_cells[i].gameObject);
                    _cells[i] = null;
                }
            }
            // Cells are built under four anchors in a fixed order (helmet, armor, gauntlet,
            // weapon), so _trsCells needs at least four entries.
            GameObject prefab = SimResourceManager.GetPrefab("Assets/Sim Assets/Interfaces/Prefabs/Gacha/SimGachaMedalExchangeCell.prefab");
            _cells[0] = prefab.InstantiateAsChild(_trsCells[0]).GetComponent<SimUIMedalExchangeCell>();
            _cells[0].Setup(tradeData.helmet);
            _cells[1] = prefab.InstantiateAsChild(_trsCells[1]).GetComponent<SimUIMedalExchangeCell>();
            _cells[1].Setup(tradeData.armor);
            _cells[2] = prefab.InstantiateAsChild(_trsCells[2]).GetComponent<SimUIMedalExchangeCell>();
            _cells[2].Setup(tradeData.gauntlet);
            _cells[3] = prefab.InstantiateAsChild(_trsCells[3]).GetComponent<SimUIMedalExchangeCell>();
            _cells[3].Setup(tradeData.weapon);
            // The exchange button carries the trade id as its button number.
            _button.buttonNo = tradeData.tradeId;
        }
    }
}
