/*
 * Plays a "nothing found" popup as two chained animations. Play creates the panel, and Init starts
 * the opening clip and sets state Open. Update starts the closing clip once the opening clip
 * stops. When the closing clip also stops, Update moves to End, calls the finish callback once and
 * clears the popup group. In the None and Wait states Update does nothing.
 */
using UnityEngine;
using System;

/// <summary>
/// 見つからない演出
/// </summary>
public class MultiTreasureNotFound : MonoBehaviour {

    public const string Group = "multi_treasure_not_found";
    public const string prefabPath = "Assets/Design/FieldMap/UI/Prefab/field_search_popup_nothing.prefab";

    Action onFinish;

	[SerializeField]
	Animation anim = null;

	[SerializeField]
	UILabel labelNotFound = null;

	/// <summary>
	/// Stages of the popup; Update acts only in Open and Close.
	/// </summary>
	enum UpdateState
	{
		None,
		Open,
		Wait,
		Close,
		End,
	}

	UpdateState state;

	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake()
	{
		state = UpdateState.None;

		// The label text is set in Awake, before Init runs.
		labelNotFound.text = Localization.Get ("MULTI_MAP_SEARCH_NOT_FOUND");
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
        switch (state)
        {
		case UpdateState.Open:
			if (!anim.isPlaying)
            {
				StartCloseAnime ();
			}
            break;
		case UpdateState.Wait:
            break;
		case UpdateState.Close:
			if (!anim.isPlaying)
            {
				// The state moves to End before the callback, so later Updates will not call it
				// again.
				state = UpdateState.End;

                if (onFinish != null)
                {
                    onFinish();
                }
                    
                UIManager.ClearGroup(Group);
			}
			break;

        default:
            break;
        }
	}

	/// <summary>
	/// Raises the destroy event.
	/// </summary>
	void OnDestroy()
    {
        
    }

	/// <summary>
	/// Play this instance.
	/// </summary>
	public static void Play(Action _onFinish = null)
    {
        GameObject Inst = UIManager.InstantiatePanel(MultiTreasureNotFound.prefabPath, MultiController.Inst.View.ProductionTrans, Group);
        if (Inst == null)
        {
            return;
        }

		MultiTreasureNotFound window = Inst.GetComponent<MultiTreasureNotFound>();
        
		window.Init(_onFinish);

	}
	/// <summary>
	/// Init this instance.
	/// </summary>
	void Init(Action _onFinish)
	{
		onFinish = _onFinish;
		string anim_name = "field_search_popup_nothing";

		// Resetting speed, time and wrap mode makes the clip play once from the start. With Once
		// the clip stops at its end, so isPlaying turns false and Update can see it.
		anim [anim_name].speed = 1;
		anim [anim_name].time = 0f;
		anim [anim_name].wrapMode = WrapMode.Once;

		anim.Play(anim_name);

		state = UpdateState.Open;
	}

	/// <summary>
	/// Starts the close anime.
	/// </summary>
	void StartCloseAnime()
	{
		// Setting state Close after starting this clip stops Open from restarting it on later
		// frames.
		string anim_name = "field_search_popup_nothingclose";

		anim [anim_name].speed = 1;
		anim [anim_name].time = 0f;
		anim [anim_name].wrapMode = WrapMode.Once;

		anim.Play(anim_name);

		state = UpdateState.Close;

	}
}
