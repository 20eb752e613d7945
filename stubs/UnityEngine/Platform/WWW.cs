// Stand-in for Unity's UnityEngine.WWW: one web request, sent at construction, polled through isDone
// or waited for with `yield return www;` in a coroutine (it is a CustomYieldInstruction whose
// keepWaiting stays true until the reply is in).
//
// http/https URLs go out as real HTTP calls through System.Net.Http.HttpClient, on a worker thread: a
// GET, or a POST when post data is given. Host names fixed in the game's URLs are resolved by the
// setting UNITY_HOST_MAP (see HostMap.cs), for example
//   UNITY_HOST_MAP="api.example.com=127.0.0.1:8080,other.host=127.0.0.1:8081"
// sends https://api.example.com/game/x.do to http://127.0.0.1:8080/game/x.do.
// file:// URLs read the local file. The engine's next frame waits for the call (Engine.Track), so
// the reply is in one frame after the request, and not before. A reply with a status outside 2xx
// sets error to "CODE Reason" (e.g. "404 Not Found") and still fills text/bytes with its body; a
// transport failure sets error to the exception's message. error stays null on success.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, IDisposable
	{
		private static readonly HttpClient client = new HttpClient(new HttpClientHandler { UseCookies = false });

		private readonly string url;
		private readonly CancellationTokenSource cancel = new CancellationTokenSource();
		private volatile bool finished;
		// the frame the request was made in: its end is seen from the next frame on, when the engine
		// has waited for it, and never in the same frame however fast the reply
		private readonly int sentFrame = Time.frameCount;
		private byte[] body;
		private string errorText;
		private Dictionary<string, string> headersIn = new Dictionary<string, string>();
		private Encoding encoding;
		private AssetBundle bundle;

		public WWW(string url)
		{
			this.url = url;
			Start(null, null);
		}

		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			this.url = url;
			Start(postData, headers);
		}

		private bool done
		{
			get { return finished && Time.frameCount > sentFrame; }
		}

		public override bool keepWaiting
		{
			get { return !done; }
		}

		public bool isDone
		{
			get { return done; }
		}

		public string error
		{
			get { return done ? errorText : null; }
		}

		public byte[] bytes
		{
			get { return (done && body != null) ? body : new byte[0]; }
		}

		public string text
		{
			get
			{
				if (!done || body == null)
				{
					return string.Empty;
				}
				Encoding enc = encoding ?? Encoding.UTF8;
				int skip = 0;
				byte[] preamble = enc.GetPreamble();
				if (preamble.Length > 0 && body.Length >= preamble.Length)
				{
					skip = preamble.Length;
					for (int i = 0; i < preamble.Length; i++)
					{
						if (body[i] != preamble[i])
						{
							skip = 0;
							break;
						}
					}
				}
				return enc.GetString(body, skip, body.Length - skip);
			}
		}

		public Dictionary<string, string> responseHeaders
		{
			get { return done ? headersIn : new Dictionary<string, string>(); }
		}

		/// <summary>
		/// The reply's bytes as a content bundle, named after the URL's file name.
		/// </summary>
		public AssetBundle assetBundle
		{
			get
			{
				if (!done || errorText != null || body == null)
				{
					return null;
				}
				if (bundle == null)
				{
					bundle = new AssetBundle(FileNameOf(url), body);
				}
				return bundle;
			}
		}

		public void Dispose()
		{
			if (!done)
			{
				cancel.Cancel();
			}
			body = null;
			bundle = null;
		}

		private void Start(byte[] postData, Dictionary<string, string> headers)
		{
			Uri uri;
			if (string.IsNullOrEmpty(url) || !Uri.TryCreate(url, UriKind.Absolute, out uri))
			{
				Finish(null, "Malformed URL: " + url);
				return;
			}
			if (uri.IsFile)
			{
				string path = uri.LocalPath;
				Engine.Track(Task.Run(() => ReadFile(path)));
				return;
			}
			if (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps)
			{
				Finish(null, "Unsupported protocol: " + uri.Scheme);
				return;
			}
			string target = HostMap.Apply(url);
			Engine.Track(Task.Run(() => Send(target, postData, headers)));
		}

		private void ReadFile(string path)
		{
			try
			{
				Finish(File.ReadAllBytes(path), null);
			}
			catch (Exception)
			{
				Finish(null, "Couldn't open file " + path);
			}
		}

		private async Task Send(string target, byte[] postData, Dictionary<string, string> headers)
		{
			try
			{
				using (var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, target))
				{
					if (postData != null)
					{
						request.Content = new ByteArrayContent(postData);
					}
					if (headers != null)
					{
						foreach (var pair in headers)
						{
							if (!request.Headers.TryAddWithoutValidation(pair.Key, pair.Value) && request.Content != null)
							{
								request.Content.Headers.Remove(pair.Key);
								request.Content.Headers.TryAddWithoutValidation(pair.Key, pair.Value);
							}
						}
					}
					using (HttpResponseMessage response = await client.SendAsync(request, cancel.Token).ConfigureAwait(false))
					{
						byte[] data = await response.Content.ReadAsByteArrayAsync(cancel.Token).ConfigureAwait(false);
						var received = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
						foreach (var h in response.Headers)
						{
							received[h.Key] = string.Join(", ", h.Value);
						}
						foreach (var h in response.Content.Headers)
						{
							received[h.Key] = string.Join(", ", h.Value);
						}
						headersIn = received;
						string charset = response.Content.Headers.ContentType != null ? response.Content.Headers.ContentType.CharSet : null;
						if (!string.IsNullOrEmpty(charset))
						{
							try
							{
								encoding = Encoding.GetEncoding(charset.Trim('"'));
							}
							catch (ArgumentException)
							{
							}
						}
						string failure = null;
						if (!response.IsSuccessStatusCode)
						{
							failure = (int)response.StatusCode + " " + response.ReasonPhrase;
						}
						Finish(data, failure);
					}
				}
			}
			catch (OperationCanceledException) when (cancel.IsCancellationRequested)
			{
				Finish(null, "Aborted");
			}
			catch (Exception ex)
			{
				Exception inner = ex;
				while (inner.InnerException != null && inner is HttpRequestException)
				{
					inner = inner.InnerException;
				}
				Finish(null, inner.Message);
			}
		}

		private void Finish(byte[] data, string failure)
		{
			body = data;
			errorText = failure;
			finished = true;
		}

		private static string FileNameOf(string url)
		{
			Uri uri;
			string path = Uri.TryCreate(url, UriKind.Absolute, out uri) ? uri.AbsolutePath : url;
			path = Uri.UnescapeDataString(path ?? string.Empty);
			int slash = path.LastIndexOf('/');
			return slash >= 0 ? path.Substring(slash + 1) : path;
		}
	}
}
