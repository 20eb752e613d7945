/// <summary>
/// The chip a ring trader offer (SSvRingList.type) is paid with. Nothing in the code fixes the
/// numbers: they follow the order in which GameRingResponse lists the chips (schip, echip, rchip,
/// kchip, spchip), counted from 0.
/// </summary>
public enum SSCpProductDataType
{
	SChip,
	TouhaChip,
	RaidChip,
	KourinChip,
	SpecialChip,
}
