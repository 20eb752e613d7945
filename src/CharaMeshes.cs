using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The meshes (renderers) of a unit's model, by name: which are shown at start, which a skill or a
/// skill object hides, their layer and their alpha. Renderers with the same name keep one entry,
/// as in ShadowCloningData.
/// </summary>
public class CharaMeshes
{
	private CharaBehavior _chara;
	private Transform _bodyTransform;
	private Dictionary<string, Renderer> _rendererCache;
	private HashSet<string> _startupMeshNames = new HashSet<string>();
	private HashSet<string> _skillHideEquips = new HashSet<string>();
	private string[] _skillMeshNames;
	private Dictionary<Renderer, int> _layerCache = new Dictionary<Renderer, int>();
	private Dictionary<Material, float> _pvpAlphaCache = new Dictionary<Material, float>();
	private Dictionary<Material, Color> _colorCache = new Dictionary<Material, Color>();

	public CharaMeshes(CharaBehavior chara, Transform bodyTransform)
	{
		_chara = chara;
		_bodyTransform = bodyTransform;
	}

	private Dictionary<string, Renderer> Renderers
	{
		get
		{
			if (_rendererCache == null)
			{
				_rendererCache = new Dictionary<string, Renderer>();
				Transform body = _bodyTransform;
				if (body == null && _chara != null)
				{
					body = _chara._bodyTransform;
				}
				if (body != null)
				{
					foreach (Renderer renderer in body.GetComponentsInChildren<Renderer>(true))
					{
						_rendererCache.AddSafely(renderer.name, renderer);
					}
					foreach (KeyValuePair<string, Renderer> pair in _rendererCache)
					{
						if (pair.Value.enabled)
						{
							_startupMeshNames.Add(pair.Key);
						}
					}
				}
			}
			return _rendererCache;
		}
	}

	public Renderer GetRender(string name)
	{
		Renderer renderer;
		if (!string.IsNullOrEmpty(name) && Renderers.TryGetValue(name, out renderer) && renderer != null)
		{
			return renderer;
		}
		return null;
	}

	public void SetMeshVisible(string name, bool visible)
	{
		Renderer renderer = GetRender(name);
		if (renderer != null)
		{
			renderer.enabled = visible;
		}
	}

	public void SetMeshVisible(string[] names, bool visible)
	{
		if (names == null)
		{
			return;
		}
		for (int i = 0; i < names.Length; i++)
		{
			SetMeshVisible(names[i], visible);
		}
	}

	public void HideAllMeshes()
	{
		foreach (Renderer renderer in Renderers.Values)
		{
			if (renderer != null)
			{
				renderer.enabled = false;
			}
		}
	}

	/// <summary>
	/// Shows the meshes shown at start, but for those a skill object hides.
	/// </summary>
	public void ShowStartupMeshes()
	{
		foreach (KeyValuePair<string, Renderer> pair in Renderers)
		{
			if (pair.Value != null && _startupMeshNames.Contains(pair.Key) && !_skillHideEquips.Contains(pair.Key))
			{
				pair.Value.enabled = true;
			}
		}
	}

	/// <summary>
	/// Back to the meshes of the start: each mesh shown exactly when it was shown at start and no
	/// skill object hides it.
	/// </summary>
	public void ResetStartupMeshes()
	{
		foreach (KeyValuePair<string, Renderer> pair in Renderers)
		{
			if (pair.Value != null)
			{
				pair.Value.enabled = _startupMeshNames.Contains(pair.Key) && !_skillHideEquips.Contains(pair.Key);
			}
		}
	}

	/// <summary>
	/// Meshes that a skill object (barrier, funnel, area effect) hides while it lives.
	/// </summary>
	public void SetSkillHideEquips(string[] names)
	{
		if (names == null)
		{
			return;
		}
		foreach (string name in names)
		{
			if (!string.IsNullOrEmpty(name))
			{
				_skillHideEquips.Add(name);
			}
		}
	}

	public void ResetSkillHideEquips()
	{
		_skillHideEquips.Clear();
	}

	/// <summary>
	/// Keeps the meshes shown now as the look of the running status-up skill.
	/// </summary>
	public void SetActiveSkillMeshNames()
	{
		_skillMeshNames = GetActiveMeshNames();
	}

