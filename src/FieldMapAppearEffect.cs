/*
 * Spawns a boss-emergence effect prefab and a display-only boss model inside it, then starts their
 * animations once the model has loaded. Create instantiates the prefab, optionally parents it, and
 * calls Init, which builds the boss under bossTrans through FieldMapBoss.CreateBossAnim with boss
 * type 1. Update polls the boss's IsLoadEnd and, on the first frame it is true, starts the crack,
 * camera and light animations and the boss's LAND_WAIT motion. Callers can render the boss and
 * crack cameras into temporary render textures, and Destory releases those textures before
 * destroying the object, whose OnDestroy also removes the boss.
 */
using System;
using UnityEngine;

public class FieldMapAppearEffect : MonoBehaviour
{
	private const string PrefabPath = "Assets/Design/FieldMap/Map/Prefab/field_boss_emerge.prefab";

	[SerializeField]
	private Camera bossCamera;
	[SerializeField]
	private Camera crackCamera;
	[SerializeField]
	private Animation crackAnim;
	[SerializeField]
	private Animation cameraAnim;
	[SerializeField]
	private Animation lightAnim;
	[SerializeField]
	private Transform bossTrans;
	private RenderTexture bossRenderTex;
	private RenderTexture crackRenderTex;
	private bool animStarted;
	private FieldMapBoss animBoss;
	private bool effectAttacked;
	/// <summary>
	/// Becomes true only after Update has started the animations and both the camera and light
	/// animations have stopped; the crack animation is not checked.
	/// </summary>
	public bool AnimEnd
	{
		get
		{
			return this.animStarted && !this.cameraAnim.isPlaying && !this.lightAnim.isPlaying;
		}
	}

	public bool AnimStart
	{
		get
		{
			return this.animStarted;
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
		// animStarted makes this run once; until the boss has assigned its Animation, all three
		// effect animations stay idle.
		if (!this.animStarted && this.animBoss != null && this.animBoss.IsLoadEnd)
		{
			this.crackAnim.Play();
			this.cameraAnim.Play();
			this.lightAnim.Play();
			this.animBoss.PlayAnim(FieldMapBoss.AnimState.LAND_WAIT);
			this.animStarted = true;
		}
	}

	private void OnDestroy()
	{
		if (this.animBoss != null)
		{
			UnityEngine.Object.Destroy(this.animBoss.gameObject);
		}
	}

	public static FieldMapAppearEffect Create(int bossId, Transform parent = null)
	{
		UnityEngine.Object @object = ResourceLoader.Load("Assets/Design/FieldMap/Map/Prefab/field_boss_emerge.prefab");
		GameObject gameObject = UnityEngine.Object.Instantiate(@object) as GameObject;
		if (parent != null)
		{
			gameObject.transform.parent = parent;
		}
		FieldMapAppearEffect component = gameObject.GetComponent<FieldMapAppearEffect>();
		component.Init(bossId);
		return component;
	}

	public RenderTexture GetBossTexture(int width, int height)
	{
		// The texture is allocated only on the first call, so later width and height are ignored:
		// a first call with 512x512 and a second with 256x256 both return the 512x512 texture,
		// freshly rendered by Camera.Render.
		if (this.bossRenderTex == null)
		{
			this.bossRenderTex = RenderTexture.GetTemporary(width, height, 24, RenderTextureFormat.ARGB32);
		}
		this.bossCamera.targetTexture = this.bossRenderTex;
		this.bossCamera.enabled = true;
		this.bossCamera.Render();
		return this.bossRenderTex;
	}

	public RenderTexture GetCrackTexture(int width, int height)
	{
		if (this.crackRenderTex == null)
		{
			this.crackRenderTex = RenderTexture.GetTemporary(width, height, 24, RenderTextureFormat.ARGB32);
		}
		this.crackCamera.targetTexture = this.crackRenderTex;
		this.crackCamera.enabled = true;
		this.crackCamera.Render();
		return this.crackRenderTex;
	}

	public void Destory()
	{
		if (this.bossRenderTex != null)
		{
			RenderTexture.ReleaseTemporary(this.bossRenderTex);
		}
		if (this.crackRenderTex != null)
		{
			RenderTexture.ReleaseTemporary(this.crackRenderTex);
		}
		UnityEngine.Object.Destroy(base.gameObject);
	}

	public void EffectAttack()
	{
		// effectAttacked limits the attack to once per instance, but a call made before the boss
		// has loaded is ignored without setting it, so a later call can still play ATTACK and then
		// queue a cross-fade back to LAND_WAIT.
		if (this.animBoss != null && this.animBoss.IsLoadEnd && !this.effectAttacked)
		{
			this.effectAttacked = true;
			this.animBoss.PlayAnim(FieldMapBoss.AnimState.ATTACK);
			this.animBoss.PlayAnimQueue(FieldMapBoss.AnimState.LAND_WAIT);
		}
	}

	public void DeleteBoss()
	{
		if (this.animBoss != null && this.animBoss.IsLoadEnd)
		{
			this.animBoss.EffectBossActive(false);
		}
	}

	private void Init(int bossId)
	{
		// Boss type 1 makes FieldMapBoss look up the big_boss_root nodes.
		this.animBoss = FieldMapBoss.CreateBossAnim(1, bossId, this.bossTrans);
		this.animBoss.transform.localScale = Vector3.one;
	}
}
