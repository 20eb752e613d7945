/*
 * Serializable data containers for a character's setup: motion names, booster, attack and ability
 * effects, and a shadow clone. ShadowCloningData is the only one with behaviour. Its Initialize
 * caches and hides the clone's renderers by name, and the visibility and alpha methods then act on
 * that cache.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class MotionName
{
	public string Walk = "Walk";

	public string Wait = "Wait";

	public string Attack = "Attack";

	public string SpAttack = "SpAttack";

	public string Shot = "Shot";

	public string SpShot = "SpShot";

	public string Guard = "Guard";

	public string Stun = "Stun";

	public string DamageS = "DamageS";

	public string DamageL = "DamageL";

	public string Dead = "Dead";

	public string Win = "Win";

	public string Skill = "Skill";

	public string Avoid = "Avoid";

	public string Combi = "Combi";
}
[Serializable]
public class BoosterData
{
	public GameObject prefab;

	public Transform[] locators;
}
[Serializable]
public class AttackEffectData
{
	public ObjectData bullet;

	public EffectData[] effects;

	public GameObject hitPrefab;

	public GameObject explodePrefab;
}
[Serializable]
public class AbilityData
{
	public AbilityEffectData[] abilityEffects;
}
[Serializable]
public class ShadowCloningData
{
	public GameObject _bodyObject;

	public Animation _cloneAnimation;

	public ShadowCloningColor _color;

	public float alphaCache = 1f;

	/// <summary>
	/// Maps renderer object names to renderers under _bodyObject. Only Initialize builds it, so it
	/// stays null until then, and every method below checks for that. With duplicate names, which
	/// renderer is kept depends on AddSafely.
	/// </summary>
	private Dictionary<string, Renderer> _rendererCache;

	/// <summary>
	/// Collects renderers, including inactive ones because of the true argument, disables each and
	/// deactivates the body, so the clone starts hidden. With no _bodyObject it does nothing and
	/// the cache stays null.
	/// </summary>
	public void Initialize()
	{
		if (_bodyObject != null)
		{
			List<Renderer> list = new List<Renderer>(_bodyObject.GetComponentsInChildren<Renderer>(true));
			_rendererCache = new Dictionary<string, Renderer>();
			list.ForEach(delegate(Renderer renderer)
			{
				_rendererCache.AddSafely(renderer.name, renderer);
				renderer.enabled = false;
			});
			_bodyObject.SetActive(false);
		}
	}

	/// <summary>
	/// Does nothing for a null cache, an empty name, an unknown name or a destroyed renderer.
	/// </summary>
	public void SetMeshVisible(string name, bool visible)
	{
		if (_rendererCache != null && !name.IsNullOrEmpty() && _rendererCache.ContainsKey(name) && _rendererCache[name] != null)
		{
			_rendererCache[name].enabled = visible;
		}
	}

	public void SetMeshVisible(string[] names, bool visible)
	{
		if (names != null)
		{
			for (int i = 0; i < names.Length; i++)
			{
				SetMeshVisible(names[i], visible);
			}
		}
	}

	/// <summary>
	/// Replaces only the alpha of each material and keeps its RGB. Reading Renderer.materials gives
	/// each renderer its own material instances, so shared material assets keep their colour.
	/// </summary>
	public void SetMeshAlpha(float alpha)
	{
		if (_rendererCache == null)
		{
			return;
		}
		foreach (string key in _rendererCache.Keys)
		{
			// Renderers destroyed since caching, and renderers without a shared material, are
			// skipped here.
			if (_rendererCache[key] != null && !(_rendererCache[key].sharedMaterial == null))
			{
				Material[] materials = _rendererCache[key].materials;
				foreach (Material material in materials)
				{
					material.color = new Color(material.color.r, material.color.g, material.color.b, alpha);
				}
			}
		}
	}

	/// <summary>
	/// Disables every cached renderer but leaves _bodyObject active.
	/// </summary>
	public void HideAllMeshes()
	{
		if (_rendererCache == null)
		{
			return;
		}
		foreach (string key in _rendererCache.Keys)
		{
			if (_rendererCache[key] != null)
			{
				_rendererCache[key].enabled = false;
			}
		}
	}
}