	/// <summary>
	/// Back to the look kept by SetActiveSkillMeshNames; the start look when none was kept.
	/// </summary>
	public void ResetStatusUpMeshes()
	{
		if (_skillMeshNames == null)
		{
			ResetStartupMeshes();
			return;
		}
		HashSet<string> skillMeshes = new HashSet<string>(_skillMeshNames);
		foreach (KeyValuePair<string, Renderer> pair in Renderers)
		{
			if (pair.Value != null)
			{
				pair.Value.enabled = skillMeshes.Contains(pair.Key) && !_skillHideEquips.Contains(pair.Key);
			}
		}
	}

	public string[] GetActiveMeshNames()
	{
		List<string> names = new List<string>();
		foreach (KeyValuePair<string, Renderer> pair in Renderers)
		{
			if (pair.Value != null && pair.Value.enabled)
			{
				names.Add(pair.Key);
			}
		}
		return names.ToArray();
	}

	/// <summary>
	/// Shows the equipment kept for skills: the meshes hidden at start.
	/// </summary>
	public void SwitchEquipmentForSkill()
	{
		foreach (KeyValuePair<string, Renderer> pair in Renderers)
		{
			if (pair.Value != null && !_startupMeshNames.Contains(pair.Key) && !_skillHideEquips.Contains(pair.Key))
			{
				pair.Value.enabled = true;
			}
		}
	}

	/// <summary>
	/// Back to the equipment of the start.
	/// </summary>
	public void SwitchEquipmentForNormal()
	{
		ResetStartupMeshes();
	}

	/// <summary>
	/// Keeps the colour of every material so ModelColorReset can put it back.
	/// </summary>
	public void ModelColorChange()
	{
		foreach (Renderer renderer in Renderers.Values)
		{
			if (renderer == null)
			{
				continue;
			}
			foreach (Material material in renderer.materials)
			{
				if (material != null && material.HasProperty("_Color") && !_colorCache.ContainsKey(material))
				{
					_colorCache.Add(material, material.color);
				}
			}
		}
	}

	public void ModelColorReset()
	{
		foreach (KeyValuePair<Material, Color> pair in _colorCache)
		{
			if (pair.Key != null)
			{
				pair.Key.color = pair.Value;
			}
		}
		_colorCache.Clear();
	}

	/// <summary>
	/// False puts the meshes on the HideChara layer, keeping their layers; true puts them back.
	/// </summary>
	public void ChangeRendererLayer(bool active)
	{
		if (active)
		{
			RestoreRendererLayer();
			return;
		}
		int hideLayer = LayerMask.NameToLayer("HideChara");
		foreach (Renderer renderer in Renderers.Values)
		{
			if (renderer == null)
			{
				continue;
			}
			if (!_layerCache.ContainsKey(renderer))
			{
				_layerCache.Add(renderer, renderer.gameObject.layer);
			}
			renderer.gameObject.layer = hideLayer;
		}
	}

	public void RestoreRendererLayer()
	{
		foreach (KeyValuePair<Renderer, int> pair in _layerCache)
		{
			if (pair.Key != null)
			{
				pair.Key.gameObject.layer = pair.Value;
			}
		}
		_layerCache.Clear();
	}

	public void SetMeshAlpha(float alpha)
	{
		foreach (Renderer renderer in Renderers.Values)
		{
			if (renderer == null || renderer.sharedMaterial == null)
			{
				continue;
			}
			foreach (Material material in renderer.materials)
			{
				material.color = new Color(material.color.r, material.color.g, material.color.b, alpha);
			}
		}
	}

	/// <summary>
	/// Keeps the alpha of every material (once) so ResetPVPCache can put it back.
	/// </summary>
	public void PVPMeshAlphaCache()
	{
		foreach (Renderer renderer in Renderers.Values)
		{
			if (renderer == null || renderer.sharedMaterial == null)
			{
				continue;
			}
			foreach (Material material in renderer.materials)
			{
				if (!_pvpAlphaCache.ContainsKey(material))
				{
					_pvpAlphaCache.Add(material, material.color.a);
				}
			}
		}
	}

	public void ResetPVPCache()
	{
		foreach (KeyValuePair<Material, float> pair in _pvpAlphaCache)
		{
			if (pair.Key != null)
			{
				Color color = pair.Key.color;
				pair.Key.color = new Color(color.r, color.g, color.b, pair.Value);
			}
		}
		_pvpAlphaCache.Clear();
	}
}
