/*
 * Tracks a fixed set of ability icon slots on the gauge, one per serialized texture. Set reserves
 * the first free slot at once and returns its position, so a caller can animate toward it. The
 * icon itself appears only after a 2.5 second coroutine. Clear empties the slots between turns.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DefeatBattleAbility : MonoBehaviour
{
	public class AbilityData
	{
		public UITexture tex;
		public bool active;
		int id = -1;
		
		public AbilityData(UITexture t)
		{
			tex = t;
			active = false;
		}

		public void Set(string name, int turn)
		{
			TextureLoader.SetBasename(tex, TextureUtil.Path.ABILITY_ICON, name);
			id = turn;
			active = true;
			tex.gameObject.SetActive(true);
		}

		public bool Clear()
		{
			// Slots set with a turn of 0 or less, such as pre-battle abilities, stay shown and are
			// not counted off active_num; a slot whose delayed Set has not yet run still has id -1
			// and also stays active.
			if(id <= 0) return false;
			
			tex.gameObject.SetActive(false);
			id = -1;
			active = false;
			return true;
		}
	}
	
	[SerializeField] private UITexture[] icons;
	
	AbilityData[] ability;
	int active_num;

	void Awake()
	{
		ability = new AbilityData[icons.Length];
		for(int i = 0; i < icons.Length; ++i){
			ability[i] = new AbilityData(icons[i]);
		}
	}

	void Start(){}
	
	// Update is called once per frame
	void Update () {
	}

	public Vector3 Set(string name, int turn)
	{
		foreach(AbilityData d in ability){
			if(!d.active){
				d.active = true;
				StartCoroutine(delaySet(d, name, turn));
				++active_num;
				return d.tex.transform.position;
			}
		}
		// When every slot is taken, the origin is returned instead of a slot position.
		return Vector3.zero;
	}

	public Vector3 GetPos()
	{
		foreach(AbilityData d in ability){
			if(!d.active){
				return d.tex.transform.position;
			}
		}
		return Vector3.zero;
	}

	IEnumerator delaySet(AbilityData d, string name, int turn)
	{
		yield return new WaitForSeconds(2.5f);
		d.Set(name, turn);
	}

	public void Clear()
	{
		foreach(AbilityData d in ability){
			if(d.Clear()) --active_num;
		}
	}

}
