namespace DataStruct
{
	/// <summary>
	/// Kind of a numeric ID, as IDTypeUtility.GetIDType reads it from the ID's length and leading
	/// digit.
	/// </summary>
	public enum IDType
	{
		Unknown,
		Unit,
		Captain,
		Support,
		Reinforce,
		PilotElement,
		Pilot,
		Weapon,
		Material,
		PowerUpParts,
		Item,
		PilotMind,
		PilotAbility,
		LeaderSkill,
		Finish,
		MachineAbility,
		CaptainSkill,
		SupportAbility,
		MapchipKind,
		FullCustomBonus,
		UnitAttribute,
		Stage,
		MapchipSet,
		Prefab,
		MultiBoss
	}
}
