/*
 * Shows a gacha quest icon as either its open or its closed texture, with the button enabled only
 * while open. Setup also sets the event marker and the button number. UpdateIcon later changes
 * only the open state, leaving the event marker as Setup left it.
 */
using UnityEngine;

using DRAROTEC;

namespace Simulation
{
    public class SimUIQuestIconGacha : MonoBehaviour
    {
        [SerializeField]
        private UITexture _texOpen;
        [SerializeField]
        private UITexture _texClose;
        [SerializeField]
        private UISprite _sprEvent;
        public SimUIButton button
        {
            get { return _button; }
        }
        [SerializeField]
        private SimUIButton _button;
        [SerializeField]
        private Animation _animationUnlock;

        public Animation animationUnlock
        {
            get { return _animationUnlock; }
        }

        public void Setup(SimJsonQuestSimpleData questData, SimJsonQuestBaseData questBaseData, bool isOpen, bool isNew)
        {
            _texOpen.enabled = isOpen;
            _texClose.enabled = !isOpen;
            _sprEvent.enabled = questData.isEvent;
            _button.buttonNo = questData.questId;
            _button.isEnable = isOpen;
        }

        public void UpdateIcon(bool isOpen, bool isNew)
        {
            _texOpen.enabled = isOpen;
            _texClose.enabled = !isOpen;
            _button.isEnable = isOpen;
        }
    }
}
