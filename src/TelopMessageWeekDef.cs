/// <summary>
/// SSvTelopMessageBaseData の曜日の定義
/// 0-日 1-月 2-火 3-水 4-木 5-金 6-土
/// </summary>
public enum TelopMessageWeekDef
{
	SUN = 0,
	MON = 1,
	TUE = 2,
	WED = 3,
	THU = 4,
	FRI = 5,
	SAT = 6,
}
