using System.Collections.Generic;
using Battle.Effect;
using UnityEngine;

/// <summary>
/// PvP shooting skill: fires the skill's bullet at the target; the bullet strikes the units of
/// the skill's targets on its line (BulletBehavior).
/// </summary>
public class PVPMotionShootAtk
{
    private CharaBehavior cb;

    public PVPMotionShootAtk(CharaBehavior cb)
    {
        this.cb = cb;
    }

    /// <summary>
    /// Fires the bullet; false, as the shot is done.
    /// </summary>
    public bool Attack(CharaBehavior target)
    {
        ObjectInstance<BulletBehavior> op = cb.InstantiateSkillObject<BulletBehavior>();
        if (op != null)
        {
            Vector3 pos = op.HasLocator ? op.Locator.position : cb._transform.position;
            op.Behavior.Initialize(cb, pos, eDamageType.Skill, target);
        }
        return false;
    }

    public void End()
    {
    }
}
