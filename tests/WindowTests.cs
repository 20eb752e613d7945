/*
 * Tests two window components by loading a prefab, attaching the component, advancing the engine a
 * step at a time and tapping the close button, while a counter records how often the close
 * callback runs.
 */
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class WindowTests
{
	[Fact]
	public void OkWindowClosesOnceThroughItsButton()
	{
		Engine.Reset();
		var go = (GameObject)Object.Instantiate(Resources.Load("Tests/bonus_obtain_window"));
		var win = go.AddComponent<UnitReinforcementBonusObtainWindow>();
		int closed = 0;
		win.InitWindowInfo("HP+10%", () => closed++);
		Assert.Equal("HP+10%", win.m_txt_bonus_name.text);

		Engine.Step();	// Start: Init hooks the button, then the window allows closing
		UICamera.Tap(win.m_BtnClose.gameObject);
		// The second tap checks that the callback runs only once.
		UICamera.Tap(win.m_BtnClose.gameObject);
		Assert.Equal(1, closed);
		Engine.Step();
		// Unity's overloaded == reports a destroyed object as null.
		Assert.True(go == null);
	}

	[Fact]
	public void OkWindowIgnoresTheButtonUntilAllowed()
	{
		Engine.Reset();
		var go = (GameObject)Object.Instantiate(Resources.Load("Tests/ok_window"));
		var win = go.AddComponent<SimpleOKWindow>();
		int closed = 0;
		win.SetCloseMethod(() => closed++);
		// Nothing here allows closing, so the tap must leave the window open.
		Engine.Step();
		UICamera.Tap(win.m_BtnClose.gameObject);
		Engine.Step();
		Assert.Equal(0, closed);
		Assert.False(go == null);
	}
}
