using UnityEngine;
using System;

/// <summary>
/// 宝出現演出
/// </summary>
public class MultiTreasureAppear : MonoBehaviour {

    public const string Group = "multi_treasure_appear";
    public const string prefabPath = "Assets/Design/FieldMap/UI/Prefab/field_search_popup_treasure.prefab";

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
	/// The spr treasure.
	/// </summary>
	[SerializeField]
	UISprite sprTreasure = null;

	/// <summary>
	/// The spr futa open.
	/// </summary>
	[SerializeField]
	UISprite sprFutaOpen = null;

	/// <summary>
	/// The spr futa open_01.
	/// </summary>
	[SerializeField]
	UISprite sprFutaOpen_01 = null;

	/// <summary>
	/// The spr futa close.
	/// </summary>
	[SerializeField]
	UISprite sprFutaClose = null;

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
		if (anim.isPlaying)
        {
            return;
        }

        if (onFinish != null)
        {
            onFinish ();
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
	/// Play the specified shift and box_type.
	/// </summary>
	/// <param name="shift">If set to <c>true</c> shift.</param>
	/// <param name="box_type">Box_type.</param>
	public static void Play(bool shift = false, int box_type = 1, Action onFinish = null)
    {
        // A null panel means no animation and onFinish is never called.
        GameObject Inst = UIManager.InstantiatePanel(MultiTreasureAppear.prefabPath, MultiController.Inst.View.ProductionTrans, Group);
        if (Inst == null)
        {
            return;
        }

        MultiTreasureAppear window = Inst.GetComponent<MultiTreasureAppear>();

        window.Init(shift, box_type, onFinish);

    }

	/// <summary>
	/// Init the specified shift and box_type.
	/// </summary>
	/// <param name="shift">If set to <c>true</c> shift.</param>
	/// <param name="box_type">Box_type.</param>
	void Init(bool shift, int box_type, Action onFinish)
	{
		this.onFinish = onFinish;
		if (shift) {
			// 160 down, the mirror of the enemy cut-in's 160 up.
			offsetTrans.localPosition = Vector3.down * 160;
		} else {
			offsetTrans.localPosition = Vector3.zero;
		}

		// box_type 1, 2 and 3 pick the sprite set with the b, s and g suffix. Any other value
		// keeps the sprite names set in the prefab.
		switch (box_type) {
		/*
		 * 1:銅　2:銀　3:金
		 */
		case 1:
			sprTreasure.spriteName = "box_b_b";
			sprFutaOpen.spriteName = "box_t_b_03";
			sprFutaOpen_01.spriteName = "box_t_b_02";
			sprFutaClose.spriteName = "box_t_b_00";
			break;
		case 2:
			sprTreasure.spriteName = "box_b_s";
			sprFutaOpen.spriteName = "box_t_s_03";
			sprFutaOpen_01.spriteName = "box_t_s_02";
			sprFutaClose.spriteName = "box_t_s_00";
			break;
		case 3:
			sprTreasure.spriteName = "box_b_g";
			sprFutaOpen.spriteName = "box_t_g_03";
			sprFutaOpen_01.spriteName = "box_t_g_02";
			sprFutaClose.spriteName = "box_t_g_00";
			break;
		default:
			break;
		}

		anim.Play ();
	}

	/// <summary>
	/// Plaies the apper se.
	/// </summary>
	void PlayApperSE()
	{
		// Has no caller in this class; it is expected to be called as an animation event.
		SeManager.PlaySE (Battle.Sound.SEBattleDef.DROP_CONTAINER, false);
	}

	/// <summary>
	/// Plaies the cutin se.
	/// </summary>
	void PlayCutinSE()
	{
		SeManager.PlaySE (Multi.Sound.SEMultiDef.SEARCH_CUTIN, false);
	}
}
