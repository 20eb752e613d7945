/*
 * Shows the ranking reward window. OpenWindow creates the panel and an effect panel in the
 * caller's group, puts the effect under the view, fills the rank icon and ranking text through
 * SetReward, then opens the window with the open sound. SetReward hides the icon for a rank that
 * has no icon name.
 */
using UnityEngine;

/// <summary>
/// 報酬画面（ランキング）
/// </summary>
public class PvPRankingGetRewardView : MonoBehaviour
{
	public const string PrefabName = "Assets/Design/MenuUI/MenuFlow/PvP/PvpMenu/Prefab/panel_pvp_get_reward.prefab";
	public const string PrefabNameEffect = "Assets/Design/MenuUI/MenuFlow/PvP/PvpMenu/Prefab/panel_pvp_open_window_effect.prefab";

	[SerializeField]
	private WindowBase windowBase;

	[SerializeField]
	private UILabel rankingValue;

	[SerializeField]
	private UITexture texRanking;

	[SerializeField]
	private PvPRankingGetRewardView.Reward[] rewardList;

	[System.Serializable]
	public class Reward
	{
		[SerializeField]
		public UITexture texture;

		[SerializeField]
		public UILabel number;
	}

	/// <summary>
	/// 演出を表示する
	/// </summary>
	/// <returns></returns>
	public static PvPRankingGetRewardView OpenWindow(string group, int rank, int ranking, int win_pt)
	{
		// If the panel has no view component, nothing else is created and null is returned.
		PvPRankingGetRewardView view = UIManager.InstantiatePanel(PrefabName, group).GetComponent<PvPRankingGetRewardView>();

		if (view != null)
		{
			//UIがNGUIで作成されているため、単体表示の場合、NGUIのスクリプトを挙動させるために階層の頂点にNGUIを置いておく必要があるため
			//エフェクトをNGUIのトップに置く
			GameObject effect = UIManager.InstantiatePanel(PrefabNameEffect, group);
			// Reparenting the effect under the view makes it part of the view's hierarchy.
			effect.transform.parent = view.transform;

			view.SetReward( rank, ranking);

			view.WinBase.Open(SECommonDef.WINDOW_OPEN, true);
		}

		return view;
	}

	//ProperyGetter
	public WindowBase WinBase
	{
		get { return this.windowBase; }
	}

	public void SetReward(int rank, int ranking)
	{
		//ランク
		if (PvPMenuController.rankIconName.ContainsKey(rank))
		{
			texRanking.enabled = true;
			TextureLoader.Set(texRanking, TextureUtil.Path.PVP_RANK_ICON, PvPMenuController.rankIconName[rank]);
		}
		else
		{
			// A rank missing from the icon table hides the texture so a previous icon is not left
			// showing.
			texRanking.enabled = false;
		}

		//ランキング
		rankingValue.text = string.Format(Localization.Get("PVP_MAIN_GETREWARD_RANK_UNIT"), ranking);
	}
}
