/*
 * Shows a medal count: assigning num writes its decimal text to the label, and it cannot be read
 * back.
 */
using UnityEngine;

namespace Simulation
{
    public class SimUIMedalNum : MonoBehaviour
    {
        [SerializeField]
        private UILabel _labelNum;

        public int num
        {
            set
            {
                _labelNum.text = value.ToString();
            }
        }
    }
}
