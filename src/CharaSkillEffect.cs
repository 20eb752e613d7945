using System.Collections.Generic;
using UnityEngine;
using Battle.Effect;

/// <summary>
/// Plays and stops the skill effects of a unit: the effects of its skill (or of its combination
/// skill while one runs), by the index the motion events give.
/// </summary>
public class CharaSkillEffect
{
	private CharaBehavior _chara;
	private List<KeyValuePair<int, EffectParam>> _playing = new List<KeyValuePair<int, EffectParam>>();

	public CharaSkillEffect(CharaBehavior chara)
	{
		_chara = chara;
	}

	private SkillEffectData CurrentSkillEffect
	{
		get
		{
			if (_chara._battleParamInfo != null && _chara._battleParamInfo.IsStartCombiSkill)
			{
				return _chara._skillEffectCombi;
			}
			return _chara._skillEffect;
		}
	}

	/// <summary>
	/// Plays the skill effect of the index at its locator; a charge effect (isCharge) is not
	/// released when it ends but stays until stopped. Null when the index has no effect.
	/// </summary>
	public GameObject InstantiateSkillEffect(int effectIndex, bool isCharge)
	{
		SkillEffectData data = CurrentSkillEffect;
		if (data == null || data.effects == null || effectIndex < 0 || data.effects.Length <= effectIndex)
		{
			return null;
		}
		GameObject obj = EffectParamManager.InstantiateAndExec(data.effects[effectIndex], _chara, isCharge);
		if (obj != null)
		{
			EffectParam param = obj.GetComponent<EffectParam>();
			if (param != null)
			{
				_playing.Add(new KeyValuePair<int, EffectParam>(effectIndex, param));
			}
		}
		return obj;
	}

	/// <summary>
	/// Stops the effects played from the index that still run.
	/// </summary>
	public void StopSkillEffect(int effectIndex)
	{
		for (int i = _playing.Count - 1; i >= 0; --i)
		{
			if (_playing[i].Key == effectIndex)
			{
				Stop(_playing[i].Value);
				_playing.RemoveAt(i);
			}
		}
	}

	public void StopSkillEffectAll()
	{
		foreach (KeyValuePair<int, EffectParam> pair in _playing)
		{
			Stop(pair.Value);
		}
		_playing.Clear();
	}

	/// <summary>
	/// True when the effect object of this name is one of the unit's skill effects.
	/// </summary>
	public bool IsSkillEffect(string effectName)
	{
		return Contains(_chara._skillEffect, effectName) || Contains(_chara._skillEffectCombi, effectName);
	}

	private static bool Contains(SkillEffectData data, string effectName)
	{
		if (data == null || data.effects == null || string.IsNullOrEmpty(effectName))
		{
			return false;
		}
		foreach (EffectData effect in data.effects)
		{
			if (effect != null && effect.prefab != null && effect.prefab.name == effectName)
			{
				return true;
			}
		}
		return false;
	}

	private static void Stop(EffectParam param)
	{
		if (param != null && param.IsInUse)
		{
			EffectManager.Release(param);
		}
	}
}
