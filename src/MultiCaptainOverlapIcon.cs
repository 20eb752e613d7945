/*
 * Shows how many captains overlap at one field position, with sprites marking which captain types
 * are there. Create instantiates the icon in the "multi_ui" group, reparents it and calls SetInfo
 * with a count of zero. SetInfo stores the position raised by 32 on y and, when a type set is
 * given, fills the type sprites and shows the icon only for counts above one. While the icon is
 * active, Update converts the stored field position to an NGUI position every frame.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary> 敵キャラ重複アイコン </summary>
public class MultiCaptainOverlapIcon : MonoBehaviour
{
    /// <summary> Prefabファイルパス </summary>
    const string PrefabPath = "Assets/Design/FieldMap/UI/Prefab/null_field_obj_parts.prefab";

    /// <summary> 重複数ラベル </summary>
    [SerializeField] private UILabel txtNum = null;

    /// <summary> キャラ属性画像 </summary>
    [SerializeField] private UISprite[] typeInfo = null;

    /// <summary> 現在位置記憶用 </summary>
    private Vector3 pos;

    /// <summary> Dictionary取得用 </summary>
    private readonly Dictionary<FieldCapData.CaptainType, string> sprNameDir =
        new Dictionary<FieldCapData.CaptainType, string>()
        {
            {FieldCapData.CaptainType.PLAYER,"player_try"},
            { FieldCapData.CaptainType.ALLY, "friend_try" },
            { FieldCapData.CaptainType.ENEMY, "enemy_try" },
        };

    /// <summary>
    /// 初回起動時
    /// </summary>
    private void Awake()
    {

    }

    /// <summary>
    /// Start
    /// </summary>
    private void Start()
    {

    }

    /// <summary>
    /// 表示更新
    /// </summary>
    private void Update()
    {
        UpdateUIPos();
    }

    /// <summary>
    /// 破棄時
    /// </summary>
    private void OnDestroy()
    {

    }

    /// <summary>
    /// 新しくインスタンスを作る
    /// </summary>
    /// <param name="pos"></param>
    /// <param name="parent"></param>
    /// <returns></returns>
    public static MultiCaptainOverlapIcon Create(Vector3 pos, Transform parent)
    {
        GameObject nguiObj = UIManager.InstantiatePanel(PrefabPath, "multi_ui");
        if (nguiObj == null) return null;

        //親を設定
        nguiObj.transform.parent = parent;

        MultiCaptainOverlapIcon view = nguiObj.GetComponent<MultiCaptainOverlapIcon>();
        // With num 0 and no type set, SetInfo leaves the object inactive, so the icon stays hidden
        // until a later call passes a type set and a count above 1.
        view.SetInfo(pos, 0);

        return view;
    }

    /// <summary>
    /// 情報の更新
    /// </summary>
    /// <param name="pos"></param>
    /// <param name="num"></param>
    public void SetInfo(Vector3 pos, int num, HashSet<FieldCapData.CaptainType> capTypeHash = null)
    {
        //初期化
        gameObject.SetActive(false);
        // Every type sprite is hidden first, so a call with fewer types than the last one leaves
        // no stale sprites showing.
        for (int i = 0; i < typeInfo.Length; i++)typeInfo[i].gameObject.SetActive(false);

        //設定
        this.pos = pos;
        this.pos.y += 32;
        txtNum.text = num.ToString();

        // Without a type set the icon stays inactive, whatever num is.
        if (capTypeHash != null)
        {
            // HashSet order is not defined, so which sprite shows which type can vary, and types
            // beyond typeInfo.Length are dropped.
            var capTypeList = new List<FieldCapData.CaptainType>(capTypeHash);
            for (int i = 0; i < typeInfo.Length; i++)
            {
                if (i >= capTypeList.Count)
                    continue;
                // Only PLAYER, ALLY and ENEMY have sprite names, so any other type would make this
                // dictionary lookup throw.
                typeInfo[i].spriteName = sprNameDir[capTypeList[i]];
                typeInfo[i].gameObject.SetActive(true);
            }
            //複数体いるときのみ表示する
            gameObject.SetActive(num > 1);
        }
    }

    /// <summary>
    /// 位置更新
    /// </summary>
    private void UpdateUIPos()
    {
        transform.position = FieldMapChip.FieldPosToNguiPos(pos);
    }
}
