/*
 * Plays a combo-count animation. Play instantiates the combo panel under the controller's combo
 * transform in its own group. Init then picks the one-, two- or three-digit layout from the
 * number's decimal length, writes the digit sprites and starts the animation. Update polls the
 * animation each frame and, once it has stopped, invokes the finish callback and clears the whole
 * group.
 */
using System;
using UnityEngine;

/// <summary>コンボ表示用オブジェクトクラス</summary>
public class MultiComboAppear : MonoBehaviour
{
	/// <summary> グループ名 </summary>
	public const string Group = "multi_combo_appear";
    /// <summary> PrefabPath </summary>
    public const string prefabPath = "Assets/Design/FieldMap/UI/Prefab/multi_combo_panel.prefab";
   
    // 終了時呼び出し
    private Action onFinish = null;
    //アニメーション
    [SerializeField] Animation anim;
    // 親
    [SerializeField] Transform offsetTrans;
    // 1桁始まり数字
    [SerializeField] GameObject oneUnitObjRoot;
    // 10桁始まり数字
    [SerializeField] GameObject tenUnitObjRoot;
    // 100桁始まり数字
    [SerializeField] GameObject handredUnitObjRoot;
    // 表示する位
    [SerializeField] UISprite oneUnitSprite;
    // 表示する位
    [SerializeField] UISprite[] tenUnitSprites;
    // 表示する位
    [SerializeField] UISprite[] handredUnitSprites;
    // 表示オフセット
    [SerializeField] Vector3 offset = Vector3.one;

    //====================================================================================================
    // Unity経由で呼び出される処理
    //====================================================================================================

    private void Awake()
    {
        
    }

    private void Start()
    {

    }

    /// <summary>
    /// Relies on Init starting anim in the same call that instantiated the panel, because a panel
    /// whose animation is not playing is cleared on its first Update.
    /// </summary>
    void Update()
    {
        // アニメーション中
        if (anim.isPlaying) return;

        // 終了処理
        if(onFinish != null) onFinish();
        UIManager.ClearGroup(Group);
    }

    //　破棄時
    void OnDestroy()
    {
        
    }

    public static void Play(int combo, Transform pos, Action onFinish = null)
    {
        // If instantiation fails it returns without calling onFinish, so a caller waiting on that
        // callback is never notified.
        GameObject comboObj = UIManager.InstantiatePanel(prefabPath, MultiController.Inst.View.ComboTrans, Group);
        if(comboObj == null) return;

        var comboAppear = comboObj.GetComponent<MultiComboAppear>();
        comboAppear.Init(combo, pos, onFinish);
    }

    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="param"></param>
    private void Init(int combo, Transform pos, Action onFinish)
    {
        // The layout follows the digit count of the decimal string: 7 uses the one-digit root and
        // 42 the ten-digit root. 1000, with four digits, falls to default and uses the
        // hundred-digit root.
        switch (combo.ToString().Length)
        {
            case 3:
            default:
                handredUnitObjRoot.SetActive(true);
                tenUnitObjRoot.SetActive(false);
                oneUnitObjRoot.SetActive(false);
                break;
            case 2:
                handredUnitObjRoot.SetActive(false);
                tenUnitObjRoot.SetActive(true);
                oneUnitObjRoot.SetActive(false);
                break;
            case 1:
                handredUnitObjRoot.SetActive(false);
                tenUnitObjRoot.SetActive(false);
                oneUnitObjRoot.SetActive(true);
                break;
        }
        
        //数字設定
        SetSprite(combo);

        this.onFinish = onFinish;
        anim.Play();
    }

    /// <summary>指定した数値をSpriteにセットする</summary>
    private void SetSprite(int num)
    {
        // 桁ごと表示scriptを配列で格納する
        UISprite[] oneUnitSprites = new[]
        {
            oneUnitSprite,
            this.tenUnitSprites[0],
            this.handredUnitSprites[0]
        };
        // In each local array, the index is the layout (0 one-digit, 1 two-digit, 2 three-digit).
        // Each field array's index is the digit place, and null marks a place that a layout does
        // not have.
        UISprite[] tenUnitSprites = new[]
        {
            (UISprite)null,
            this.tenUnitSprites[1],
            this.handredUnitSprites[1]
        };
        UISprite[] handredUnitSprites = new[]
        {
            (UISprite)null,
            (UISprite)null,
            this.handredUnitSprites[2]
        };

        // 各桁を取得
        var oneNum = num % 10;
        var tenNum = num / 10 % 10;
        // For 347 this gives oneNum 7, tenNum 4 and handredNum 3. For 1234 the thousands digit is
        // dropped and 234 is shown.
        var handredNum = num / 100 % 10;
        
        // 1位を表示
        foreach(var sprite in oneUnitSprites)
        {
            if(sprite != null) SetNumber(oneNum, sprite);
        }

        // 2位を表示
        if(num >= 10)foreach(var sprite in tenUnitSprites)
        {
            // Tens are written only when num is at least 10, so for 5 the tens sprites of the
            // inactive layouts keep their old values.
            if(sprite != null) SetNumber(tenNum, sprite);
        }
        // 3位を表示
        if(num >= 100) foreach(var sprite in handredUnitSprites)
        {
            if(sprite != null) SetNumber(handredNum, sprite);
        }
    }
    /// <summary>指定した数値をSpriteにセットする</summary>
    private void SetNumber(int num, UISprite sprite)
    {
        var numbers = new[]
        {
            "multi_combo_num_00",
            "multi_combo_num_01",
            "multi_combo_num_02",
            "multi_combo_num_03",
            "multi_combo_num_04",
            "multi_combo_num_05",
            "multi_combo_num_06",
            "multi_combo_num_07",
            "multi_combo_num_08",
            "multi_combo_num_09"
        };
        // Digits taken with % 10 from a non-negative number are already 0 to 9. A negative combo
        // gives negative digits, and these clamp to 0, so sprite 00 is shown.
        num = Mathf.Clamp(num, 0, numbers.Length);
        sprite.spriteName = numbers[num];
    }
}
