/*
 * Spawns pooled effects through EffectManager, places them according to their EffectParam
 * transform flags, and records the EffectParams in one shared static list so they can be paused
 * and resumed together. The InstantiateAndExec overloads take effect data, a path or a prefab, and
 * all of them end in ExecEffect. InstantiateObject registers a pooled object only if it carries
 * the requested behaviour. PauseEffects and PlayEffects walk the list backwards, dropping null or
 * no-longer-in-use entries as they go.
 */
using Battle;
using Battle.Effect;
using System.Collections.Generic;
using UnityEngine;

public class EffectParamManager
{
	/// <summary>
	/// Shared by all callers; entries are pruned only inside PauseEffects and PlayEffects.
	/// </summary>
	private static List<EffectParam> playEffectList = new List<EffectParam>();

	private void Awake()
	{
		playEffectList.Clear();
	}

	public static GameObject InstantiateAndExec(EffectData effectData, CharaBehavior parentChara = null, bool dontDestroyOnEnd = false)
	{
		if (effectData == null)
		{
			return null;
		}
		return InstantiateAndExec(effectData.prefab, effectData.locator.position, effectData.locator, parentChara, dontDestroyOnEnd);
	}

	/// <summary>
	/// Returns null for a null or empty path, or when the pool returns nothing; otherwise the
	/// returned object has already been positioned and registered.
	/// </summary>
	public static GameObject InstantiateAndExec(string effectPrefabPath, Vector3 globalPosition, Transform parentTransform = null, CharaBehavior parentChara = null, bool dontDestroyOnEnd = false, float offset = 0f)
	{
		if (effectPrefabPath.IsNullOrEmpty())
		{
			return null;
		}
		EffectParam effectParam = EffectManager.Take(effectPrefabPath);
		if (effectParam == null)
		{
			return null;
		}
		ExecEffect(effectParam.gameObject, globalPosition, parentTransform, parentChara, dontDestroyOnEnd, offset);
		return effectParam.gameObject;
	}

	public static GameObject InstantiateAndExec(GameObject effectPrefab, Vector3 globalPosition, Transform parentTransform = null, CharaBehavior parentChara = null, bool dontDestroyOnEnd = false)
	{
		EffectParam effectParam = EffectManager.Take(effectPrefab);
		if (effectParam == null)
		{
			return null;
		}
		ExecEffect(effectParam.gameObject, globalPosition, parentTransform, parentChara, dontDestroyOnEnd);
		return effectParam.gameObject;
	}

	/// <summary>
	/// Moves the object under the global effect root and sets its world position; the placement
	/// flags may then override that position. The branches apply in this order and exclude each
	/// other: IsTransformChildren parents the object to parentTransform with a reset local
	/// transform, the Transform*Only flags copy rotation, lossy scale or position from
	/// parentTransform, and otherwise the other *Only flags copy from the character's body
	/// transform.
	/// </summary>
	public static void ExecEffect(GameObject effectObject, Vector3 globalPosition, Transform parentTransform = null, CharaBehavior parentChara = null, bool dontDestroyOnEnd = false, float offset = 0f)
	{
		if (effectObject == null)
		{
			return;
		}
		EffectManager.PutIntoEffectGlobal(effectObject);
		effectObject.transform.position = globalPosition;
		EffectParam effectParam = effectObject.GetComponent<EffectParam>();
		if (effectParam != null)
		{
			effectParam.Initialize(parentChara, !dontDestroyOnEnd, parentTransform, offset);
			if (effectParam.IsTransformChildren)
			{
				effectObject.SetParent(parentTransform);
				effectObject.ResetLocalTransform();
			}
			else if (effectParam.IsTransformPositionOnly || effectParam.IsTransformRotationOnly || effectParam.IsTransformScaleOnly)
			{
				if (effectParam.IsTransformRotationOnly)
				{
					effectObject.transform.rotation = parentTransform.rotation;
				}
				if (effectParam.IsTransformScaleOnly)
				{
					effectObject.transform.localScale = parentTransform.lossyScale;
				}
				if (effectParam.IsTransformPositionOnly)
				{
					effectObject.transform.position = parentTransform.position;
				}
			}
			else if (parentChara != null)
			{
				if (effectParam.IsRotationOnly)
				{
					effectObject.transform.rotation = parentChara._bodyTransform.localRotation;
				}
				if (effectParam.IsScaleOnly)
				{
					effectObject.transform.localScale = parentChara._bodyTransform.localScale;
				}
				if (effectParam.IsPositionOnly)
				{
					effectObject.transform.position = parentChara._bodyTransform.position;
				}
			}
		}
		EffectMotionEvent effectMotionEvent = effectObject.AddComponentOnce<EffectMotionEvent>();
		effectMotionEvent.SetCharaBehavior(parentChara);
		// Only an object without an EffectParam gets a timed Destroy, at its effect length plus
		// one second (a 2 s effect is destroyed after 3 s). An EffectParam instead receives
		// !dontDestroyOnEnd through Initialize.
		if (!dontDestroyOnEnd)
		{
			float effectLength = EffectParam.GetEffectLength(effectObject);
			if (effectLength > 0f && effectParam == null)
			{
				UnityEngine.Object.Destroy(effectObject, effectLength + 1f);
			}
		}
		if (effectParam != null)
		{
			playEffectList.AddSafely(effectParam);
		}
	}

