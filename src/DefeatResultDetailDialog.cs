/*
 * Shows a result detail window and keeps at most one instance in a static field. Open destroys any
 * existing one, instantiates the prefab and fills it. Awake hooks the window's close so the whole
 * object is destroyed. The scroll list starts loading only once the window has opened, and each
 * row is filled from info at its index.
 */
using UnityEngine;

public class DefeatResultDetailDialog : MonoBehaviour
{
	const string Group = "event_defeat";
	const string WinPrefabPath = "Assets/Design/MenuUI/MenuFlow/RepulsionEvent/Prefab/panel_re_window_point_detail.prefab";
	static GameObject window = null;

	public enum InfoType
	{
		Title = 1,
		Player = 2,
		Ability = 3,
		Result = 4,
		Damage = 5,
		Text = 6,
	}

	[SerializeField] UILabel title;
	[SerializeField] NGUIScrollPanel scrollList;

	WindowBase win;

	public static DefeatResultDetailDialog Open(SSvGekitaiResultInfo[] info)
	{
		Close();
		window = UIManager.Instantiate( PanelType.Main, ResourceLoader.Load(WinPrefabPath) );
		DefeatResultDetailDialog win = window.GetComponent<DefeatResultDetailDialog>();
		win.Initialize(info);
		return win;
	}

	public static void Close()
	{
		// After the window closes itself, the static still refers to the destroyed object, which
		// Unity's == treats as null, so Destroy is skipped.
		if (window != null) {
			Destroy(window);
		}
		window = null;
	}

	void Awake()
	{
		//ウィンドウを取得、
		win = GetComponentInChildren<WindowBase>();
		win.ClosedDelegate = (WindowBase wb)=>{
			//ウィンドウが閉じたらこのオブジェクトごと消す
			Destroy( gameObject );
		};
	}

	void Initialize(SSvGekitaiResultInfo[] info)
	{
		//表題
		title.text = Localization.Get("DEFEAT_RESULT_DETAIL_TITLE");
		scrollList.ClearItem();

		//開いたら
		win.OpenedDelegate = (WindowBase w)=>{
			//一覧を回してく。
			scrollList.StartLoad(info.Length, 0);
			scrollList.ReplaceDelegate = (int prev, int next, GameObject obj)=>{
				DefeatResultDetailItem item = obj.GetComponent<DefeatResultDetailItem>();
				if (item){
					//情報を書き込む
					item.SetData( info[next] );
				}
			};
		};

		//開く。
		win.Open(SECommonDef.NONE,true);
	}
}
