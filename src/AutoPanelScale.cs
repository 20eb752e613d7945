/*
 * Stretches a scroll panel to the UIRoot's manual height at start, treating 640 as the height the
 * layout was built for. With a manual height of 1136, the extra 496 is added to the clip region
 * height and to both scroll bar widgets. Half of it, 248, moves the grid up.
 */
using UnityEngine;

/// <summary>
/// パネルを拡張する際に、Tipsの予約位置が下に移動してしまうので、
/// 下に来るデータの高さ情報を更新する感じが匂います
/// 読み込み時にスケールを調整すれば大丈夫なようです
/// </summary>
public class AutoPanelScale : MonoBehaviour
{
	[SerializeField]
	private UIPanel panel;
	[SerializeField]
	private UIGrid grid;
	[SerializeField]
	private NGUIGrid nguiGrid;
	[SerializeField]
	private UIScrollBar scrollBar;

	void Awake()
	{

	}

	// Use this for initialization
	void Start ()
	{
		UIRoot root = NGUITools.FindInParents<UIRoot>(gameObject);

		Vector4 cr = panel.baseClipRegion;
		// The w component of baseClipRegion is the clip height, so only the vertical extent grows.
		cr.w += (root.manualHeight - 640); // 初期値の固定サイズ 640
		panel.baseClipRegion = cr;

		// Only one grid is shifted; grid wins when both are assigned.
		if(grid != null)
		{
			Vector3 p = grid.transform.localPosition;
			// The clip grows equally above and below its centre, so the grid moves up by half to
			// stay aligned with the new top edge.
			p.y += (root.manualHeight - 640) * 0.5f;
			grid.transform.localPosition = p;
		}
		else if (nguiGrid != null)
		{
			Vector3 p = nguiGrid.transform.localPosition;
			p.y += (root.manualHeight - 640) * 0.5f;
			nguiGrid.transform.localPosition = p;
		}
		

		if(scrollBar != null)
		{

			// Foreground and background get the same extra height so the bar track and thumb keep
			// matching lengths.
			scrollBar.foregroundWidget.height += (root.manualHeight - 640);
			scrollBar.backgroundWidget.height += (root.manualHeight - 640);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	void OnDestroy()
	{

	}
}
