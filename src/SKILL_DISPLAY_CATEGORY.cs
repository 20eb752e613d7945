/// <summary>
/// What a got-ability notice is shown for; SkillNotice.ShowGetAbility reads it where a pilot chip
/// id goes, so an unlocked card's notice names no pilot chip (0).
/// </summary>
public enum SKILL_DISPLAY_CATEGORY
{
	UNLOCK_CARD = 0,
}
