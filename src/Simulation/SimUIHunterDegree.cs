/*
 * Shows a degree's name, title sprite and plate sprite, with sprite names taken from
 * SimDegreeUtil. Hide disables all three widgets and Setup enables them again, so the two calls
 * can alternate.
 */
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
    public class SimUIHunterDegree : MonoBehaviour
    {
        [SerializeField]
        private UISprite _spriteTitle;
        [SerializeField]
        private UISprite _spritePlate;
        [SerializeField]
        private UILabel _labelName;

        public void Setup( SimJsonDegreeData jsonData )
        {
            _labelName.enabled = true;
            _spriteTitle.enabled = true;
            _spritePlate.enabled = true;

            _labelName.text = jsonData.name;
            _spriteTitle.spriteName = SimDegreeUtil.GetSpriteTitle( jsonData );
            _spritePlate.spriteName = SimDegreeUtil.GetSpritePlate( jsonData );
        }

        public void Hide()
        {
            _labelName.enabled = false;
            _spriteTitle.enabled = false;
            _spritePlate.enabled = false;
        }
    }
}
