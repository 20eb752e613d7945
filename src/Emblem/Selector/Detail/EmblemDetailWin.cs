/*
 * Shows a popup with one emblem's image, name, description and an optional holder count; the popup
 * is made from a prefab in its own UI group and removed by clearing that group when it closes.
 */
using UnityEngine;
using Emblem;

namespace Emblem.Selector.Detail { 	
public class EmblemDetailWin : SingletonBase<EmblemDetailWin>
{
	private const string Group = "emblem_detail_win";
	private const string EmblemDetailWinPath =
		"Assets/Design/MenuUI/MenuFlow/Friend/FriendTabBar/Prefab/panel_emblem_detail.prefab";

	[SerializeField]
	private WindowBase winBase;

	[SerializeField]
	private Controller m_emblemCtrl;
	[SerializeField]
	private UILabel m_labelDetail;
	[SerializeField]
	private UILabel m_labelUserNum;
	[SerializeField]
	private GameObject m_rootObjUserNum;

	/// <summary>
	/// Awakeイベント
	/// </summary>
	protected override void OnSingletonAwake()
	{
	}

	/// <summary>
	/// OnDestroyイベント
	/// </summary>
	protected override void OnSingletonDestroy()
	{
	}

	/// <summary>
	/// エンブレム詳細ウィンドウを開く
	/// </summary>
	public static void Open(string texName_, string text_, string emblemInfo_, int userGetNum_, System.Action OnClosed_ = null)
	{
		// Each call creates a new panel in Group; if the panel has no EmblemDetailWin component,
		// nothing more is done.
		GameObject panel = UIManager.InstantiatePanel(EmblemDetailWin.EmblemDetailWinPath, EmblemDetailWin.Group);
		EmblemDetailWin win = panel.GetComponent<EmblemDetailWin>();
		if (win != null) {
			win.m_emblemCtrl.Setup(texName_, text_);
			win.m_labelDetail.text = emblemInfo_;
			// Zero or more shows the number, and any negative value hides the whole count row.
			if (userGetNum_ >= 0) {
				win.m_labelUserNum.text = userGetNum_.ToString();
			}
			else {
				win.m_rootObjUserNum.SetActive(false);
			}
			// On close, the caller's callback runs first and then the group, including this panel,
			// is cleared.
			win.winBase.ClosedDelegate = self => {
				if (OnClosed_ != null) {
					OnClosed_();
				}

				UIManager.ClearGroup(EmblemDetailWin.Group);
			};

			win.winBase.Open(SECommonDef.WINDOW_OPEN, true);
		}
	}

	/// <summary>
	/// ウィンドウを閉じる
	/// </summary>
	public static void Close()
	{
		// The group is cleared only while a singleton instance exists.
		if (EmblemDetailWin.Instance != null) {
			UIManager.ClearGroup(EmblemDetailWin.Group);
		}
	}
}
}
