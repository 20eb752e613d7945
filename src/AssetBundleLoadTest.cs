/*
 * Runs a debug screen that loads a background model from asset bundles using a numeric ID typed in
 * by the user, then instantiates it. OnGUI reads the ID and calls LoadAssetBundle, which hands off
 * to DownLoadStart. DownLoadStart downloads the bundle if needed, then LoadStart queues its
 * dependencies, and LoadData spawns the prefab. The field st is written at each stage of that
 * chain, and OnGUI reads it every frame to draw a green status label. Spawned models are collected
 * in objList and destroyed by the delete button or in OnDestroy, together with the debug ground
 * created in Start.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

public class AssetBundleLoadTest : MonoBehaviour {
	
	/// <summary>
	/// The members are ordered as the stages of one request, from download to load; NONE is the
	/// value before any request has run.
	/// </summary>
	enum AssetBundleStatus
	{
		NONE = 0,
		DOWNLOAD_START,		// ダウンロード開始
		DOWNLOADING,		// ダウンロード中
		DOWNLOADFINISHED,	// ダウンロード終了
		LOADSTART,			// 読み込み開始
		LOADING,			// 読み込み中
		LOADFINISHED,		// 読み込み終了
	}
	
	// アセットバンドルの状態
	AssetBundleStatus st;
	/// <summary>
	/// Holds the label text for each status; every enum member has an entry, so the TryGetValue in
	/// OnGUI finds a label for any status.
	/// </summary>
	private readonly Dictionary<AssetBundleStatus,string> ABDStatusDir = new Dictionary<AssetBundleStatus, string> {
		{ AssetBundleStatus.NONE ,"-"},
		{ AssetBundleStatus.DOWNLOAD_START ,"ダウンロード開始"},
		{ AssetBundleStatus.DOWNLOADING ,"ダウンロード中"},
		{ AssetBundleStatus.DOWNLOADFINISHED ,"ダウンロード終了"},
		{ AssetBundleStatus.LOADSTART ,"読み込み開始"},
		{ AssetBundleStatus.LOADING ,"読み込み中"},
		{ AssetBundleStatus.LOADFINISHED ,"読み込み終了"},
	};
	
	GameObject bgBase;
	
	public GUIStyle stStyle {
		// Each read builds a new style with 30-size green text.
		get { return new GUIStyle() {fontSize = 30, normal = new GUIStyleState(){ textColor = Color.green }}; }
	}
	
	string inputBgID = string.Empty;
	
	List<GameObject> objList = new List<GameObject>();
	
	void Start() {
		// The debug ground is created once when the screen starts and destroyed in OnDestroy.
		bgBase = Instantiate(ResourceLoader.Load("Assets/Resources/Prefabs/Debug/debug_bgGround.prefab")) as GameObject;
	}

	void OnDestroy() {
		if (objList != null && 0 < objList.Count) 
		{
			foreach( GameObject obj in objList ){
				Destroy(obj);
			}
		}
		
		if (bgBase != null) 
		{
			Destroy(bgBase) ;
		}
	}

	void OnGUI() {
		
		string stText = string.Empty;

		
		if(ABDStatusDir.TryGetValue(st,out stText))
		{
			// The label is placed relative to screen width: on a 1280-wide screen it starts at x
			// 640 and is 384 wide.
			GUI.Label(new Rect(Screen.width * 0.5f,50, Screen.width *0.3f,200),stText, stStyle);
		}

		
		// BG
		this.inputBgID = GUI.TextField(new Rect(0, 200, 150, 25), this.inputBgID);
		
		if(GUI.Button( new Rect(0, 225, 150, 50),"背景モデル読み込み" ))
		{
			try 
			{
				int iBgId = 0;
				// Input such as "abc" or an empty field fails TryParse and shows the error dialog;
				// "12" starts loading the background with ID 12.
				if(int.TryParse(inputBgID,out iBgId))
				{
					// bg
					LoadAssetBundle(iBgId);
				}else
				{
					CommonDialog.ShowOKDialog("エラー","入力した背景IDを確認してください。","OK",null,null,null,false,null);
				}
			}catch (Exception)
			{
				CommonDialog.ShowOKDialog("エラー","入力した背景IDを確認してください。","OK",null,null,null,false,null);
				// An exception thrown while starting the load shows the same dialog and is then
				// rethrown.
				throw;
			}
			
		}
		
		if(GUI.Button( new Rect(0, 275, 150, 50),"モデル削除" ))
		{
			if (objList != null && 0 < objList.Count) 
			{
				foreach( GameObject obj in objList ){
					Destroy(obj);
				}
			}

		}
	}
	
	void LoadAssetBundle(int id){
		
		// 背景
		DownloadData data = ABD.GetDataFullPath(
		                          string.Format(
		                              	"Assets/Design/Prefabs/Backgrounds/bg_{0}.prefab", 
		                              	id
		                          )
		                     );
		// The ID is formatted into the prefab path, so 12 becomes bg_12.prefab; a null result
		// means the ID has no registered data, and nothing is loaded.
		if(data == null){ 
			CommonDialog.ShowOKDialog("エラー","登録されていない背景IDです。","OK",null,null,null,false,null); 
			return; 
		}
		 
		DownLoadStart(data);
	}
	
	
	
	void DownLoadStart(DownloadData data)
	{
		AssetBundleManager.Abort();
		st = AssetBundleStatus.DOWNLOAD_START;
		
		// データが存在しているか。
		if(data.Exists){
			// When the data already exists locally, the download is skipped and loading starts at
			// once, with the status still at DOWNLOAD_START.
			LoadStart(data);
			return;
		}
		
		st = AssetBundleStatus.DOWNLOADING;

		// データ登録
		AssetBundleDownload.Instance.AddDownload(new DownloadData[]{data});
		AssetBundleDownload.Instance.DownloadStart(
			(Exception e)=>
			{
				// On a download error the dialog is shown, the status stays at DOWNLOADING, and no
				// load is started.
				if(e != null){ 
					CommonDialog.ShowOKDialog("エラー",string.Format("アセットバンドルダウンロードエラーが発生しました\n{0}",e.Message),"OK",null,null,null,false,null);
					return;
				}
				st = AssetBundleStatus.DOWNLOADFINISHED;
				LoadStart(data);
			});
	}
	
	
	void LoadStart(DownloadData data)
	{
		// データが存在しているか。
		if(data.Exists){
			st = AssetBundleStatus.LOADSTART;
			
			// 依存関係解決
			foreach(string key in ABD.Manifest.GetDependencies(data.FileName)){
				AssetBundleLoad.Instance.AddLoad(key, null);
			}
			
			st = AssetBundleStatus.LOADING;
			// The success flag is ignored here; LoadData checks IsReadyToUse itself.
			AssetBundleLoad.Instance.LoadStart((success) =>{ 
				LoadData(data);
			});
		}
	}
	
	void LoadData(DownloadData data)
	{
		// If the data is not ready, nothing is spawned and the status stays at LOADING.
		if (data.IsReadyToUse) 		// <= 使用可能なら生成する
		{	
			st = AssetBundleStatus.LOADFINISHED;

			// 読み込み終わった
			GameObject obj = Instantiate(data.LoadAsset()) as GameObject;
			
			objList.Add(obj);
			AssetBundleData.Unload(data, false);
		}		
	}
	
	void SendMessageBack()
	{
		// 戻って良いか?
		SceneManager.BackScene();
	}
}
