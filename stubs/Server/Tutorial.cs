// The game server's stand-in: the tutorial's calls (src/Tutorial/TutorialManager.cs). The player's
// tutorial_seq is the step the game resumes at (TutorialManager.startSubStep; 13: done). Leaving a
// step posts that step (game/Tutorial.do), so the next one is saved; the skip (game/TutorialSkip.do)
// saves the first step of the next skip area (TutorialManager's m_dicStepArea).
using System.Collections.Generic;

public static class Tutorial
{
	// The first step of each skip area, in order; the name input's area has no step of its own.
	private static readonly int[] AreaStarts = { 0, 3, 4, 5, 10, 11, 12 };

	public static Dictionary<string, object> Call(string call, Player player, Dictionary<string, string> form, Players players)
	{
		switch (call)
		{
		case "game/Tutorial.do":
			// GameTutorialResponse: the step saved, and no offers
			player.tutorial_seq = System.Math.Min(GameCalls.Number(form, "step") + 1, 13);
			break;
		case "game/TutorialSkip.do":
			// GameTutorialSkipResponse: the step saved
			foreach (int start in AreaStarts)
			{
				if (start > player.tutorial_seq)
				{
					player.tutorial_seq = start;
					break;
				}
			}
			break;
		default:
			return null;
		}
		players.Save();
		Dictionary<string, object> reply = GameCalls.Ok();
		reply["step"] = player.tutorial_seq;
		reply["offer_ids"] = new long[0];
		return reply;
	}
}
