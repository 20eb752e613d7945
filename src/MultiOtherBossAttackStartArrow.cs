/*
 * Places a temporary arrow sprite on the map UI that starts at one map position and points toward
 * another. It is stretched to about half the on-screen distance between the two positions. Show
 * spawns the prefab, works out the rotation and length, and passes them to Init, which sets the
 * rotation once, places and sizes the arrow, and schedules its removal. Every frame, UpdatePos
 * re-anchors the arrow to its start position and recomputes its width from the current map zoom.
 * The width is snapped to a fixed tip plus whole body segments.
 */
using UnityEngine;

/// <summary>
/// 他プレイヤーのボス攻撃開始通知矢印アイコン
/// </summary>
/*!
 * @class   MultiOtherBossAttackStartArrow
 * @brief   他プレイヤーのボス攻撃開始通知矢印アイコン
 */
public class MultiOtherBossAttackStartArrow : MonoBehaviour
{
    /** プレハブパス */
    private const string PrefabPath = "Assets/Design/FieldMap/UI/Prefab/multi_attack_boss_icon_arrow.prefab";
    /** ウインドウグループ */
    public const string Group = "MultiOtherBossAttackStartArrow";

    [SerializeField] protected Vector3 pos;                 //!< 指定場所の座標
    [SerializeField] protected Transform rotationRoot;      //!< 回転させる起点

    [SerializeField]
    private UISprite spriteArrow = null;       //!< 矢印の画像

    private const float DIMENSIONS_TOP_SIZE = 14f;
    private const float DIMENSIONS_SIZE = 20f;
    private float arrowDistance = 1.0f;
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
     * @param[in] tgtPos      コマンドを指定表示する場所
     * @param[in] destoryTime コマンドを閉じるまでの時間
     */
    public static void Show(Vector3 _pos, Vector3 _tgtPos, float _destoryTime)
    {
        GameObject obj = UIManager.InstantiatePanel(PrefabPath, Group);

        if (obj == null)
        {
            return;
        }

        // Only the x-y direction matters, so z is dropped before the angle is measured from the +x
        // axis.
        Vector3 dis = _tgtPos - _pos;
        dis.z = 0.0f;

        // Vector3.Angle returns an unsigned angle from 0 to 180 degrees.
        float degree = Vector3.Angle(dis, new Vector3(1.0f, 0.0f, 0.0f));

        //ワールド座標（３Dの座標）を二次元座標に変換
        float scale = FieldMapManager.Inst.FieldCamera.DispScale;
        Vector3 scalePos = new Vector3(_tgtPos.x / scale, _tgtPos.y / scale, 0.0f);
        Vector3 bPos = new Vector3(_pos.x / scale, _pos.y / scale, 0.0f);

        Vector3 twoDimensionTPos = FieldMapChip.FieldPosToNguiPos(scalePos);
        Vector3 twoDimensionBPos = FieldMapChip.FieldPosToNguiPos(bPos);

        //二次元座標と画面サイズの比率に合わせる
        float nguiWidthRate = ((float)Screen.width / (Screen.width / 800f));
        float nguiHeight = ((float)Screen.height / (Screen.height / 480f));

        Vector3 sizeTgtPos = new Vector3(
                twoDimensionTPos.x * nguiWidthRate,
                twoDimensionTPos.y * nguiHeight,
                0.0f
            );
        Vector3 sizeBasePos = new Vector3(
                twoDimensionBPos.x * nguiWidthRate,
                twoDimensionBPos.y * nguiHeight,
                0.0f
            );
        float distance = Vector3.Distance(sizeTgtPos, sizeBasePos);
        float halfdistance = distance / 2.0f;

        float z = degree;
        // The sign comes from dis.y: a target straight below gives an angle of 90 and z = -90,
        // while one straight above gives +90.
        if (dis.y < 0.0f)
        {
            z = -degree;
        }

        MultiOtherBossAttackStartArrow comp = obj.GetComponent<MultiOtherBossAttackStartArrow>();
        comp.Init(_pos, z, _destoryTime, halfdistance);
    }

    /**
     * @bref    初期化
     * @param[in] pos         コマンドを表示する場所
     * @param[in] rotationZ   コマンドをどれくらい回転させるか
     * @param[in] destoryTime コマンドを閉じるまでの時間
     */
    protected virtual void Init(Vector3 _pos, float _rotationZ, float _destoryTime, float _arrowDistance)
    {
        pos = _pos;
        arrowDistance = _arrowDistance;

        Vector3 eularAngles = rotationRoot.localEulerAngles;
        eularAngles.z = _rotationZ;
        rotationRoot.localEulerAngles = eularAngles;
        UpdatePos();

        // Invoke finds the method by its string name, so renaming Destory would silently stop the
        // removal.
        Invoke("Destory", _destoryTime);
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
        float arrowSize = 0.0f;
        if (FieldMapManager.Inst != null)
        {
            //拡縮率
            arrowSize = arrowDistance * FieldMapManager.Inst.FieldCamera.DispScale;

            //矢印の丸みを考慮して継ぎ目が見えないように計算しなおす
            if (arrowSize < (DIMENSIONS_TOP_SIZE + DIMENSIONS_SIZE))
            {
                arrowSize = DIMENSIONS_TOP_SIZE + DIMENSIONS_SIZE;
            }
            else
            {
                // Otherwise the width is cut down to 14 plus a whole number of 20-wide segments.
                // For example, 80 leaves 66, which fits three segments and gives 74, while 50
                // gives 34.
                float beforeCalc = arrowSize - DIMENSIONS_TOP_SIZE;
                int times = 0;
                while (beforeCalc >= DIMENSIONS_SIZE)
                {
                    beforeCalc -= DIMENSIONS_SIZE;
                    times++;
                }

                arrowSize = (float)(DIMENSIONS_TOP_SIZE + (DIMENSIONS_SIZE * times));
            }
        }

        // Without a FieldMapManager the width stays 0.
        int arrowWidth = (int)arrowSize;
        int arrowHeight = 24;   //高さは固定

        spriteArrow.SetDimensions(arrowWidth, arrowHeight);

        this.transform.position = FieldMapChip.FieldPosToNguiPos(this.pos);
    }
}
