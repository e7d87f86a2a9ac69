/*
 * Runs the game's checksum-checking download manager against a local game server opened on the
 * port the build setting names. The tests pump Player.RunFrame until the requests finish or a time
 * limit passes. Each test puts deflate-packed file bodies into the server's files table and starts
 * downloads into a freshly emptied folder under the persistent data path. It then checks the bytes
 * on disk, the errors of refused requests and the server's log of asked paths. The last test
 * reaches the same manager through the home menu's download-all, driven by the SimRootRun helpers.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using DRAROTEC;
using Simulation;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// Downloads with checksums (SysDownloadManager) from the download server of the build setting: the game-server
	// stand-in's files.
	[Collection("player")]
	public class DownloadTests
	{
		/// <summary>
		/// Served so that the TestSysDownloader scene's own two requests for this sound bank find a
		/// file; the first test counts both in server.asked.
		/// </summary>
		const string SePath = "/dl/DownloadFiles/CriAssets/0a96d56365b06599ce53aabf6a917029/SE_Sim.acb";

		/// <summary>
		/// Packs bytes as a raw deflate stream. Disposing the DeflateStream writes its last block
		/// and also closes packed, and MemoryStream.ToArray still returns the bytes after the
		/// stream is closed.
		/// </summary>
		static byte[] deflate(byte[] data)
		{
			var packed = new MemoryStream();
			using (var stream = new DeflateStream(packed, CompressionMode.Compress)) stream.Write(data, 0, data.Length);
			return packed.ToArray();
		}

		[Fact]
		public void FilesWithRightChecksumsLandUnpackedAndAWrongChecksumOrAMissingFileIsAnError()
		{
			using (var server = new GameServer.Server(GameServer.Server.PortFromBuildSetting()))
			{
				// The expected bytes are the plain text while the server holds only the packed
				// form, so equal files on disk show the download was unpacked.
				byte[] first = Encoding.ASCII.GetBytes("first file, packed"), second = Encoding.ASCII.GetBytes("second file, packed too");
				server.files["/dl/DownloadTests/first.bin"] = deflate(first);
				server.files["/dl/DownloadTests/second.bin"] = deflate(second);
				server.files[SePath] = deflate(Encoding.ASCII.GetBytes("sound bank"));
				string dir = Path.Combine(Application.persistentDataPath, "DownloadTests");
				// Deleting the folder first keeps files from an earlier run from passing the
				// existence checks below.
				if (Directory.Exists(dir)) Directory.Delete(dir, true);
				Directory.CreateDirectory(dir);

				// The scene's own commands: the sound bank as it is, then again packed, with a checksum it doesn't have.
				Host.Scenes.Register();
				Player.LoadSceneNow("TestSysDownloader");
				Player.RunFrame();
				string url = SysBuildSetting.downloadServer + "/DownloadTests/";
				SysDownloadRequest[] right =
				{
					SysDownloadManager.StartDownload(url + "first.bin", Path.Combine(dir, "first.bin"), true, SysCheckSum.GetHashString(first)),
					SysDownloadManager.StartDownload(url + "second.bin", Path.Combine(dir, "second.bin"), true, SysCheckSum.GetHashString(second)),
				};
				// No file is served at this path, so the server answers 404; the asserts expect
				// that in the error and nothing written at the target.
				SysDownloadRequest missing = SysDownloadManager.StartDownload(url + "missing.bin", Path.Combine(dir, "missing.bin"), true, "00000000");

				// Finds the refused request: any request the manager holds, other than missing,
				// that has an error. Here that is the scene's packed sound bank, whose checksum
				// does not match.
				Func<SysDownloadRequest> wrong = () => SysDownloadManager.GetRequests().FirstOrDefault(r => r != missing && !string.IsNullOrEmpty(r.error));
				// Frames run until the refusal, the 404 and both right files are all seen, or 20
				// seconds pass; the asserts then report whichever did not happen.
				var clock = System.Diagnostics.Stopwatch.StartNew();
				while ((wrong() == null || missing.error == null || !right.All(r => r.isDone)) && clock.Elapsed.TotalSeconds < 20) Player.RunFrame();

				Assert.Equal(first, File.ReadAllBytes(Path.Combine(dir, "first.bin")));
				Assert.Equal(second, File.ReadAllBytes(Path.Combine(dir, "second.bin")));
				// Exactly two requests reach the server for the sound bank: the scene's plain one
				// and its packed one.
				Assert.Equal(2, server.asked.Count(p => p == SePath));
				SysDownloadRequest refused = wrong();
				Assert.NotNull(refused);
				Assert.Contains("CRC Error", refused.error);
				// The refused sound bank must not be left in the persistent data folder under its
				// own name.
				Assert.False(File.Exists(Path.Combine(Application.persistentDataPath, "SE_Sim.acb")));
				Assert.Contains("404", missing.error);
				Assert.False(File.Exists(Path.Combine(dir, "missing.bin")));
			}
		}

		// A file kept under its checksum's name, downloaded again by force (as a bundle that does not open is), lands again.
		[Fact]
		public void AForcedDownloadOfAFileKeptUnderItsChecksumLandsAgain()
		{
			using (var server = new GameServer.Server(GameServer.Server.PortFromBuildSetting()))
			{
				byte[] data = Encoding.ASCII.GetBytes("a bundle, packed");
				server.files["/dl/DownloadTests/bundle.bin"] = deflate(data);
				server.files[SePath] = deflate(Encoding.ASCII.GetBytes("sound bank"));
				Host.Scenes.Register();
				Player.LoadSceneNow("TestSysDownloader");
				string dir = Path.Combine(Application.persistentDataPath, "DownloadTests", "forced"), hash = SysCheckSum.GetHashString(data);
				if (Directory.Exists(dir)) Directory.Delete(dir, true);
				Directory.CreateDirectory(dir);
				// The first pass, not forced, keeps the file under its checksum name; the second
				// pass, forced, must finish as well.
				foreach (bool force in new[] { false, true })
				{
					SysDownloadRequest request = SysDownloadManager.StartDownload(SysBuildSetting.downloadServer + "/DownloadTests/bundle.bin", Path.Combine(dir, "bundle.bin"), true, hash, hash, force);
					var clock = System.Diagnostics.Stopwatch.StartNew();
					while (!request.isDone && clock.Elapsed.TotalSeconds < 10) Player.RunFrame();
					Assert.True(request.isDone);
				}
				// The file is read at the name GetHashedFileName builds from the target path and
				// the checksum, not at the target path itself.
				Assert.Equal(data, File.ReadAllBytes(SysDownloader.GetHashedFileName(Path.Combine(dir, "bundle.bin"), hash)));
			}
		}

		// The options' download-all, from the home's mini menu. The build setting keeps the asset bundles off, so the title
		// lists no file (SimSeqInitAssetBundle): none is missing, and the download is marked complete for this asset version.
		[Fact]
		public void DownloadAllWithNoFileMissingIsMarkedComplete()
		{
			using (var server = new GameServer.Server(GameServer.Server.PortFromBuildSetting()))
			{
				// Only the home and deck replies are set, from the shared canned answers
				// SimRootRun keeps.
				server.replies["/socialsv/game/Home.do"] = _ => SimRootRun.home;
				server.replies["/socialsv/game/GetDeckData.do"] = _ => SimRootRun.decks;
				SimRootRun.startSimRoot_(0, SimCallFrom.Title);
				// Clearing the mark first makes the false assert before the tap show that the tap
				// itself sets it.
				SimOptionDownloadUtil.ClearComplete();
				SimRootRun.until_(() => SimRootRun.shown_<SimUITopButtons>()?.buttonMiniMenu.onPressOn != null);
				SimRootRun.tap_(SimRootRun.shown_<SimUITopButtons>().buttonMiniMenu);
				SimRootRun.until_(() => SimRootRun.cell_<SimUICellText>((int)SimHomeOptionCellType.Download) != null);
				SimRootRun.tap_(SimRootRun.cell_<SimUICellText>((int)SimHomeOptionCellType.Download));
				SimRootRun.until_(() => SimRootRun.shown_<SimUIOptionDownload>()?.button.onPressOn != null);
				Assert.False(SimOptionDownloadUtil.IsComplete());
				SimRootRun.tap_(SimRootRun.shown_<SimUIOptionDownload>().button);
				// Confirms the dialog the download button opens; with no file listed, the mark is
				// set at once.
				SimRootRun.dialogButton_(1);
				Assert.True(SimOptionDownloadUtil.IsComplete());
				// Once complete, the option's download button is disabled.
				Assert.False(SimRootRun.shown_<SimUIOptionDownload>().button.isEnable);
			}
		}
	}
}
