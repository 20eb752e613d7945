/// <summary>
/// The helper unit that attacks with a PvP party (PVPPlayerManager.ShowHelpAttacker): the unit,
/// and the rate its damage is multiplied by (PVPDamageManager).
/// </summary>
public class PVPHelpAttackManager
{
	private static PVPHelpAttackManager inst = null;

	public static PVPHelpAttackManager Inst
	{
		get { return inst; }
	}

	public CharaBehavior Chara { get; private set; }

	public float DamageRate { get; private set; }

	public PVPHelpAttackManager(CharaBehavior chara, float damageRate)
	{
		Chara = chara;
		DamageRate = damageRate;
		// The last manager made becomes the instance, as the battleship attack managers do.
		inst = this;
	}

	public void Destroy()
	{
		if (inst == this)
		{
			inst = null;
		}
	}
}
