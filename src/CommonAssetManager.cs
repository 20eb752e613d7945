/*
 * Downloads a fixed list of asset bundles and, when loadImmidate is set, then loads them,
 * signalling the end through the onEnd callback and the IsComplete flag. DownloadStart is the
 * entry point: downloadStart queues every name with the download singleton, and its callback
 * either finishes or chains into loadStart, whose callback finishes after loading. On a download
 * error a dialog is requested whose action aborts pending loads and restarts the whole download.
 * When ResourceLoader reports that no download is needed, DownloadStart finishes at once and
 * Unload does nothing.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class CommonAssetManager {
	private const string logPrefix = "[CommonAssetManager]";
	private System.Action onEnd;
	private bool loadImmidate = false;

	private List<string> assetList = new List<string>();

	public CommonAssetManager(List<string> assetList, bool loadImmidate) {
		this.assetList = assetList;
		this.IsComplete = false;
		this.loadImmidate = loadImmidate;
	}

	public bool IsComplete { get; private set; }

	public void DownloadStart(System.Action onEnd = null) {
		// When no download data is needed, onEnd runs at once and IsComplete is set.
		if (!ResourceLoader.NeedDownloadData) {
			if (onEnd != null) { 
				onEnd();
			}
			IsComplete = true;
			return;
		}

		this.onEnd = onEnd;
		downloadStart();
	}

	public void Unload() {
		if (!ResourceLoader.NeedDownloadData) {
			return;
		}

		if (assetList.Count == 0) {
			return;
		}

		// Every asset is queued for unloading first, so a single UnloadExec call processes the
		// whole batch.
		foreach (string assetName in assetList) {
			AssetBundleData.AddUnload(assetName);
		}
		AssetBundleData.UnloadExec(true);
	}

	private void downloadStart() {
		if (assetList.Count == 0) {
			if (onEnd != null) {
				onEnd();
			}
			IsComplete = true;
			return;
		}

		foreach (string assetName in assetList) {
			AssetBundleDownload.Instance.AddDownload(assetName);
		}
		bool result = AssetBundleDownload.Instance.DownloadStart(downloadCallback);
		// A download that did not start is treated as already downloaded.
		if (!result) {
			downloadCallback(null);
		}
	}

	private void loadStart() {
		if (assetList.Count == 0) {
			IsComplete = true;
			return;
		}

		foreach (string assetName in assetList) {
			AssetBundleLoad.Instance.AddLoad(assetName);
		}
		bool result = AssetBundleLoad.Instance.LoadStart(loadCallback);
		if (!result) {
			loadCallback(true);
		}
	}

	private void downloadCallback(System.Exception exception) {
		if (exception == null) {
			if (loadImmidate) {
				loadStart();
			}
			else {
				if (onEnd != null) {
					onEnd();
				}
				IsComplete = true;
			}
		}
		else {
			// The retry flag is set on download exceptions before the dialog receives them; the
			// dialog's action aborts pending loads and reruns downloadStart, which queues every
			// asset again.
			AssetBundleDownloadException dlException = exception as AssetBundleDownloadException;
			if (dlException != null) {
				dlException.retry = true;
			}
			NetworkExceptionDialog.Request(NetworkExceptionDialog.CALLER_ID.ABMGR_DL, exception, () => {
				AssetBundleLoad.Instance.Abort();
				downloadStart();
			}, null);
		}
	}

	private void loadCallback(System.Boolean success) {
		if (onEnd != null) { 
			onEnd();
		}
		IsComplete = true;
	}
}
