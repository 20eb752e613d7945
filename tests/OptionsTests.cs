using Xunit;

// The account and options group: my page's option button, the option list and the scenes it leads
// to, driven as the README's command line does.
public class OptionsTests
{
	const string Options = "tap " + GameRun.Root + "/panel_my_page/optionBtn;wait 5;";
	const string System = Options + "tap " + GameRun.Root + "/panel_option_list/SysBtn;wait 5;";
	const string Switches = GameRun.Root + "/panel_system_options/";

	[Fact]
	public void OptionListShowsItsMenu()
	{
		using (GameRun run = new GameRun())
		{
			string s = run.Play(GameRun.MyPage + Options + "show");
			Assert.Contains("title label=\"OPTION_TITLE\"", s);
			Assert.Contains("SysBtn", s);
			Assert.Contains("NameBtn", s);
			Assert.Contains("IdBtn", s);
		}
	}

	[Fact]
	public void SystemOptionsKeepTheChangedSwitchesForTheNextStart()
	{
		using (GameRun run = new GameRun())
		{
			string first = run.Play(GameRun.MyPage + System + "tap " + Switches + "m_toggle_switch_push_bp;tap " + Switches + "m_toggle_switch_chat;tap " + Switches + "topMenuParent/panel_top_bar(Clone)/backBtn;wait 5;show");
			Assert.Contains("title label=\"OPTION_TITLE\"", first);
			Assert.Contains("\"PUSH_BP_FULL_RECOVER\": 0", run.Saved);
			Assert.Contains("\"PUSH_AP_FULL_RECOVER\": 1", run.Saved);

			string second = run.Play(GameRun.Login + System + "show");
			const string Off = "\n          elements_0\n            widget color=RGBA(0.500, 0.500, 0.500, 1.000)\n";
			Assert.Contains("m_toggle_switch_push_bp" + Off, second);
			Assert.Contains("m_toggle_switch_chat" + Off, second);
			Assert.DoesNotContain("m_toggle_switch_push_ap" + Off, second);
		}
	}
}
