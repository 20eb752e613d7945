/*
 * Plays the whole battle presentation from a list of per-turn data. SetData fills both units, the
 * enemy name and texture and the two HP gauges, preloads every cutin's pilot resources, then
 * starts Sequence. Sequence runs the intro, helper arrival and pre-battle abilities from entry 0.
 * For each later entry it runs a turn banner, abilities, cutins, the attack, damage and heal.
 * After the finish banner it sets isFinished. Ability popups fly toward slots in gauge_ability,
 * which is cleared at the end of every turn.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DefeatBattleView : MonoBehaviour
{
	const int TeamUnitMax = 20;
	List<DefeatBattleMain.BattleData> battle_data;

	[System.Serializable]
	public class AbilityData
	{
		public GameObject obj;
		public UITexture icon;
		public UILabel txt;
				
		/// <summary>
		/// A serial taken from the shared counter on each Show; moveAbility compares it so it can
		/// stop when the slot is shown again.
		/// </summary>
		public int id;
		Vector3 pos;

		public void Init()
		{
			// The editor position is stored so each Show starts the popup from the same spot after
			// an earlier flight moved and shrank it.
			pos = obj.transform.localPosition;
		}
		
		public void Show(DefeatBattleMain.AbilityInfo info)
		{
			id = cnt++;
			obj.transform.localPosition = pos;
			obj.transform.localScale = Vector3.one;
			obj.SetActive(true);
			txt.text = info.txt;
			TextureLoader.SetBasename(icon, TextureUtil.Path.ABILITY_ICON, info.icon);
		}

		public void Hide()
		{
			obj.SetActive(false);
		}
		
		/// <summary>
		/// Shared by every AbilityData, so ids differ across slots and across shows.
		/// </summary>
		static int cnt = 0;
	}
	
	[SerializeField] private DefeatBattleUnit[] units;
	[SerializeField] private UILabel enemy_name;
	[SerializeField] private UITexture enemy_tex;
	[SerializeField] private UIProgressBar[] gauge;
	[SerializeField] private UILabel[] gauge_txt;
	[SerializeField] private DefeatBattleAbility gauge_ability;
	[SerializeField] private GameObject start;
	[SerializeField] private UILabel start_txt;
	[SerializeField] private GameObject turn;
	[SerializeField] private UISprite turn_txt;
	[SerializeField] private GameObject finish;
	[SerializeField] private UILabel finish_txt;
	[SerializeField] private GameObject impact;
	public UIEventListener btnSkip;
    [SerializeField] private AbilityData[] ability;
    [SerializeField] private DefeatIconBase[] helper;
    [SerializeField] private GameObject root_enemy;
	
    CutinManager cutin;
    
    /// <summary>
    /// False while Sequence runs; it becomes true only after the finish banner's three seconds.
    /// </summary>
    public bool isFinished { get; private set; }

	void Awake()
	{
		foreach(AbilityData a in ability){ a.Init(); }

        // A CutinManager is created when none exists; OnDestroy destroys whichever one is held,
        // whether found or created.
        cutin = SingletonBase<CutinManager>.Instance;
        if (cutin == null)
        {
            cutin = new GameObject("cutin_manager").AddComponent<CutinManager>();
        }
	}

    void OnDestroy()
    {
        Destroy(cutin.gameObject);
    }

    public void SetData(List<DefeatBattleMain.BattleData> data)
    {
	    battle_data = data;
		
		DefeatEventData d = DefeatEventData.Instance;
        SSvGekitaiEventDetailBase b = d.Detail.detail_base;
        GameGekitaiPlayResponse r = d.Result;
		
		units[0].SetData(d.CardList);
        units[1].SetData(d.Result.enemy_data);

		enemy_name.text = b.seiryoku_name;
        TextureLoader.SetBasename(enemy_tex, TextureUtil.Path.GEKITAI_ENEMY_ICON, b.image);
		
		// The player's gauge starts full at user_hp_max, while the enemy's starts at its remaining
		// hp out of gauge_max; for example, 3000 of 10000 shows 0.3.
		long uth = r.result_info_base.user_hp_max;
		hp_gauge[0] = new HpGauge(gauge[0], uth, uth);
		hp_gauge[1] = new HpGauge(gauge[1], r.result_info_base.enemy_hp, b.gauge_max);

        string r_txt = Localization.Get("DEFEAT_MENU_ENEMY_REMAIN"); 
		gauge_txt[0].text = gauge_txt[1].text = r_txt;

		start_txt.text = string.Format(Localization.Get("DEFEAT_BATTLE_START"), b.seiryoku_name);

		finish_txt.text = r.damege_this.ToString();
		
		// Preloads the cutins of every turn before Sequence starts, loading only non-empty names
		// and voice ids above zero.
		foreach(DefeatBattleMain.BattleData bd in battle_data)
		{
	        foreach (DefeatBattleMain.CutInData cutindata in bd.cutin)
	        {
	            string pilotTex = cutindata.pilotTextureName;
	            string pilotLive = cutindata.pilotLive2dName;
	            int pilotVoice = cutindata.voice_id;
				
	            if (!string.IsNullOrEmpty(pilotTex))
	            {
	                CutinManager.LoadPilotTexture(pilotTex);
	            }
	            if (!string.IsNullOrEmpty(pilotLive))
	            {
	                CutinManager.LoadPilotLive2DResorces(pilotLive);
	            }
	            if (pilotVoice > 0)
	            {
	                VoiceManager.LoadPilotVoice(pilotVoice);
	            }
	        }
		}

        StartCoroutine(Sequence());
    }

    IEnumerator Sequence()
    {
		isFinished = false;

        // 開始前
        yield return new WaitForSeconds(2.0f);
        start.SetActive(true);
        yield return new WaitForSeconds(2.0f);
        start.SetActive(false);

		DefeatBattleUnit player = units[0];
		DefeatBattleUnit enemy = units[1];

        // 救援
        if (battle_data[0].friends.Length > 0)
        {
			// Entry 0 holds setup data only. The friends fly toward the helper slots for 2.5
			// seconds, then the real icons are filled and the flying copies hidden.
			showHelper(battle_data[0].friends, player.getHelperPos());
            yield return new WaitForSeconds(2.5f);
			player.SetData(battle_data[0].friends);
			hideHelper();
        }

        // 戦闘前アビリティ
        if (battle_data[0].ability[0].Count > 0)
        {
            // Each pre-battle ability pops up 0.2 seconds after the previous one with turn 0, and
            // all are hidden together two seconds after the last.
            for (int i = 0; i < battle_data[0].ability[0].Count; ++i)
			{
				showAbility(i, battle_data[0].ability[0], 0, false);
				yield return new WaitForSeconds(0.2f);
			}
			yield return new WaitForSeconds(2.0f);
			hideAbility();
        }

		// 戦闘
		for (int i = 1; i < battle_data.Count; ++i)
		{
            // Turns are numbered from 1, matching the banner sprite suffix; for example, entry 3
            // shows repulsion_battle_3.
            turn_txt.spriteName = string.Format("repulsion_battle_{0}", i);
            turn.SetActive(true);
            yield return new WaitForSeconds(1.5f);
            turn.SetActive(false);

			DefeatBattleMain.BattleData bd = battle_data[i];

			// ターン前アビリティ
			if (bd != null && bd.ability[0].Count > 0)
			{
				// Pre-turn abilities use list 0, in-turn abilities list 1 and post-turn abilities
				// list 2, each shown the same staggered way.
				for(int j = 0; j < bd.ability[0].Count; ++j)
				{
					showAbility(j, bd.ability[0], i, false);
					yield return new WaitForSeconds(0.2f);
				}
            	yield return new WaitForSeconds(2.0f);
				hideAbility();
			}

			// ターン中アビリティ
			if (bd !=null && bd.ability[1].Count > 0)
			{
				for(int j = 0; j < bd.ability[1].Count; ++j)
				{
					showAbility(j, bd.ability[1], i, false);
					yield return new WaitForSeconds(0.2f);
				}
            	yield return new WaitForSeconds(2.0f);
				hideAbility();
			}
			
            // カットイン
            if (bd != null && bd.cutin.Count > 0)
            {
				// cnt counts the cutins in this turn from 1. On the fifth cutin, both units' icons
				// are hidden after half a second for that cutin and shown again once it ends.
				int cnt = 1;
                foreach (DefeatBattleMain.CutInData cutInData in bd.cutin)
				{
	                player.SetSkillGlow(cutInData.uniq_id, true);
					
					if(cnt == 5) {
						yield return new WaitForSeconds(0.5f);
						foreach(DefeatBattleUnit u in units) u.SetActive(false);
					}
					
	                // The completion callback clears wait, and the loop resumes only then, so the
	                // cutins play one after another.
	                bool wait = true;
                    float duration = SingletonBase<CutinManager>.Instance.StartGekitaiSkillCutin(cutInData, cnt,
						()=>{ wait = false; }
					);

	                yield return new WaitWhile( ()=>{ return wait; });

					if(cnt == 5) {
						foreach(DefeatBattleUnit u in units) u.SetActive(true);
			        }
					player.SetSkillGlow(cutInData.uniq_id, false);
					
					++cnt;
				}
            }
			
			player.Attack();
			enemy.Attack();
			impact.SetActive(true);
			yield return new WaitForSeconds(1.0f);
			
			// Damage strings are shown as text and also parsed as integers for the gauges, so they
			// must hold whole numbers.
			enemy.Damage(bd.damage_enemy);
			hp_gauge[1].Damaged(int.Parse(bd.damage_enemy));
            
			player.Damage(bd.damage_player);
			hp_gauge[0].Damaged(int.Parse(bd.damage_player));
			
			yield return new WaitForSeconds(1.5f);
			impact.SetActive(false);
			yield return new WaitForSeconds(0.5f);
			
			// ターン後アビリティ
			if (bd != null && bd.ability[2].Count > 0)
			{
				for(int j = 0; j < bd.ability[2].Count; ++j)
				{
					// Post-turn abilities pass true, which only reads the next free slot's
					// position and reserves no slot.
					showAbility(j, bd.ability[2], i, true);
					yield return new WaitForSeconds(0.2f);
				}
            	yield return new WaitForSeconds(2.0f);
				hideAbility();
			}

			// A heal is applied as negative damage, which raises the player's gauge.
			if(bd.heal > 0){
				hp_gauge[0].Damaged(-bd.heal);
				yield return new WaitForSeconds(0.5f);
			}

			// Gauge icons set with a turn above 0 are cleared here at the end of every turn.
			gauge_ability.Clear();
		}
		
		finish.SetActive(true);
		yield return new WaitForSeconds(3.0f);
		
		isFinished = true;
    }

    /**
     * 救援演出
     */
    private void showHelper(SSvGekitaiHelpUnit[] help, Vector3[] tgt)
    {
        // Helper i flies to target i, so tgt and the helper array need at least as many entries as
        // help.
        for(int i = 0; i < help.Length; ++i)
        {
            helper[i].Set(help[i]);
			StartCoroutine( moveHelper(helper[i].transform, tgt[i]) );
        }
    }
	
    IEnumerator moveHelper(Transform t, Vector3 tgt)
    {
		yield return new WaitForSeconds(1.5f);
		int cnt = 60;
		
		while(cnt > 0)
		{
			// Each frame closes 15% of the remaining gap and shrinks the scale by 1.5%; after 60
			// frames the scale is about 0.985^60 ≈ 0.40.
			t.position = Vector3.Lerp(t.position, tgt, 0.15f);
			t.localScale *= 0.985f;
			yield return 0;
			--cnt;
		}
    }

	private void hideHelper()
	{
		foreach(DefeatIconBase h in helper) h.gameObject.SetActive(false);
	}

	/**
	 * アビリティ演出
	 */
	private void showAbility(int i, List<DefeatBattleMain.AbilityInfo> info, int turn, bool end)
	{
		DefeatBattleMain.AbilityInfo ai = info[i];
		// Popup slot i is reused for info[i], so one list needs no more entries than the ability
		// array has slots.
		AbilityData ad = ability[i];
		ad.Show( ai );
		Vector3 tgt = end?gauge_ability.GetPos():gauge_ability.Set(ai.icon, turn);
		StartCoroutine( moveAbility(ad, ad.obj.transform, tgt ) );
	}
	
    IEnumerator moveAbility(AbilityData d, Transform t, Vector3 tgt)
    {
		// The id is captured at the start; if the slot is shown again before or during the flight,
		// this older coroutine stops and does not move the new popup.
		int id = d.id;
		yield return new WaitForSeconds(1.34f);
		if(id != d.id) yield break;
		
		int cnt = 60;
		while(cnt > 0)
		{
			if(id != d.id) yield break;
			t.position = Vector3.Lerp(t.position, tgt, 0.1f);
			// After 60 frames the scale is about 0.98^60 ≈ 0.30 of its starting value.
			t.localScale *= 0.98f;
			yield return 0;
			--cnt;
		}
    }

	private void hideAbility()
	{
		foreach(AbilityData a in ability) a.Hide();
	}
	
	public class HpGauge
	{
		UIProgressBar gauge;
		float gauge_val;
		long now_hp;
		long max_hp;
		
		public HpGauge(UIProgressBar bar, long now, long max)
		{
			gauge = bar;
			now_hp = now;
			max_hp = max;
			Update();
		}
		
		public void Damaged(int val)
		{
			now_hp -= val;
			Update();
		}
		
		private void Update()
		{
			// The gauge shows current HP over maximum HP; for example, 2500 of 10000 gives 0.25.
			gauge_val = (float)now_hp / (float)max_hp;
			gauge.value = gauge_val;
		}
	}

	/// <summary>
	/// Index 0 is the player's gauge and index 1 the enemy's, both created in SetData.
	/// </summary>
	HpGauge[] hp_gauge = new HpGauge[2];
}
