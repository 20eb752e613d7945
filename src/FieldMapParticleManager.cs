/*
 * Tracks particle effects on the field map through a singleton set by the constructor.
 * CreateParticle builds a prefab path from the type's optional subfolder, its base name and an
 * optional 3-digit id. It instantiates the prefab under EffectTrans, places it at chip coordinates
 * and records it. RemoveParticle destroys every recorded particle matching a type and cell.
 * Destory destroys them all and clears Inst, which stays null until another instance is
 * constructed.
 */
using UnityEngine;
using System.Collections.Generic;
public class FieldMapParticleManager{
	private const string ParticlePrefabDic ="Assets/Design/FieldMap/Map/Prefab/Particle/";
	#region Sigleton
	private static FieldMapParticleManager inst;
	public static FieldMapParticleManager Inst{
		get {return inst;}
	}
	public FieldMapParticleManager ()
	{
		// The most recently constructed instance becomes Inst.
		inst = this;
	}
	#endregion

	/// <summary>
	/// Only GLITTER has a subfolder; other types load from the Particle folder itself.
	/// </summary>
	private static Dictionary<FieldMapParticleData.ParticleType,string>
		subDicName = new Dictionary<FieldMapParticleData.ParticleType, string>{
		{FieldMapParticleData.ParticleType.GLITTER,"Glitter/"},
	};
	private static Dictionary<FieldMapParticleData.ParticleType,string>
		particleEffectName = new Dictionary<FieldMapParticleData.ParticleType, string>{
		{FieldMapParticleData.ParticleType.GLITTER,"field_eff_search_"},
		{FieldMapParticleData.ParticleType.CLOUDS,"field_eff_clouds"},
		{FieldMapParticleData.ParticleType.EXPLOSION,"field_eff_robo_break_dummy"},
		{FieldMapParticleData.ParticleType.EXPLOSION_M,"field_eff_robo_break_midboss"},
	};
	private List<FieldMapParticle> particleList = new List<FieldMapParticle>();

	/// <summary>
	/// NONE returns null. Other types need an entry in particleEffectName, or the indexer throws
	/// KeyNotFoundException.
	/// </summary>
	public FieldMapParticle CreateParticle(FieldMapParticleData.ParticleType type,int x,int y,int id= -1){
		if (type == FieldMapParticleData.ParticleType.NONE) {
			return null;
		}
		string subDic = string.Empty;
		if (subDicName.ContainsKey (type)) {
			subDic = subDicName [type];
		}
		// e.g. GLITTER with id 5 loads Glitter/field_eff_search_005.prefab. An id of 0 or below,
		// including the default -1, appends no number.
		GameObject resource =
				UnityEngine.Object.Instantiate(ResourceLoader.Load(ParticlePrefabDic + subDic + particleEffectName[type] + (id >0 ? string.Format("{0:D3}",id): string.Empty) +".prefab")) as GameObject;

		resource.transform.parent =
			FieldMapManager.Inst.EffectTrans;
	
		FieldMapParticle particle =
			resource.GetComponent<FieldMapParticle>();
		particle.Init (type);
		particle.SetChipPos (x,y);
		particleList.Add(particle);
		return particle;
	}

	public void RemoveParticle(FieldMapParticleData.ParticleType ptType,int x,int y){
		if (particleList == null) {
			return;
		}
		if (particleList.Count == 0) {
			return;
		}
		// Matches are collected into a separate list first, so particleList is not changed while
		// it is being searched.
		var resultList = particleList.FindAll (pt => {
			if(pt.pType == ptType && pt.ChipX == x && pt.ChipY == y){
				return true;
			}
			return false;
		});
		if (resultList == null || resultList.Count == 0) {
			return;
		}
		for (int i = 0; i < resultList.Count; ++i) {
			particleList.Remove (resultList [i]);
			UnityEngine.Object.Destroy (resultList [i].gameObject);
		}
	}

	public void Destory(){
		for (int i = 0; i < particleList.Count; ++i) {
			UnityEngine.Object.Destroy (particleList[i].gameObject);
		}
		// Clearing after the destroys drops references to objects that are now destroyed.
		particleList.Clear ();
		inst = null;
	}
}
