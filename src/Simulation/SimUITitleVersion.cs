using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimUITitleVersion : MonoBehaviour
	{
		[SerializeField]		private UILabel _labelVersion;
		[SerializeField]		private UILabel _labelCopyRight;



		public string version
		{
			// Prefixes a full-width colon, so the label reads like "Ver：1.0.0".
			set { _labelVersion.text = "Ver：" + value; }
		}

		public void Setup()
		{
			version = SysBuildSetting.romVersion;

			_labelCopyRight.text = "©" + SysTextData.GetText("title_dorbetor_logo");
		}
	}
}
