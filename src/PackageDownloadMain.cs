/*
 * Runs the optional full package download as a per-frame step machine: Update calls
 * m_Proc.Execute, and each step method moves the flow on by assigning a new m_Proc.Func. The path
 * is confirm dialog, a short wait, download and load of the ignore-list text file, then (if
 * ResourceLoader reports data to fetch) an additive Waiting scene and the package download, then a
 * result dialog. Dialog callbacks only set m_ConfirmState, m_ErrorFlag or m_EndDownloadFlag, and
 * the polling steps act on those flags. EndWait returns to the option list once m_EndDownloadFlag
 * is set.
 */
using UnityEngine;
using System.Collections.Generic;

public class PackageDownloadMain : SingletonBase<PackageDownloadMain>
{
	/// <summary>
	/// 確認後の待ち(ロング時間)
	/// </summary>
	private const float							confirmWaitTime = 0.18f;

	/// <summary>
	/// 無視ダウンロードリスト設定ファイル
	/// </summary>
	private const string						package_ignore_download_setting = "Assets/Design/Texts/Package/package_download_setting.txt";

	/// <summary>確認ステート</summary>
	private enum ConfirmState
	{
		None,
		Ok,
		Cancel
	}

	/// <summary>プロセス</summary>
	private Procedure							m_Proc = new Procedure();
	/// <summary>待ち画面</summary>
	private AssetBundleWaitMain					m_Waiting = null;

	/// <summary>無視ダウンロードリスト</summary>
	private List<string>						m_IgnoreDownLoadDirectoryList = new List<string>();

	/// <summary>確認ステート</summary>
	private ConfirmState						m_ConfirmState = ConfirmState.None;
	/// <summary>確認クローズ待ち</summary>
	private float								m_ConfirmCloseWait = 0.0f;
	/// <summary>終了ダウンロードフラグ</summary>
	private bool								m_EndDownloadFlag = false;
	/// <summary>エラーフラグ</summary>
	private bool								m_ErrorFlag = false;


	private void Update()
	{
		// EndWait sets m_Proc to null after switching scenes, so this check stops all further
		// steps.
		if (m_Proc != null) {
			m_Proc.Execute();
		}
	}

	protected override void OnSingletonAwake()
	{
		Heaven.ToolLog.SetLogAction(LogActionDef.SCENE_DOWNLOAD);
		// The flow starts in ConfirmWait, which does nothing until the dialog opened below sets
		// m_ConfirmState.
		m_Proc.Func = ConfirmWait;
		m_ConfirmState = ConfirmState.None;
		m_ConfirmCloseWait = 0.0f;
		m_EndDownloadFlag = false;
		m_ErrorFlag = false;
		openConfirmDialog();
	}

	protected override void OnSingletonDestroy()
	{
		// Unload of the settings file is queued here whatever state the flow ended in.
		AssetBundleData.AddUnload(package_ignore_download_setting);
		SceneManager.RemoveScene(SceneManager.SceneList.Waiting);
		m_Waiting = null;
		Indicator.StopActivityIndicator(Indicator.IndicatorType.Connecting);
	}

	private void SendMessageBack()
	{
		Heaven.ToolLog.SetLogAction(LogActionDef.COMMON_BACK_ESCAPE);
		// Back is ignored once the flow has reached EndWait, so a second stop dialog is not
		// opened, and while waiting for the additive scene.
		if (m_Proc != null &&
				m_Proc.Func != EndWait &&
				m_Proc.Func != WaitAdditiveScene) {
			SeManager.PlaySE(SECommonDef.WINDOW_CLOSE);

			endDialog(true);
			m_Proc.Func = EndWait;
		}
	}

