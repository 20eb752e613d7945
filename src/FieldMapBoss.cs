/*
 * Drives a boss character on the field map and also serves as a display-only boss model for other
 * effects. Create builds a field boss from server data: it positions the boss on its chip, makes a
 * minimap icon, registers it with FieldMapCharaManager and runs Build. CreateBossAnim runs
 * BuildModel instead and attaches the model to a given parent. Both coroutines load the
 * asset-bundle dependencies of the character prefab one at a time, instantiate it under the body
 * root of the big (type 1) or middle (type 0) hierarchy, silence its behaviour and event
 * components, and map AnimState values to its clips. IsLoadEnd, meaning that anim is set, gates
 * every playback call. After Build, Update runs the proc delegate as an idle loop: ChangeWait,
 * Wait, ChangeInterval, Interval, then back to ChangeWait. Bundles loaded here are recorded in
 * loaded_list and unloaded in OnDestroy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Multi.Sound;
using UnityEngine;

public class FieldMapBoss : MonoBehaviour
{
	[SerializeField]
	private Animation anim;
	/// <summary>
	/// Pool of motions that ChangeInterval plays between LAND_WAIT waits; if it is empty, the idle
	/// loop stops after LAND_WAIT.
	/// </summary>
	[SerializeField]
	private AnimState[] interval_anims;
	/// <summary>
	/// Filled by CreateAnimState; an AnimState with no matching clip has no entry, and playback
	/// then falls back to LAND_WAIT.
	/// </summary>
	private Dictionary<AnimState, AnimationState> animState = new Dictionary<AnimState, AnimationState>();
	[SerializeField]
	private long wait_motion_time = 20L;
	[SerializeField]
	private int debug_prefab_id;
	private SSvMultiBoss bossData;
	private SSvMultiBossAppearBaseData bossBaseData;
	private MultiUserName userNameLabel;
	private FieldMapParticle expParticle;
	private GameObject miniMapIcon;
	/// <summary>
	/// Step of the idle loop that Update runs each frame; each step replaces it with the next one,
	/// and setting it to null halts the loop.
	/// </summary>
	private Action proc;
	private long rec_time;
	private const string ModelFolderPathEx = "Assets/Design/FieldMap/Map/Prefab/Boss/";
	private const string CharactorPachPath = "Assets/Design/Character/{0}.pack";
	private List<string> loaded_list = new List<string>();
	private const string BigBossRoot = "big_boss_root";
	private const string BigBossBodyRoot = "big_boss_root/body_contrl_root";
	private const string BigBossShadowRoot = "big_boss_root/shadow_contrl_root";
	private const string BigBossEffectRoot = "big_boss_root/effect_control_root";
	private const string MiddleBossRoot = "middle_boss_root";
	private const string MiddleBossBodyRoot = "middle_boss_root/body_contrl_root";
	private const string MiddleBossShadowRoot = "middle_boss_root/shadow_contrl_root";
	private const string MiddleBossEffectRoot = "middle_boss_root/effect_control_root";

	private int recBossType;
	private int recModelId;

	private const string ModelFolderPath = "Assets/Design/FieldMap/Map/Prefab/";

	public SSvMultiBoss BossData
	{
		get
		{
			return this.bossData;
		}
	}

	public SSvMultiBossAppearBaseData BossBaseData
	{
		get
		{
			return this.bossBaseData;
		}
	}

	public int BossObjectType
	{
		get
		{
			// Returns 6 for bossBaseData.type 1 and 5 for any other type.
			int result = 5;
			if (this.BossBaseData.type == 1)
			{
				result = 6;
			}
			return result;
		}
	}

	public bool IsPlayingAnim
	{
		get
		{
			return this.anim.isPlaying;
		}
	}

	public bool IsLoadEnd
	{
		get
		{
			// Uses Unity's null check, so an Animation that has been destroyed also counts as not
			// loaded.
			return this.anim != null;
		}
	}

	public int DebugPrefabID
	{
		get
		{
			return this.debug_prefab_id;
		}
	}

	private void Awake()
	{
	}

	private void Start()
	{
	}

	private void Update()
	{
		if (this.proc != null)
		{
			this.proc();
		}
	}

	private void OnDestroy()
	{
		// Coroutines stop first, so no load still in flight can add to loaded_list while it is
		// being unloaded.
		base.StopAllCoroutines();
		if (this.loaded_list != null)
		{
			foreach (string asset_path in this.loaded_list)
			{
				this.UnLoadData(asset_path);
			}
			this.loaded_list.Clear();
		}
	}

	public static FieldMapBoss Create(SSvMultiBossAppearBaseData bossBaseData, SSvMultiBoss bossData)
	{
		// Returns null if the prefab is missing or is not a GameObject.
		UnityEngine.Object @object = ResourceLoader.Load(FieldMapBoss.GetModelPath(bossBaseData.type, bossData.model));
		if (@object == null)
		{
			return null;
		}
		GameObject gameObject = UnityEngine.Object.Instantiate(@object) as GameObject;
		if (gameObject == null)
		{
			return null;
		}
		gameObject.transform.parent = FieldMapManager.Inst.CharaTrans;
		FieldMapBoss component = gameObject.GetComponent<FieldMapBoss>();
		component.Init(bossBaseData, bossData);
		// Init has already set z to the BIG_BOSS depth, and SetChipPoison replaces only x and y,
		// so that depth is kept.
		component.SetChipPoison(bossData.x, bossData.y);
		component.miniMapIcon = MultiMiniMap.Inst.CreateBossIcon(component);
		FieldMapCharaManager.Inst.AddBoss(component);
		return component;
	}

	public static FieldMapBoss CreateBossAnim(int bossType, int modelID, Transform parent)
	{
		UnityEngine.Object @object = ResourceLoader.Load(FieldMapBoss.GetModelPath(bossType, modelID));
		if (@object == null)
		{
			return null;
		}
		GameObject gameObject = UnityEngine.Object.Instantiate(@object) as GameObject;
		if (gameObject == null)
		{
			return null;
		}
		gameObject.transform.parent = parent;
		// parent must not be null, because its layer is read here and copied down the whole model.
		gameObject.gameObject.SetLayerRecrusively(parent.gameObject.layer);
		FieldMapBoss component = gameObject.GetComponent<FieldMapBoss>();
		component.InitAnim(bossType, modelID);
		return component;
	}

	public void UpdateBossData(SSvMultiBoss bossData)
	{
		this.bossData = bossData;
	}

	public void SetChipPoison(int x, int y)
	{
		Vector3 chipPos = FieldMapChip.ChipPosToWorldPos(x, y);
		base.transform.position = new Vector3(chipPos.x, chipPos.y, base.transform.position.z);
	}

	public void PlayAnim(AnimState state)
	{
		if (!this.IsLoadEnd)
		{
			return;
		}
		// If the requested state has no clip, LAND_WAIT is played instead, and if that is missing
		// too nothing plays; the queue, cross-fade and skip methods below follow the same
		// fallback.
		if (this.animState.ContainsKey(state))
		{
			this.anim.Play(this.animState[state].name);
		}
		else if (this.animState.ContainsKey(AnimState.LAND_WAIT))
		{
			this.anim.Play(this.animState[AnimState.LAND_WAIT].name);
		}
	}

	public void PlayAnimQueue(AnimState state)
	{
		if (!this.IsLoadEnd)
		{
			return;
		}
		if (this.animState.ContainsKey(state))
		{
			// CrossFadeQueued starts the fade only after the clips already playing finish, which
			// lets an attack return to waiting.
			this.anim.CrossFadeQueued(this.animState[state].name);
		}
		else if (this.animState.ContainsKey(AnimState.LAND_WAIT))
		{
			this.anim.CrossFadeQueued(this.animState[AnimState.LAND_WAIT].name);
		}
	}

	public void CrossFade(AnimState state)
	{
		if (!this.IsLoadEnd)
		{
			return;
		}
		if (this.animState.ContainsKey(state))
		{
			this.anim.CrossFade(this.animState[state].name);
		}
		else if (this.animState.ContainsKey(AnimState.LAND_WAIT))
		{
			this.anim.CrossFade(this.animState[AnimState.LAND_WAIT].name);
		}
	}

	public void SkipEnd(AnimState state)
	{
		if (!this.IsLoadEnd)
		{
			return;
		}
		if (this.animState.ContainsKey(state))
		{
			// Sets the chosen state's time to the length of the Animation's default clip.
			this.anim[this.animState[state].name].time = this.anim.clip.length;
		}
		else if (this.animState.ContainsKey(AnimState.LAND_WAIT))
		{
			this.anim[this.animState[AnimState.LAND_WAIT].name].time = this.anim.clip.length;
		}
	}

	public void EffectBossActive(bool _active)
	{
		if (!this.IsLoadEnd)
		{
			return;
		}
		Transform bossBodyRootNode = FieldMapBoss.GetBossBodyRootNode(this, this.recBossType);
		bossBodyRootNode.gameObject.SetActive(_active);
	}

	public void AttackDamage()
	{
		// Clearing proc stops the idle loop so it cannot replace DAMAGE1; AttackDamageEnd restarts
		// the loop from ChangeWait on the next Update.
		this.proc = null;
		this.PlayAnim(AnimState.DAMAGE1);
	}

	public void AttackDamageEnd()
	{
		if (!this.IsLoadEnd)
		{
			return;
		}
		this.proc = new Action(this.ChangeWait);
	}

	public void Destory()
	{
		if (this.expParticle != null && FieldMapParticleManager.Inst != null)
		{
			FieldMapParticleManager.Inst.RemoveParticle(FieldMapParticleData.ParticleType.EXPLOSION, this.expParticle.ChipX, this.expParticle.ChipY);
			FieldMapParticleManager.Inst.RemoveParticle(FieldMapParticleData.ParticleType.EXPLOSION_M, this.expParticle.ChipX, this.expParticle.ChipY);
		}
		if (this.userNameLabel != null)
		{
			UnityEngine.Object.Destroy(this.userNameLabel.gameObject);
		}
		if (this.miniMapIcon != null)
		{
			UnityEngine.Object.Destroy(this.miniMapIcon.gameObject);
		}
		UnityEngine.Object.Destroy(base.gameObject);
	}

	public void DestoryBoss()
	{
		if (FieldMapCharaManager.Inst != null)
		{
			FieldMapCharaManager.Inst.DeleteBoss(this);
		}
		this.Destory();
	}

	public void SetActive(bool active)
	{
		if (this.userNameLabel != null)
		{
			this.userNameLabel.gameObject.SetActive(active);
		}
		base.gameObject.SetActive(active);
	}

	public void BeginExplosion()
	{
		this.expParticle = FieldMapParticleManager.Inst.CreateParticle(FieldMapParticleData.ParticleType.EXPLOSION_M, this.bossData.x, this.bossData.y, -1);
		SeManager.PlaySE(SEMultiDef.MIDDLE_BOSS_EXPLOSION, false);
		// Invoke finds DestoryBoss by name three seconds later, and that call deregisters the boss
		// before destroying it.
		base.Invoke("DestoryBoss", 3f);
	}

	public List<Vector2> RangePos()
	{
		List<Vector2> list = new List<Vector2>();
		int range = this.bossBaseData.range;
		for (int i = 0; i < range; i++)
		{
			for (int j = 0; j < range; j++)
			{
				// The square is range by range chips around the boss chip: range 3 at (10,5)
				// shifts by (3-1)/2 = 1, giving x 9 to 11 and y 4 to 6, row by row; range 4 also
				// shifts by 1, so it runs x 9 to 12; range 0 or less gives an empty list.
				int chipX = this.bossData.x - (range - 1) / 2 + j;
				int chipY = this.bossData.y - (range - 1) / 2 + i;
				list.Add(new Vector2((float)chipX, (float)chipY));
			}
		}
		return list;
	}

	public void Init(SSvMultiBossAppearBaseData bossBaseData, SSvMultiBoss bossData)
	{
		this.bossData = bossData;
		this.bossBaseData = bossBaseData;
		// The type and model are kept for EffectBossActive and BuildEnd, which look up nodes after
		// construction.
		this.recBossType = bossBaseData.type;
		this.recModelId = bossData.model;
		if (FieldMapResource.Inst != null)
		{
			base.transform.position = Vector3.forward * (float)FieldMapResource.Inst.ResourceDepth[FieldMapResource.ATLAS_TYPE.BIG_BOSS];
		}
		base.gameObject.SetLayerRecrusively(FieldMapResource.Layer);
		base.StartCoroutine(this.Build());
	}

	public void InitAnim(int bossType, int modelID)
	{
		this.recBossType = bossType;
		this.recModelId = modelID;
		base.StartCoroutine(this.BuildModel(bossType, modelID));
	}

	public void EditorInit(int bossType, int modelID)
	{
		this.InitAnim(bossType, modelID);
	}

	public List<AnimState> EnableAnimState()
	{
		// Returns a new list of the states that have a matched clip, so callers cannot change the
		// dictionary through it.
		return new List<AnimState>(this.animState.Keys);
	}

	public bool IsEnableAnimState(AnimState state)
	{
		return this.animState.ContainsKey(state);
	}

	private void AnimQueue(AnimState state)
	{
		if (this.animState.ContainsKey(state))
		{
			this.anim.PlayQueued(this.animState[state].name);
		}
		else if (this.animState.ContainsKey(AnimState.LAND_WAIT))
		{
			this.anim.PlayQueued(this.animState[AnimState.LAND_WAIT].name);
		}
	}

	private IEnumerator Build()
	{
		bool load_end = false;
		string chara_full_path = FieldMapBoss.GetCharaPath(this.bossData.model);
		DownloadData data = ABD.GetDataFullPath(chara_full_path);
		if (data != null)
		{
			List<string> model_load_files = ABD.Manifest.GetDependencies(data.FileName);
			foreach (string path_list in model_load_files)
			{
				if (FieldMapBoss.DelayLoadCheck(path_list))
				{
					load_end = false;
					// The callback sets load_end even when it receives an error, so a failed
					// dependency does not stall the build; DelayLoadCheck skips the excluded paths
					// entirely.
					this.DelayLoadData(path_list, delegate(Exception ee)
					{
						load_end = true;
					});
					while (!load_end)
					{
						yield return new WaitForEndOfFrame();
					}
				}
			}
		}

		Transform node = FieldMapBoss.GetBossBodyRootNode(this, this.bossBaseData.type);
		UnityEngine.Object chara_obj = ResourceLoader.Load(chara_full_path);
		if (chara_obj == null)
		{
			// If the prefab cannot be loaded, anim stays null, IsLoadEnd stays false and every
			// playback call does nothing.
			yield break;
		}
		GameObject bossObj = UnityEngine.Object.Instantiate(chara_obj) as GameObject;
		CharaBehavior b = bossObj.GetComponent<CharaBehavior>();
		// The character's own behaviour, sounds and motion events are turned off so that only this
		// component drives the model.
		b.enabled = false;
		CharaSEPlayer se = bossObj.GetComponentInChildren<CharaSEPlayer>();
		if (se != null)
		{
			se.multi_force_stop = true;
		}
		CharaMotionEvent me = bossObj.GetComponentInChildren<CharaMotionEvent>();
		if (me != null)
		{
			me.enabled = false;
			me.multi_force_stop = true;
		}
		bossObj.gameObject.SetLayerRecrusively(node.gameObject.layer);
		bossObj.transform.parent = node;
		bossObj.transform.ResetLocalTransform();
		this.anim = b._bodyTransform.GetComponent<Animation>();
		this.CreateAnimState(this.anim);
		Transform effect = FieldMapBoss.GetBossEffectRootNode(this, this.bossBaseData.type);
		// The effect root is shown only when it has children.
		if (effect != null && effect.childCount > 0)
		{
			effect.gameObject.SetActive(true);
		}
		
		this.BuildEnd(this.bossBaseData.type);
		// The body is hidden only for a big boss (type 1) with status 2; for example, status 2 on
		// a type 0 boss still shows it.
		this.EffectBossActive(this.bossData.status != 2 || this.bossBaseData.type != 1);
		this.proc = new Action(this.ChangeWait);
	}

	private void ChangeWait()
	{
		this.PlayAnim(AnimState.LAND_WAIT);
		if (this.interval_anims == null || this.interval_anims.Length <= 0)
		{
			this.proc = null;
			return;
		}
		// With CurrentTime 1000 and wait_motion_time 20, Wait moves on once CurrentTime reaches
		// 1020.
		this.rec_time = TimeManager.CurrentTime + this.wait_motion_time;
		this.proc = new Action(this.Wait);
	}

	private void Wait()
	{
		if (this.rec_time > TimeManager.CurrentTime)
		{
			return;
		}
		this.proc = new Action(this.ChangeInterval);
	}

	private void ChangeInterval()
	{
		if (this.interval_anims == null || this.interval_anims.Length <= 0)
		{
			this.proc = null;
			return;
		}
		int animCount = this.interval_anims.Length;
		AnimState state = this.interval_anims[UnityEngine.Random.Range(0, animCount - 1)];
		this.PlayAnim(state);
		this.proc = new Action(this.Interval);
	}

	private void Interval()
	{
		// The loop returns to LAND_WAIT only after the Animation stops playing.
		if (this.anim != null && this.anim.isPlaying)
		{
			return;
		}
		this.proc = new Action(this.ChangeWait);
	}

	/// <summary>
	/// Does the same as Build from the given type and model, but has no server data, always shows
	/// the body root and never sets proc, so another object must start its animations.
	/// </summary>
	private IEnumerator BuildModel(int bossType, int modelID)
	{
		bool load_end = false;
		string chara_full_path = FieldMapBoss.GetCharaPath(modelID);
		DownloadData data = ABD.GetDataFullPath(chara_full_path);
		if (data != null)
		{
			List<string> model_load_files = ABD.Manifest.GetDependencies(data.FileName);
			foreach (string path_list in model_load_files)
			{
				if (FieldMapBoss.DelayLoadCheck(path_list))
				{
					load_end = false;
					this.DelayLoadData(path_list, delegate(Exception ee)
					{
						load_end = true;
					});
					while (!load_end)
					{
						yield return new WaitForEndOfFrame();
					}
				}
			}
		}

		Transform node = FieldMapBoss.GetBossBodyRootNode(this, bossType);
		UnityEngine.Object chara_obj = ResourceLoader.Load(chara_full_path);
		if (chara_obj == null)
		{
			yield break;
		}
		GameObject bossObj = UnityEngine.Object.Instantiate(chara_obj) as GameObject;
		CharaBehavior b = bossObj.GetComponent<CharaBehavior>();
		b.enabled = false;
		CharaSEPlayer se = bossObj.GetComponentInChildren<CharaSEPlayer>();
		if (se != null)
		{
			se.multi_force_stop = true;
		}
		CharaMotionEvent me = bossObj.GetComponentInChildren<CharaMotionEvent>();
		if (me != null)
		{
			me.enabled = false;
			me.multi_force_stop = true;
		}
		bossObj.gameObject.SetLayerRecrusively(node.gameObject.layer);
		bossObj.transform.parent = node;
		bossObj.transform.ResetLocalTransform();
		this.anim = b._bodyTransform.GetComponent<Animation>();
		this.CreateAnimState(this.anim);
		
		this.BuildEnd(bossType);
		node.gameObject.SetActive(true);
	}

	private void BuildEnd(int bossType)
	{
		// Hides the other size's root node; types other than 0 and 1 hide nothing.
		switch (bossType)
		{
			case 1:
				FieldMapBoss.GetBossRootNode(this, 0).gameObject.SetActive(false);
				break;
			case 0:
				FieldMapBoss.GetBossRootNode(this, 1).gameObject.SetActive(false);
				break;
		}
	}
	
	private void CreateAnimState(Animation anim)
	{
		if (anim == null)
		{
			return;
		}
		// Each enum value is lowercased and matched as a substring of clip names, and only the
		// first match is kept: "damage1" would match a clip named "boss_damage1".
		this.animState.Clear();
		Array values = Enum.GetValues(typeof(AnimState));
		foreach (AnimState animState in values)
		{
			string stateStr = animState.ToString().ToLower();
			foreach (AnimationState state in anim)
			{
				if (state.name.Contains(stateStr) && !this.animState.ContainsKey(animState))
				{
					this.animState.Add(animState, state);
				}
			}
		}
	}

	private static string GetModelPath(int bossType, int id)
	{
		// bossType is not used; id 12 gives
		// Assets/Design/FieldMap/Map/Prefab/Boss/multi_boss_12.prefab.
		return "Assets/Design/FieldMap/Map/Prefab/Boss/" + string.Format("multi_boss_{0}.prefab", id);
	}

	public static string GetCharaPath(int id)
	{
		// The id is a unit id, and its pfb_id1 is turned into the character prefab path.
		SSvUnitBaseData unitBaseData = DataContext.GetUnitBaseData(id, false);
		return CharaPrefabUtility.PrefabIDToFullPath(unitBaseData.pfb_id1);
	}

    public static string GetCharaPathToPrefabID(int id)
    {
        return CharaPrefabUtility.PrefabIDToFullPath(id);
    }
	
	private static Transform GetBossRootNode(FieldMapBoss boss, int bossType)
	{
		Transform result = null;
		switch (bossType)
		{
		case 1:
			result = boss.transform.Find("big_boss_root");
			break;
		case 0:
			result = boss.transform.Find("middle_boss_root");
			break;
		}
		return result;
	}

	private static Transform GetBossBodyRootNode(FieldMapBoss boss, int bossType)
	{
		Transform result = null;
		switch (bossType)
		{
		case 1:
			result = boss.transform.Find("big_boss_root/body_contrl_root");
			break;
		case 0:
			result = boss.transform.Find("middle_boss_root/body_contrl_root");
			break;
		}
		return result;
	}

	private static Transform GetBossShadowRootNode(FieldMapBoss boss, int bossType)
	{
		Transform result = null;
		switch (bossType)
		{
		case 1:
			result = boss.transform.Find("big_boss_root/shadow_contrl_root");
			break;
		case 0:
			result = boss.transform.Find("middle_boss_root/shadow_contrl_root");
			break;
		}
		return result;
	}

	private static Transform GetBossEffectRootNode(FieldMapBoss boss, int bossType)
	{
		Transform result = null;
		switch (bossType)
		{
		case 1:
			result = boss.transform.Find("big_boss_root/effect_control_root");
			break;
		case 0:
			result = boss.transform.Find("middle_boss_root/effect_control_root");
			break;
		}
		return result;
	}

	protected void DelayLoadData(string asset_path, Action<Exception> load_end)
	{
		DownloadData data = ABD.GetDataFullPath(asset_path);
		Action<Exception> end = delegate(Exception ee)
		{
			// If the bundle is known and no error was reported, loading continues in
			// LoadDataWaiting, which calls load_end later; otherwise load_end receives the error
			// at once, or null when the path has no bundle entry.
			if (data != null)
			{
				if (ee == null)
				{
					base.StartCoroutine(this.LoadDataWaiting(data, load_end));
				}
				else
				{
					load_end(ee);
				}
			}
			else
			{
				load_end(ee);
			}
		};
		// Bundles that don't need a download go straight to end(null), so load_end can run before
		// DelayLoadData returns.
		if (data != null && data.NeedDownload)
		{
			AssetBundleDownload.Instance.AddDownload(data, false, null);
			AssetBundleDownload.Instance.DownloadStart(end, false, true, true);
		}
		else
		{
			end(null);
		}
	}

	private IEnumerator LoadDataWaiting(DownloadData data, Action<Exception> load_end)
	{
		while (true)
		{
			while (AssetBundleLoad.Instance.IsLoadData)
			{
				yield return new WaitForSeconds(0.6f);
			}
			int refcount = data.refcount;
			bool load_start = true;
			bool loaded = false;
			// If AddLoad refuses the request, the outer loop waits for the loader to go idle and
			// tries again.
			if (AssetBundleLoad.Instance.AddLoad(data, delegate(DownloadData sucess)
			{
				loaded = true;
			}, delegate(DownloadData sucess)
			{
				loaded = true;
				load_start = false;
			}))
			{
				// Recording the path here is what lets OnDestroy unload it later.
				this.loaded_list.Add(data.loadPath);
				// If the second callback has already run by the time AddLoad returns, load_start
				// is false and LoadStart is skipped.
				if (load_start)
				{
					AssetBundleLoad.Instance.LoadStart();
				}
				while (!loaded)
				{
					yield return new WaitForSeconds(0.6f);
				}
				break;
			}
		}
		while (!data.IsReadyToUse)
		{
			yield return new WaitForSeconds(0.6f);
		}
		load_end(null);
		yield break;
	}

	protected void UnLoadData(string asset_path)
	{
		DownloadData dataFullPath = ABD.GetDataFullPath(asset_path);
		// Only bundles that are ready to use are queued for unloading.
		if (dataFullPath != null && dataFullPath.IsReadyToUse)
		{
			AssetBundleData.AddUnload(dataFullPath);
		}
	}

	public static bool DelayLoadCheck(string path)
	{
		if (string.IsNullOrEmpty(path))
		{
			return false;
		}
		// Paths matched by ContainsAny against these fragments are not loaded one by one by Build
		// or BuildModel.
		if (path.ContainsAny(new string[] {".acb", "/Effects/", ".json", ".shader", "Shaders.pack"}))
		{
			return false;
		}

		return true;
	}

	public enum AnimState
	{
		/// <summary>
		/// NON is -1, so LAND_WAIT is 0 and the rest count up from it; CreateAnimState also tries
		/// NON as the substring "non".
		/// </summary>
		NON = -1,
		LAND_WAIT,
		LAND_MOVE,
		SPACE_WAIT,
		SPACE_MOVE,
		ATTACK,
		SKILL,
		AVOID,
		STUN,
		DAMAGE1,
		DAMAGE2,
		DEAD,
		GUARD
	}
}
