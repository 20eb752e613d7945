/*
 * Plays one of three title voices at random, loading the cue sheet first.
 */
using UnityEngine;

public class TitleAnimVoiceEvent : MonoBehaviour
{
	public void PlayVoice()
	{
		if (VoiceManager.Load("voice_title_omega_cue_sheet"))
		{
			// Random.Range(0, 99) returns 0 to 98, and "% 3" maps that to index 0, 1 or 2 of
			// VOICE_LIST.
			VoiceManager.Play("voice_title_omega_cue_sheet", TitleMain.VOICE_LIST[Random.Range(0, 99) % 3]);
		}
	}
}
