/*
 * Lists bonus gacha entries and opens a detail window for the row that is tapped. Open creates the
 * panel inside a named UI group and makes closing call the caller's delegate and clear that group.
 * Init gives the recycling scroll panel a delegate that binds each row to total_list by index. The
 * detail window is created between BeginGroup and EndGroup, so it joins the same group that the
 * close delegate clears.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ガシャ選択ウィンドウ動作スクリプト
/// </summary>
public class GashaMenuOmakeWindow : MonoBehaviour {

	/// <summary>
	/// グループ名
	/// </summary>
	private const string GroupName = "gasha_menu_omake";

	/// <summary>
	/// ウィンドウのPath
	/// </summary>
	private const string WinPath = "Assets/Design/MenuUI/MenuFlow/Gasha/GashaMenu/Prefab/panel_gasha_omake_select_window.prefab";

	/// <summary>
	/// 詳細窓のパス.
	/// </summary>
	private const string DetailPath = "Assets/Design/MenuUI/MenuFlow/Gasha/GashaMenu/Prefab/panel_gasha_omake_detail_window.prefab";

	/// <summary>
	/// ウインドウ開閉制御へのアクセスポイント
	/// </summary>
	[SerializeField]
	private WindowBase winBase;

	/// <summary>
	/// コンテンツ視点スクロールパネル
	/// </summary>
	[SerializeField]
	private NGUIScrollPanel panel;

	/// <summary>
	/// タイトルラベル
	/// </summary>
	[SerializeField]
	private UILabel title;

	/// <summary>
	/// おまけ選択ウィンドウ表示
	/// </summary>
	/// <param name="total_list">
	/// おまけ対象のガシャリスト
	/// </param>
	/// <param name="dlg">閉じた時の処理</param>
	public static void Open( List<SSvGachaList> total_list,System.Action dlg )
	{
		GashaMenuOmakeWindow win = UIManager.InstantiatePanel( WinPath, GroupName ).GetComponent<GashaMenuOmakeWindow>();
		if( win != null )
		{
			win.title.text = Localization.Get("GASHA_MAIN_TITLE_WINDOW_OMAKE");
			// Runs dlg before the group is cleared, so the caller's delegate still runs while the
			// panels exist.
			win.winBase.ClosedDelegate = (_win) =>
			{
				dlg();
				UIManager.ClearGroup( GroupName );
			};
			win.Init(total_list,dlg);
			win.winBase.Open();
		}
	}

	/// <summary>
	/// リスト初期化
	/// </summary>
	/// <param name="total_list">
	/// おまけ対象のガシャリスト
	/// </param>
	public void Init(List<SSvGachaList> total_list,System.Action dlg)
	{
		// 一部項目の上書き.
		panel.ReplaceDelegate = (prev, next, go) =>
		{
			// 項目のタップ処理
			go.GetComponent<UIEventListener>().onClick = (gameObj) =>
			{
				UIManager.BeginGroup ( GroupName );
				GameObject detail = UIManager.Instantiate (PanelType.Main, ResourceLoader.Load (DetailPath) );	// なぜかPathでDestroyできない
				if( detail != null )
				{
					GashaMenuOmakeDetailWindow window = detail.GetComponent<GashaMenuOmakeDetailWindow>( );
					if( window != null )
					{
						// おまけ詳細表示
						window.InitWindow(total_list[ next ],null);
					}
				}
				UIManager.EndGroup ();
			};

			// Runs each time the panel reuses a row for index next. The click handler above is set
			// by assignment, not added, so a reused row opens only the entry it now shows.
			go.GetComponent<GashaMenuOmakeItem>().Init (total_list[next]);
		};
		panel.ClearItem();
		// ReplaceDelegate must be set before this call; rows 0 to total_list.Count - 1 are filled
		// through it.
		panel.StartLoad(total_list.Count, 0);
	}
}
