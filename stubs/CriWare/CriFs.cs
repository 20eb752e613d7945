// Stand-in for CRI File System (CriFs: CriFsBinder, CriFsBindRequest, CriFsInstallRequest,
// CriFsWebInstaller, CriFsUtility). A web install really fetches the file to the destination path:
// an http(s) URL is downloaded with HttpClient (host names mapped as for the engine's WWW), any
// other path or file: URL is copied from disk; the request is done when the copy has ended, with
// error null or the failure's message. A CPK bind succeeds when the .cpk file exists and hands out
// a new bind id; the packed contents are not read. The done callback of a web install runs from
// WaitForDone's coroutine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine;

public class CriFsBinder : IDisposable
{
	private static uint lastBindId;
	private static readonly Dictionary<uint, CriFsBinder> bindings = new Dictionary<uint, CriFsBinder>();

	private readonly List<uint> bindIds = new List<uint>();
	private bool disposed;

	internal bool HasBinding
	{
		get { return bindIds.Count > 0; }
	}

	internal uint Bind(string cpkPath)
	{
		uint id = ++lastBindId;
		bindings[id] = this;
		bindIds.Add(id);
		return id;
	}

	public static void Unbind(uint bindId)
	{
		CriFsBinder binder;
		if (bindings.TryGetValue(bindId, out binder))
		{
			bindings.Remove(bindId);
			binder.bindIds.Remove(bindId);
		}
	}

	public void Dispose()
	{
		if (disposed)
		{
			return;
		}
		disposed = true;
		foreach (uint id in bindIds.ToArray())
		{
			Unbind(id);
		}
	}
}

public class CriFsBindRequest
{
	public uint bindId;
	public string error;
	public bool isDone;

	public Coroutine WaitForDone(MonoBehaviour mb)
	{
		return mb.StartCoroutine(CheckDone());
	}

	private IEnumerator CheckDone()
	{
		while (!isDone)
		{
			yield return null;
		}
	}
}

public class CriFsInstallRequest
{
	public string sourcePath;
	public string destinationPath;
	public string error;

	internal Action<CriFsInstallRequest> doneDelegate;
	private volatile bool done;
	// the frame the install began in: its end is seen from the next frame on, never in the same one
	private int startFrame;
	private System.Threading.CancellationTokenSource cancel = new System.Threading.CancellationTokenSource();

	public bool isDone
	{
		get { return done && UnityEngine.Time.frameCount > startFrame; }
	}

	internal void Start(HttpClient client)
	{
		startFrame = UnityEngine.Time.frameCount;
		// tracked as the engine's other real I/O: the next frame waits for the file, so an install
		// takes the same game time however busy the machine is
		UnityEngine.Engine.Track(Task.Run(async () =>
		{
			try
			{
				string dir = Path.GetDirectoryName(destinationPath);
				if (!string.IsNullOrEmpty(dir))
				{
					Directory.CreateDirectory(dir);
				}
				Uri uri;
				if (Uri.TryCreate(sourcePath, UriKind.Absolute, out uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
				{
					uri = new Uri(HostMap.Apply(sourcePath));
					using (HttpResponseMessage response = await client.GetAsync(uri, HttpCompletionOption.ResponseHeadersRead, cancel.Token))
					{
						if (!response.IsSuccessStatusCode)
						{
							error = "HTTP " + (int)response.StatusCode + " " + response.ReasonPhrase;
							return;
						}
						using (Stream input = await response.Content.ReadAsStreamAsync(cancel.Token))
						using (FileStream output = File.Create(destinationPath))
						{
							await input.CopyToAsync(output, cancel.Token);
						}
					}
				}
				else
				{
					string path = (uri != null && uri.IsFile) ? uri.LocalPath : sourcePath;
					using (FileStream input = File.OpenRead(path))
					using (FileStream output = File.Create(destinationPath))
					{
						await input.CopyToAsync(output, cancel.Token);
					}
				}
			}
			catch (OperationCanceledException)
			{
				error = "stopped";
			}
			catch (Exception e)
			{
				error = e.Message;
			}
			finally
			{
				done = true;
			}
		}));
	}

	internal void Fail(string message)
	{
		error = message;
		done = true;
	}

	public void Stop()
	{
		cancel.Cancel();
	}

	public Coroutine WaitForDone(MonoBehaviour mb)
	{
		return mb.StartCoroutine(CheckDone());
	}

	private IEnumerator CheckDone()
	{
		while (!isDone)
		{
			yield return null;
		}
		// The done callback runs on the engine's thread, from the waiting coroutine.
		if (doneDelegate != null)
		{
			Action<CriFsInstallRequest> callback = doneDelegate;
			doneDelegate = null;
			callback(this);
		}
	}
}

public static class CriFsWebInstaller
{
	public struct ModuleConfig
	{
		public uint numInstallers;
		public uint inactiveTimeoutSec;
	}

	private static HttpClient client;

	public static ModuleConfig defaultModuleConfig
	{
		get
		{
			ModuleConfig config = new ModuleConfig();
			config.numInstallers = 2;
			config.inactiveTimeoutSec = 300;
			return config;
		}
	}

	public static void InitializeModule(ModuleConfig config)
	{
		if (client != null)
		{
			return;
		}
		SocketsHttpHandler handler = new SocketsHttpHandler();
		handler.MaxConnectionsPerServer = (int)Math.Max(1u, config.numInstallers);
		if (config.inactiveTimeoutSec > 0)
		{
			handler.ConnectTimeout = TimeSpan.FromSeconds(config.inactiveTimeoutSec);
		}
		client = new HttpClient(handler);
		client.Timeout = System.Threading.Timeout.InfiniteTimeSpan;
	}

	public static void FinalizeModule()
	{
		if (client != null)
		{
			client.Dispose();
			client = null;
		}
	}

	internal static HttpClient Client
	{
		get { return client; }
	}
}

public static class CriFsUtility
{
	public static CriFsInstallRequest WebInstall(string srcPath, string dstPath, Action<CriFsInstallRequest> doneDelegate)
	{
		CriFsInstallRequest request = new CriFsInstallRequest();
		request.sourcePath = srcPath;
		request.destinationPath = dstPath;
		request.doneDelegate = doneDelegate;
		if (CriFsWebInstaller.Client == null)
		{
			request.Fail("CriFsWebInstaller is not initialized");
			return request;
		}
		request.Start(CriFsWebInstaller.Client);
		return request;
	}

	public static CriFsBindRequest BindCpk(CriFsBinder binder, string path)
	{
		CriFsBindRequest request = new CriFsBindRequest();
		if (binder == null)
		{
			request.error = "no binder";
		}
		else if (!File.Exists(path))
		{
			request.error = "file not found: " + path;
		}
		else
		{
			request.bindId = binder.Bind(path);
		}
		request.isDone = true;
		return request;
	}
}
