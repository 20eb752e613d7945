using System.Text;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class NetworkTests
{
	static void FreshServers()
	{
		Engine.Reset();
		NetworkContext.baseURL = "https://api.example/socialsv/";
		foreach (var type in new[] { ServerWebRequestFunctions.SERVER_TYPE.SIM, ServerWebRequestFunctions.SERVER_TYPE.CHAT })
		{
			var go = new GameObject("server_" + type);
			Assert.NotNull(go.AddComponent<ServerWebAccessControl>().Init(type, new ServerWebAccessControl.ConfigParam()));
		}
		new GameObject("facade").AddComponent<ServerWebRequestFacade>();
	}

	static ServerWebResponse Reply(ServerWebRequestFunctions funcs, string text)
	{
		ServerWebRequest req = funcs.ReqFactoryDelegate(null, null, null, null, funcs);
		req.stReturn = text;
		req.isDone = true;
		int handle = ServerWebRequestFacade.StartResponse(req);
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

		var refused = Reply(GameSellCardRequest.Create(null), "{\"res\":3,\"msg\":\"sold out\"}");
		var e = Assert.IsType<ServerWebResponseException>(refused.exception);
		Assert.Equal(3, e.res_code);
		Assert.Equal("sold out", e.Message);

		var badValue = Reply(GameSellCardRequest.Create(null), "{\"res\":x}");
		Assert.IsType<JSONFormatException>(badValue.exception);

		var lost = Reply(GameSellCardRequest.Create(null), "");
		Assert.IsType<JSONFormatException>(lost.exception);
	}
}
