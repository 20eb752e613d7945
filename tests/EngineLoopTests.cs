using UnityEngine;
using Xunit;

// The tests that run the engine stand-in and the game's statics in this process share them, so they
// run one at a time, after the others; the tests that start the game and the server stand-in as
// programs (GameRun) run side by side, each with its own port and folder.
[CollectionDefinition("Engine", DisableParallelization = true)]
public class EngineCollection
{
}

[Collection("Engine")]
public class EngineLoopTests
{
	static GameObject NewFade()
	{
		Engine.Reset();
		var go = new GameObject("fade");
		go.AddComponent<UISprite>();
		go.AddComponent<BoxCollider>();
		go.AddComponent<Fade>();
		return go;
	}

	[Fact]
	public void DelayedFadeRunsThroughCoroutineAndUpdate()
	{
		var go = NewFade();
		Fade.SetColor(Color.black);
		Fade.Start(Color.clear, 0.5f, 0.5f);
		Assert.True(go.GetComponent<BoxCollider>().enabled);

		Engine.Run(0.4f);	// still waiting out the delay
		Assert.False(Fade.IsDone);
		Assert.Equal(1f, Fade.GetAlpha());

		Engine.Run(0.4f);	// fading
		Assert.False(Fade.IsDone);
		Assert.InRange(Fade.GetAlpha(), 0.02f, 0.99f);

		Engine.Run(0.3f);
		Assert.True(Fade.IsDone);
		Assert.False(go.GetComponent<UISprite>().enabled);
		Assert.False(go.GetComponent<BoxCollider>().enabled);
	}

	[Fact]
	public void SecondSingletonDestroysItselfAtFrameEnd()
	{
		var first = NewFade();
		var second = new GameObject("fade2");
		second.AddComponent<UISprite>();
		second.AddComponent<BoxCollider>();
		second.AddComponent<Fade>();
		Engine.Step();
		Assert.True(second == null);
		Assert.Same(first.GetComponent<Fade>(), SingletonBase<Fade>.Instance);
		Engine.Reset();
		Assert.Null(SingletonBase<Fade>.Instance);
	}

	[Fact]
	public void DownloadOfAFileAbsentFromTheBundleDataStillFinishes()
	{
		Engine.Reset();
		ABD.Clear();
		SimpleDownloader.Control.State? result = null;
		SimpleDownloader.Manager.DownloadFile("Assets/Design/Movie/absent.usm", state => result = state, true);
		Assert.Equal(SimpleDownloader.Control.State.SUCCESS, result);
		Assert.True(SimpleDownloader.Control.IsComplete);
	}
}
