// Stand-in for the UniWeb plugin's HTTP.Request (the game ships part of that plugin's HTTP namespace
// in src/HTTP, but not its Request/Response): one HTTP call, started by Send and polled through isDone.
//
// The call goes out through System.Net.Http.HttpClient on a worker thread. Host names fixed in the
// game's URLs are resolved by the setting UNITY_HOST_MAP, as for WWW (see UnityEngine/HostMap.cs).
// Cookies: the static cookies container is sent with every request to its host and takes the
// Set-Cookie headers of every reply. Content-Length is always the length of bytes (a header set by the
// caller is not sent). connectTimeout (milliseconds, 0 = none) bounds the whole call. The engine's
// next frame waits for the call (Engine.Track), as for WWW. When the call
// fails before a reply arrives, exception holds the cause (the SocketException underneath where there
// is one) and response stays null; any reply, whatever its status, is a response.
using System;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace HTTP
{
	public class Request
	{
		private static readonly HttpClient client = new HttpClient(new HttpClientHandler { UseCookies = false, AllowAutoRedirect = true }) { Timeout = Timeout.InfiniteTimeSpan };

		public static CookieContainer cookies = new CookieContainer();

		public string method;
		public Uri uri;
		public byte[] bytes;
		public Headers headers = new Headers();
		public int connectTimeout;

		private readonly CancellationTokenSource cancel = new CancellationTokenSource();
		private volatile bool done;
		// the frame of Send: the call's end is seen from the next frame on (Engine.Track), never in
		// the same frame however fast the reply
		private int sentFrame;
		private volatile Response reply;
		private volatile Exception failure;

		public Request(string method, string uri)
		{
			this.method = method;
			this.uri = new Uri(uri);
		}

		public bool isDone
		{
			get { return done && UnityEngine.Time.frameCount > sentFrame; }
		}

		public Response response
		{
			get { return reply; }
		}

		public Exception exception
		{
			get { return failure; }
		}

		public void Send()
		{
			sentFrame = UnityEngine.Time.frameCount;
			string target = UnityEngine.HostMap.Apply(uri.AbsoluteUri);
			string cookieHeader = cookies.GetCookieHeader(uri);
			if (connectTimeout > 0)
			{
				cancel.CancelAfter(connectTimeout);
			}
			UnityEngine.Engine.Track(Task.Run(() => Run(target, cookieHeader)));
		}

		public void Abort()
		{
			cancel.Cancel();
		}

		private async Task Run(string target, string cookieHeader)
		{
			try
			{
				using (var message = new HttpRequestMessage(new HttpMethod(method), target))
				{
					if (bytes != null)
					{
						message.Content = new ByteArrayContent(bytes);
					}
					foreach (string name in headers.Keys)
					{
						if (string.Equals(name, "Content-Length", StringComparison.OrdinalIgnoreCase))
						{
							continue;
						}
						string value = headers.Get(name);
						if (!message.Headers.TryAddWithoutValidation(name, value) && message.Content != null)
						{
							message.Content.Headers.Remove(name);
							message.Content.Headers.TryAddWithoutValidation(name, value);
						}
					}
					if (!string.IsNullOrEmpty(cookieHeader))
					{
						message.Headers.TryAddWithoutValidation("Cookie", cookieHeader);
					}
					using (HttpResponseMessage answer = await client.SendAsync(message, cancel.Token).ConfigureAwait(false))
					{
						byte[] data = await answer.Content.ReadAsByteArrayAsync(cancel.Token).ConfigureAwait(false);
						var received = new Headers();
						foreach (var h in answer.Headers)
						{
							received.Set(h.Key, string.Join(", ", h.Value));
							if (string.Equals(h.Key, "Set-Cookie", StringComparison.OrdinalIgnoreCase))
							{
								foreach (string c in h.Value)
								{
									try
									{
										cookies.SetCookies(uri, c);
									}
									catch (CookieException)
									{
									}
								}
							}
						}
						foreach (var h in answer.Content.Headers)
						{
							received.Set(h.Key, string.Join(", ", h.Value));
						}
						reply = new Response((int)answer.StatusCode, answer.ReasonPhrase ?? string.Empty, received, data);
					}
				}
			}
			catch (Exception e)
			{
				if (e is OperationCanceledException && !cancel.IsCancellationRequested)
				{
					failure = new TimeoutException(e.Message);
				}
				else
				{
					Exception inner = e;
					while (inner.InnerException != null && !(inner is SocketException))
					{
						inner = inner.InnerException;
					}
					failure = (inner is SocketException) ? inner : e;
				}
			}
			finally
			{
				done = true;
			}
		}
	}
}
