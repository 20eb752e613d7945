using System;
using UnityEngine;

/// <summary>
/// Effects of one skill of a unit: the effects its motion events play by index, the hit effect
/// of each damage timing (indexed by SKILL_DAMAGE_TYPE) and the object the skill sends out.
/// </summary>
[Serializable]
public class SkillEffectData
{
	public EffectData[] effects;
	public GameObject[] hitPrefabs;
	public ObjectData objectData;
}
