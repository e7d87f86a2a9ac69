/*
 * Keeps a low-memory flag on the singleton, readable and writable statically, and sets it from the
 * poor-memory debug flag when that flag switches.
 */
using UnityEngine;

namespace DRAROTEC
{
	public class SysMemorySetting : SysSingletonBase<SysMemorySetting>
	{
		public bool _poorMemory = false;

		public static bool poorMemory { get { return instance._poorMemory; } set { instance._poorMemory = value; } }

		void Start()
		{
		}

		void cbOnSwitchFlag_( SysDebugFlagType flag, bool isOn ) 
		{
			// Switches of any other debug flag type leave the setting unchanged.
			if ( flag == SysDebugFlagType.SysPoorMemory ) poorMemory = isOn;
		}
	}
}
