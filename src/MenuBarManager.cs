/*
 * Builds the top and bottom menu bars from prefabs under parents supplied by the caller, and keeps
 * the latest top bar in the static menuViewInstance. CreateTopMenuBar wires the my page, back and
 * help actions on that view. SetTitle, SetSubMessage and ShowHelpBtn later change whichever top
 * bar was created last. Each new top bar replaces the stored one, and the setters return false
 * while none exists.
 */
#region 使用名前空間
using UnityEngine;
using Ionic.Zip;
using System;
using Heaven;
#endregion

public partial class MenuBarManager : MonoBehaviour
{
    #region フィールド
    // メニューバー情報
    public static MenuBarTopView menuViewInstance = null;
    private const string TopBarPath = "Assets/Resources/Prefabs/Common/panel_top_bar.prefab";
    private const string BottomPath = "Assets/Resources/Prefabs/Common/panel_bottom_bar.prefab";
    #endregion

    #region メソッド
    /// <summary>
    /// メニューバー生成
    /// </summary>
    /// <param name="topParent">
    /// トップメニューバーの生成先
    /// </param>
    /// <param name="bottomParent">
    /// ボトムメニューバーの生成先
    /// </param>
    /// <param name="subMessage">
    /// サブメッセージ
    /// </param>
    public static MenuBarTopView CreateMenuBar(Transform topParent, Transform bottomParent,string title,string subMessage,System.Action backDlg = null, System.Action myPageDlg = null,int helpType=0)
    {
        // The top bar is built first. The returned view is the one stored in menuViewInstance, or
        // null when the parent is null or the instantiated object is not a GameObject.
        var retval = CreateTopMenuBar(topParent,title,subMessage,backDlg, myPageDlg,helpType);

        CreateBottomMenuBar(bottomParent);

        return retval;
    }

    /// <summary>
    /// トップメニューバー生成
    /// </summary>
    /// <param name="parent">
    /// メニューバーの生成先
    /// </param>
    /// <param name="subMessage">
    /// サブメッセージ
    /// </param>
    public static MenuBarTopView CreateTopMenuBar(Transform parent, string title,string subMessage, System.Action backDlg =null,System.Action myPageDlg=null,int helpType=0) 
	{
		if(parent == null)
		{
			return null;
		}

        // The as cast yields null instead of throwing when the result is not a GameObject, and the
        // next check catches that.
        GameObject menuBarObj = Instantiate(ResourceLoader.Load(TopBarPath)) as GameObject;
		
        if(menuBarObj == null)
        {
            return null;
        }

        NGUITools.SetLayer(menuBarObj, parent.gameObject.layer);
		
		
        // Local position, rotation and scale are saved before reparenting and written back
        // afterwards, because assigning transform.parent keeps the world transform; this preserves
        // the prefab's layout relative to the new parent.
        Vector3 localPos    = menuBarObj.transform.localPosition;
        Vector3 localEular  = menuBarObj.transform.localEulerAngles;
        Vector3 localScale  = menuBarObj.transform.localScale;
    
		menuBarObj.transform.parent = parent;
		menuBarObj.transform.localPosition 		= localPos;
		menuBarObj.transform.localEulerAngles 	= localEular;
		menuBarObj.transform.localScale 		= localScale;

		// メニューバー結び付け
		MenuBarTopView menuBarView 		= menuBarObj.GetComponent<MenuBarTopView>();
		// MENUBAR指定（旧バージョンのアップデート用メニューバー指定）
		menuViewInstance				    = menuBarView;
		// メニューバータイトルを設定
		menuBarView.Title 					= title;
		// Logs the tap, then runs myPageDlg, or returns to the MyPage scene when no delegate is
		// given.
		menuBarView.myPageAction =  () => 
		{ 
			ToolLog.SetLogAction(LogActionDef.COMMON_MYPAGE);
			if (myPageDlg != null)
            {
                myPageDlg();
            }
            else
            {
                SceneManager.ReturnToScene(SceneManager.SceneList.MyPage, SceneManager.Type.Object, true, 0.3f);
            }
		};
        // The back button object is active only when a backDlg is given, and backAction still
        // checks for null.
        menuBarView.HideBackBtn = backDlg != null;
        menuBarView.backAction = () =>
        {
			ToolLog.SetLogAction(LogActionDef.COMMON_BACK);

			if (backDlg != null)
            {
                backDlg();
            }
        };

        // Must come after the menuViewInstance assignment, because ShowHelpBtn configures the
        // stored view.
        ShowHelpBtn(helpType);
        // During a tutorial the back button is deactivated whatever backDlg is, and IsHideMyPage
        // deactivates the my page button.
        if (Tutorial.TutorialManager.IsTutorial)
        {
            menuBarView.HideBackBtn = false;
        }
        if(Tutorial.TutorialManager.IsHideMyPage)
        {
            menuBarView.HideMyPageBtn = false;
        }
        menuBarView.SubMessage = subMessage;

		return menuViewInstance;
	}
	
