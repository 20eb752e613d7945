/*
 * Checks the request and reply path of the network layer. A request function set builds a form
 * request, and the facade turns a finished request's reply text into a typed response or an
 * exception. The access manager drives real HTTP calls, including its retry dialog. FreshServers
 * resets the shared engine and rebuilds the SIM and CHAT controls and the facade, so every test
 * that routes a reply calls it first, directly or through Serve. Replies are either set by hand
 * (Reply) or served in order by a local HttpListener (Serve), and the engine is stepped until the
 * callbacks arrive.
 */
using System.Collections.Generic;
using System.Net;
using System.Reflection;
using System.Text;
using UnityEngine;
using Xunit;

/// <summary>
/// Tests in the Engine collection run one at a time, since they all reset and step the same static
/// engine and share static dialog state.
/// </summary>
[Collection("Engine")]
public class NetworkTests
{
	static void FreshServers()
	{
		Engine.Reset();
		// Set after Reset so the request factories build their URLs on this base; Serve overwrites
		// it afterwards with the listener's address.
		NetworkContext.baseURL = "https://api.example/socialsv/";
		foreach (var type in new[] { ServerWebRequestFunctions.SERVER_TYPE.SIM, ServerWebRequestFunctions.SERVER_TYPE.CHAT })
		{
			var go = new GameObject("server_" + type);
			// A null from Init fails the test here, before any request can be routed to a server
			// type that has no control.
			Assert.NotNull(go.AddComponent<ServerWebAccessControl>().Init(type, new ServerWebAccessControl.ConfigParam()));
		}
		new GameObject("facade").AddComponent<ServerWebRequestFacade>();
	}

	static ServerWebResponse Reply(ServerWebRequestFunctions funcs, string text)
	{
		// The factory gets nulls, so only funcs shapes the request; the reply text and the done
		// flag are then set by hand in place of a network call.
		ServerWebRequest req = funcs.ReqFactoryDelegate(null, null, null, null, funcs);
		req.stReturn = text;
		req.isDone = true;
		int handle = ServerWebRequestFacade.StartResponse(req);
		// One engine step is enough for the facade to parse a done request; GetResponse reads the
		// result back by the handle StartResponse returned.
		Engine.Step();
		return ServerWebRequestFacade.GetResponse(handle);
	}

	[Fact]
	public void RequestFactoryCarriesFormFieldsToItsUrl()
	{
		NetworkContext.baseURL = "https://api.example/socialsv/";
		var funcs = GameSellCardRequest.Create(new long[] { 4, 4, 9 });
		ServerWebRequest req = funcs.ReqFactoryDelegate(null, null, null, null, funcs);
		Assert.Equal("https://api.example/socialsv/game/SellCard.do", req.stURL);
		// Each id becomes its own c field, in order, and duplicates are kept: {4, 4, 9} gives
		// c=4&c=4&c=9.
		Assert.Equal("c=4&c=4&c=9", Encoding.UTF8.GetString(req.oWWWForm.data));
		Assert.Equal(ServerWebRequestFunctions.SERVER_TYPE.SIM, req.ServerType);
		Assert.Equal(ServerWebRequest.Phase.WaitResponse, req.phase);
	}

	[Fact]
	public void FacadeParsesReplyIntoItsResponse()
	{
		FreshServers();
		var res = Assert.IsType<GameSellCardResponse>(Reply(GameSellCardRequest.Create(new long[] { 1 }), "{\"res\":0,\"get_gold\":5,\"after_gold\":105}"));
		Assert.Null(res.exception);
		Assert.True(res.IsSuccess());
		Assert.Equal(5, res.get_gold);
		Assert.Equal(105, res.after_gold);
	}

	[Fact]
	public void BadRepliesEndInTheResponsesException()
	{
		FreshServers();
		var broken = Reply(GameSellCardRequest.Create(null), "oops");
		Assert.IsType<JSONFormatException>(broken.exception);
		Assert.False(broken.IsSuccess());

		// A well-formed reply with a nonzero res is not a format error: its res becomes res_code
		// and its msg becomes the exception's Message.
		var refused = Reply(GameSellCardRequest.Create(null), "{\"res\":3,\"msg\":\"sold out\"}");
		var e = Assert.IsType<ServerWebResponseException>(refused.exception);
		Assert.Equal(3, e.res_code);
		Assert.Equal("sold out", e.Message);

		var badValue = Reply(GameSellCardRequest.Create(null), "{\"res\":x}");
		Assert.IsType<JSONFormatException>(badValue.exception);

		// An empty reply counts as malformed JSON, the same as text that is not JSON at all.
		var lost = Reply(GameSellCardRequest.Create(null), "");
		Assert.IsType<JSONFormatException>(lost.exception);
	}

