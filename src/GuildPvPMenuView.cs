/*
 * Holds the guild PvP menu's widgets for the controller: two tabs, each with its own scroll panel
 * and scroll bar, an info window, an empty-list label, and the defence and info buttons.
 * CurrentType is the single tab state; setting it calls the matching tabPlayer or tabLog action
 * and updates the toggles, and Panel returns the scroll panel for it. AddTabEvent turns toggle
 * changes into CurrentType assignments.
 */
using UnityEngine;
using System;

public class GuildPvPMenuView : MonoBehaviour
{
	public enum TabType
	{
		Player,
		Log
	}
	
	public System.Action tabPlayer;
	public System.Action tabLog;
	public System.Action closeAction = null;
	public UIEventListener defSettingBtn;
	public UIEventListener infoBtn;
	public UIEventListener InfoMsk;
	public WindowData infoWin;
	public UILabel empty;
	
	/// <summary>
	/// Pairs an info window with the GameObject that hosts it; both must be set, or SetActive and
	/// Close do nothing.
	/// </summary>
	[Serializable]
	public class WindowData
	{
		public GameObject obj;
		public WindowBase win;

		/// <summary>
		/// Shows the object and opens the window, then hides the object again when the window
		/// closes. dlgt replaces OpenedDelegate only when given, so a null keeps any earlier one.
		/// Returns false without doing anything if either reference is missing.
		/// </summary>
		public bool SetActive(System.Action<WindowBase> dlgt = null)
		{
			if(this.obj == null) return false;
			if(this.win == null) return false;

			this.obj.SetActive(true);
			this.win.Open();
			this.win.ClosedDelegate = ((WindowBase go) => {
				this.obj.SetActive(false);
			});
			if(dlgt != null)
			{
				this.win.OpenedDelegate = dlgt;
			}
			return true;
		}

		public void Close()
		{
			if(this.obj == null) return;
			if(this.win == null) return;
			
			this.win.Close();
		}
	}
	
	#region Getter / Setter
	
	private GuildPvPMenuView.TabType currentType;

	/// <summary>
	/// Player and any other value give panel; Log gives panelLog.
	/// </summary>
	public NGUIScrollPanel Panel
	{
		get{
			switch(this.currentType)
			{
				case GuildPvPMenuView.TabType.Player:	return panel;
				case GuildPvPMenuView.TabType.Log:		return panelLog;
				default: return panel;
			}
		}
	}

	public GuildPvPMenuView.TabType CurrentType
	{
		get
		{
			return this.currentType;
		}
		// currentType is stored before the toggles change, so the handlers from AddTabEvent see
		// the tab as already current and do not assign it again. The Player case sets only
		// tglPlayer; the Log case sets both toggles.
		set
		{
			this.currentType = value;
			
			// タブの再描画
			switch(this.currentType)
			{
				case GuildPvPMenuView.TabType.Player:
					if(this.tabPlayer != null) this.tabPlayer();
					this.tglPlayer.value = true;
					break;
					
				case GuildPvPMenuView.TabType.Log:
					if(this.tabLog != null) this.tabLog();
					this.tglPlayer.value = false;
					this.tglLog.value = true;
					break;
			}
		}
	}

	#endregion // Getter / Setter
	
	#region Editor Params
	
	[SerializeField] private Transform topMenuParent;
	[SerializeField] private Transform bottomMenuParent;
	[SerializeField] private NGUIScrollPanel panel;
	[SerializeField] private NGUIScrollPanel panelLog;
	[SerializeField] private GameObject scrollBar = null;
	[SerializeField] private GameObject scrollBarLog = null;
	
	[SerializeField] private UIToggle tglPlayer;
	[SerializeField] private UIToggle tglLog;
	public GameObject objShieldTabPlayer;
	public GameObject objShieldTabLog;
	[SerializeField] private UILabel labelInfomation_1;
	[SerializeField] private UILabel labelInfomation_2;
	
	#endregion // Editor Params
	
	
	#region Mono
	
	private void Awake()
	{
		objShieldTabPlayer.SetActive(false);
		objShieldTabLog.SetActive(false);

		// 情報文言表示
		if( this.labelInfomation_1 != null ){
			this.labelInfomation_1.text = Localization.Get( "GUILD_PVP_MAIN_INFO_01" );
		}
		if( this.labelInfomation_2 != null ){
			this.labelInfomation_2.text = Localization.Get( "GUILD_PVP_MAIN_INFO_02" );
		}
	}
	
	private void Start()
	{
		// メニューバーの生成
		MenuBarManager.CreateMenuBar(this.topMenuParent, this.bottomMenuParent, Localization.Get("GUILD_PVP_TOP_BAR_TITLE"), string.Empty, this.closeAction, null, MenuBarManager.HelpCategory.ARENA);
	}
	
	#endregion // Mono
	
	#region Public Functions
	
	/// <summary>
	/// The controller's Setup calls this. A handler acts only when its toggle turns on for a tab
	/// that is not already current, then plays the select sound and assigns CurrentType.
	/// </summary>
	public void AddTabEvent()
	{
		EventDelegate.Add(this.tglPlayer.onChange, () => {
			if(this.tglPlayer.value && this.CurrentType != GuildPvPMenuView.TabType.Player) {
				SeManager.PlaySE(SECommonDef.SELECT, false);
				this.CurrentType = GuildPvPMenuView.TabType.Player;
			}
		});
		
		EventDelegate.Add(this.tglLog.onChange, () => {
			if(this.tglLog.value && this.CurrentType != GuildPvPMenuView.TabType.Log) {
				SeManager.PlaySE(SECommonDef.SELECT, false);
				this.CurrentType = GuildPvPMenuView.TabType.Log;
			}
		});
	}
	
	public void SetTabCollider(bool player, bool log)
	{
		this.tglPlayer.GetComponent<BoxCollider>().enabled = player;
		this.tglLog.GetComponent<BoxCollider>().enabled = log;
	}
	
	/// <summary>
	/// Shows the panel and scroll bar of the given tab and hides the other tab's; missing
	/// references are skipped.
	/// </summary>
	public void SetActivePanel(GuildPvPMenuView.TabType type)
	{
		if(this.panel!=null){
			panel.gameObject.SetActive(type == TabType.Player);
		}
		if(this.scrollBar != null){
			this.scrollBar.gameObject.SetActive(type == TabType.Player);
		}
		if(this.panelLog!=null){
			panelLog.gameObject.SetActive(type == TabType.Log);
		}
		if(this.scrollBarLog != null){
			this.scrollBarLog.gameObject.SetActive(type == TabType.Log);
		}
	}
	
	/// <summary>
	/// An empty string hides the label; any other value is treated as a localization key and shown.
	/// </summary>
	public void SetEmptyLabel(string empty_txt)
	{
		if(this.empty!=null){
			if(empty_txt != string.Empty){
				this.empty.text		= Localization.Get(empty_txt);
				this.empty.gameObject.SetActive(true);
			}else{
				this.empty.text = string.Empty;
				this.empty.gameObject.SetActive(false);
			}
		}
	}
	#endregion // Public Functions
}
