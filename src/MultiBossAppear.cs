/*
 * Holds a boss panel's two textures and two flags that record whether an attack or a deletion
 * animation has been requested. Create instantiates the panel prefab under the group name and
 * returns its component, and Clear removes that group by name. AttackAnim and DeleteBoss only set
 * the flags that IsAttack and isDelete report, and nothing here resets them.
 */
using UnityEngine;

/// <summary>ボスを描画するのに必要な情報</summary>
public class MultiBossAppear : MonoBehaviour
{
    /// <summary> グループ名 </summary>
    public const string Group = "multi_boss_appear";

    /// <summary> PrefabPath </summary>
    const string PrefabPath = "Assets/Design/FieldMap/UI/Prefab/panel_multi_boss_appear.prefab";

    [SerializeField] private UITexture bossTex;
    [SerializeField] private UITexture crackTex;

    bool attack_anim = false;       // ボスアタックアニメーションフラグ (攻撃中か、消滅中か)
    bool delete_boss = false;       // ボス削除のアニメーションに入るかどうか
    //====================================================================================================
    // プロパティー
    //====================================================================================================

    /// <summary>テクスチャ</summary>
    public UITexture BossTex
    {
        get { return bossTex; }
    }

    public UITexture CrackTex
    {
        get { return crackTex; }
    }

    public bool IsAttack
    {
        get { return attack_anim; }
    }

    public bool isDelete
    {
        get { return delete_boss; }
    }


    void Awake()
    {
        
    }

    void Start()
    {
        
    }

	// Update is called once per frame
	void Update ()
    {
	}

    void OnDestroy()
    {
        
    }

    public static MultiBossAppear Create()
    {
        GameObject nguiObj = UIManager.InstantiatePanel(PrefabPath, Group);
        // Returns null when the panel could not be instantiated, so callers must check before
        // using the result.
        if (nguiObj == null) return null;
        MultiBossAppear effectTouch = nguiObj.GetComponent<MultiBossAppear>();
        return effectTouch;
    }

    public static void Clear()
    {
        // Clears by group name, not by instance, so it reaches every panel Create placed in the
        // same group.
        UIManager.ClearGroup(Group);
    }

    public void AttackAnim()
    {
        attack_anim = true;
    }

    public void DeleteBoss()
    {
        delete_boss = true;
    }
}
