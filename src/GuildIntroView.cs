/*
 * Screen for the guild intro, with create and search buttons whose click handlers the intro
 * controller assigns. It starts slid out in Awake, and WindowAllIn moves it in and plays the
 * slide-in animation. Start builds the top bar, whose close button runs closeAction, loads the
 * background texture and shows the GUILD_INTRO help button.
 */
using UnityEngine;
using System;

public class GuildIntroView : ObjectGroupTransformerBaseView
{
	public System.Action closeAction;
	public System.Action createAction;
	public System.Action searchAction;
	public UIEventListener createActionBtn;
	public UIEventListener searchActionBtn;

	#region Editor Params
	
	[SerializeField] private Transform topMenuParent;
	[SerializeField] private Animation centerViewAnime;
	[SerializeField] private UITexture texBG;
	private int guild_id;

	#endregion // Editor Params

	/// <summary>
	/// Write-only; the intro controller sets it from the scene's guild_id argument when one is
	/// present.
	/// </summary>
	public int GuildID
	{
		set{
			guild_id = value;
		}
	}

	#region Mono

	private void Awake()
	{
		this.WindowAllOut();
	}
	
	private void Start()
	{
		// メニューバーの生成
		MenuBarManager.CreateMenuBar(this.topMenuParent, null, Localization.Get("GUILD_INTRO_TOP_BAR_TITLE"), null, this.closeAction, null, MenuBarManager.HelpCategory.NONE);

		TextureLoader.Set(this.texBG, TextureUtil.Path.STORY_ITEM, "story_item_guild_intro.png");

		MenuBarManager.ShowHelpBtn(MenuBarManager.HelpCategory.GUILD_INTRO);
	}
	
	private void OnDestroy()
	{
	}
	
	#endregion // Mono

	#region Public Functions

	public void WindowAllOut ()
	{
		WindowOut();
		this.centerViewAnime.Play("guild_intro_window_slide_out");
	}  
	
	public void WindowAllIn ()
	{ 
		MoveWindowIn( true, null );
		
		this.centerViewAnime.Play("guild_intro_window_slide_in");
	}  

	#endregion // Public Functions
}
