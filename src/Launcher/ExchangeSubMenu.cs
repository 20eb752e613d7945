/*
 * Shows the exchange submenu, whose buttons lead to two trader scenes, kept as a single static
 * instance that the static methods act on. Awake registers the first instance, hides it and wires
 * the buttons. Start grays out the button for the scene already showing. Each click checks
 * Manager.CheckMoveScene before logging and switching scenes.
 */
using Heaven;

namespace Launcher
{
	public class ExchangeSubMenu : SubMenuBase
	{
#pragma warning disable 0414
		static ExchangeSubMenu		m_instance				= null;
#pragma warning restore 0414

		[UnityEngine.SerializeField]
		UIEventListener				m_btnOtherExchange;
		[UnityEngine.SerializeField]
		UIEventListener				m_btnMTrader;
		[UnityEngine.SerializeField]
		UnityEngine.GameObject		m_markOtherExchange;
		[UnityEngine.SerializeField]
		UnityEngine.GameObject		m_markMTrader;

		public static bool	IsInstance {
			get {
				return m_instance != null;
			}
		}
		public static ExchangeSubMenu	Instance {
			get {
				return m_instance;
			}
		}
		/// <summary>
		/// Disables the collider so clicks stop, shows the spr_message_selecting child, and grays
		/// the button sprite and its direct children's sprites.
		/// </summary>
		void DisableBtn( UIEventListener tgt_ )
		{
			tgt_.transform.GetComponent<UnityEngine.BoxCollider>().enabled = false;
			tgt_.transform.Find( "spr_message_selecting" ).gameObject.SetActive( true );
			tgt_.transform.GetComponent<UISprite>().color = UnityEngine.Color.gray;
			foreach( UnityEngine.Transform child_ in tgt_.transform ) {
				UISprite tgtSpr_ = child_.GetComponent<UISprite>();
				if( tgtSpr_ != null ) {
					tgtSpr_.color = UnityEngine.Color.gray;
				}// if
			}// foreach
		}// disable
		/// <summary>
		/// A later instance returns early and is left unregistered and unwired. The Close called
		/// here is this class's static Close, which only deactivates the object and leaves
		/// m_openAllow as it is.
		/// </summary>
		void Awake()
		{
			if( m_instance != null ) {
				return;
			}
			m_instance = this;

			Close();
			m_instance.m_btnOtherExchange.onClick	= m_instance.OnClickBtnOtherExchange;
			m_instance.m_btnMTrader.onClick			= m_instance.OnClickBtnMTrader;
			m_markOtherExchange.gameObject.SetActive( false );
			m_markMTrader.gameObject.SetActive( false );
		}
		void Start()
		{
			// 今いるシーンによって選択できないものを切る
			switch( SceneManager.CurrentScene.name ) {
			case "chip_trader":
				// チップトレーダーなのでその行き先を禁止する
				DisableBtn( m_instance.m_btnOtherExchange );
				break;
			case "trader":
				// マトリクストレーダーなのでその行き先を禁止する
				DisableBtn( m_instance.m_btnMTrader );
				break;
			}
		}
		/// <summary>
		/// Clears the static only if it still points here, so destroying an unregistered copy keeps
		/// the registered one.
		/// </summary>
		void OnDestroy()
		{
			if( m_instance == this ) {
				m_instance = null;
			}
		}


		/// <summary>
		/// Needs a registered instance; res_ is not read.
		/// </summary>
		public static void Setup( GameCommonMainMenuInfoResponse res_ )
		{
			m_instance.SetType( MENU_TYPE.EXCHANGE );
		}
		public static void Open()
		{
			if( m_instance == null ) {
				return;
			}
			m_instance.gameObject.SetActive( true );
		}
		public static void Close()
		{
			if( m_instance == null ) {
				return;
			}
			m_instance.gameObject.SetActive( false );
		}
		public static void OpenSwitch()
		{
			if( m_instance == null ) {
				return;
			}
			m_instance.gameObject.SetActive( !m_instance.gameObject.activeSelf );
		}

		void OnClickBtnOtherExchange( UnityEngine.GameObject go_ )
		{
			if( Manager.CheckMoveScene( "chip_trader" ) ) {
                ToolLog.SetLogAction(9007);
                SceneManager.ReturnToScene(SceneManager.SceneList.ChipTrader, SceneManager.Type.Object, true, 0.3f, true, true, false, true, null);
			}
		}
		void OnClickBtnMTrader( UnityEngine.GameObject go_ )
		{
			if( Manager.CheckMoveScene( "trader" ) ) {
				ToolLog.SetLogAction( LogActionDef.SCENE_MTRADER );
				SceneManager.ReturnToScene( SceneManager.SceneList.Trader, SceneManager.Type.Object, true, 0.3f, true, true, false, true, null );
			}
		}
	}
}
