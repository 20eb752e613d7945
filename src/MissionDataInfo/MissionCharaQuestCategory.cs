/*
 * A value type that groups five strings and an integer icon, all set at once by its constructor.
 */
namespace MissionDataInfo
{
    public struct MissionCharaQuestCategory
    {
        public string robot;
        public string pilot;
        public string weapon;
        public string story;
        public string campaign;
        public int icon;

        /// <summary>
        /// Copies each argument into the field of the same name; a default instance has null
        /// strings and an icon of 0.
        /// </summary>
        public MissionCharaQuestCategory(string robot, string pilot, string weapon, string story, string campaign, int icon)
        {
            this.robot = robot;
            this.pilot = pilot;
            this.weapon = weapon;
            this.story = story;
            this.campaign = campaign;
            this.icon = icon;
        }
    }
}
