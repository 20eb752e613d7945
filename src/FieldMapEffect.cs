/*
 * Shows a one-chip sprite effect on the field map. A NORMAL effect stays until something else
 * destroys it; an ALIVE effect removes itself after ALIVE_TIME seconds. CreateNormal and
 * CreateAlive both instantiate the prefab under the manager's effect transform. Init then stores
 * the type, sprite name, callback and animation flag, and resets both timers before the base
 * setup. Each frame, Update either counts the lifetime or steps the sprite animation, and
 * GetSpriteName builds the name the base class draws.
 */
using UnityEngine;

public class FieldMapEffect : FieldMapChipBase
{
    enum EffectType
    {
        NORMAL,
        ALIVE,
    }

    protected const string EffectPrefab = "Assets/Design/FieldMap/Map/Prefab/field_map_effect.prefab";

    /// <summary>
    /// Number of animation frames, so patternIndex cycles from 0 to 6.
    /// </summary>
    private const int PATTERN_NUM = 7;
    private const float ALIVE_TIME = 1.0f;
    private System.Action onFinish;
    private string spriteName;
    private int patternIndex;
    private bool meshAnimOn;
    private EffectType effectType;
    private float aliveTimer;
    private float meshAnimTimer;

	protected override void Awake()
    {
    }

	protected override void Start()
    {
    }

	protected override void Update()
    {
        base.Update();

        switch (effectType)
        {
            case EffectType.NORMAL:
                if (meshAnimOn)
                {
                    UpdateMeshUV();
                }
                break;

            case EffectType.ALIVE:
                // The lifetime is checked before animating, so on the last frame onFinish runs and
                // the object is destroyed without one more UV update. At 60 frames per second the
                // timer passes 1.0 after about 60 frames.
                if ((aliveTimer += Time.deltaTime) >= ALIVE_TIME)
                {
                    if (null != onFinish)
                    {
                        onFinish();
                    }
                    Destroy(gameObject);
                }
                else if (meshAnimOn)
                {
                    UpdateMeshUV();
                }
                break;
        }
    }

    protected override void OnDestroy()
    {

    }

	public static FieldMapEffect CreateNormal(string spriteName, bool animOn)
    {
        FieldMapEffect effect = GetEffect();
        effect.Init(EffectType.NORMAL, spriteName, null, animOn);
        return effect;
    }

	public static FieldMapEffect CreateAlive(string spriteName, System.Action onFinish = null, bool animOn = false)
    {
        FieldMapEffect effect = GetEffect();
        effect.Init(EffectType.ALIVE, spriteName, onFinish, animOn);
        return effect;
    }

    private static FieldMapEffect GetEffect()
    {
        // 生成
        GameObject objectObj = Instantiate(ResourceLoader.Load(EffectPrefab)) as GameObject;
        if (objectObj == null)
        {
            return null;
        }

        // 親を設定　
        objectObj.transform.parent = FieldMapManager.Inst.EffectTrans;
        FieldMapEffect target = objectObj.GetComponent<FieldMapEffect>() as FieldMapEffect;

        return target;
    }

    private void Init(EffectType eType, string spriteName, System.Action onFinish = null, bool animOn = false)
    {
        effectType = eType;
        this.spriteName = spriteName;
        this.onFinish = onFinish;
        meshAnimOn = animOn;
        // Both timers restart at zero, so the first frame and the full lifetime count from this
        // Init call.
        meshAnimTimer = 0.0f;
        aliveTimer = 0.0f;

        InitBase(1, 1, FieldMapResource.Inst.ResourceDepth[FieldMapResource.ATLAS_TYPE.EFFECT]);
        SetCreateEnd();
    }

    protected override UIAtlas GetAtlas()
    {
        return FieldMapResource.Inst.GetAtlas(FieldMapResource.ATLAS_TYPE.EFFECT, 0);
    }

    /// <summary>
    /// x and y are ignored because the effect is a single 1x1 chip. With animation on, the
    /// two-digit frame is appended: spriteName "hit" with patternIndex 3 gives "hit03".
    /// </summary>
    protected override string GetSpriteName(int x, int y)
    {
        if (meshAnimOn)
        {
            return spriteName + string.Format("{0:D2}", patternIndex);
        }
        return spriteName;
    }

    private void UpdateMeshUV()
    {
        // The timer grows by 10 per second and wraps at PATTERN_NUM, so frames advance ten times a
        // second. After 0.35 s the timer is 3.5 and the index is 3; after 0.75 s it is 7.5 and the
        // index wraps to 0.
        patternIndex = (int)((meshAnimTimer += Time.deltaTime * 10.0f) % PATTERN_NUM);
        if (meshAnimTimer > float.MaxValue) { meshAnimTimer = 0.0f; }
        SetupMeshUV();
    }
}
