/*
 * Handles character asset downloads on one shared GameObject. DownLoad creates that object if
 * needed, adds a single CharaDownloader to it and starts a mini download on
 * BattleData.AssetManager. A Procedure then polls the manager once per frame: when the download
 * completes it calls finished and destroys the object, and on an error it calls on_error once.
 * UnLoad aborts if asked, unloads finished downloads and destroys the object.
 */
using UnityEngine;
using System;

/// <summary>
/// その画面内でキャラをダウンロード管理いたす
/// </summary>
public class CharaDownloader : MonoBehaviour
{
    /// <summary> オブジェクト参照用 </summary>
    public static GameObject downloaderObj;

    /// <summary>
    /// Holds the polling function that Update runs each frame; a null Func leaves nothing to run.
    /// </summary>
    private Procedure proc = new Procedure();

    void Update()
    {
        if (proc != null)
        {
            proc.Execute();
        }
    }

    void OnDestroy()
    {
        // Clearing the function on destroy stops any further polling callbacks.
        proc.Func = null;
    }

    /// <summary>
    /// ダウンロードを開始
    /// </summary>
    public static void DownLoad(int[] bid, System.Action finished, System.Action on_error = null)
    {
        if (downloaderObj == null)
        {
            // root直下に配置
            downloaderObj = new GameObject("chara_downloader");
        }

        // AddComponentOnce reuses the existing component. A second DownLoad before completion
        // overwrites proc.Func, so only the newest finished callback is polled for.
        var comp = downloaderObj.AddComponentOnce<CharaDownloader>();

        comp.DownLoadStart(bid, finished, on_error);
    }

    public static void UnLoad(bool abort = true)
    {
        if (abort)
        {
            BattleData.AssetManager.Abort();
        }

        if ( BattleData.AssetManager.IsDownloadDone ) // ダウンロードを終えていたらアンロード
        {
            BattleData.AssetManager.Unload ();
        }

        if (downloaderObj != null)
        {
            // Unity treats a destroyed object as equal to null, so the next DownLoad creates a new
            // object even though the static field is not reset here.
            Destroy(downloaderObj);
        }
    }

    /// <summary>
    /// 実行
    /// </summary>
    private void DownLoadStart(int[] bid, System.Action finished, System.Action on_error)
    {
        // フェーズをセットする
        BattleData.AssetManager.DownLoadMini( bid );

            proc.Func = () =>        // 処理の順番はここで指定される
            {
                // Completion is checked before errors, so a download that reports both is treated
                // as finished.
                if (BattleData.AssetManager.IsComplete)
                {
                    
                if ( finished != null )
                {
                    finished();
                }
                // Destroy takes effect at the end of the frame. Clearing Func right after stops
                // the next Update from calling finished again.
                Destroy(gameObject);
                proc.Func = null;
                }
                else if ( BattleData.AssetManager.IsError )
                {
                    if ( on_error != null )
                    {
                        on_error();
                        // Nulling the callback makes on_error fire only once while the error
                        // persists. Polling goes on until the object is destroyed.
                        on_error = null;
                    }
                }
            };
    }
}
