/*
 * Exposes the icon sprite and the name and id labels of the guild home header so other code can
 * set them.
 */
using UnityEngine;

namespace Simulation
{
    public class SimUIGuildHomeTitle : MonoBehaviour
    {
        // label
        [SerializeField] private UISprite _spriteIcon;
        [SerializeField] private UILabel _labelName;
        [SerializeField] private UILabel _labelId;

        public UISprite spriteIcon { get { return _spriteIcon; } }
        public UILabel labelName { get { return _labelName; } }
        public UILabel labelId { get { return _labelId; } }
    }
}
