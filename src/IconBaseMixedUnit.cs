/*
 * Shows one icon that may be an item, unit, support, captain, reinforce card or pilot element,
 * chosen from its ID. Init resets the shared widgets and discards the previous child named
 * icon_script. For non-item IDs it adds, on a fresh child, the icon component matching
 * bid.GetIDType() and hands it this object's button, limit-break sprite and moving object. Only
 * that path records m_bid. The detail, panel and touch methods re-derive the type from m_bid and
 * forward to the component found on icon_script, so they do nothing for items, unmatched types or
 * before Init. IDs of 0 or below show a nearly transparent placeholder.
 */
using UnityEngine;
using System;

/// <summary>
/// ユニットと支援を混在して表示する物
/// 筐体側からのデータを取得しない＋心意アイコンを表示しないため、IconBaseを継承しない
/// </summary>
public class IconBaseMixedUnit : MonoBehaviour
{
	/// <summary>
	/// イベントリスナーを得る
	/// 筐体から属性・進化アイコンを外して使用する場想定で、筐体の機能は全て取る方針
	/// </summary>
	public UIEventListener EventListener
	{
		get {
			// Touches go to the item frame's listener when that frame exists and is active, and to
			// the icon button's listener otherwise.
			return (m_objItem != null && m_objItem.activeSelf == true ? m_objItem.GetComponent<UIEventListener>() : m_objIconBtn.GetComponent<UIEventListener>());
		}
	}

	public GameObject m_objIconBtn;         // アイコンボタン.
	public UISprite m_sprLimitBreak;		// 限界突破回数.
	public UITexture m_texPilotElement;		// パイロット属性.
	public Transform m_movingObj;			// MovingObj.
	/// <summary>
	/// Looked up under the button as tex_item_flame on the first Init that finds it. Its
	/// tex_item_icon and txt_number children supply the texture and the count label.
	/// </summary>
	private GameObject m_objItem;			// アイテムフレーム
	private UITexture m_texItem;			// アイテムアイコン.
	private UILabel m_lblItemNum;			// アイテム数.
	/// <summary>
	/// Child object rebuilt on every Init to host the per-type icon component.
	/// </summary>
	private GameObject m_IconScript;		// 自身のスクリプト.
	/// <summary>
	/// Stays -1 after Init for items, for IDs of 0 or below, and for types no branch matches. While
	/// it is -1 the forwarding methods do nothing.
	/// </summary>
	private int m_bid = -1;                 // ID.
	/// <summary>
	/// Handed on only to Unit and Support components, and only during Init.
	/// </summary>
	private Action m_on_2d_load_finish;		// 2D表示ロード完了時コールバック.
	
	public GameObject IconScript
	{
		get {
			return m_IconScript;
		}
	}

	// Awake.
	protected virtual void Awake()
	{
	}

	// Start.
	protected virtual void Start(){}

	// 更新.
	protected virtual void Update(){}

	// 破棄.
	protected virtual void OnDestroy() {
	}
	
	/// <summary>
	/// アイコンの2D表示が完了した時のコールバック設定
	/// </summary>
	/// <param name="on_2d_load_finish">On_2d_load_finish.</param>
	public void SetActionIconLoadFinish(Action on_2d_load_finish)
	{
		// Set this before Init: the callback is passed along only while Init builds the component,
		// so later changes do not reach an existing one.
		m_on_2d_load_finish = on_2d_load_finish;
	}

	public void InitUnitAsMaxMode(int bid)
	{
		// Same as Init with status maxed and default user, unique ID, limit break and medal.
		this.Init(bid, -1, 0, 0, 0, true);
	}

