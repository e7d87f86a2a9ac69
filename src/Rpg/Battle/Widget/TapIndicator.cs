/*
 * Stretches a box collider over its whole UI panel and sets IsTapped when root is clicked; the
 * flag stays true until a caller clears it.
 */
using UnityEngine;

namespace Rpg.Battle.Widget
{
    public class TapIndicator : MonoBehaviour
    {
        [SerializeField] GameObject root;
        [SerializeField] BoxCollider colli;

        UIEventListener listener;

        public bool IsShow
        {
            get { return root.activeSelf; }
            set { root.SetActive(value); }
        }

        public bool IsTapped { get; set; }

        void Start()
        {
            var panel = UIPanel.Find(transform);
            colli.size = new Vector3(panel.width, panel.height, 0f);

            UIEventListener.Get(root).onClick += _ => { IsTapped = true; };
        }
    }
}
