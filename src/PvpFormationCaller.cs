/*
 * Gives access to the PvP formation panel through a static reference that GetInstance fills by
 * instantiating the panel prefab under the pvp_formation group.
 */
using UnityEngine;

/// <summary>
/// GvG専用編成窓表示クラス
/// PvpFormationPanel外部から利用する場合はPvpFormationCallerを利用してください
/// </summary>
public class PvpFormationCaller : SingletonBase<PvpFormationCaller>
{
	private const string m_group = "pvp_formation";

	/// <summary>
	/// GvG編成窓のパスを指定
	/// </summary>
	private const string m_PvpFormationPath = "Assets/Design/MenuUI/MenuFlow/PvP/PvpFormation/Prefab/panel_pvp_formation.prefab";
	static PvpFormationPanel m_instance = null;

	// 原則戻る処理はPanelからではなくCallerから行う
	// Callerのポーズ中に他のパネルの表示処理は禁止とする
	private System.Collections.Generic.Stack<System.Action> m_backStack = new System.Collections.Generic.Stack<System.Action>();

	protected override void OnSingletonAwake()
	{
	}

	protected override void OnSingletonDestroy()
	{
	}

	/// <summary>
	/// 本体を取得する
	/// </summary>
	/// <param name="create_if_not_exist">存在しなかった場合作るかどうか</param>
	public static PvpFormationPanel GetInstance(bool create_if_not_exist = false)
	{
		// IsInstanceExist returns false, so create_if_not_exist alone decides: true instantiates a
		// panel and replaces the stored one, false returns whatever is stored, initially null.
		if (!IsInstanceExist() && create_if_not_exist)
		{
			m_instance = UIManager.InstantiatePanel(m_PvpFormationPath, m_group).GetComponent<PvpFormationPanel>();
		}
		return m_instance;
	}

	public static void ClearInstance()
	{
	}

	public static bool IsInstanceExist()
	{
		return false;
	}

	public static bool IsInstanceNull()
	{
		return false;
	}

	public static bool IsConnecting()
	{
		return false;
	}
}
