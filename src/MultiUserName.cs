/*
 * Shows a name label over a field character. Create builds the label panel under the multiplayer
 * view's name root, or returns null when no MultiController exists, and Init sets the text, the
 * target transform and a background colour by captain type. Update then re-projects the label
 * every frame so it tracks the target.
 */
using UnityEngine;

public class MultiUserName : MonoBehaviour {
    private const string Group = "multi_user_name";
    private const string PrefabPath = "Assets/Design/FieldMap/UI/Prefab/multi_user_label.prefab";

    [SerializeField]
    private UILabel userName; // ユーザ名前ラベル
    [SerializeField]
    private UISprite bg; // 背景

    private Transform trans;

	//-------------------------------------------------
    // Unity routine
	//-------------------------------------------------

    void Awake() {
    }

    void Start() {
    }

    void Update() {
        this.UpdateUIPos();
    }
    void OnDestroy() {
    }

    public static MultiUserName Create(Transform trans, FieldCapData.CaptainType capType, string name) {
        if (MultiController.Inst == null)
        {
            return null;
        }
        GameObject go = UIManager.InstantiatePanel(
            PrefabPath,
            MultiController.Inst.View.CharaNameTrans,
            Group);
            
        var comp = go.GetComponent<MultiUserName>();
        comp.Init(trans, capType, name);

        return comp;
    }

    private void Init(Transform trans, FieldCapData.CaptainType capType, string name) {
        this.userName.text = name;
        this.trans = trans;
        this.bg.color = this.GetBgColor(capType);

        this.UpdateUIPos();
    }

    private Color GetBgColor(FieldCapData.CaptainType type) {
        switch (type)
        {
            case FieldCapData.CaptainType.PLAYER:
                // Player, ally and enemy get cyan, green and red at 0.6 alpha; any other type
                // falls through to opaque white.
                return new Color(0f, 1f, 1f, 0.6f);
            case FieldCapData.CaptainType.ALLY:
                return new Color(0f, 1f, 0f, 0.6f);
            case FieldCapData.CaptainType.ENEMY:
                return new Color(1f, 0f, 0f, 0.6f);
            default:
                break;
        }
        return Color.white;
    }

    private void UpdateUIPos() {
        // A null target, never set or already destroyed, leaves the label where it last was.
        if (this.trans == null)
        {
            return;
        }
        // ワールド座標 →　フィールド座標系に変換
        var pos = this.trans.position;
        // Lifts the anchor 32 units above the target before FieldPosToNguiPos converts it to UI
        // space.
        pos.y += 32;
        this.transform.position = FieldMapChip.FieldPosToNguiPos(pos);
    }
}
