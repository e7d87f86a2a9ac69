/*
 * Login and account-creation dialog view that exposes its input values and buttons to whatever
 * drives it. It refits input text on every change and fills default values in Start.
 */
using UnityEngine;

namespace Simulation
{
	public class SimUILoginDialog : MonoBehaviour
	{
		[SerializeField]Animation _animation;
		[SerializeField]UIInput _inputCreateAccountId;
		[SerializeField]UIInput _inputCreateName;
		[SerializeField]UIInput _inputLoginAccountId;
		[SerializeField]SimUIButton _buttonCreate;
		[SerializeField]SimUIButton _buttonLogin;
		[SerializeField]UILabel _labelInfo;

		// property.
		public Animation animation{get{return _animation;}}
		public string createAccountId{get{return _inputCreateAccountId.value;}}
		public string createName{get{return _inputCreateName.value;}}
		public string loginAccountId{get{return _inputLoginAccountId.value;}}
		public SimUIButton buttonCreate{get{return _buttonCreate;}}
		public SimUIButton buttonLogin{get{return _buttonLogin;}}

		void Start()
		{
			// These null checks only guard the listeners; the login field and info label are used
			// below without checks, so they must be assigned.
			if( _inputCreateAccountId )
			{
				_inputCreateAccountId.onChange.Add( new EventDelegate(()=>{
					SimTextUtil.JustFit( _inputCreateAccountId );
				})
				);
			}
			if( _inputCreateName )
			{
				_inputCreateName.onChange.Add( new EventDelegate(()=>{
					SimTextUtil.JustFit( _inputCreateName );
				})
				);
			}
			if( _inputLoginAccountId )
			{
				_inputLoginAccountId.onChange.Add( new EventDelegate(()=>{
					SimTextUtil.JustFit( _inputLoginAccountId );
				})
				);
			}
			// Prefills the login field with the stored account id.
			_inputLoginAccountId.value = DRAROTEC.SysAccount.accountId;
			// Shows romVersion and simServer on separate lines, followed by a trailing newline.
			_labelInfo.text = DRAROTEC.SysBuildSetting.romVersion + "\n" + DRAROTEC.SysBuildSetting.simServer + "\n";
		}
	}
}
