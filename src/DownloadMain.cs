/*
 * Runs a singleton state machine for the startup download. It waits until GetUrlMain and
 * BaseDataConnectMain report success, runs the AssetBundleData sequence, checks the state of every
 * DownloadData, queues a fixed set of tags and files, downloads them, and finally sets isDone.
 * Update runs m_Proc each frame, and both the steps and the callbacks move on by setting
 * m_Proc.Func. After an error on the logo scene, the step is retried after RETRY_TIMER seconds. On
 * other scenes a network error dialog is shown, and its callback restarts the failed step.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class DownloadMain : SingletonBase<DownloadMain>
{
	const float RETRY_TIMER = 5.0f;
	/// <summary>
	/// The flag is static, so a request to clear the cache outlives any single instance; it is
	/// consumed and reset at the next InitDownloadText.
	/// </summary>
	private static bool m_IsCacheClear = false;
	
	bool m_Done = false;
	Procedure m_Proc = new Procedure();
	ConnectBase m_Connector = new ConnectBase();
	/// <summary>
	/// ゲッター
	/// </summary>
	public bool isDone
	{
		get
		{
			return m_Done;
		}
	}
	
	public static bool IsCacheClear
	{
		set
		{
			m_IsCacheClear = value;
		}
		get
		{
			return m_IsCacheClear;
		}
	}
	
	void Start()
	{
	}
	
	void Update()
	{
		m_Proc.Execute();
		
	}
	
	protected override void OnSingletonAwake()
	{
		// 複数の通信系処理が完了しているかの確認を挟みます
		m_Proc.FuncExec = InitDownloadText;
	}
	
	protected override void OnSingletonDestroy()
	{
		m_Proc = null;
		// Any connection still in progress is aborted before the connector is dropped.
		if( m_Connector!=null && m_Connector.IsConnecting )
		{
			m_Connector.Abort();
		}
		m_Connector = null;
	}
	
	IEnumerator ChangeFuncTimer( System.Action func, float wait )
	{
		yield return new WaitForSeconds(wait);
		
		// Callers set Func to null before starting this coroutine, and the wanted step is assigned
		// once the wait ends.
		m_Proc.Func = func;
	}
	
	void CallbackCompleteAssetBundle()
	{
		m_Proc.Func = CheckContentsStatus;
	}
	
	void CallbackErrorAssetBundle( System.Exception exception )
	{
		m_Proc.Func = DownloadError;
		// On the logo scene the retry is timed. Elsewhere Func stays on the empty DownloadError
		// step until the dialog's callback sets it back to InitDownloadText.
		if( SceneManager.IsCurrentScene("logo") )
		{
			m_Proc.Func = null;
			// すぐダウンロードするとリトライしてもすぐエラーになるので一定時間
			StartCoroutine( ChangeFuncTimer(InitDownloadText, RETRY_TIMER) );
		}
		else
		{
			// ネットワークエラーダイアログ.
			NetworkExceptionDialog.Request(
				NetworkExceptionDialog.CALLER_ID.DLMAIN_TEXT, 
				exception,
				()=>{m_Proc.Func = InitDownloadText;},
				null
			);
		}
	}

	void InitDownloadText()
	{
		// This returns without changing Func, so the step runs again each frame until the URL
		// fetch succeeds; a missing GetUrlMain instance does not block.
		if (SingletonBase<GetUrlMain>.Instance !=null && SingletonBase<GetUrlMain>.Instance.isSuccess == false)
		{
			return;
		}
		
		if (SingletonBase<BaseDataConnectMain>.Instance != null && SingletonBase<BaseDataConnectMain>.Instance.IsCompleted == false)
		{	// 基礎データ接続まち
			return;
		}
		// Existing data is cleared every time, and the cache is cleared only when requested; the
		// flag is then reset so later runs keep the cache.
		AssetBundleData.Instance.Clear();
		if (IsCacheClear) {
			AssetBundleData.Instance.ClearCacheData();
			IsCacheClear = false;
		}
		// ダウンロード開始
		AssetBundleData.Instance.StartSequence(
			CallbackCompleteAssetBundle,
			CallbackErrorAssetBundle
			);
		
		// WaitDownloadText is empty; the step stays there until one of the two sequence callbacks
		// sets Func.
		m_Proc.Func = WaitDownloadText;
		
	}
	
	void WaitDownloadText()
	{
	}
	
	void CheckContentsStatus()
	{
		// 全て読み込み開始している
		foreach( DownloadData data in ABD.Data )
		{
			// Null entries in ABD.Data are skipped.
			if(data == null) { continue; }
			data.CheckState();
		}
		
		m_Proc.Func = InitDownloadContents;
	}
	
	void InitDownloadContents()
	{
		// ファイル登録
		this.AddDownloadAssets();
		
		// When IsDownloadData is false, the download is skipped and the step goes straight to
		// DownloadComplete.
		if (AssetBundleDownload.Instance.IsDownloadData)
		{	// とりありえずダウンロードをする
			// ダウンロード開始
			AssetBundleDownload.Instance.DownloadStart(
				(System.Exception exception) =>
				{
					if(exception == null){
						if(SingletonBase<AssetBundleWaitMain>.Instance != null){
							SingletonBase<AssetBundleWaitMain>.Instance.Complete(true);
						}
						m_Proc.Func = DownloadComplete;
					}else {
						m_Proc.Func = DownloadError;
						if( SceneManager.IsCurrentScene("logo") )
						{
							m_Proc.Func = null;
							// すぐダウンロードするとリトライしてもすぐエラーになるので一定時間
							StartCoroutine( ChangeFuncTimer(InitDownloadContents, RETRY_TIMER) );
						}
						else
						{
							// 書き込みエラーはリトライしても駄目だと思うのでリトライしない
							var exceptionDLException = exception as AssetBundleDownloadException;
							if(exceptionDLException != null)
							{
								// Every download error except FILEIO is marked as retryable before
								// the dialog is shown.
								if(exceptionDLException.errorCode != AssetBundleDownloadException.ERRORCODE.FILEIO)
								{
									exceptionDLException.retry = true;
								}
							}
							// ネットワークエラーダイアログ.
							NetworkExceptionDialog.Request(
								NetworkExceptionDialog.CALLER_ID.DLMAIN_CONTENTS, 
								exception,
								()=>{m_Proc.Func = InitDownloadContents;},
								null
							);
						}
					}
				},
				false,
				false,
				false
			);
			
			if(SingletonBase<AssetBundleWaitMain>.Instance != null){
				SingletonBase<AssetBundleWaitMain>.Instance.Reload();
			}
			
			// The step waits here until the download callback sets either DownloadComplete or an
			// error path.
			m_Proc.Func = WaitDownloadContents;
		}else
		{	// ダウンロードがないので終わる
			m_Proc.Func = DownloadComplete;
		}
	}
	
	void AddDownloadAssets()
	{
        AssetBundleDownload.Instance.AddDownloadTag("first_data", false);
		AssetBundleDownload.Instance.AddDownload(AssetPathUtil.SE.CommonSEFiles);
		AssetBundleDownload.Instance.AddDownload(AssetPathUtil.SE.BattleSEFiles);
        AssetBundleDownload.Instance.AddDownloadTag("battle_data", false);
        AssetBundleDownload.Instance.AddDownloadTag("Fonts", false);
        AssetBundleDownload.Instance.AddDownloadTag("shader", false);
        AssetBundleDownload.Instance.AddDownloadTag("tips", false);
        AssetBundleDownload.Instance.AddDownloadTag("buff_common_effect", false);
        AssetBundleDownload.Instance.AddDownloadTag("chara_common_effect", false);
        AssetBundleDownload.Instance.AddDownloadTag("game_common_effect", false);
        AssetBundleDownload.Instance.AddDownloadTag("mind_common_effect", false);

		AssetBundleDownload.Instance.AddDownload(BattleData.AssetManager.Make1stDownList());
	
		
		// ガシャ3D
		AssetBundleDownload.Instance.AddDownload(ABD.Manifest.GetDependencies(AssetPathUtil.GashaBanner3DNameToFileName(2000000.ToString())));
	}
	void WaitDownloadContents(){
	}
	
	void DownloadComplete()
	{
		// Setting m_Done makes isDone true for callers such as DebugDLSizeMain, and a null Func
		// ends the procedure.
		m_Done = true;
		m_Proc.Func = null;
	}
	
	void DownloadError()
	{
	}
}