	private void ConfirmWait()
	{
		// After Yes this burns 0.18 seconds over several frames, e.g. about 11 frames at 60 fps,
		// before loadSetting runs.
		if (m_ConfirmCloseWait > 0.0f) {
			m_ConfirmCloseWait -= Time.deltaTime;
			return;
		}

		switch (m_ConfirmState) {
			case ConfirmState.Ok:
				loadSetting();
				break;

			case ConfirmState.Cancel:
				endDialog(true);
				m_Proc.Func = EndWait;
				break;
		}
	}

	private void Wait()
	{
		// Polls until the download reports it is no longer busy or has no data.
		if (!AssetBundleDownload.Instance.IsDownloadData ||
				!AssetBundleDownload.Instance.IsDownload) {
			// On error the completion dialog is skipped; errorDialog's callback sets
			// m_EndDownloadFlag instead.
			if (!m_ErrorFlag) {
				endDialog(false);
				SingletonBase<AssetBundleWaitMain>.Instance.Complete(false);
			}
			m_Proc.Func = EndWait;
			return;
		}
	}

	private void EndWait()
	{
		// Waits for an OK in endDialog or errorDialog to set the flag before leaving the scene.
		if (m_EndDownloadFlag) {
			m_Proc = null;

			SceneManager.ReturnToScene(SceneManager.SceneList.OptionList,SceneManager.Type.Object,true,0.3f,true,true);
		}
	}

	private void loadSetting()
	{
		//package_download_setting.txt読込
		if (AssetBundleDownload.Instance.AddDownload(package_ignore_download_setting, false, null)) {
			AssetBundleDownload.Instance.DownloadStart(
					(exception) => {
						if (exception != null) {
							errorDialog(exception);
							m_ErrorFlag = true;
						}
					}
					, true, true, false);
		}

		// The step moves on even when AddDownload returns false, so WaitDwonLoadSetting sees no
		// active download and goes straight to loading.
		m_Proc.Func = WaitDwonLoadSetting;
	}

	private bool createSettingFile()
	{
		TextAsset textAsset = ResourceLoader.Load(package_ignore_download_setting) as TextAsset;
		if (textAsset != null) {
			// Lines are split on '\n' and '\r' is trimmed, so "a\r\nb\r\n" gives "a" and "b"; the
			// trailing empty entry is dropped.
			string[] stringArray = textAsset.text.Split('\n');
			// The list is rebuilt, not appended, so a repeat call does not duplicate entries.
			m_IgnoreDownLoadDirectoryList.Clear();
			foreach (string text in stringArray) {
				string bundleName = text.Trim('\n').Trim('\r').Trim('\n');
				if (!string.IsNullOrEmpty(bundleName)) {
					m_IgnoreDownLoadDirectoryList.Add(bundleName);
				}
			}
			return true;
		} else {
			return false;
		}
	}

	private void WaitDwonLoadSetting()
	{
		if (!AssetBundleDownload.Instance.IsDownloadData ||
				!AssetBundleDownload.Instance.IsDownload) {
			// Once the settings download is idle, the file is loaded from its full data path so
			// createSettingFile can read it.
			AssetBundleLoad.Instance.AddLoad(ABD.GetDataFullPath(package_ignore_download_setting)
					, null
					, null
					);
			AssetBundleLoad.Instance.LoadStart();

			m_Proc.Func = WaitLoadSetting;
			return;
		}
	}

	private void WaitLoadSetting()
	{
		if (!AssetBundleLoad.Instance.IsLoad) {
			if (!m_ErrorFlag) {
				if (!createSettingFile()) {

				}

				// With nothing to download, no completion dialog is shown and EndWait returns at
				// once because the flag is already set.
				if (loadAdditiveScene()) {
					m_Proc.Func = WaitAdditiveScene;
					return;
				} else {
					m_EndDownloadFlag = true;
					m_Proc.Func = EndWait;
					return;
				}
			} else {
				m_EndDownloadFlag = true;
				m_Proc.Func = EndWait;
			}
			return;
		}
	}

