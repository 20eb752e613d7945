
/// <summary>
/// キャラクターモーション拡張メソッド
/// </summary>
public static class CharaStateExtensions
{
    /// <summary>
    /// モーション
    /// </summary>
    /// <param name="state">ステート</param>
    /// <param name="motionName">モーション名一括定義インスタンス</param>
    /// <returns>モーション名</returns>
    public static string ToMotionName(this eCharaState state, MotionName motionName)
    {
        // A state not listed in the switch below keeps this empty string. The space replacement
        // leaves an empty string unchanged.
        string motionNameText = string.Empty;
        // Each listed state copies the motionName field with the same name. Nothing is checked or
        // rewritten at this step.
        switch (state)
        {
            case eCharaState.Walk:
                motionNameText = motionName.Walk;
                break;
            case eCharaState.Wait:
                motionNameText = motionName.Wait;
                break;
            case eCharaState.Attack:
                motionNameText = motionName.Attack;
                break;
            case eCharaState.SpAttack:
                motionNameText = motionName.SpAttack;
                break;
            case eCharaState.Shot:
                motionNameText = motionName.Shot;
                break;
            case eCharaState.SpShot:
                motionNameText = motionName.SpShot;
                break;
            case eCharaState.Guard:
                motionNameText = motionName.Guard;
                break;
            case eCharaState.Stun:
                motionNameText = motionName.Stun;
                break;
            case eCharaState.DamageS:
                motionNameText = motionName.DamageS;
                break;
            case eCharaState.DamageL:
                motionNameText = motionName.DamageL;
                break;
            case eCharaState.Dead:
                motionNameText = motionName.Dead;
                break;
            case eCharaState.Win:
                motionNameText = motionName.Win;
                break;
            case eCharaState.Skill:
                motionNameText = motionName.Skill;
                break;
            case eCharaState.Combi:
                motionNameText = motionName.Combi;
                break;
            case eCharaState.Avoid:
                motionNameText = motionName.Avoid;
                break;
        }
        
		// On space stages, only Walk and Wait are remapped. Every occurrence of "_land_" is
		// replaced with "_space_", so "x_land_walk" becomes "x_space_walk". A null Walk or Wait
		// field would throw here, because Replace is called on it.
		if (Stage.StageDataManager.IsSpace)
		{
			switch (state)
			{
			// 空符号追加
			case eCharaState.Walk:
			// Walk falls through to this case, so both states share the same replacement. All
			// other states keep their land names.
			case eCharaState.Wait:
				motionNameText = motionNameText.Replace("_land_", "_space_");
				break;
			}
		}
		return motionNameText;
    }
}
