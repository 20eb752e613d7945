/// <summary>
/// 待機フレーム
/// </summary>
public class exWait : baseBehavior
{
    public exWait(CharaBehavior chr, float addCount = 0.0f) : base(chr)
    {
        //待機状態
        mode = eBehaviorMode.exWait;

        _chara._animInfo.SetState(eCharaState.Wait);
        _chara._meshInfo.HideAllMeshes();
    }

    /// <summary>
    /// Always returns false, so it never reports completion. The meshes stay hidden as the
    /// constructor set them.
    /// </summary>
    public override bool Execute()
    {
        return false;
    }
}
