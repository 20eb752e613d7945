/*
 * Serializable pair of an AbilityEffect and a locator Transform, editable through Unity's
 * serializer.
 */
using UnityEngine;

[System.Serializable]
public class AbilityEffectData
{
	public AbilityEffect abilityEffect;
	public Transform locator;
}
