/*
 * Static helpers for converting between Assets paths and full paths under Application.dataPath,
 * listing files recursively, joining paths, hashing files, streams or bytes to lowercase hex MD5,
 * and gzip compressing or decompressing between streams. Both gzip methods copy through one shared
 * 128 KB buffer, leave both streams open and rewind the output afterwards.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using Ionic.Zlib;

namespace DRAROTEC
{
	/// <summary>ファイル操作.</summary>
	public class SysFileUtil
	{
		private static byte[] Buffer = new byte[BufferSize];

		private const int BufferSize = 131072;			// 128kb

		/// <summary>Assetsパスからフルパスに変換.</summary>
		public static string AssetPathToFullPath(string assetPath)
		{
			// Expects a path that begins with Assets: "Assets/Foo/a.png" becomes dataPath +
			// "/Foo/a.png".
			return UnityEngine.Application.dataPath + assetPath.Substring("Assets".Length);
		}

		/// <summary>フルパスからAssetsパスに変換.</summary>
		public static string FullPathToAssetPath(string fullPath)
		{
			// Keeps the trailing Assets segment of dataPath so the result starts with Assets, and
			// turns backslashes into forward slashes.
			return fullPath.Substring(UnityEngine.Application.dataPath.Length - "Assets".Length).Replace('\\', '/');
		}

		/// <summary>指定パス以下のファイルをサーチ.</summary>
		public static string[] SearchFileRecursively(string path, string searchPattern)
		{
			return Directory.GetFiles(AssetPathToFullPath(path), searchPattern, SearchOption.AllDirectories).Select(p => FullPathToAssetPath(p)).ToArray();
		}

		/// <summary>フォルダ名＋ファイル名.</summary>
		public static string PathCombine(string path1, string path2)
		{
			// path2 is returned unchanged when it looks absolute (a URL scheme, a drive
			// colon-backslash or a double backslash) or when path1 is empty. Otherwise "a" + "b"
			// and "a/" + "b" both give "a/b".
			if (
				path2.Contains("://") ||
				path2.Contains(":\\") ||
				path2.Contains("\\\\") ||
				string.IsNullOrEmpty(path1)
			) {
				return path2;
			}
			if (path1.EndsWith("/")) { return path1 + path2; }
			return path1 + "/" + path2;
		}

		/// <summary>ファイル内容からMD5を作成.</summary>
		public static string MD5Sum(string fullpath)
		{
			if (!File.Exists(fullpath))
			{
				// A missing file yields an empty string, not an exception.
				return string.Empty;
			}

			using (FileStream fs = File.OpenRead(fullpath))
			{
				return MD5Sum(fs);
			}
		}

		/// <summary>ストリームからMD5を作る.</summary>
		public static string MD5Sum(Stream inputStream)
		{
			MD5 md5 = MD5.Create();
			byte[] hash = md5.ComputeHash(inputStream);

			// The 16 hash bytes become 32 lowercase hex characters without dashes.
			return BitConverter.ToString(hash).ToLower().Replace("-", string.Empty);
		}

		/// <summary>byte列からMD5を作る.</summary>
		public static string MD5Sum(byte[] buffer)
		{
			MD5 md5 = MD5.Create();
			byte[] hash = md5.ComputeHash(buffer);

			return BitConverter.ToString(hash).ToLower().Replace("-", string.Empty);
		}

		/// <summary>GZIP圧縮.</summary>
		public static bool CompressGZIP(Stream inputStream, Stream outputStream)
		{
			try
			{
				GZipStream gzs = new GZipStream(outputStream, CompressionMode.Compress, true);
				while (true)
				{
					int readSize = inputStream.Read(Buffer, 0, BufferSize);
						
					if (readSize == 0)
					{
						break;
					}

					gzs.Write(Buffer, 0, readSize);
				}
				// Closing flushes the gzip trailer. leaveOpen keeps outputStream usable, and the
				// seek needs a seekable output; any exception returns false.
				gzs.Close();
				outputStream.Seek(0, SeekOrigin.Begin);	//先頭にシーク

				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>GZIP解凍.</summary>
		public static bool DecompressGZIP(Stream inputStream, Stream outputStream)
		{
			try
			{
				GZipStream gzs = new GZipStream(inputStream, CompressionMode.Decompress, true);
				while (true)
				{
					int readSize = gzs.Read(Buffer, 0, BufferSize);
						
					if (readSize == 0)
					{
						break;
					}

					outputStream.Write(Buffer, 0, readSize);
				}
				gzs.Close();
				outputStream.Seek(0, SeekOrigin.Begin);	//先頭にシーク

				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}
	}
}
