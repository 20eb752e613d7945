namespace Drama
{
    public partial class DramaSceneMain
    {
        /// <summary>
        /// When a quest's drama plays (SSvDramaBaseData.timing). The numbers are those the battle
        /// passes to BattleStoryManager.Start: 0 before the battle (EnemyManager.PlayBeforeStory),
        /// 1 at the end episode (BattleManager), 2 once the last wave is cleared (EnemyManager).
        /// </summary>
        public enum Timing
        {
            START = 0,
            END = 1,
            DEF = 2,
        }
    }
}
