using UnityEngine;

/// <summary>
/// Ability effect placed on a unit (from its AbilityData): holds the ability barrier effects under
/// it and plays their hit or break effect at the unit's locator.
/// </summary>
public class AbilityEffect : MonoBehaviour
{
	private AbilityBarrier[] _barriers;

	public void Initialize(CharaBehavior chara, Transform locator)
	{
		_barriers = GetComponentsInChildren<AbilityBarrier>(true);
		foreach (AbilityBarrier barrier in _barriers)
		{
			barrier.Initialize(chara, locator);
		}
	}

	public void PlayBarrierHitEffect()
	{
		if (_barriers == null)
		{
			return;
		}
		foreach (AbilityBarrier barrier in _barriers)
		{
			barrier.PlayHitEffect();
		}
	}

	public void PlayBarrierBreakEffect()
	{
		if (_barriers == null)
		{
			return;
		}
		foreach (AbilityBarrier barrier in _barriers)
		{
			barrier.PlayBreakEffect();
		}
	}
}
