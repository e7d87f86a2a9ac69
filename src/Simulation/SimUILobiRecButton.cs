/*
 * MonoBehaviour that exposes the record-start and record-stop buttons, assigned in the inspector,
 * through read-only properties; it has no behaviour of its own.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
    public class SimUILobiRecButton : MonoBehaviour
    {
        public SimUILobiRecButton()
        {
        }

        [SerializeField]
        SimUIButton _buttonRecordStop;
        public SimUIButton buttonStop { get { return _buttonRecordStop; } }
        [SerializeField]
        SimUIButton _buttonRecordStart;
        public SimUIButton buttonStart { get { return _buttonRecordStart; } }

    }
}
