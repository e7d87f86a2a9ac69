/*
 * Extension wrappers for string.IsNullOrEmpty and string.Format; IsNullOrEmpty also works on a
 * null receiver, since extension calls are static.
 */
using UnityEngine;

namespace DRAROTEC{
public static class SysStringExtension{
	public static bool IsNullOrEmpty( this string str ) {
		return string.IsNullOrEmpty(str);
	}

	public static string FormatString( this string str, params object[] values ) {
		return string.Format( str, values );
	}
}

}// namespace DRAROTEC
