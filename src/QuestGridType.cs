/// <summary>
/// Battle grid of a quest (the quest's grid code, 0 to 9; StageDataManager names the grid prefab of
/// each).
/// </summary>
public enum QuestGridType
{
	BasisAGrid = 0,
	BasisBGrid,
	BasisCGrid,
	BasisDGrid,
	BasisEGrid,
	BasisFGrid,
	BasisGGrid,
	BasisHGrid,
	BasisIGrid,
	OtherType,
}