	//! 初期化
	public void Init(int bid, int user_id = -1, long uniq_id = 0, byte limit_break = 0, int medal = 0, bool is_status_max = false, Action back_delegate = null, bool disable_press = false, bool item = false, int item_num = 0, bool disable_effect = false)
	{
		// アイテム用のアイコンを参照する
		if(m_objItem == null) {
			// Searched only while m_objItem is still null, so later Inits reuse the first lookup.
			Transform item_flame = m_objIconBtn.transform.Find("tex_item_flame");
			if (item_flame != null) {
				m_objItem = item_flame.gameObject;
				Transform item_icon = item_flame.Find("tex_item_icon");
				if (item_icon != null) {
					m_texItem = item_icon.GetComponent<UITexture>();
				}
				Transform item_num_label = item_flame.Find("txt_number");
				if (item_num_label != null) {
					m_lblItemNum = item_num_label.GetComponent<UILabel>();
				}
			}
		}

		// Cleared first so an item Init, or one with an unmatched type, leaves the forwarders
		// inactive.
		m_bid = -1;
		this.NullCheck();
		// Replaces the icon_script child, dropping whatever component the last Init added.
		this.ResetScriptObj();

		if(m_sprLimitBreak != null) m_sprLimitBreak.spriteName = "";
		// アイテムフレーム非表示.
		if(m_objItem)
			m_objItem.SetActive(false);
		
		// Cleared before any new component loads its own texture, so the previous ID's image is
		// not left showing.
		m_objIconBtn.GetComponent<UITexture>().mainTexture = null;
		
		Transform trans = m_objIconBtn.transform.Find( "tex_specific_icon_simple" );
		if(trans != null) 
			trans.gameObject.SetActive( false );
		
		if(bid > 0){
			if(item == true)
			{			
				// Items load into the item frame's texture, not the button texture, and get no
				// component, so m_bid stays -1.
				TextureLoader.SetID(m_texItem, TextureUtil.Path.ITEM_ICON, bid);
				
				// アイテム数が指定されていたら表示する.
				if (item_num > 0)
				{
					// The label is only written when a count is given. With a count of zero, the
					// label is cleared.
					string p = Localization.Get("GASHA_RESULT_ITEM_UNIT");
					m_lblItemNum.text = string.Format(p, item_num);
				}
				else if (m_lblItemNum != null)
				{
					m_lblItemNum.text = "";
				}
				
				m_objItem.SetActive(true);
				this.SetIconVisible(true);
			}
			else
			{
				// A type that matches no branch leaves the icon in its reset state with m_bid at
				// -1.
				DataStruct.IDType i = bid.GetIDType();
				if( i == DataStruct.IDType.Unit ){
					SetIconVisible(true);
					// Each branch gives the new component the widgets this object owns, so both
					// drive one set of visuals.
					IconBaseV2 iconScript = m_IconScript.AddComponent<IconBaseV2>();
					iconScript.m_objIconBtn = m_objIconBtn;		// 同じアイコンボタンを渡す.
					iconScript.m_sprLimitBreak = m_sprLimitBreak;	// 同じスプライトを渡す.
					iconScript.m_texPilotElement = m_texPilotElement;	// 同じパイロット属性を渡す.
					iconScript.m_movingObj = m_movingObj;
					iconScript.SetActionIconLoadFinish(m_on_2d_load_finish);
					iconScript.Init(bid, user_id, uniq_id, limit_break, medal, is_status_max, 0, -1, disable_press);
					m_bid = bid;
				}else 
					if(i == DataStruct.IDType.Support ){
					SetIconVisible(true);
					IconBaseSupport iconScript = m_IconScript.AddComponent<IconBaseSupport>();
					iconScript.m_objIconBtn = m_objIconBtn;		// 同じアイコンボタンを渡す.
					iconScript.m_sprLimitBreak = m_sprLimitBreak;	// 同じスプライトを渡す.
					iconScript.m_movingObj = m_movingObj;
					iconScript.SetActionIconLoadFinish(m_on_2d_load_finish);
					iconScript.Init(bid, uniq_id, user_id, is_status_max, disable_press);
					m_bid = bid;
				}else 
					if(i == DataStruct.IDType.Captain ){
					SetIconVisible(true);
					// The captain, reinforce and pilot-element branches do not pass the
					// load-finish callback.
					IconBaseShip iconScript = m_IconScript.AddComponent<IconBaseShip>();
					iconScript.m_objIconBtn = m_objIconBtn;		// 同じアイコンボタンを渡す.
					iconScript.m_sprLimitBreak = m_sprLimitBreak;	// 同じスプライトを渡す.
					iconScript.m_movingObj = m_movingObj;
					// Only the captain icon receives disable_effect.
					iconScript.Init(bid, uniq_id,user_id, is_status_max, disable_press, disable_effect);
					m_bid = bid;
				}else 
					if(i == DataStruct.IDType.Reinforce ){
					SetIconVisible(true);
					IconBaseReinforceCard iconScript = m_IconScript.AddComponent<IconBaseReinforceCard>();
					iconScript.m_objIconBtn = m_objIconBtn;		// 同じアイコンボタンを渡す.
					iconScript.m_sprLimitBreak = m_sprLimitBreak;	// 同じスプライトを渡す.
					iconScript.m_movingObj = m_movingObj;
					iconScript.Init(bid, uniq_id, user_id, is_status_max, disable_press);
					m_bid = bid;
				}else 
					// パイロット
					if(i == DataStruct.IDType.PilotElement ){
					SetIconVisible(true);
					IconBasePilotElement iconScript = m_IconScript.AddComponent<IconBasePilotElement>();
					iconScript.m_objIconBtn = m_objIconBtn;		// 同じアイコンボタンを渡す.
					iconScript.m_movingObj = m_movingObj;
					iconScript.Init(bid, uniq_id,user_id, is_status_max, disable_press);
					// 支援専用設定混在のため、外す
					if(m_sprLimitBreak != null) m_sprLimitBreak.gameObject.SetActive( false );
					if(m_texPilotElement != null) m_texPilotElement.gameObject.SetActive( false );
					m_bid = bid;
				}
			}
		}
		else
		{
			// IDs of 0 or below get the near-invisible placeholder rather than a hidden button.
			SetIconVisible(false);
		}
	}

