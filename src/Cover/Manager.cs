/*
 * Keeps at most one cover panel, created from a prefab, and exposes the usable screen rectangle
 * and anchor corrections that depend on the environment. CheckCreateCover instantiates the panel
 * only when CheckUseCover allows it and none exists, and stores its Controller in the shared
 * static field. SetActiveCover and SetActiveMovieCover forward to that Controller, and ClearCover
 * releases it so a later CheckCreateCover can build a new one. GetActiveRect and
 * ApplyAnchorReviseOffset check the safe area first, then the cover condition, then fall back to
 * the plain screen.
 */
using UnityEngine;

 
namespace Cover {
// ================================================================================================
//! カバー処理管理
// ------------------------------------------------------------------------------------------------
public class Manager : MonoBehaviour
{ //========================================================================== class Manager
	// ============================================================================================
	// constant member
	// ============================================================================================
	const string path	= @"Assets/Resources/MenuUI/LoginFlow/Cover/Prefab/cover_panel.prefab";
	/// <summary>
	/// The same group name is used both to instantiate the panel and to clear it in ClearCover, so
	/// the two must stay identical.
	/// </summary>
	const string group	= @"Cover";
	/// <summary>
	/// Resolved with LayerMask.NameToLayer when the panel is created.
	/// </summary>
	const string layer	= @"ui_system";

	// ============================================================================================
	// static member
	// ============================================================================================
	private static Controller			m_instance;

	// ============================================================================================
	// static function
	// ============================================================================================
	// --------------------------------------------------------------------------------------------
	//! カバー表示が必要な環境か
	// --------------------------------------------------------------------------------------------
	public static bool CheckUseCover()
	{
		if (SafeArea.CheckUseSafeArea ()) {
			return true;
		}

		return false;
	}

	// --------------------------------------------------------------------------------------------
	//! カバーの生成
	// --------------------------------------------------------------------------------------------
	public static void CheckCreateCover()
	{
		if (CheckUseCover() == false) {
			return;
		}

		// Guards against a second panel; ClearCover resets the field, which re-enables creation.
		if (m_instance != null) {
			return;
		}

		// 生成
		GameObject obj = UIManager.InstantiatePanel(path, group);
		obj.name	= @"XX_" + obj.name;
		// Applied recursively so every child of the panel is on the layer too, not just the root.
		obj.SetLayerRecrusively (LayerMask.NameToLayer(layer));

		// This Controller is the only handle the other static methods use, so they do nothing
		// until this runs.
		m_instance = obj.GetComponent<Controller>();
	}
	// --------------------------------------------------------------------------------------------
	//! カバーの破棄
	// --------------------------------------------------------------------------------------------
	public static void ClearCover()
	{
		if (m_instance == null) {
			return;
		}
		
		UIManager.ClearGroup(group);
		Destroy(m_instance);
		// Nulling the field is what lets CheckCreateCover build the panel again.
		m_instance = null;
	}

	// --------------------------------------------------------------------------------------------
	//! データ取得：有効領域取得(座標系：左下 = (0,0) )
	// --------------------------------------------------------------------------------------------
	public static Rect	GetActiveRect()
	{
		// The safe area takes priority over the 16:9 rectangle.
		if (SafeArea.CheckUseSafeArea ()) {
			return SafeArea.GetArea ();
		}

		if (CheckUseCover () == true) {
			return GetRect16x9 ();
		}

		// Full screen, with the origin at bottom-left as noted above.
		return new Rect (0, 0, Screen.width, Screen.height);
	}

	// --------------------------------------------------------------------------------------------
	//! アンカー補正
	// --------------------------------------------------------------------------------------------
	public static void	ApplyAnchorReviseOffset(UIAnchor anchor_)
	{
		if (SafeArea.CheckUseSafeArea ()) {
			// セーフエリア補正アンカー
			SafeArea.ApplyAnchorSafeArea(anchor_);
		} else if (CheckUseCover () == true) {
			// 横方向を左右回避
			Rect rect = GetRect16x9 ();
			// Half the horizontal excess, one side's share: for a 2436x1125 screen the rectangle
			// is 1996.875 wide, so the offset is 219.5625; on a screen narrower than 16:9 it goes
			// negative.
			float	offset	= (Screen.width - rect.width) / 2.0f;

			// Left-side anchors move right by the offset and right-side anchors move left; Top,
			// Bottom and Center stay put, and any other side is left unchanged.
			switch( anchor_.side ) {
			case UIAnchor.Side.Bottom:		break;
			case UIAnchor.Side.BottomLeft:
				anchor_.pixelOffset += new Vector2 (offset, 0);
				break;
				
			case UIAnchor.Side.BottomRight:
				anchor_.pixelOffset += new Vector2 (-offset, 0);
				break;
				
			case UIAnchor.Side.Center:		break;

			case UIAnchor.Side.Left:
				anchor_.pixelOffset += new Vector2 (offset, 0);
				break;

			case UIAnchor.Side.Right:
				anchor_.pixelOffset += new Vector2 (-offset, 0);
				break;
				
			case UIAnchor.Side.Top:			break;
				
			case UIAnchor.Side.TopLeft:
				anchor_.pixelOffset += new Vector2 (offset, 0);
				break;
				
			case UIAnchor.Side.TopRight:
				anchor_.pixelOffset += new Vector2 (-offset, 0);
				break;
			}
		}
	}


	// ============================================================================================
	// private function
	// ============================================================================================
	// --------------------------------------------------------------------------------------------
	//! 制限を掛けた16:9領域を取得する
	// --------------------------------------------------------------------------------------------
	private static Rect GetRect16x9()
	{
		float	left		= 0;
		float	bottom		= 0;
		float	width		= 0;
		float	height		= 0;
		
		// Width keeps the 1136:640 ratio against the screen height, e.g. a height of 640 gives
		// 1136 and 1080 gives 1917.0; left and bottom stay 0, so the rectangle starts at the
		// bottom-left corner.
		width   = (((float)Screen.height) / 640.0f) * 1136.0f;
        height  = (float)Screen.height;
        
		return new Rect(left, bottom, width, height);
	}

	// --------------------------------------------------------------------------------------------
	//! カバーの表示設定
	// --------------------------------------------------------------------------------------------
	public static void	SetActiveCover(bool isActive_)
	{
		// A no-op while no panel exists, before creation or after ClearCover.
		if (m_instance == null) {
			return;
		}

		m_instance.SetActiveCover (isActive_);
	}

	// --------------------------------------------------------------------------------------------
	//! ムービーカバーの表示設定
	// --------------------------------------------------------------------------------------------
	public static void	SetActiveMovieCover(bool isActive_)
	{
		// Same guard as SetActiveCover.
		if (m_instance == null) {
			return;
		}
		
		m_instance.SetActiveMovieCover (isActive_);
	}
}
}
