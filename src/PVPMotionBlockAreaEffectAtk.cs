/// <summary>
/// PvP block area skill carried by its effect: held and struck as the front area skill, and the
/// held targets are also let go when the caster's motion ends its part.
/// </summary>
public class PVPMotionBlockAreaEffectAtk : PVPMotionFrontAreaAtk
{
    public PVPMotionBlockAreaEffectAtk(CharaBehavior cb) : base(cb)
    {
    }

    /// <summary>
    /// The caster's motion has ended its part: the held targets are let go.
    /// </summary>
    public void CharaMotionEnd()
    {
        ReleaseHitStop();
    }
}