	/// <summary>
	/// アイコンにあるので、再表示のため
	/// 筐体側のアイコンのコールバックに呼び出すという方法もあるのかもしれないが
	/// 見逃している場合については、こちらを使用する
	/// </summary>
	/// <param name="go">Go.</param>
	public void TouchIconShowDetail_cb(GameObject go = null)
	{
		if (m_bid > 0 && m_IconScript != null)
		{
			// The action is logged before the type check, even when no matching component is found
			// afterwards.
			Heaven.ToolLog.SetLogAction(LogActionDef.COMMON_UNIT_DETTAIL);
			// Each type has its own detail callback, so the branch must match the component type
			// that Init added.
			DataStruct.IDType i = m_bid.GetIDType();
			if( i == DataStruct.IDType.Unit )
			{
				IconBaseV2 iconScript = m_IconScript.GetComponent<IconBaseV2>();
				if (iconScript != null)
				{
					iconScript.TouchIconShowDetail_cb(go);
				}
			}
			else if( i == DataStruct.IDType.Support )
			{
				IconBaseSupport iconScript = m_IconScript.GetComponent<IconBaseSupport>();
				if (iconScript != null)
				{
					iconScript.TouchIconShowSupportDetail_cb(go);						
				}
			}
			else if( i == DataStruct.IDType.Captain )
			{
				IconBaseShip iconScript = m_IconScript.GetComponent<IconBaseShip>();
				if (iconScript != null)
				{
					iconScript.TouchIconShowShipDetail_cb(go);						
				}
			}else if( i == DataStruct.IDType.Reinforce ){
				IconBaseReinforceCard iconScript = m_IconScript.GetComponent<IconBaseReinforceCard>();
				if (iconScript != null)
				{
					iconScript.TouchIconShowDetail_cb(go);
				}
			}else if( i == DataStruct.IDType.PilotElement ){
				IconBasePilotElement iconScript = m_IconScript.GetComponent<IconBasePilotElement>();
				if (iconScript != null)
				{
					iconScript.TouchIconShowPilotElementDetail_cb(go);
				}
			}
		}
	}

	
	//　パネルの背景を初期化する
	public void InitPanelBG(Action back_delegate = null)
	{
		// Forwards back_delegate to the current component's own InitPanelBG.
		if (m_bid > 0 && m_IconScript != null)
		{
			DataStruct.IDType i = m_bid.GetIDType();
			if( i == DataStruct.IDType.Unit )
			{
				IconBaseV2 iconScript = m_IconScript.GetComponent<IconBaseV2>();
				if (iconScript != null)
				{
					iconScript.InitPanelBG(back_delegate);
				}
			}
			else if( i == DataStruct.IDType.Support )
			{
				IconBaseSupport iconScript = m_IconScript.GetComponent<IconBaseSupport>();
				if (iconScript != null)
				{
					iconScript.InitPanelBG(back_delegate);
				}
			}
			else if( i == DataStruct.IDType.Captain )
			{
				IconBaseShip iconScript = m_IconScript.GetComponent<IconBaseShip>();
				if (iconScript != null)
				{
					iconScript.InitPanelBG(back_delegate);
				}
			}else if( i == DataStruct.IDType.Reinforce ){
				IconBaseReinforceCard iconScript = m_IconScript.GetComponent<IconBaseReinforceCard>();
				if (iconScript != null)
				{
					iconScript.InitPanelBG(back_delegate);
				}
			}else if( i == DataStruct.IDType.PilotElement ){
				IconBasePilotElement iconScript = m_IconScript.GetComponent<IconBasePilotElement>();
				if (iconScript != null)
				{
					iconScript.InitPanelBG(back_delegate);
				}
			}
		}
	}
	
