/*
 * Draws an on-screen GUILayout debug panel for the Noah plugin and runs a reachability check
 * against a fixed URL. OnSingletonAwake takes the facade singleton as NoahFacadeHeavenApp. Start
 * launches the WWWStart coroutine and copies the facade's debug flag. DebugInfo must run inside an
 * OnGUI pass; it reads the facade's result states and plugin values into text labels and forwards
 * each button press to a facade or plugin call. WWWStart and DebugInfo share wwwErrorMsg: the
 * coroutine writes it and the panel shows it on the next GUI pass.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using System.Collections;
using System.Text;
using NoahUnity;

/// <summary>
/// プラグイン検証 : NOAHプラグイン（NOAH SDK）
/// 使用方法：DebugSceneにアタッチ．
/// NOAHカスタマー登録時に払い出されるIDをセットしてご利用下さい
/// </summary>
public class DebugNoahMain : SingletonBase<DebugNoahMain>
{

    /// <summary>
    /// Obtained with an as-cast, so it is null when SysNoahFacade.Instance is not a
    /// NoahFacadeHeavenApp; Start and every status line dereference it.
    /// </summary>
    private NoahFacadeHeavenApp noahFacade;
    /// <summary>
    /// Local copy of the facade's debug flag, read once in Start and flipped by the toggle button,
    /// which also pushes the new value to the facade.
    /// </summary>
    private bool isDebugMode;

    /// <summary>
    /// Only displayed on the panel; nothing here changes it.
    /// </summary>
    private AppliType currentAppliType = AppliType.SUBARU;
    private enum AppliType
    {
        SUBARU = 0,
        TIGRE,
    };
	/// <summary>
	/// Shared scratch buffer: SetInfoSB appends to whatever instance this field holds, so DebugInfo
	/// replaces it before filling each column.
	/// </summary>
	private StringBuilder debugInfoSB = new StringBuilder();

    private float buttonHeight = 70;
    /// <summary>
    /// Status text of the latest WWW check: the target URL while connecting, then the request error
    /// or Success.
    /// </summary>
    private string wwwErrorMsg = string.Empty;

    /// <summary>
    /// Kept across GUI passes so the operations list keeps its scroll offset; BeginScrollView
    /// returns the updated value each pass.
    /// </summary>
    private Vector2 opeScrollPosition = default(Vector2);

    string url = "http://connection-check.example/";            // FW側も同じhtmlでチェックしてるのでこちらも変更して下さい

	#region 初期化-開放
    protected override void OnSingletonAwake()
    {
        noahFacade = SysNoahFacade.Instance as NoahFacadeHeavenApp;
    }

	protected override void OnSingletonDestroy()
    {
    }
	#endregion


    void Start()
    {
        // The check runs once here; the check WWW button can start further ones.
        StartCoroutine(WWWStart(url));
        isDebugMode = noahFacade.IsDebugMode;
    }

    void DebugInfo()
    {
        GUILayout.Label("Use PluginFramework : USE_FRAMEWORK_NOAH");
        GUILayout.BeginHorizontal();
        {
            GUILayout.BeginVertical();
            {
                // A fresh builder for each column, because SetInfoSB writes into the field and the
                // first column's text would otherwise reappear in the second.
                debugInfoSB = new StringBuilder();
                SetInfoSB("===== Platfomr =====");
                SetInfoSB("Appli : " + currentAppliType.ToString());
                SetInfoSB("Platform : " + Application.platform.ToString());
                SetInfoSB("WWW : " + wwwErrorMsg);

                SetInfoSB("===== Keys =====");
                SetInfoSB("Consumer : " + SysNoahFacade.Instance.Consumer_key);
                SetInfoSB("Secret : " + SysNoahFacade.Instance.Secret_key);
                SetInfoSB("Action_id : " + SysNoahFacade.Instance.Action_id);

                SetInfoSB("===== Noah Info =====");
                SetInfoSB("Connection : " + noahFacade.ConnectResultState.ToString());
                SetInfoSB("Version : " + Noah.Instance.GetVersion());
                SetInfoSB("Debug Mode : " + isDebugMode);
                SetInfoSB("Verion : " + Noah.Instance.GetVersion());
                SetInfoSB("ID : " + Noah.Instance.GetNoahID());
                SetInfoSB("Offer flag : " + Noah.Instance.GetOfferFlag());
                SetInfoSB("Check Token : " + Noah.Instance.GetCheckToken());

                // Each column becomes one multi-line label, and the whole text is rebuilt on every
                // GUI pass so it always shows current values.
                GUILayout.Label(debugInfoSB.ToString());
            }
            GUILayout.EndVertical();

            GUILayout.BeginVertical();
            {
                debugInfoSB = new StringBuilder();
                SetInfoSB("==== Noah Status ====");
                SetInfoSB("IsNoahUnavailable : " + SysNoahFacade.IsNoahUnavailable.ToString());
                SetInfoSB("SetGUID : " + noahFacade.SetGUIDResultState.ToString() + " GUID :" + noahFacade.GUID);
                SetInfoSB("SetGUID : " + noahFacade.SetGUIDResultState.ToString() + " GUID :" + SaveContext.loginAccount);
                SetInfoSB("Commit : " + noahFacade.CommitResultState.ToString());
                SetInfoSB("Banner View : " + noahFacade.BannerResultState.ToString());
                SetInfoSB("Review Dialog : " + noahFacade.ReviewResultState.ToString());
				SetInfoSB("Offer : " + noahFacade.OfferResultState.ToString());
                SetInfoSB("Reward View : " + noahFacade.RewardViewResultState.ToString());
                SetInfoSB("Delete :" + noahFacade.DeleteReustState.ToString());

                GUILayout.Label(debugInfoSB.ToString());
            }
            GUILayout.EndVertical();
        }
        GUILayout.EndHorizontal();
        GUILayout.BeginHorizontal();
        {
            // Each of the two buttons in this row is a third of the screen wide.
            if (GUILayout.Button("Debug <-> NonDebug", GUILayout.Width(Screen.width / 3), GUILayout.Height(buttonHeight)))
            {
                // The local flag is inverted first and then sent to the facade, which stores it
                // and passes it to the plugin, so this panel and IsDebugMode stay in step.
                isDebugMode = !isDebugMode;
                noahFacade.SetDebugMode(isDebugMode);
            }
            if (GUILayout.Button("check WWW", GUILayout.Width(Screen.width / 3), GUILayout.Height(buttonHeight)))
            {
                // Starts another coroutine; if an earlier check is still running, whichever
                // finishes last decides the shown message.
                StartCoroutine(WWWStart(url));
            }
        }
        GUILayout.EndHorizontal();

        GUILayout.Label("===== Operations =====");

        #region Operations
        // The scroll view spans the full screen width so the operation buttons can run past the
        // screen height.
        opeScrollPosition = GUILayout.BeginScrollView(opeScrollPosition, GUILayout.Width(Screen.width));
        {
            // These buttons go through the facade, whose Connected checks make most of them do
            // nothing until a connect has succeeded; Connect, Commit and ShowAdIDDialog are sent
            // regardless.
            if (GUILayout.Button("Connect to Noah sever", GUILayout.Height(buttonHeight)))
            {
                noahFacade.Connect();
            }
			if (GUILayout.Button("Commit action_id", GUILayout.Height(buttonHeight)))
            {
                noahFacade.Commit();
            }
			// The label shows the saved login account, which is also the value the facade sends as
			// GUID.
			if (GUILayout.Button("Set GUID :" + SaveContext.loginAccount, GUILayout.Height(buttonHeight)))
			{
                if (string.IsNullOrEmpty(SaveContext.loginAccount))
                {
					noahFacade.SetGUID();
                }
                else
                {
					noahFacade.SetGUID();
				}
			}

            GUILayout.BeginHorizontal();
            {
                // One half-width button followed by two quarter-width ones, so the row fills the
                // screen width.
                if (GUILayout.Button("Show banner view", GUILayout.Width(Screen.width / 2), GUILayout.Height(buttonHeight)))
                {
                    noahFacade.OpenBanner();
                }
				if (GUILayout.Button("Show banner (center)", GUILayout.Width(Screen.width / 4), GUILayout.Height(buttonHeight)))
				{
					noahFacade.OpenBanner();
				}
				if (GUILayout.Button("Show banner (opposite)", GUILayout.Width(Screen.width / 4), GUILayout.Height(buttonHeight)))
                {
                    noahFacade.OpenBanner();
                }
            }
            GUILayout.EndHorizontal();

			if (GUILayout.Button("Show Review Dialog", GUILayout.Height(buttonHeight)))
			{
				noahFacade.LeadReview();
			}

			if (GUILayout.Button("Show reward view", GUILayout.Height(buttonHeight)))
			{
				noahFacade.ShowRewardView();
			}
			if (GUILayout.Button("Offer ", GUILayout.Height(buttonHeight)))
			{
				noahFacade.Offer();
			}
			if (GUILayout.Button("Show AdID dialog ", GUILayout.Height(buttonHeight)))
			{
				noahFacade.ShowAdIDDialog();
			}
		
			if (GUILayout.Button("Delete", GUILayout.Height(buttonHeight)))
			{
				// Calls the plugin directly rather than through the facade, handing it the
				// handler's delete callback.
				Noah.Instance.Delete(
					new NoahPlugin.DeleteCallback(SysNoahHandler.Instance.Callback_Delete));
			}

            if (GUILayout.Button("Quit", GUILayout.Height(buttonHeight)))
            {
                // Application.Quit has no effect in the Unity editor.
                Application.Quit();
            }
        }
        GUILayout.EndScrollView();
        #endregion
    }

    /// <summary>
    /// Yields until the request finishes, so the connecting text shows in the meantime; a null or
    /// empty error counts as success.
    /// </summary>
    IEnumerator WWWStart(string url)
    {
        wwwErrorMsg = "Connecting... to " + url;
        var www = new WWW(url);
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            wwwErrorMsg = www.error;
        }
        else
        {
            wwwErrorMsg = "Success";
        }
        // Releases the request once its result has been read.
        www.Dispose();
    }


    void SetInfoSB(string message)
    {
        debugInfoSB.AppendLine(message);
    }
}
