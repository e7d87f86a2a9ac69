/*
 * Keeps the current language on the singleton instance and exposes it through a static property
 * that reads and writes that field, so the instance must exist before any use.
 */
using UnityEngine;


namespace DRAROTEC
{
	public class SysLanguageSetting : SysSingletonBase<SysLanguageSetting>
	{
		public SysLanguage language_;

		public static SysLanguage language { get { return instance.language_; } set { instance.language_ = value; } }
	}
}
