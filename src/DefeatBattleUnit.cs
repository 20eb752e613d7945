/*
 * Drives one side of the battle: a fixed array of icons filled from player cards, enemy details or
 * helper units, plus attack, damage and explosion effects. SetData with enemy details collects the
 * type 0 icons into exp_unit, and Damage later draws from that list when an explosion prefab is
 * set. Helper slots 21, 20 and 22 are used by both SetData(friends) and getHelperPos, so the
 * returned positions match the icons that are filled.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class DefeatBattleUnit : MonoBehaviour
{
	const int TeamUnitMax = 23;

	[SerializeField] private DefeatIconBase[] icons;
	[SerializeField] private GameObject skill_glow;
	[SerializeField] private GameObject damage;
	[SerializeField] private UILabel damage_txt;
	[SerializeField] private GameObject explosion;
	[SerializeField] private AnimationClip[] clips;
	
	Animation anim;
	List<DefeatIconBase> exp_unit;
	
	public void SetData(List<SSvCard> cards)
	{
		DefeatEventData d = DefeatEventData.Instance;

		int i = 0;
		foreach(SSvCard c in cards){
			// Cards fill icons in list order, and filling stops at the first empty slot.
			if(icons[i] == null) return;
			
			icons[i].Set(c, null, d.IsBonus(c.bid));
			++i;
		}
	}

    public void SetData(SSvGekitaiEnemy enemy)
    {
		exp_unit = new List<DefeatIconBase>();
        foreach (SSvGekitaiEnemyDetail item in enemy.detail_list)
        {
            // pos_id indexes icons directly, so each enemy lands in a fixed slot.
            DefeatIconBase ic = icons[item.pos_id];
            ic.Set(item.base_id);
			if(item.type_id == 0) exp_unit.Add(ic);
        }
    }

    public void SetData(SSvGekitaiHelpUnit[] friends)
    {
		// Friend i goes to slot pos[i], so at most three friends fit.
		int[] pos = new int[]{ 21, 20, 22 };
        for (int i = 0; i < friends.Length; ++i)
        {
			icons[pos[i]].Set(friends[i]);
		}
    }
	
	public Vector3[] getHelperPos()
	{
		int[] pos = new int[]{ 21, 20, 22 };
		Vector3[] ret = new Vector3[pos.Length];
        for (int i = 0; i < pos.Length; ++i)
        {
			ret[i] = icons[pos[i]].transform.position;
		}
		return ret;
	}

	// Use this for initialization
	void Start () {
		anim = GetComponent<Animation>();
		StartCoroutine(PlayAnim(0));
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// Clip n is cross-faded in, and clip 1 follows once it stops; this runs both on start (n = 0)
	/// and after Attack (n = 2).
	/// </summary>
	IEnumerator PlayAnim(int n)
	{
		anim.CrossFade(clips[n].name, 0.5f);
		yield return new WaitWhile(()=>{ return anim.isPlaying; });
		anim.CrossFade(clips[1].name, 0.5f);
	}

	public void Attack()
	{
		StartCoroutine(PlayAnim(2));
	}

	public void Damage(string txt)
	{
		damage_txt.text = txt;
		StartCoroutine(AnimDamage());
		
		// When an explosion prefab is set, the damage text must parse as an integer.
		if(explosion != null) StartCoroutine(explodeUnit(int.Parse(txt)));
	}

	IEnumerator AnimDamage()
	{
		damage.SetActive(true);		
		yield return new WaitForSeconds(3.0f);
		damage.SetActive(false);
	}

	public void SetActive(bool flg)
	{
		foreach(DefeatIconBase ic in icons){
			ic.gameObject.SetActive(flg);
		}
	}

	// スキルカードを光らせます
	public void SetSkillGlow(long uid, bool flg)
	{
		foreach(DefeatIconBase ic in icons){
			// There is a single glow object, which is reparented to the matching icon, so only one
			// card glows at a time.
			if(ic.uniq_id == uid){
				skill_glow.transform.parent = ic.transform;
				skill_glow.transform.localPosition = Vector3.zero;
				skill_glow.transform.localScale = Vector3.one;
				skill_glow.SetActive(flg);
			}
		}
	}

	IEnumerator explodeUnit(int dmg)
	{
        SSvGekitaiEventDetailBase eb = DefeatEventData.Instance.Detail.detail_base;
        int val = eb.death_border;
        int max = eb.death_max;
        int n = 0;
		
		// Counts how many multiples of death_border the damage reaches, capped at death_max. For
		// example, with border 100 and max 3, damage 250 gives n = 2 and damage 900 gives n = 3.
		for(int i = 1; i <= max; ++i)
		{
	        if (dmg < val * i)
	        {
				break;
	        }
			n = i;
		}
		
		for(int i = 0; i < n; ++i)
		{
			// Stops early when no explodable icons remain; each pick is removed from the list, so
			// no icon explodes twice.
			if(exp_unit.Count == 0) yield break;
			
			int num = UnityEngine.Random.Range(0, exp_unit.Count);
			DefeatIconBase ic = exp_unit[num];
			exp_unit.Remove(ic);

			GameObject obj = GameObject.Instantiate(explosion);
			obj.transform.parent = ic.transform;
			obj.transform.localPosition = Vector3.zero;
			StartCoroutine( explodeWait(ic, obj) );
			yield return new WaitForSeconds(0.2f);
		}
	}
	
	IEnumerator explodeWait(DefeatIconBase ic, GameObject exp)
	{
		// The icon is hidden half a second into the effect, and the effect object is destroyed 1.5
		// seconds after that.
		yield return new WaitForSeconds(0.5f);
		ic.Off();
		yield return new WaitForSeconds(1.5f);
		Destroy(exp);
	}

}