	// 詳細を開く.
	public void OpenDetailWindow( bool disable_right_panel = false)
	{
		// Forwards disable_right_panel unchanged to the current component.
		if (m_bid > 0 && m_IconScript != null)
		{
			DataStruct.IDType i = m_bid.GetIDType();
			if( i == DataStruct.IDType.Unit )
			{
				IconBaseV2 iconScript = m_IconScript.GetComponent<IconBaseV2>();
				if (iconScript != null)
				{
					iconScript.OpenDetailWindow(disable_right_panel);						
				}
			}
			else if( i == DataStruct.IDType.Support )
			{
				IconBaseSupport iconScript = m_IconScript.GetComponent<IconBaseSupport>();
				if (iconScript != null)
				{
					iconScript.OpenDetailWindow(disable_right_panel);						
				}
			}
			else if( i == DataStruct.IDType.Captain )
			{
				IconBaseShip iconScript = m_IconScript.GetComponent<IconBaseShip>();
				if (iconScript != null)
				{
					iconScript.OpenDetailWindow(disable_right_panel);						
				}
			}else if( i == DataStruct.IDType.Reinforce ){
				IconBaseReinforceCard iconScript = m_IconScript.GetComponent<IconBaseReinforceCard>();
				if (iconScript != null)
				{
					iconScript.OpenDetailWindow(disable_right_panel);
				}
			}else if( i == DataStruct.IDType.PilotElement ){
				IconBasePilotElement iconScript = m_IconScript.GetComponent<IconBasePilotElement>();
				if (iconScript != null)
				{
					iconScript.OpenDetailWindow(disable_right_panel);
				}
			}
		}
	}
	