    /// <summary>
    /// ボトムメニューバー生成
    /// </summary>
    /// <param name="parent">
    /// メニューバーの生成先
    /// </param>
    public static void CreateBottomMenuBar(Transform parent)
    {
        if (parent == null)
        {
            return;
        }

        GameObject menuBarObj = Instantiate(ResourceLoader.Load(BottomPath)) as GameObject;

        if(menuBarObj != null) 
        {
            NGUITools.SetLayer(menuBarObj, parent.gameObject.layer);

            Vector3 localPos    = menuBarObj.transform.localPosition;
            Vector3 localEular  = menuBarObj.transform.localEulerAngles;
            Vector3 localScale  = menuBarObj.transform.localScale;
    
			menuBarObj.transform.parent = parent;
			menuBarObj.transform.localPosition 		= localPos;
			menuBarObj.transform.localEulerAngles 	= localEular;
			menuBarObj.transform.localScale 		= localScale;
        }
    }

	/// <summary>
	/// タイトル更新
	/// </summary>
	public static bool SetTitle(string title)
	{
		if(menuViewInstance != null)
		{
			menuViewInstance.Title = title;
			return true;
		}

		return false;

	}

	/// <summary>
	/// サブメッセージ更新
	/// </summary>
	public static bool SetSubMessage(string msg)
	{
		if(menuViewInstance != null)
		{
			menuViewInstance.SubMessage = msg;
			return true;
		}

		return false;
	}
    
    /// <summary>
    /// ヘルプボタンの有効化
    /// </summary>
    public static bool ShowHelpBtn(int helpType)
    {
        // A helpType of 0 means no help. A nonzero type activates the button only when its help
        // record exists and has a non-empty message, so a type with a null record or an empty
        // message leaves the button inactive. With no top bar stored, the method returns helpType
        // != 0 without any lookup.
        bool isHelpType = helpType != 0;

        if(menuViewInstance != null)
        {
            string keyHelpText = string.Empty;
            if (isHelpType)
            {
                SSvHelpBaseData helpBaseData = DataContext.GetHelpBaseData(helpType, true);
                if (helpBaseData == null)
                {
                    isHelpType = false;
                }
                else
                {
                    keyHelpText = helpBaseData.message;
                    isHelpType = string.IsNullOrEmpty(keyHelpText) == false;
                }
            }

            menuViewInstance.HideHelpBtn  = isHelpType;
            menuViewInstance.helpAction   = () =>
            {
                ToolLog.SetLogAction(LogActionDef.COMMON_HELP);
                // keyHelpText is captured when the button is set up, so a click does nothing when
                // that text was empty.
                if (!string.IsNullOrEmpty(keyHelpText))
                {
                    HelpWindow.OpenHelpWindow_HelpKey(keyHelpText, null);
                    SeManager.PlaySE(SECommonDef.BUTTON_OK, false);
                }
            };
        }

        return isHelpType;
    }


    #endregion
}
