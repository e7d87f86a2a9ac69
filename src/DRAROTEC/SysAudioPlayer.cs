using System.Collections.Generic;

namespace DRAROTEC
{
	/// <summary>
	/// 音の再生
	/// Keeps what plays: one BGM cue, and SE cues each under the id PlaySE returns. No sound
	/// device is driven here; a cue is "playing" until it is stopped.
	/// </summary>
	public static class SysAudioPlayer
	{
		static string bgmCueName_ = string.Empty;
		static Dictionary<int, string> playingSE_ = new Dictionary<int, string>();
		static int nextSEId_ = 1;
		static float bgmMasterVolume_ = 1f;
		static float seMasterVolume_ = 1f;

		public static float BGMMasterVolume
		{
			get { return bgmMasterVolume_; }
			set { bgmMasterVolume_ = value < 0f ? 0f : ( value > 1f ? 1f : value ); }
		}

		public static float SEMasterVolume
		{
			get { return seMasterVolume_; }
			set { seMasterVolume_ = value < 0f ? 0f : ( value > 1f ? 1f : value ); }
		}

		/// <summary>
		/// BGMを再生する（同じキューが再生中なら続ける）
		/// </summary>
		public static void PlayBGM( string cueName )
		{
			if( bgmCueName_ == cueName ){
				return;
			}
			bgmCueName_ = cueName ?? string.Empty;
			SysDebug.Log( "[Audio] BGM {0}", bgmCueName_ );
		}

		public static void StopBGM()
		{
			bgmCueName_ = string.Empty;
		}

		/// <summary>
		/// 再生中のBGMのキュー名（無ければ空）
		/// </summary>
		public static string GetBGMCueName()
		{
			return bgmCueName_;
		}

		/// <summary>
		/// SEを再生する
		/// </summary>
		/// <returns>停止に使うID（キュー名が空なら -1）</returns>
		public static int PlaySE( string cueName )
		{
			if( string.IsNullOrEmpty( cueName ) ){
				return -1;
			}
			int id = nextSEId_++;
			playingSE_[ id ] = cueName;
			return id;
		}

		public static void StopSEId( int id )
		{
			playingSE_.Remove( id );
		}

		/// <summary>
		/// キュー名の SE を全て止める
		/// </summary>
		public static void StopSE( string cueName )
		{
			var ids = new List<int>();
			foreach( var pair in playingSE_ ){
				if( pair.Value == cueName ){
					ids.Add( pair.Key );
				}
			}
			foreach( int id in ids ){
				playingSE_.Remove( id );
			}
		}

		/// <summary>
		/// 全ての SE をリリース時間無しで止める
		/// </summary>
		public static void StopAllSEWithoutReleaseTime()
		{
			playingSE_.Clear();
		}
	}
}