	// 詳細を閉じる.
	// 元々IconBaseV2専用だったが、コードが古かったため
	// こちらでも扱える形に落とし込んだ.
	// 値が入っているのは、Unit.
	public void CloseDetailWindow()
	{
		if (m_bid > 0 && m_IconScript != null)
		{
			DataStruct.IDType i = m_bid.GetIDType();
			if( i == DataStruct.IDType.Unit )
			{
				IconBaseV2 iconScript = m_IconScript.GetComponent<IconBaseV2>();
				if (iconScript != null)
				{
					iconScript.CloseDetailWindow();						
				}
			}
			else if( i == DataStruct.IDType.Support )
			{
				IconBaseSupport iconScript = m_IconScript.GetComponent<IconBaseSupport>();
				if (iconScript != null)
				{
				}
			}
			else if( i == DataStruct.IDType.Captain )
			{
				IconBaseShip iconScript = m_IconScript.GetComponent<IconBaseShip>();
				if (iconScript != null)
				{
				}
			}else if( i == DataStruct.IDType.Reinforce ){
				IconBaseReinforceCard iconScript = m_IconScript.GetComponent<IconBaseReinforceCard>();
				if (iconScript != null)
				{
				}
			}else if( i == DataStruct.IDType.PilotElement ){
				IconBasePilotElement iconScript = m_IconScript.GetComponent<IconBasePilotElement>();
				if (iconScript != null)
				{
				}
			}
		}		
	}

	// アイコンの座標初期化
	public void ResetIconPos()
	{
		if(m_objIconBtn != null)
		{
			// Moves only the button back to its parent's origin; the moving object is left where
			// it is.
			m_objIconBtn.transform.localPosition = Vector3.zero;
		}
	}
	
	// アイコンのDepth設定
	public void SetIconDepth(int tgt_depth)
	{
		// Layers the widgets upward from tgt_depth: with 10, the pilot element is 11, limit break
		// 12 and the specific icon 13.
		m_objIconBtn.GetComponent<UITexture>().depth = tgt_depth;
		
		if(m_texPilotElement != null)
		{
			m_texPilotElement.depth = tgt_depth + 1;
		}
		
		if(m_sprLimitBreak != null)
		{
			m_sprLimitBreak.depth = tgt_depth + 2;
		}
		
		 Transform trans = m_objIconBtn.transform.Find( "tex_specific_icon_simple" );
		if(trans != null)
		{
			UIWidget uiwiget = trans.GetComponent<UIWidget>();
			if(uiwiget != null)
			{
				uiwiget.depth = tgt_depth + 3;
			}
		}
	}
	
	//! 未設定の場合はStartで実行されるとき初期化エラー
	protected void NullCheck()
	{
		if (m_objIconBtn == null)
		{
		}
	}

	protected void ResetScriptObj()
	{
		if (m_IconScript != null)
		{
			// Destroy takes effect at the end of the frame, so the old child still exists briefly
			// beside the new one.
			GameObject.Destroy(m_IconScript); // スクリプト込みで破棄する.
		}
		
		this.CreateScriptObj();
	}

	protected void CreateScriptObj()
	{
		// A plain new GameObject starts at the scene root, so it is parented to this icon and
		// named before any component is added.
		m_IconScript = new GameObject();
		m_IconScript.SetParent(this.transform);	// 親に設定する.
		m_IconScript.ResetLocalTransform();		// リセットする必要がある.
		m_IconScript.name = "icon_script";
	}
	
	/// IconBase側のメソッドと違うのは、アイコンの表示を出し分けする
	/// ユーザの兼ね合いとアイテムの数の問題、空枠の露出抑制を兼ねている
	private void SetIconVisible(bool is_visible)
	{
		// Hiding swaps in the system_null texture instead of deactivating, so the button object
		// stays active; showing reactivates it.
		UITexture ic = m_objIconBtn.GetComponent<UITexture>();
		if(ic != null)
		{
			if (is_visible == false)
			{
				ic.mainTexture = ResourceLoader.Load("Assets/Resources/MenuUI/system/Texture/system_null") as Texture2D;
				ic.alpha = 0.005f;              // texture読み込みタイミングで表示する事がある為、ほぼ見えない程度に差し替え.
			}
			else
			{
				m_objIconBtn.SetActive(true);
				ic.alpha = 1f;                  // texture読み込みタイミングで表示する事がある為、見える状態に差し替え.
			}
		}
	}
}
