/*
 * Shows point-rank rewards one prize at a time in a single reusable window. Show creates the panel
 * once, and Init groups the server's rewards by point value, then fills the window with the first
 * prize of the lowest point. Each close removes that prize. While prizes remain, Update runs
 * ReOpen to refill and reopen the window. Once the list is empty, OnClosed fires and the group is
 * cleared.
 */
using System;
using System.Linq;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// プレイヤーポイント報酬結果
/// </summary>
public class MultiPlayerPointRewardDialog : MonoBehaviour
{
	public const string Group = "player_point_reward";
	private const string PrefabPath = "Assets/Design/FieldMap/UI/Prefab/null_resoult_reward.prefab";

    /// <summary>
    /// Set by Show and cleared in ClosedWindowFinalized, so a second Show while the window is open
    /// reuses the same window instead of opening another.
    /// </summary>
    private static MultiPlayerPointRewardDialog inst;

	[SerializeField]
	WindowBase winBase;
	[SerializeField]
	UIEventListener okBtn;

    [SerializeField]
    UILabel pointLabel;
    [SerializeField]
    MultiResultItemView itemResultView;

    /// <summary>
    /// Maps each point value to the prizes still to show; entries are removed as they are
    /// displayed.
    /// </summary>
    private Dictionary<long, List<SSvRewardPrize>> sort_prize_list = new Dictionary<long, List<SSvRewardPrize>>();

    /// <summary>
    /// A one-shot action run from Update; ReOpen clears it after it runs.
    /// </summary>
    private Action mFunc;

    public Action OnClosed;

	/// <summary>
	/// Gets the instance.
	/// </summary>
	public static MultiPlayerPointRewardDialog Inst
	{
		get
		{
			return MultiPlayerPointRewardDialog.inst;
		}
	}

    void Update()
    {
		if( null != mFunc )
        {
			mFunc();
        }
    }

	void OnDestroy()
	{
        ClosedWindowFinalized();
	}

    public static void Show(SSvMultiPointResult point_result, Action OnClosed = null)
    {
		if (MultiController.Inst == null)
        {
            return;
        }

        if (MultiPlayerPointRewardDialog.inst == null)
        {
            // The panel is created only when no instance exists. Otherwise the existing one is
            // initialised again, and its pending prizes get the new ones added.
            GameObject Inst = UIManager.InstantiatePanel(PrefabPath, MultiController.Inst.View.CommandTrans, Group);
            MultiPlayerPointRewardDialog instComponent = Inst.GetComponent<MultiPlayerPointRewardDialog>();
            MultiPlayerPointRewardDialog.inst = instComponent;
        }

        MultiPlayerPointRewardDialog.inst.Init(point_result, OnClosed);
    }

	public void CloseWindow()
	{
		if (MultiPlayerPointRewardDialog.inst == null)
		{
			return;
		}
		winBase.Close(SECommonDef.NONE, true);
	}

    // UI初期化
    private void Init(SSvMultiPointResult point_result , Action OnClosed = null)
    {
        this.OnClosed = OnClosed;

        this.SetData(point_result);

        this.okBtn.onClick = this.OnClickOK;
        this.winBase.ClosedDelegate = this.OnClosedWindow;

        this.winBase.Open(SECommonDef.NONE, true);

        SeManager.PlaySE(SECommonDef.QUEST_OPEN, false);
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
        if (this.sort_prize_list.Count <= 0)
        {
            if (this.OnClosed != null)
            {
                this.OnClosed();
            }

            ClosedWindowFinalized();
        }
        else
        {
            // Reopening is put off to the next Update instead of happening inside the close
            // callback.
            this.mFunc = this.ReOpen;
        }
    }

    /// <summary>
    /// Also runs from OnDestroy, so destroying the panel by other means still clears the static
    /// instance.
    /// </summary>
    void ClosedWindowFinalized()
    {
        UIManager.ClearGroup(Group);
        MultiPlayerPointRewardDialog.inst = null;

    }

    void SetData(SSvMultiPointResult point_result)
    {
        // Groups entries by pt; e.g. rewards at 100, 100 and 300 give key 100 with two prizes and
        // key 300 with one.
        foreach (var list in point_result.pt_reward_list)
        {
            if (this.sort_prize_list.ContainsKey(list.pt))
            {
                this.sort_prize_list[list.pt].Add(list.prize);
            }
            else
            {
                List<SSvRewardPrize> prize = new List<SSvRewardPrize>();

                prize.Add(list.prize);

                this.sort_prize_list.Add(list.pt, prize);
            }
        }

        this.SetPrizePack();
    }

    private bool SetPrizePack()
    {
        SSvRewardPrize item = null;
        long pt = 0;
        List<SSvRewardPrize> rewardList = this.OrderByRewardRankList(out pt);
        if (rewardList == null)
        {
            return false;
        }

        // Only the first prize of the lowest key is taken; the rest stay for later openings.
        foreach (var prize in rewardList)
        {
            item = prize;

            break;
        }

        this.pointLabel.text = pt.ToString();

        SSvBoxRewardPrize box_prize = new SSvBoxRewardPrize();

        box_prize.prize = item;

        box_prize.box_type = 0;

        this.itemResultView.Setup(box_prize);

        // Removing the shown prize, and then its key once that key is empty, is what lets
        // OnClosedWindow find an empty list after the last prize. With keys 100 (two prizes) and
        // 300 (one), the window opens three times: 100, 100, 300.
        this.RemoveRewardRankList(pt, item);

        return true;
    }

    private List<SSvRewardPrize> OrderByRewardRankList(out long pt_out)
    {
        pt_out = 0;

        if (this.sort_prize_list.Count > 0)
        {
            // Returns on the first key in ascending order, which is the smallest point value;
            // pt_out stays 0 when the list is empty.
            foreach (var key in this.sort_prize_list.Keys.ToArray().OrderBy(s => s))
            {
                pt_out = key;

                return this.sort_prize_list[key];
            }
        }

        return null;
    }

    private void RemoveRewardRankList(long pt, SSvRewardPrize target)
    {
        if (this.sort_prize_list.Count > 0)
        {
            if (this.sort_prize_list.ContainsKey(pt))
            {
                this.sort_prize_list[pt].Remove(target);

                if (this.sort_prize_list[pt].Count == 0)
                {
                    this.sort_prize_list.Remove(pt);
                }
            }
        }
    }

    private void ReOpen()
    {
        this.SetPrizePack();
        this.winBase.Open(SECommonDef.NONE, true);
        this.mFunc = null;
    }
}