	//追加シーンロード
	private bool loadAdditiveScene()
	{
		//ダウンロードが必要なデータが無ければfalseを返却
		if (!ResourceLoader.NeedDownloadData) {
			return false;
		}

		// GetComponent is called on the returned object straight away.
		m_Waiting = SceneManager.LoadAdditive(SceneManager.SceneList.Waiting).GetComponent<AssetBundleWaitMain>();
		if (m_Waiting != null) {
			m_Waiting.AllCountMode = true;
			m_Waiting.SetTelopType(AssetBundleWaitMain.TelopType.ALL_DOWNLOAD);

			m_Waiting.IndicatorCollider = false;
			m_Waiting.CancelButtonEnable = true;
			m_Waiting.CancelButtonDelegate += () =>
			{
				Heaven.ToolLog.SetLogAction(LogActionDef.DOWNLOAD_STOP);
				// Cancel is ignored while still in WaitAdditiveScene; from Wait it aborts and
				// shows the stop dialog.
				if (m_Proc != null &&
						m_Proc.Func != WaitAdditiveScene) {
					endDialog(true);
					m_Proc.Func = EndWait;
				}
			};
		}

		//ダウンロード開始
		AssetBundleDownload.Instance.PackeageDownloadAll(m_IgnoreDownLoadDirectoryList);
		// The indicator is stopped in OnSingletonDestroy.
		Indicator.StartActivityIndicator(Indicator.IndicatorType.Connecting, false);

		return true;
	}

	private void WaitAdditiveScene()
	{
		// The real download starts only once the Waiting panel exists, then Wait polls for it to
		// finish.
		if (m_Waiting != null && m_Waiting.IsPanelExist) {
			AssetBundleDownload.Instance.DownloadStart(
				(exception) => {
					if (exception != null) {
						errorDialog(exception);
						m_ErrorFlag = true;
					}
				}, false, false, false);

			m_Proc.Func = Wait;
		}
	}

	private void openConfirmDialog()
	{
		CommonDialog.ShowYesNoDialog(
			 string.Empty,
			Localization.Get("DOWNLOAD_CONFIRM_MESSAGE"),
			Localization.Get("DOWNLOAD_BUTTON_NO"),
			Localization.Get("DOWNLOAD_BUTTON_OK"),
			() => {	//No
				Heaven.ToolLog.SetLogAction(LogActionDef.DOWNLOAD_CANCEL);
				CommonDialog.ClosePeekDialog(false);
				m_ConfirmState = ConfirmState.Cancel;
			}
			,() => {	//Yes
				Heaven.ToolLog.SetLogAction(LogActionDef.DOWNLOAD_EXEC);
				CommonDialog.ClosePeekDialog(false);
				m_ConfirmState = ConfirmState.Ok;
				// Only Yes sets the delay; Cancel is handled on the next frame.
				m_ConfirmCloseWait = confirmWaitTime;
			},
			null, null);
	}

	private void endDialog(bool stop)
	{
		string message = Localization.Get("DOWNLOAD_COMPLETE");
		// A stop aborts any running download and swaps the message from complete to stopped.
		if (stop) {
			AssetBundleDownload.Instance.Abort();
			message = Localization.Get("DOWNLOAD_STOP");
		}

		CommonDialog.ShowOKDialog(
			string.Empty,
			message,
			Localization.Get("OTHER_BUTTON_OK"),
			null,
			() =>
			{
				CommonDialog.ClosePeekDialog(false);
				m_EndDownloadFlag = true;
			}
		);
	}

	private void errorDialog(System.Exception exception)
	{
		NetworkExceptionDialog.Request(NetworkExceptionDialog.CALLER_ID.OPTION_BUNDLE_DL,	exception,
			() => {
				// Whatever the user picks in the network dialog, the download is aborted and the
				// flow ends.
				AssetBundleDownload.Instance.Abort();
				m_EndDownloadFlag = true;
			}
		);
	}
}
