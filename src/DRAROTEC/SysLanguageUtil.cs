/*
 * Maps a language value to a two-letter code, falling back to EN for any value without its own
 * case, and reports the device language.
 */
using UnityEngine;

namespace DRAROTEC
{
	public class SysLanguageUtil
	{
		public static string GetLanguageString()
		{
			return GetLanguageString( SysLanguageSetting.language );
		}
		public static string GetLanguageString( SysLanguage language )
		{
			switch( language )
			{
			case SysLanguage.Japanese: 	return "JP";
			// A default label may sit anywhere in a C# switch, so Korean, Chinese and Taiwan still
			// match their own cases below it.
			default: 					return "EN";
			case SysLanguage.Korean: 	return "KR";
			case SysLanguage.Chinese: 	return "CN";
			case SysLanguage.Taiwan: 	return "TW"; 
			}
		}

		public static SysLanguage GetDeviceLanguage()
		{
			return SysLanguage.Japanese;	// ＪＰのみ対応
		}
	}
}
