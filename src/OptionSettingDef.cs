/// <summary>
/// Defines two push-option codes, 1 and 2; no code uses zero.
/// </summary>
public class OptionSettingDef
{
	public const int PUSH_AP_FULL_RECOVER = 1;

	public const int PUSH_BP_FULL_RECOVER = 2;
}
