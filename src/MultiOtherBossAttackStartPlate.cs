/*
 * Shows a temporary animated notice plate on the map UI at a given map position. Show spawns the
 * prefab into its group and calls Init, which records the position, plays the animation and
 * schedules Destory by name after the given time. Destory then clears the whole group. Update
 * keeps the plate pinned to the map position every frame as the map moves.
 */
using UnityEngine;

/// <summary>
/// 他プレイヤーのボス攻撃開始通知プレート
/// </summary>
/*!
 * @class   MultiOtherBossAttackStartPlate
 * @brief   他プレイヤーのボス攻撃開始通知プレート
 */
public class MultiOtherBossAttackStartPlate : MonoBehaviour
{
    /** プレハブパス */
    private const string PrefabPath = "Assets/Design/FieldMap/UI/Prefab/panel_multi_mes_attack.prefab";
    /** ウインドウグループ */
    public const string Group = "MultiOtherBossAttackStartPlate";

    [SerializeField] protected Animation anim = null;   /// アニメーション

    protected Vector3 pos;  ///< 指定場所の座標

    //===================================================================================
    //
    //	MonoBehavior
    //
    //===================================================================================
    protected virtual void Update()
    {
        UpdatePos();
    }
    
    //===================================================================================
    //
    //	ユーティリティ
    //
    //===================================================================================
    /**
     * @bref    コマンドを表示する
     * @param[in] pos         コマンドを表示する場所
     * @param[in] destoryTime コマンドを閉じるまでの時間
     */
    public static void Show(Vector3 pos, float destoryTime)
    {
        GameObject obj = UIManager.InstantiatePanel(PrefabPath, Group);

        if (obj == null)
        {
            return;
        }

        MultiOtherBossAttackStartPlate comp = obj.GetComponent<MultiOtherBossAttackStartPlate>();
        comp.Init(pos, destoryTime); ;
    }

    /**
     * @bref    初期化
     * @param[in] pos         コマンドを表示する場所
     * @param[in] destoryTime コマンドを閉じるまでの時間
     */
    protected virtual void Init(Vector3 pos, float destoryTime)
    {
        this.pos = pos;
        UpdatePos();

        anim.Play();

        // Invoke finds Destory by its string name, so renaming the method would stop the removal.
        Invoke("Destory", destoryTime);
    }

    /**
     * @brief   ウインドウを閉じる
     */
    protected virtual void Destory()
    {
        UIManager.ClearGroup(Group);        
    }

    /**
     * @bref    UI位置の更新
     */
    protected void UpdatePos()
    {
        // Recomputed every frame because the UI position of a map point changes as the map scrolls
        // or zooms.
        this.transform.position = FieldMapChip.FieldPosToNguiPos(this.pos);
    }
}
