/*
 * Component on the password entry prefab. It exposes the two password inputs as strings along with
 * the setup button, and writes the account id into a label on Awake. On Start it hooks each
 * input's change event so that SimTextUtil.JustFit runs on that input whenever its text changes.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimOptionKisyuhenFront : MonoBehaviour
	{
        [SerializeField]
        private UIInput _password01;

        [SerializeField]
        private UIInput _password02;

        [SerializeField]
        private SimUIButton _setupButton;

        [SerializeField]
        private UILabel _changeID;

        public string Password01
        {
            get{ return _password01.value; }
            set{ _password01.value = value.ToString(); }
        }

        public string Password02
        {
            get{ return _password02.value; }
            set{ _password02.value = value.ToString(); }
        }

        public SimUIButton setupButton
        {
            get
            {
                return _setupButton;
            }
        }

        private void Awake()
        {
            _changeID.text = SysAccount.accountId.ToString();
        }

        private void Start()
        {
			// Each input is checked for null, so a prefab without one of them only skips that
			// input's hook.
			if( _password01 != null )
			{
				_password01.onChange.Add( new EventDelegate( () =>
																{
																	SimTextUtil.JustFit( _password01 );
																} ) );
			}


			if( _password02 != null )
			{
				_password02.onChange.Add( new EventDelegate( () =>
																{
																	SimTextUtil.JustFit( _password02 );
																} ) );
			}
		}

        public void Setup()
        {

        }
    }
}
