/*
 * Holds the inspector-assigned parts of a slot result panel: a root transform, an OK button and
 * three GameObjects for the strength, extra and failure outcomes, each exposed through a
 * read-write property for callers to toggle or rebind.
 */
using UnityEngine;

namespace Simulation
{
    // -------------------------------------
    // UI用クラス(雛形)
    // -------------------------------------
    public class SimUICompositionSlotResult : MonoBehaviour
    {
        [SerializeField]
        private Transform _strengthRoot;
		[SerializeField]
		private SimUIButton _okButton;

		/// <summary>
		/// Nothing in this component activates these three outcome objects, so the caller decides
		/// which one is visible.
		/// </summary>
		[SerializeField]
		private GameObject _strengthObjct;
		[SerializeField]
		private GameObject _extraObjct;
		[SerializeField]
		private GameObject _failureObjct;

		public Transform strengthRoot
        {
            get { return _strengthRoot; }
            set { _strengthRoot = value; }
        }
        public SimUIButton okButton
        {
            get { return _okButton; }
            set { _okButton = value; }
        }

        public GameObject strengthObjct
        {
            get { return _strengthObjct; }
            set { _strengthObjct = value; }
        }
        public GameObject extraObjct
        {
            get { return _extraObjct; }
            set { _extraObjct = value; }
        }
        public GameObject failureObjct
        {
            get { return _failureObjct; }
            set { _failureObjct = value; }
        }
    }
}
