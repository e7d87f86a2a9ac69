// Stand-in for the CRIWARE file system plug-in (CriWare, CriFsPlugin, CriFsUtility, CriFsInstallRequest,
// CriFsWebInstaller): an install request copies a local file or fetches a URL into the destination
// file, handing the download on to .NET's HttpClient. Written from the callers in src/DRAROTEC.
using System;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

public static class CriWare
{
	public static string streamingAssetsPath { get { return UnityEngine.Application.streamingAssetsPath; } }
}

public static class CriFsPlugin
{
	// The stand-in makes no retries of its own: a failed fetch ends the request with an error.
	public static uint criFsLoader_GetRetryCount() { return 0u; }
}

public static class CriFsWebInstaller
{
	public struct ModuleConfig
	{
		public uint numInstallers;
		public uint inactiveTimeoutSec;
	}

	public static ModuleConfig defaultModuleConfig
	{
		get { return new ModuleConfig { numInstallers = 2, inactiveTimeoutSec = 300 }; }
	}

	internal static ModuleConfig config = defaultModuleConfig;
	internal static SemaphoreSlim installers = new SemaphoreSlim((int)defaultModuleConfig.numInstallers);
	internal static readonly HttpClient client = new HttpClient { Timeout = Timeout.InfiniteTimeSpan };

	public static void InitializeModule(ModuleConfig moduleConfig)
	{
		config = moduleConfig;
		installers = new SemaphoreSlim((int)Math.Max(1u, moduleConfig.numInstallers));
	}
}

public class CriFsInstallRequest
{
	volatile bool done_;
	volatile string error_;
	float progress_;
	readonly CancellationTokenSource cancel_ = new CancellationTokenSource();

	public bool isDone { get { return done_; } }
	public string error { get { return error_; } }
	public float progress { get { return Volatile.Read(ref progress_); } }

	public void Stop()
	{
		cancel_.Cancel();
	}

	internal void Run(Func<CancellationToken, Task> job)
	{
		Task.Run(async () =>
		{
			try
			{
				await job(cancel_.Token);
				Volatile.Write(ref progress_, 1f);
			}
			catch (OperationCanceledException)
			{
				if (!cancel_.IsCancellationRequested) error_ = "timeout";
			}
			catch (Exception e)
			{
				error_ = e.Message;
			}
			done_ = true;
		});
	}

	internal void SetProgress(long read, long total)
	{
		if (total > 0) Volatile.Write(ref progress_, Math.Min(1f, (float)read / total));
	}
}

public static class CriFsUtility
{
	public static CriFsInstallRequest Install(string srcPath, string dstPath)
	{
		var request = new CriFsInstallRequest();
		request.Run(token =>
		{
			createDirectory_(dstPath);
			File.Copy(srcPath, dstPath, true);
			return Task.CompletedTask;
		});
		return request;
	}

	public static CriFsInstallRequest WebInstall(string srcPath, string dstPath, object option)
	{
		var request = new CriFsInstallRequest();
		request.Run(async token =>
		{
			var installers = CriFsWebInstaller.installers;
			await installers.WaitAsync(token);
			try
			{
				var idle = TimeSpan.FromSeconds(Math.Max(1u, CriFsWebInstaller.config.inactiveTimeoutSec));
				using (var timeout = CancellationTokenSource.CreateLinkedTokenSource(token))
				{
					timeout.CancelAfter(idle);
					using (var response = await CriFsWebInstaller.client.GetAsync(srcPath, HttpCompletionOption.ResponseHeadersRead, timeout.Token))
					{
						if (!response.IsSuccessStatusCode)
						{
							throw new HttpRequestException("HTTP " + (int)response.StatusCode);
						}
						long total = response.Content.Headers.ContentLength ?? -1;
						createDirectory_(dstPath);
						using (var input = await response.Content.ReadAsStreamAsync())
						using (var output = File.Create(dstPath))
						{
							var buffer = new byte[81920];
							long read = 0;
							int n;
							while ((n = await input.ReadAsync(buffer, 0, buffer.Length, timeout.Token)) > 0)
							{
								await output.WriteAsync(buffer, 0, n, timeout.Token);
								read += n;
								request.SetProgress(read, total);
								timeout.CancelAfter(idle);
							}
						}
					}
				}
			}
			finally
			{
				installers.Release();
			}
		});
		return request;
	}

	static void createDirectory_(string path)
	{
		string dir = Path.GetDirectoryName(Path.GetFullPath(path));
		if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
	}
}
