using UnityEngine;
using System;

/// <summary>
/// Enemy appearance cut-in. It plays its Animation once, then calls onFinish and removes itself.
/// </summary>
public class MultiEnemyAppear : MonoBehaviour {

    public const string Group = "multi_enemy_appear";
    public const string prefabPath = "Assets/Design/FieldMap/UI/Prefab/field_search_popup_enemy.prefab";

	Action onFinish;
	/// <summary>
	/// The anim.
	/// </summary>
	[SerializeField]
	Animation anim = null;

	/// <summary>
	/// The offset trans.
	/// </summary>
	[SerializeField]
	Transform offsetTrans = null;

	/// <summary>
	/// The image.
	/// </summary>
	[SerializeField]
	UITexture image = null;

	/// <summary>
	/// The shadow.
	/// </summary>
	[SerializeField]
	UITexture shadow = null;

	/// <summary>
	/// The enemy textures.
	/// </summary>
	[SerializeField]
	Texture2D[] enemy_textures = null;

	/// <summary>
	/// The rare.
	/// </summary>
	bool rare = false;

	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake()
	{

	}

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start ()
    {

	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update ()
    {
		// Waits on the Animation alone; the sound methods below have no callers here, so they are
		// expected to be called as animation events.
		if (anim.isPlaying)
        {
            return;
        }

        if (onFinish != null)
        {
            onFinish();
        }
			

        UIManager.ClearGroup(Group);
	}

	/// <summary>
	/// Raises the destroy event.
	/// </summary>
	void OnDestroy()
    {
        
    }

	/// <summary>
	/// Play the specified enemyID, shift and rare.
	/// </summary>
	/// <param name="enemyID">Enemy I.</param>
	/// <param name="shift">If set to <c>true</c> shift.</param>
	/// <param name="rare">If set to <c>true</c> rare.</param>
	public static void Play(int enemyID, bool shift = false, bool rare = false, int maxEnemyID = -1, Action onFinish = null)
    {
        GameObject Inst = UIManager.InstantiatePanel(MultiEnemyAppear.prefabPath, MultiController.Inst.View.ProductionTrans, Group);
        if (Inst == null)
        {
            return;
        }

        MultiEnemyAppear window = Inst.GetComponent<MultiEnemyAppear>();

        window.Init(enemyID, shift, rare, maxEnemyID, onFinish);
    }

	/// <summary>
	/// Init the specified enemyID, shift and rare.
	/// </summary>
	/// <param name="enemyID">Enemy I.</param>
	/// <param name="shift">If set to <c>true</c> shift.</param>
	/// <param name="rare">If set to <c>true</c> rare.</param>
	void Init(int enemyID, bool shift, bool rare, int maxEnemyID, Action onFinish)
	{
		this.rare = rare;
        this.onFinish = onFinish;

        // maxEnemyID is 1-based. For example 0 or -1 becomes texture 0, and 5 with 3 textures
        // becomes index 2. enemyID is not used to pick the texture.
        maxEnemyID--;
		maxEnemyID = Mathf.Max(maxEnemyID, 0);
        // With an empty enemy_textures this gives -1 and the next line throws.
        maxEnemyID = Mathf.Min(maxEnemyID, enemy_textures.Length - 1);

		image.mainTexture = enemy_textures [maxEnemyID];
		shadow.mainTexture = enemy_textures [maxEnemyID];

		if (shift)
        {
			// The shifted enemy goes 160 up. The treasure cut-in shifts 160 down, so both can show
			// at once without overlapping.
			offsetTrans.localPosition = Vector3.up * 160f;
		}
        else
        {
			offsetTrans.localPosition = Vector3.zero;
		}

		anim.Play ();
	}

	/// <summary>
	/// Plaies the apper se.
	/// </summary>
	void PlayApperSE()
	{
		if (rare)
        {
			SeManager.PlaySE (Multi.Sound.SEMultiDef.GOLD_ENEMY, false);
		}
        else
        {
			SeManager.PlaySE (Battle.Sound.SEBattleDef.UNIT_APPEAR, false);
		}
	}

	/// <summary>
	/// Plaies the cutin se.
	/// </summary>
	void PlayCutinSE()
	{
		SeManager.PlaySE (Multi.Sound.SEMultiDef.SEARCH_CUTIN, false);
	}
}
