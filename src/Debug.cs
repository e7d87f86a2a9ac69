/*
 * Stands in for the Unity Debug API with same-named static members that do nothing: every method
 * has an empty body and both properties return false. Calls are compiled in or dropped per calling
 * file, depending on whether that file defines DRAROTEC_DEBUG, but either way no log is written
 * and nothing is drawn.
 */
#define DRAROTEC_DEBUG

using UnityEngine;
using System.Diagnostics;
using System;

/// <summary>
/// Declared in the global namespace, so code that writes plain Debug binds here rather than to
/// UnityEngine.Debug, because types in enclosing namespaces are searched before using directives.
/// </summary>
public class Debug {

	#region Message

	/// <summary>
	/// A call is dropped, arguments included, unless the caller's own file defines DRAROTEC_DEBUG;
	/// the define above covers only this file. Calls that are kept run an empty body.
	/// </summary>
	[Conditional("DRAROTEC_DEBUG")]
	public static void Log(object message) { }
	
	[Conditional("DRAROTEC_DEBUG")]
	public static void Log(object message, UnityEngine.Object context) { }

	/// <summary>
	/// Arguments are never formatted, so a format string that doesn't match its args raises
	/// nothing.
	/// </summary>
	[Conditional("DRAROTEC_DEBUG")]
	public static void LogFormat(string format, params object[] args) { }

	[Conditional("DRAROTEC_DEBUG")]
	public static void LogFormat(UnityEngine.Object context, string format, params object[] args) { }


	[Conditional("DRAROTEC_DEBUG")]
	public static void LogWarning(object message) { }

	[Conditional("DRAROTEC_DEBUG")]
	public static void LogWarning(object message, UnityEngine.Object context) { }

	[Conditional("DRAROTEC_DEBUG")]
	public static void LogWarningFormat(string format, params object[] args) { }

	[Conditional("DRAROTEC_DEBUG")]
	public static void LogWarningFormat(UnityEngine.Object context, string format, params object[] args) { }

	[Conditional("DRAROTEC_DEBUG")]
	public static void LogException(object message) { }

	[Conditional("DRAROTEC_DEBUG")]
	public static void LogException(object message, UnityEngine.Object context) { }

	[Conditional("DRAROTEC_DEBUG")]
	public static void LogError(object message) { }

	[Conditional("DRAROTEC_DEBUG")]
	public static void LogError(object message, UnityEngine.Object context) { }

	[Conditional("DRAROTEC_DEBUG")]
	public static void LogErrorFormat(string format, params object[] args) { }

	[Conditional("DRAROTEC_DEBUG")]
	public static void LogErrorFormat(UnityEngine.Object context, string format, params object[] args) { }
	
	/// <summary>
	/// Does not pause the editor.
	/// </summary>
	[Conditional("DRAROTEC_DEBUG")]
	public static void Break() { }
	
	/// <summary>
	/// None of the DrawRay or DrawLine overloads draws anything, whatever color, duration or
	/// depthTest is passed.
	/// </summary>
	[Conditional("DRAROTEC_DEBUG")]
	public static void DrawRay(Vector3 start, Vector3 dir) { }

	[Conditional("DRAROTEC_DEBUG")]
	public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }

	[Conditional("DRAROTEC_DEBUG")]
	public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duratione) { }

	[Conditional("DRAROTEC_DEBUG")]
	public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration, bool depthTest) { }


	[Conditional("DRAROTEC_DEBUG")]
	public static void DrawLine(Vector3 start, Vector3 end) { }
	
	[Conditional("DRAROTEC_DEBUG")]
	public static void DrawLine(Vector3 start, Vector3 end, Color color) { }

	[Conditional("DRAROTEC_DEBUG")]
	public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
	
	[Conditional("DRAROTEC_DEBUG")]
	public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration, bool depthTest) { }

	[Conditional("DRAROTEC_DEBUG")]
	public static void ClearDeveloperConsole() { }
	
	#endregion
	/// <summary>
	/// Always false whatever the real build, so code guarded by Debug.isDebugBuild never runs; as a
	/// property it is not dropped the way the conditional calls above are.
	/// </summary>
	public static bool isDebugBuild { get { return false; } }
	/// <summary>
	/// Read-only and always false.
	/// </summary>
	public static bool developerConsoleVisible { get { return false; } }

}