	public static ObjectInstance<BehaviorType> InstantiateObject<BehaviorType>(ObjectData objectData) where BehaviorType : MonoBehaviour
	{
		if (objectData == null)
		{
			return null;
		}
		return InstantiateObject<BehaviorType>(objectData.prefab, objectData.locator);
	}

	/// <summary>
	/// A pooled object without BehaviorType is destroyed and null is returned, so it is never
	/// registered.
	/// </summary>
	public static ObjectInstance<BehaviorType> InstantiateObject<BehaviorType>(GameObject prefab, Transform locator) where BehaviorType : MonoBehaviour
	{
		if (prefab == null)
		{
			return null;
		}
		EffectParam effectParam = EffectManager.Take(prefab);
		if (effectParam == null)
		{
			return null;
		}
		GameObject myGameObject = effectParam.myGameObject;
		if (myGameObject.HasComponent<BehaviorType>())
		{
			playEffectList.AddSafely(effectParam);
			return new ObjectInstance<BehaviorType>(myGameObject.GetComponent<BehaviorType>(), locator);
		}
		UnityEngine.Object.Destroy(myGameObject);
		return null;
	}

	/// <summary>
	/// Never pauses effects named in CharaStatus's effect-name tables. With isTrailOnly, only trail
	/// effects pause, except self's skill effects. With isSkillPause, self's skill effects keep
	/// playing, or while a combi skill is starting, those of any combi-skill character. Iterating
	/// from the end keeps the indices valid as entries are removed.
	/// </summary>
	public static void PauseEffects(bool isTrailOnly = false, bool isSkillPause = false, CharaBehavior self = null)
	{
		for (int i = playEffectList.Count - 1; i >= 0; i--)
		{
			if (playEffectList[i] == null)
			{
				playEffectList.Remove(playEffectList[i]);
				continue;
			}
			if (!playEffectList[i].IsInUse)
			{
				playEffectList.Remove(playEffectList[i]);
				continue;
			}
			if (CharaStatus.typeEffectName.ContainsValue(playEffectList[i].name))
			{
				continue;
			}
			if (CharaStatus.typeKeepEffectName.ContainsValue(playEffectList[i].name))
			{
				continue;
			}
			if (isTrailOnly)
			{
				if (!playEffectList[i].IsTrail())
				{
					continue;
				}
				if (self != null && self._skillEffectInfo.IsSkillEffect(playEffectList[i].name))
				{
					continue;
				}
			}
			else if (isSkillPause && self != null)
			{
				if (self._battleParamInfo.IsStartCombiSkill)
				{
					bool isCombiSkillEffect = false;
					foreach (CharaBehavior combiSkillChara in CharaManager.CombiSkillCharaList)
					{
						if (combiSkillChara._skillEffectInfo.IsSkillEffect(playEffectList[i].name))
						{
							isCombiSkillEffect = true;
							break;
						}
					}
					if (isCombiSkillEffect)
					{
						continue;
					}
				}
				else if (self._skillEffectInfo.IsSkillEffect(playEffectList[i].name))
				{
					continue;
				}
			}
			playEffectList[i].Pause();
		}
	}

	/// <summary>
	/// Resumes every registered effect that is still in use, pruning stale entries the same way as
	/// PauseEffects.
	/// </summary>
	public static void PlayEffects()
	{
		for (int i = playEffectList.Count - 1; i >= 0; i--)
		{
			if (playEffectList[i] == null)
			{
				playEffectList.Remove(playEffectList[i]);
			}
			else if (!playEffectList[i].IsInUse)
			{
				playEffectList.Remove(playEffectList[i]);
			}
			else
			{
				playEffectList[i].Play();
			}
		}
	}
}
