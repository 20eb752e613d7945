using System;

/// <summary>
/// The enemy's guardian in a PvP wave (PVPEnemyManager builds it): the unit, which takes its own
/// turns on the turn gauge (PVPTurnManager), and its turn (PVPEnemyManager.ShowGuardinTime).
/// </summary>
public class PVPGuardianAction
{
	private static PVPGuardianAction inst = null;

	/// <summary>
	/// The guardian of the current wave; without one, an empty action whose GuardianUnit is null.
	/// </summary>
	public static PVPGuardianAction Inst
	{
		get
		{
			if (inst == null)
			{
				inst = new PVPGuardianAction(null);
			}
			return inst;
		}
	}

	public CharaBehavior GuardianUnit { get; private set; }

	public PVPGuardianAction(CharaBehavior guardian)
	{
		GuardianUnit = guardian;
		// The last guardian made becomes the instance, as the battleship attack managers do.
		inst = this;
	}

	/// <summary>
	/// Drops the wave's guardian.
	/// </summary>
	public static void Clear()
	{
		inst = null;
	}

	/// <summary>
	/// The guardian's turn: it comes onto the field for a normal attack; endAction gets the guardian when it has finished, or
	/// runs at once when there is no guardian standing.
	/// </summary>
	public void Exec(Action<CharaBehavior> endAction)
	{
		if (GuardianUnit == null || !GuardianUnit.IsAlive())
		{
			if (endAction != null)
			{
				endAction(GuardianUnit);
			}
			return;
		}
		CharaBehavior guardian = GuardianUnit;
		guardian.SetActive(true);
		guardian.pvpCharaAction.Start(PvPCharaAction.AttackType.NORMAL, null, null, (isFinished) =>
		{
			guardian.SetActive(false);
			if (endAction != null)
			{
				endAction(GuardianUnit);
			}
		});
	}
}
