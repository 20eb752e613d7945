/*
 * Checks ServerSimpleJSONAsync by running its parseAsync enumerator to the end and then reading
 * ResultDictionary and Exception: integers come back as long and decimals as float, all-string
 * mode keeps numbers as text, and malformed replies are stored in Exception.
 */
using System.Collections;
using System.Collections.Generic;
using Xunit;

[Collection("Engine")]
public class ServerSimpleJSONAsyncTests
{
	static ServerSimpleJSONAsync Parse(string text, bool allString)
	{
		var parser = new ServerSimpleJSONAsync(text, allString);
		IEnumerator it = parser.parseAsync();
		// The tests read the results only after this loop has run the enumerator to its end.
		while (it.MoveNext()) { }
		return parser;
	}

	[Fact]
	public void ParsesAServerReplyIntoDictionaries()
	{
		var p = Parse("{\"res\": 0,\r\n \"user\": {\"name\": \"A\\\"b\", \"lv\": -12},\n \"list\": [1, 2.5, true, null, \"x\"]}", false);
		Assert.Null(p.Exception);
		var d = p.ResultDictionary;
		Assert.Equal(0L, d["res"]);
		var user = (Dictionary<string, object>)d["user"];
		Assert.Equal("A\"b", user["name"]);
		Assert.Equal(-12L, user["lv"]);
		var list = (List<object>)d["list"];
		// The list keeps its order and its nulls, so 1 becomes 1L and 2.5 becomes 2.5f.
		Assert.Equal(new object[] { 1L, 2.5f, true, null, "x" }, list.ToArray());
	}

	[Fact]
	public void AllStringModeKeepsNumbersAsText()
	{
		var d = Parse("{\"gold\":120,\"rate\":0.5}", true).ResultDictionary;
		Assert.Equal("120", d["gold"]);
		Assert.Equal("0.5", d["rate"]);
	}

	[Fact]
	public void MalformedRepliesAreRecordedNotThrown()
	{
		var notObject = Parse("oops", true);
		Assert.Null(notObject.ResultDictionary);
		Assert.Equal(16, Assert.IsType<JSONFormatException>(notObject.Exception).ErrorCode);

		var noColon = Parse("{\"a\" 1}", true);
		Assert.Equal(18, Assert.IsType<JSONFormatException>(noColon.Exception).ErrorCode);

		// Empty text throws in the constructor rather than being stored in Exception.
		Assert.Throws<JSONFormatException>(() => new ServerSimpleJSONAsync("", true));
	}
}
