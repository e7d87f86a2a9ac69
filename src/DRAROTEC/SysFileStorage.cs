/*
 * Reads, writes and deletes UTF-8 text files; GetPath is the one place that turns a name and flags
 * into a full path, so a file must be read with the same Temporary and Compress flags it was
 * written with, or it is missed or misdecoded.
 */
using System.IO;
using System.IO.Compression;
using System.Text;
using UnityEngine;

namespace DRAROTEC
{
	/// <summary>
	/// ファイル保存領域
	/// Temporary files go under Application.temporaryCachePath, the rest under
	/// Application.persistentDataPath; Compress files are deflated on disk.
	/// </summary>
	public static class SysFileStorage
	{
		public static string GetPath( string fileName, SysFileStorageType type )
		{
			// Flags combine bitwise: any value with Temporary set goes to the cache folder,
			// whatever else is set.
			string root = ( type & SysFileStorageType.Temporary ) != 0 ? Application.temporaryCachePath : Application.persistentDataPath;
			return Path.Combine( root, fileName );
		}

		/// <summary>
		/// テキストを読む。無ければ null
		/// </summary>
		public static string ReadText( string fileName, SysFileStorageType type )
		{
			string path = GetPath( fileName, type );
			if( !File.Exists( path ) ){
				return null;
			}
			using( Stream file = File.OpenRead( path ) )
			using( Stream input = ( type & SysFileStorageType.Compress ) != 0 ? new DeflateStream( file, CompressionMode.Decompress ) : file )
			using( var reader = new StreamReader( input, Encoding.UTF8 ) ){
				return reader.ReadToEnd();
			}
		}

		/// <summary>
		/// テキストを書く（一時ファイルに書いてから置き換える）
		/// </summary>
		public static void WriteText( string fileName, string text, SysFileStorageType type )
		{
			string path = GetPath( fileName, type );
			string temporary = path + ".tmp";
			using( Stream file = File.Create( temporary ) )
			using( Stream output = ( type & SysFileStorageType.Compress ) != 0 ? new DeflateStream( file, CompressionMode.Compress ) : file ){
				// A null text writes an empty file instead of failing.
				byte[] bytes = Encoding.UTF8.GetBytes( text ?? string.Empty );
				output.Write( bytes, 0, bytes.Length );
			}
			// The old file is removed only after the new content is fully written and its streams
			// are closed, because File.Move fails when the target already exists.
			if( File.Exists( path ) ){
				File.Delete( path );
			}
			File.Move( temporary, path );
		}

		public static void DeleteFile( string fileName, SysFileStorageType type )
		{
			string path = GetPath( fileName, type );
			if( File.Exists( path ) ){
				File.Delete( path );
			}
		}
	}
}
