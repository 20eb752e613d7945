/// <summary>
/// Mode of the PvP formation screen (PvpFormationPanel), the "type" its callers pass: 1 choosing the
/// party to attack an enemy with (PvPMenuController, SectionArena.Corps.PLAYER), 2 editing the own
/// defence (user_id -1), 3 a defence log or revenge (SectionArena.Corps.LOG), 4 editing the guild
/// defence (SectionArena.Corps.EDIT_DEFENSE).
/// </summary>
public enum SCENE_MODE
{
	ENEMY_SELECT_MODE = 1,
	ALLY_SELECT_MODE = 2,
	LOG_DEFENSE_MODE = 3,
	LOG_GUILD_DEFENSE_MODE = 4,
}
