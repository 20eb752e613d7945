/*
 * Plays a story script while every unit is held in stop state. The script comes either from a text
 * resource, with the log button off, or from drama data for a quest and wave, with the log button
 * on. Prepare turns each literal backslash-n pair into a line break and starts the story only if
 * the text is not empty. Update stops all units again each frame, and the step ends when the story
 * manager reports that nothing is playing.
 */
using Battle.Tutorial.UI;
using UnityEngine;

namespace Battle.Tutorial.Internal
{
	public class BTSEpisodePlay : BTSBase
	{
		private string storyText = string.Empty;
        private bool logButtonEnable = false;

		public BTSEpisodePlay(string episodeFilePath)
		{
            TextAsset ta = ResourceLoader.Load(episodeFilePath) as TextAsset;
            storyText = ta.text;
			isPlayable = false;
            logButtonEnable = false;
		}

        public BTSEpisodePlay(int qID, int waveID)
        {
            var d = DataContext.GetDramaBaseData(qID, waveID);
            storyText = d.story;
            isPlayable = false;
            logButtonEnable = true;
        }

		override public void Prepare()
		{
			CharaManager.AllChara().ReadonlyForEach((CharaBehavior chara) => { chara._animInfo.ChangeStopState(true); });

			if(storyText != string.Empty)
			{
				storyText = storyText.Replace("\\n", "\n");
				Manager.enemy.StoryManager.Start( storyText , logButtonEnable);
			}
		}

		override public bool Update()
		{
			CharaManager.AllChara().ReadonlyForEach((CharaBehavior chara) => { chara._animInfo.ChangeStopState(true); });
			return Manager.enemy.IsStoryPlaying == false;
		}
	}
}
