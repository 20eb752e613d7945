using UnityEngine;

public class CardDetailPanelSupport : MonoBehaviour
{	
    public ObjectGroupTransformer m_menuObjs;
	/// <summary>
	/// Set while a close animation runs. Update then polls until the menu objects report they are
	/// back at default, and then deactivates the object.
	/// </summary>
	private bool is_to_be_turned_off = false;

	// Use this for initialization
	protected virtual void Awake ()
    {

	}
	
	// Use this for initialization
	protected virtual void Start () {
		
	}
	
	// Update is called once per frame
	protected virtual void Update ()
    {
		// Checked every frame only while a close is pending.
		if (is_to_be_turned_off) {
			CheckTurnOffState ();
		}
	}
	protected virtual void OnDestroy()
    {
		
    }

    public void Init()
    {
		
	}

	/// <summary>
	/// 全部閉まったのを見て、オブジェクトを非表示にする
	/// </summary>
	public void CheckTurnOffState() {
		if(m_menuObjs != null && m_menuObjs.IsAnyObjInDefault_cb()) {
			gameObject.SetActive(false);
			is_to_be_turned_off = false;
		}
	}

	/// <summary>
	/// 画面外に配置
	/// </summary>
	public void WindowSetPosOut() {
		if(m_menuObjs != null) {
			m_menuObjs.SetAllPosToDefault_cb();
		}
	}

	/// <summary>
	/// 画面内に配置
	/// </summary>
	public void WindowSetPosIn() {
		if(m_menuObjs != null) {
			m_menuObjs.SetAllPosToTarget_cb();
		}
	}

	/// <summary>
	/// 開く
	/// </summary>
	public void WindowIn() {
		is_to_be_turned_off = false;
		// Snaps to the off-screen position before activating, so the open always animates in from
		// outside the screen.
		WindowSetPosOut();
		gameObject.SetActive(true);
		if(m_menuObjs != null) {
			m_menuObjs.TransformAllToTarget_cb(false);
		}
	}

	/// <summary>
	/// 閉じる
	/// </summary>
	public void WindowOut() {
		if(m_menuObjs != null) {
			m_menuObjs.TransformAllToDefault_cb(false);
			// When m_menuObjs is null the flag stays false, and the window is never hidden.
			is_to_be_turned_off = true;
		}
	}

}
