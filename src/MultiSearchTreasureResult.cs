/*
 * Shows the search treasure result in two steps. SetData creates the panel if needed, fills the
 * point labels and prize slots, then hides the panel. Show later activates it, opens the window
 * and plays a sound that depends on whether a type 3 box was among the shown prizes. The OK
 * button, closing the window and destroying it all go through OnClosedWindow, which calls the
 * caller's callback once and clears the panel and the static instance.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// マップ探索報酬結果ダイアログ
/// </summary>
public class MultiSearchTreasureResult : MonoBehaviour
{
	public const string Group = "search_result";
	private const string PrefabPath = "Assets/Design/FieldMap/UI/Prefab/null_multi_result.prefab";

    private static MultiSearchTreasureResult inst;

	[SerializeField]
	WindowBase winBase;
	[SerializeField]
	UIEventListener okBtn;

    [SerializeField]
    UILabel totalPoint;
    [SerializeField]
    UILabel addPoint;

    [SerializeField]
    MultiResultItemView[] itemResultView;

    public Action OnClosed;

    private bool rareSE = false;

	/// <summary>
	/// Gets the instance.
	/// </summary>
	public static MultiSearchTreasureResult Inst
	{
		get
		{
			return MultiSearchTreasureResult.inst;
		}
	}

	void OnDestroy()
	{
		// Destruction also goes through the close path, so the static instance is cleared even if
		// the window never closed normally.
		this.OnClosedWindow(null);
	}

    public static void SetData(SSvMultiPointResult point_result, SSvBoxRewardPrize[] prize)
    {
        if (MultiController.Inst == null)
        {
            return;
        }

        if (MultiSearchTreasureResult.inst == null)
        {
            GameObject Inst = UIManager.InstantiatePanel(PrefabPath, MultiController.Inst.View.CommandTrans, Group);
            MultiSearchTreasureResult instComponent = Inst.GetComponent<MultiSearchTreasureResult>();
            MultiSearchTreasureResult.inst = instComponent;
        }

        MultiSearchTreasureResult.inst.Init(point_result, prize);

    }

    public static void Show(Action OnClosed = null)
    {
        if (MultiSearchTreasureResult.inst == null)
        {
            // Does nothing unless SetData ran first.
            return;
        }

        MultiSearchTreasureResult.inst.ShowInternal( OnClosed);
    }

	public void CloseWindow()
	{
		if (MultiSearchTreasureResult.inst == null)
		{
			return;
		}
		winBase.Close(SECommonDef.NONE, true);
	}

    // UI初期化
    public void Init(SSvMultiPointResult point_result, SSvBoxRewardPrize[] prize)
    {
        this.SetDataInternal(point_result, prize);

        this.okBtn.onClick = this.OnClickOK;
		winBase.ClosedDelegate = this.OnClosedWindow;

        // The panel stays hidden until Show activates it.
        this.gameObject.SetActive(false);
    }

    public void ShowInternal(Action OnClosed)
    {
        this.gameObject.SetActive(true);

        this.OnClosed = OnClosed;

        winBase.Open(SECommonDef.NONE, true);

        if (this.rareSE)
        {
            SeManager.PlaySE(SECommonDef.CARD_OBTAIN_UR_2, false);
        }
        else
        {
            SeManager.PlaySE(Battle.Sound.SEBattleDef.DISPLAY_CONTAINER, false);
        }
    }

    /// <summary>
    /// ウインドウを閉じる
    /// </summary>
    private void OnClickOK(GameObject btnSefl)
    {
		SeManager.PlaySE (SECommonDef.BUTTON_OK, false);
        this.CloseWindow();
    }
	void OnClosedWindow(WindowBase w)
	{
        // The callback is taken and cleared before it is called, so a later pass, such as
        // OnDestroy after ClearGroup, finds it null and does not call it twice.
        Action onClosed = this.OnClosed;
        this.OnClosed = null;
        if (onClosed != null)
        {
            onClosed();
        }

		UIManager.ClearGroup(Group);
        MultiSearchTreasureResult.inst = null;
	}

	void SetDataInternal(SSvMultiPointResult point_result, SSvBoxRewardPrize[] prize)
    {
        this.totalPoint.text = point_result.pt_my_after.ToString();

		// E.g. pt_this 50 shows "+50", 0 shows "0" and -20 shows "-20".
		this.addPoint.text = this.getPrefix(point_result.pt_this) + point_result.pt_this.ToString();

        int length = prize.Length;

		// Pairs each slot with its index. With five slots and three prizes, slots 0 to 2 show
		// prizes and slots 3 and 4 are hidden. Prizes beyond the slot count are not shown.
		foreach (var item in this.itemResultView.Select((v, i) => new { view = v, index = i }))
		{
			if (length > item.index)
			{

				// Any shown prize with box type 3 switches Show to the rare sound.
				if (prize[item.index].box_type == 3)
				{
					rareSE = true;
				}

				item.view.Setup(prize[item.index]);
				item.view.gameObject.SetActive(true);
			}
			else
			{
				item.view.gameObject.SetActive(false);
			}
		}
	}

    private string getPrefix(long point)
    {
        string result = string.Empty;

        // Zero gets no sign. A negative point already prints its own '-' from ToString.
        if (point > 0)
        {
            result = "+";
        }

        return result;
    }

}
