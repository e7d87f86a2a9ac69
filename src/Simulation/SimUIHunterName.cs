/*
 * Exposes the parts of the hunter-name screen to SimHunterNameView and SimHunterNameWindow: the
 * name field, OK button, stamp animation, preview model and its camera.
 */
using UnityEngine;

namespace Simulation
{
    public class SimUIHunterName : MonoBehaviour
    {
        [SerializeField] private UIInput _nameInput;
        [SerializeField] private SimUIButton _okButton;
        [SerializeField] private Animation _stampAnimation;
        [SerializeField] private SimUIHunterModel _hunterModel;
        [SerializeField] private Camera _hunterCamera;


        public UIInput nameInput
        {
            set { _nameInput = value; }
            get { return _nameInput; }
        }
        public SimUIButton okButton
        {
            set { _okButton = value; }
            get { return _okButton; }
        }
        public Animation stampAnimation
        {
            set { _stampAnimation = value; }
            get { return _stampAnimation; }
        }


        public SimUIHunterModel hunterModel { get { return _hunterModel; } }
        public Camera hunterCamera { get { return _hunterCamera; } }


		public void Start ()
        {
            if (_nameInput != null)
            {
                // Each time the field's text changes, SimTextUtil.JustFit is applied to the input;
                // the null check skips this when no field is assigned.
                _nameInput.onChange.Add(new EventDelegate(() => { SimTextUtil.JustFit(_nameInput); }));
            }
        }
    }
}