	// The request manager of SIM (and the CHAT control every reply sets) against a server on 127.0.0.1 that answers each call with the next
	// of `replies`.
	static HttpListener Serve(params string[] replies)
	{
		int port = GameRun.FreePort();
		var listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		// The background task answers exactly replies.Length calls, in order, and then stops, so a
		// further call would get no answer.
		System.Threading.Tasks.Task.Run(() =>
		{
			foreach (string reply in replies)
			{
				HttpListenerContext call = listener.GetContext();
				byte[] body = Encoding.UTF8.GetBytes(reply);
				call.Response.OutputStream.Write(body, 0, body.Length);
				call.Response.Close();
			}
		});
		// FreshServers must come first, because it writes baseURL itself; the local address has to
		// be set after it.
		FreshServers();
		NetworkContext.baseURL = "http://127.0.0.1:" + port + "/";
		var go = GameObject.Find("server_SIM");
		Assert.NotNull(go.AddComponent<ServerWebAccessManager>().Init(ServerWebRequestFunctions.SERVER_TYPE.SIM, go.GetComponent<ServerWebAccessControl>(), new ServerWebAccessManager.ConfigParam()));
		return listener;
	}

	static void StepUntil(System.Func<bool> done)
	{
		// Gives up after 600 steps without failing; a callback that never came shows up in the
		// asserts that follow.
		for (int i = 0; i < 600 && !done(); i++)
		{
			Engine.Step();
		}
	}

	[Fact]
	public void SuccessAfterAFatalRetryableErrorReachesItsCaller()
	{
		using (Serve("{\"res\":10,\"state\":1}", "{\"res\":0,\"get_gold\":5,\"after_gold\":105}"))
		{
			// The static switch keeps the fatal res 10 error from opening its dialog. It is
			// restored in finally so that later tests in the collection get the dialog back.
			NetworkExceptionDialog.Disabled = true;
			try
			{
				var results = new List<bool>();
				new ConnectBase().Request(GameSellCardRequest.Create(new long[] { 1 }), (ok, r) => results.Add(ok), false);
				StepUntil(() => results.Count == 1);
				new ConnectBase().Request(GameSellCardRequest.Create(new long[] { 1 }), (ok, r) => results.Add(ok), false);
				StepUntil(() => results.Count == 2);
				// res 10 with state 1 fails the first request outright, reported as false; the
				// second request gets the next reply, res 0, reported as true.
				Assert.Equal(new[] { false, true }, results);
			}
			finally
			{
				NetworkExceptionDialog.Disabled = false;
			}
		}
	}

	[Fact]
	public void RetryOfARequestAbortedUnderItsDialogDoesNothing()
	{
		using (Serve("{\"res\":10}", "{\"res\":0,\"get_gold\":5,\"after_gold\":105}"))
		{
			// a dialog already showing: the retry dialog waits in the queue, where its close is taken
			FieldInfo opened = typeof(ErrorDialogManager).GetField("m_Opened", BindingFlags.NonPublic | BindingFlags.Static);
			var queue = (Queue<ErrorDialogManager.Data>)typeof(ErrorDialogManager).GetField("m_RequestQueue", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
			// With m_Opened set, the manager acts as if a dialog were already open, so the retry
			// dialog for the res 10 reply waits in m_RequestQueue instead of showing.
			opened.SetValue(null, true);
			try
			{
				var first = new ConnectBase();
				first.Request(GameSellCardRequest.Create(new long[] { 1 }), (ok, r) => Assert.Fail("aborted"), false);
				StepUntil(() => queue.Count == 1);
				Engine.Step();
				ErrorDialogManager.Data retry = queue.Peek();
				// The request is aborted while its retry dialog still waits in the queue; its
				// callback fails the test if it is ever called.
				first.Abort();

				var results = new List<bool>();
				new ConnectBase().Request(GameSellCardRequest.Create(new long[] { 1 }), (ok, r) => results.Add(ok), false);
				StepUntil(() => results.Count == 1);
				// Closing the queued retry dialog after the abort must neither resend the first
				// request nor call its callback: results stay [true] and the SIM manager is left
				// not connecting.
				retry.closed();
				Engine.Step();
				Assert.Equal(new[] { true }, results);
				Assert.False(ServerWebAccessManager.Instance(ServerWebRequestFunctions.SERVER_TYPE.SIM).IsConnecting);
			}
			finally
			{
				// Both static fields are put back, since the other tests in the collection share
				// them.
				opened.SetValue(null, false);
				queue.Clear();
			}
		}
	}
}
