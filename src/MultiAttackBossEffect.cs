/*
 * Plays a one-shot attack effect panel anchored to a field position. Show instantiates the panel
 * into its UI group, and Init places it, starts the animation and schedules Destory after the
 * given seconds. Update converts the field position to NGUI coordinates every frame, so the panel
 * follows that spot.
 */
using UnityEngine;

/// <summary>
/// 攻撃についたエフェクトの表示
/// </summary>
public class MultiAttackBossEffect : MonoBehaviour
{
    private const string    PrefabPath = "Assets/Design/FieldMap/UI/Prefab/field_player_attack.prefab";
    private const string    Group = "multi_attack_boss_effect";

    [SerializeField]
    protected Animation anim;
    protected Vector3   pos;

    public static string GetGroup()
    {
        return Group;
    }

	// Update is called once per frame
	protected virtual void Update () {
        UpdatePos();
	}

    public static void Show( Vector3 pos, float destoryTime )
    {
        GameObject o = UIManager.InstantiatePanel( PrefabPath, Group );
        if( o == null ) { return; }
        var comp = o.GetComponent<MultiAttackBossEffect>();
        comp.Init(pos, destoryTime );
    }

    protected virtual void Init( Vector3 pos, float destoryTime )
    {
        this.pos = pos;
        UpdatePos();

        anim.Play();
        // Invoke looks the method up by name, so renaming Destory without changing this string
        // stops the timed cleanup.
        Invoke("Destory", destoryTime);
    }

    /// <summary>
    /// 破棄
    /// </summary>
    protected virtual void Destory()
    {
        UIManager.ClearGroup( Group );
    }

    /// <summary>
    /// 位置更新
    /// </summary>
    protected void UpdatePos()
    {
        transform.position = FieldMapChip.FieldPosToNguiPos(pos);
    }
}
