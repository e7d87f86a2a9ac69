using System.Collections.Generic;

namespace DRAROTEC
{
	/// <summary>
	/// 音のデータ（キューシート .acb）の管理
	/// A cue sheet is set up by name and stays until released; it is ready once set up.
	/// </summary>
	public static class SysAudioClipManager
	{
		static HashSet<string> acbFiles_ = new HashSet<string>();

		public static void SetupAcbFile( string name )
		{
			acbFiles_.Add( name );
		}

		public static bool IsReadyAcbFile( string name )
		{
			return acbFiles_.Contains( name );
		}

		public static void ReleaseAcbFile( string name )
		{
			acbFiles_.Remove( name );
		}
	}
}
