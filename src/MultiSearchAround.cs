/*
 * Runs a search of the surrounding area while a search popup stays up for at least one second.
 * SearchStart creates the popup. Setup starts a looping sound, the display timer and the server
 * request, and SearchEnd records the result when the reply comes. Update waits until the timer has
 * run out and the reply has arrived, then passes success and result to the caller's callback and
 * clears the popup group.
 */
using UnityEngine;
using System;

/// <summary>
/// 周囲サーチ
/// </summary>
public class MultiSearchAround : MonoBehaviour
{
	const string Group = "search_icon";
	const string IconPrefabPath = "Assets/Design/FieldMap/UI/Prefab/field_search_popup.prefab";

    /// <summary>
    /// 探索時間を満たしているか
    /// </summary>
    const float MIN_SHOW_TIME = 1f;
    /// <summary>
    /// 探索終了
    /// </summary>
	public Action<bool, FieldMapConnector.SearchFieldResult> searchEnd;
    /// <summary>
    /// どれぐらい表示しているかのカウント
    /// </summary>
    float timer = 0;

    /// <summary>
    /// True while the minimum display time is still running.
    /// </summary>
    bool countStart = false;

    /// <summary>
    /// 通信終了しているか
    /// </summary>
    bool connectEnd = false;
    /// <summary>
    /// サーチ成功
    /// </summary>
    bool success = false;
    /// <summary>
    /// 探索結果
    /// </summary>
    FieldMapConnector.SearchFieldResult search_result;

    int se_channel = -1;

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start ()
    {

	}

    /// <summary>
    /// Awake this instance.
    /// </summary>
    void Awake()
	{
		search_result = new FieldMapConnector.SearchFieldResult ();
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update ()
    {
		if (countStart)
        {
            // Frame time is added until the timer passes MIN_SHOW_TIME; at 60 frames per second
            // that takes about 61 frames.
            if ((timer += Time.deltaTime) > MIN_SHOW_TIME)
            {
                countStart = false;
                timer = 0;
            }
        }

        // Both conditions must hold. A fast reply still waits out the full second, and a reply
        // that comes after the second is reported on the next frame.
        if (!countStart && connectEnd)
        {
            if (searchEnd != null)
            {
				searchEnd(success, search_result);
            }
            
			UIManager.ClearGroup(Group);
        }

	}

	/// <summary>
	/// Raises the destroy event.
	/// </summary>
	void OnDestroy()
    {
        
    }

    public static void SearchStart(int mp_now, Vector2 capPos, Action<bool, FieldMapConnector.SearchFieldResult> searchEnd)
    {
        GameObject Inst = UIManager.InstantiatePanel(MultiSearchAround.IconPrefabPath, MultiController.Inst.View.ProductionTrans, Group);
        if (Inst == null)
        {
            return;
        }

		MultiSearchAround window = Inst.GetComponent<MultiSearchAround>();
        
		window.Setup(mp_now, capPos, searchEnd);
    }

    void Setup(int mp_now, Vector2 capPos, Action<bool, FieldMapConnector.SearchFieldResult> searchEnd)
    {
        this.searchEnd = searchEnd;
		countStart = true;
		timer = 0;

        se_channel = SeManager.PlaySE(Multi.Sound.SEMultiDef.SEARCH_ACTIVE, true);

        connectEnd = false;
		// capPos is truncated to whole chip coordinates before the request.
		FieldMapManager.Inst.Connector.SearchFieldStart((int)capPos.x, (int)capPos.y, mp_now, SearchEnd, FieldMapManager.Inst.UpdateFiledErrorHandlerResponse);
    }

    // サーチ終了
	void SearchEnd(bool success, FieldMapConnector.SearchFieldResult result)
    {
        if (se_channel >= 0)
        {
            SeManager.StopSE(se_channel);
        }
            
        connectEnd = true;
        if (success)
        {
            this.success = success;
            search_result = result;

        }
        else
        {
            // On failure the minimum display time is cut short, so the failure reaches the
            // callback on the next Update. success keeps its initial false.
            countStart = false;
        }
	}
}
