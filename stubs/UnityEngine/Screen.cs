// Part of the UnityEngine stand-in (the engine can't be had here): the screen (a fixed 1280x720 landscape one,
// as no display exists), the device's facts read from this machine, and the handheld's vibrator (none here).
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5 }

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Screen
	{
		public static int width { get; private set; } = 1280;
		public static int height { get; private set; } = 720;
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
		public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
	}

	public static class SystemInfo
	{
		static string read(string path)
		{
			try { return File.Exists(path) ? File.ReadAllText(path).Trim() : null; } catch (IOException) { return null; } catch (UnauthorizedAccessException) { return null; }
		}
		static string id_;

		public static string deviceModel { get { return read("/sys/devices/virtual/dmi/id/product_name") ?? "PC"; } }
		public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); } }
		public static bool supportsVibration { get { return false; } }
		// Stable per machine: a hash of the machine id (or, lacking one, of the machine's name).
		public static string deviceUniqueIdentifier
		{
			get
			{
				if (id_ == null)
				{
					string seed = read("/etc/machine-id") ?? Environment.MachineName;
					using (SHA1 sha = SHA1.Create())
						id_ = BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(seed))).Replace("-", "").ToLowerInvariant();
				}
				return id_;
			}
		}
	}

	public static class Handheld
	{
		public static void Vibrate() { }
	}
}
