/*
 * Drives the download-then-load sequence for the assets a battle or movie needs, and keeps its
 * progress in static flags that callers poll. Each entry point resets state with Cancel and
 * returns early with both phases done when bundles are not in use. Otherwise it collects the
 * needed assets through AssetInfoMaker, turns them into DownloadData with MakeAllDownList and
 * hands the list to downloadStart. downloadStart queues everything in AssetBundleDownload; its
 * callback starts AssetBundleLoad through loadStart, and loadCallback records the result. A
 * download error opens a network dialog whose retry aborts both queues and starts the download
 * again.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using DataStruct;

namespace BattleData
{
    public static class AssetManager
    {
        /// <summary>
        /// Entries for the current request; set by the entry points, used by both phases and by
        /// Unload, and null after Cancel.
        /// </summary>
        public static List<DownloadData> AllDownloadList { get; private set; }

        public static bool IsDownloadDone { get; private set; }

        public static bool IsLoadDone { get; private set; }

        /// <summary>
        /// True only after both phases have finished; a failed load leaves IsLoadDone false and
        /// sets IsError.
        /// </summary>
        public static bool IsComplete
        {
            get { return IsDownloadDone && IsLoadDone; }
        }

        /// <summary>
        /// Set by loadCallback on a failed load; Cancel does not reset it.
        /// </summary>
        public static bool IsError { get; private set; }

        /// <summary>
        /// Forgets the list and flags without unloading anything; Unload releases the entries
        /// first.
        /// </summary>
        public static void Cancel()
        {
            AllDownloadList = null;
            IsDownloadDone = false;
            IsLoadDone = false;
        }

        /// <summary>
        /// Starts the load phase alone for the current list; nothing happens when the list is null
        /// or empty.
        /// </summary>
        public static void Load() { loadStart(AllDownloadList); }
        public static void DownLoadMini(int[] IDList)
        {
            Cancel();

            // 非アセットバンドル形式の場合はダウンロードをスキップ
            if (!ResourceLoader.NeedDownloadData)
            {
                IsDownloadDone = true;
                IsLoadDone = true;
                return;
            }

            var ai_maker = new AssetInfoMaker();

            // Units use the mini unit info and captains the captain info; other ID types add
            // nothing.
            foreach (int ID in IDList)
            {
                if (ID.GetIDType() == IDType.Unit)
                    ai_maker.MakeMiniUnitInfo(ID);
                else if (ID.GetIDType() == IDType.Captain)
                    ai_maker.MakeCaptainInfo(ID, false);
            }


            AssetBundleLog.DownloadLogRecord.Log(ai_maker.ToString());
            AllDownloadList = MakeAllDownList(ai_maker.AllAssetInfo);
            // With an empty list downloadStart marks both phases done without queuing anything,
            // so IsComplete becomes true at once.
            downloadStart(true);
        }

        public static void DownloadLoad(int[] bgList, 
                                        int[] mapsetIDList, 
                                        SSvUnitParty party, 
                                        SSvUnit friend, 
                                        int questID, 
                                        SSvEnemyWave[] enemyWaves)
        {
            Cancel();

            // 非アセットバンドル形式の場合はダウンロードをスキップ
            if (!ResourceLoader.NeedDownloadData)
            {
                IsDownloadDone = true;
                IsLoadDone = true;
                return;
            }

            var ai_maker = new AssetInfoMaker();

            // Assets are gathered in a fixed order: common data, party and friend units, captain,
            // stage, then story, tutorial or coin charge, raid boss and menus; after that come
            // textures for units, captain and supports, and the enemies last.
            ai_maker.MakeCommonData();

            foreach (SSvUnit unit in party.unit)
                ai_maker.MakeUnitInfo(unit, false);
            ai_maker.MakeUnitInfo(friend, false);
            if (party.cap != null)
                ai_maker.MakeCaptainInfo(party.cap.bid, false);
            ai_maker.MakeStageInfo(bgList, mapsetIDList);

            if (BattleDataManager.IsStoryPlay)
                ai_maker.MakeStoryInfo(questID, enemyWaves);

            if(Tutorial.TutorialManager.IsTutorial)
                ai_maker.MakeStoryTutorial();
            else
                ai_maker.MakeCoinChargeInfo();

            // レイド戦BOSS用
            if(BattleDataManager.is_raid_boss)
                ai_maker.MakeRaidBossInfo();

            ai_maker.MakeAdditionalMenuInfo();

            foreach (SSvUnit unit in party.unit)
                ai_maker.MakeUnitTexInfo(unit, false);
            ai_maker.MakeUnitTexInfo(friend, false);
            if (party.cap != null)
                ai_maker.MakeCaptainTexInfo(party.cap.bid);
            if(party.sup != null)
            {
                foreach(SSvSupport support in party.sup)
                    ai_maker.MakeSupportTexInfo(support);
            }

            if (enemyWaves != null)
            {
                foreach(SSvEnemyWave enemyWave in enemyWaves)
                {
                    foreach (SSvEnemy enemy in enemyWave.enemy)
                    {
                        // Units and any unlisted type are treated as units; captains get captain
                        // info and texture; map chip kinds add nothing.
                        switch (enemy.enemy_id.GetIDType())
                        {
                        case IDType.Unit:
                        default:
                            ai_maker.MakeUnitInfo(enemy.enemy_id, false);
                            ai_maker.MakeUnitTexInfo(enemy.enemy_id, false);
                            break;
                        case IDType.Captain:
                            ai_maker.MakeCaptainInfo(enemy.enemy_id, false);
                            ai_maker.MakeCaptainTexInfo(enemy.enemy_id);
                            break;
                        case IDType.MapchipKind:
                            break;
                        }
                    }
                }
            }

            AssetBundleLog.DownloadLogRecord.Log(ai_maker.ToString());
            AllDownloadList = MakeAllDownList(ai_maker.AllAssetInfo);
            downloadStart(true);
        }

        public static void PVPDownloadLoad(int[] bgList, SSvUnitParty myParty, SSvUnit[] enemyList, SSvUnit[] guardianUnits, SSvUnit[] multiAssistUnits, SSvCaptain enemyBattleShip)
        {
            Cancel();

            // 非アセットバンドル形式の場合はダウンロードをスキップ
            if (!ResourceLoader.NeedDownloadData)
            {
                IsDownloadDone = true;
                IsLoadDone = true;
                return;
            }            
            
            var ai_maker = new AssetInfoMaker();

            ai_maker.MakeCommonData();

            ai_maker.MakeStageInfo(bgList, null);

            // 練習か？
            var is_exercise = BattleDataManager.vs_data.vs_type == VsDataManager.VSType.QUEST;
            // An exercise match is a VS of type QUEST and uses the quest id. Otherwise the id is
            // 0, which skips the story info unless it is a rival battle and always skips coin
            // charge.
            var exercise_id = is_exercise ? BattleDataManager.quest_base.id : 0;
            if (PVPContext.isRivalBattle || exercise_id > 0)
                ai_maker.MakePVPStoryInfo(exercise_id);
            
            if (exercise_id > 0)
            {
                ai_maker.MakeCoinChargeInfo();
            }

            if (Tutorial.TutorialManager.IsTutorial)
                ai_maker.MakeStoryTutorial();

            // レイド戦BOSS用
            if (BattleDataManager.is_raid_boss)
                ai_maker.MakeRaidBossInfo();

            ai_maker.MakeAdditionalMenuInfo();

            // Every unit in a PVP match passes true to the maker calls, unlike the false used in
            // DownloadLoad.
            foreach (SSvUnit unit in myParty.unit)
            {
                ai_maker.MakeUnitInfo(unit, true);
                ai_maker.MakeUnitTexInfo(unit, true);
            }

            // A captain or ship with a bid of 0 or less adds nothing.
            if (myParty.cap != null && myParty.cap.bid > 0)
            {
                ai_maker.MakeCaptainInfo(myParty.cap.bid, true);
                ai_maker.MakeCaptainTexInfo(myParty.cap.bid);
            }

            foreach (SSvUnit unit in enemyList)
            {
                ai_maker.MakeUnitInfo(unit, true);
                ai_maker.MakeUnitTexInfo(unit, true);
            }

            if (enemyBattleShip != null && enemyBattleShip.bid > 0)
            {
                ai_maker.MakeCaptainInfo(enemyBattleShip.bid, true);
                ai_maker.MakeCaptainTexInfo(enemyBattleShip.bid);
            }

            if (guardianUnits != null)
            {
                foreach (var guardian in guardianUnits)
                {
                    ai_maker.MakeUnitInfo(guardian, true);
                    ai_maker.MakeUnitTexInfo(guardian, true);
                }
            }

            if (multiAssistUnits != null)
            {
                foreach (var assist in multiAssistUnits)
                {
                    ai_maker.MakeUnitInfo(assist, true);
                    ai_maker.MakeUnitTexInfo(assist, true);
                }
            }

            AllDownloadList = MakeAllDownList(ai_maker.AllAssetInfo);
            downloadStart(true);
        }

        /// <summary>
        /// ユニットムービーダウンロード＆ロード
        /// </summary>
        public static void UnitMovieDownloadLoad(string moviePath_)
        {
            Cancel();

            // 非アセットバンドル形式の場合はダウンロードをスキップ
            if (!ResourceLoader.NeedDownloadData)
            {
                IsDownloadDone = true;
                IsLoadDone = true;
                return;
            }

            var ai_maker = new AssetInfoMaker();

            ai_maker.MakeUnitMovieInfo(moviePath_);

            AssetBundleLog.DownloadLogRecord.Log(ai_maker.ToString());
            AllDownloadList = MakeAllDownList(ai_maker.AllAssetInfo);
            downloadStart(true);
        }

        public static void Unload()
        {
            // Without bundles or without a list there is nothing to release, so only state is
            // reset.
            if (!ResourceLoader.NeedDownloadData || AllDownloadList == null)
            {
                Cancel();
                return;
            }

            // AssetBundleData.Unload is called once per occurrence, so an entry listed twice is
            // passed twice.
            foreach (DownloadData down in AllDownloadList)
                AssetBundleData.Unload(down, false);
            Cancel();
        }

        /// <summary>
        /// When a list exists, rebuilds the asset list DownLoadMini would build for these IDs and
        /// unloads it, leaving AllDownloadList and the flags unchanged.
        /// </summary>
        public static void UnloadMini(params int[] bid_list)
        {
            if (!ResourceLoader.NeedDownloadData || AllDownloadList == null)
            {
                Cancel();
                return;
            }

            var ai_maker = new AssetInfoMaker();
            foreach (int bid in bid_list)
            {
                if (bid.GetIDType() == IDType.Unit)
                    ai_maker.MakeMiniUnitInfo(bid);
                else if (bid.GetIDType() == IDType.Captain)
                    ai_maker.MakeCaptainInfo(bid, false);
            }

            var down_list = MakeAllDownList(ai_maker.AllAssetInfo);

            foreach (DownloadData down in down_list)
                AssetBundleData.Unload(down, false);
        }

        /// <summary>
        /// Called when [abort].
        /// </summary>
        public static void Abort()
        {
            // Only a request still in progress is aborted.
            if (!IsComplete) AssetBundleManager.Abort();
        }

        /// <summary>
        /// Called when [get download list].
        /// </summary>
        public static DownloadData[] GetDonwloadList(AssetInfo info)
        {
            var list = new List<DownloadData>();

            switch (info.AssetType)
            {
            case AssetType.File:
                var down = ABD.GetDataFullPath(info.DataName);
                if (down != null)
                    list.Add(down);
                break;
            case AssetType.Directory:
                // With StartMatch every directory key that begins with DataName is included, e.g.
                // unit/10 matches unit/10/a and also unit/100.
                if (info.StartMatch)
                {
                    foreach (string path in ABD.DirectoryDictionary.Keys)
                        if (path.StartsWith(info.DataName))
                            list.AddRange(ABD.DirectoryDictionary[path]);
                }
                else
                {
                    // An exact directory lookup checks the key first, like the tag case.
                    if (ABD.DirectoryDictionary.ContainsKey(info.DataName))
                        list.AddRange(ABD.DirectoryDictionary[info.DataName]);
                }
                break;
            case AssetType.Tag:
                if (ABD.TagDictionary.ContainsKey(info.DataName))
                    list.AddRange(ABD.TagDictionary[info.DataName]);
                break;
            }

            // A lookup that finds nothing is logged and returns null, which MakeAllDownList skips.
            if (list.Count == 0)
            {
                AssetBundleLog.DownloadLogRecord.Log("Can't Find Download info: " + info.ToString());
                return null;
            }

            // The found entries are widened to their manifest dependencies; names without a
            // DataDictionary entry are dropped before the rest are mapped back to DownloadData.
            List<string> path_list = ABD.Manifest.GetDependencies(list.Select(down => down.FileName));

            return path_list.Where(path => ABD.DataDictionary.ContainsKey(path)).
                Select(ABD.GetDataFullPath).ToArray();            
        }

        private static void downloadStart(bool load)
        {
            // Null after Cancel means no request is active.
            if (AllDownloadList == null)
                return;
            // With load false only the download phase is marked done.
            if (AllDownloadList.Count == 0)
            {
                IsDownloadDone = true;
                if (load)
                    IsLoadDone = true;
                return;
            }

            // AddDownload can refuse entries, so the queue may stay empty.
            foreach (DownloadData data in AllDownloadList)
                AssetBundleDownload.Instance.AddDownload(data);

            bool ret = false;

            if (load)
                ret = AssetBundleDownload.Instance.DownloadStart(downloadCallback);
            else
                ret = AssetBundleDownload.Instance.DownloadStart(downloadOnlyCallback);

            // False means nothing was queued, for example when AddDownload refused every entry, so
            // the download counts as done and loading starts at once.
            if (ret == false)
            {
                IsDownloadDone = true;
                if (load)
                    loadStart(AllDownloadList);
            }
        }

        private static void loadStart(List<DownloadData> loadList)
        {
            if (AllDownloadList == null)
                return;
            if (AllDownloadList.Count == 0)
                return;

            // AddLoad raises the refcount of each entry, including entries already loaded.
            foreach (DownloadData data in loadList)
                AssetBundleLoad.Instance.AddLoad(data);

            bool ret = AssetBundleLoad.Instance.LoadStart(loadCallback);
            // False means nothing was queued for loading, e.g. every entry was already loaded, so
            // success is reported directly.
            if (ret == false)
                loadCallback(true);

            // The waiting screen is told to complete here as well as in loadCallback.
            if (SingletonBase<AssetBundleWaitMain>.Instance != null)
                SingletonBase<AssetBundleWaitMain>.Instance.Complete(true);
        }

        private static void downloadCallback(Exception exception)
        {
            downloadCallbackInternal(exception, true);
        }

        private static void downloadOnlyCallback(Exception exception)
        {
            downloadCallbackInternal(exception, false);
        }

        private static void downloadCallbackInternal(Exception exception, bool load)
        {
            if (exception == null)
            {
                IsDownloadDone = true;

                if (load)
                    loadStart(AllDownloadList);
            }
            else
            {
                // Download exceptions are flagged for retry before the dialog is shown.
                var download_exception = exception as AssetBundleDownloadException;
                if (download_exception != null)
                    download_exception.retry = true;

                // The retry action aborts both components, dropping their callbacks, and restarts
                // the download in the same load mode; IsDownloadDone stays false meanwhile.
                NetworkExceptionDialog.Request(
                    NetworkExceptionDialog.CALLER_ID.ABMGR_DL,
                    exception,
                    () =>
                    {
                        AssetBundleDownload.Instance.Abort();
                        AssetBundleLoad.Instance.Abort();
                        downloadStart(load);
                    },
                    null);
            }
        }
        private static void loadCallback(bool success)
        {
            // IsLoadDone mirrors the result, so IsComplete stays false after a failure.
            IsLoadDone = success;

            if (SingletonBase<AssetBundleWaitMain>.Instance != null)
                SingletonBase<AssetBundleWaitMain>.Instance.Complete(true);

            if (!success)
                IsError = true;
        }

        /// <summary>
        /// Called when [make all down list].
        /// </summary>
        public static List<DownloadData> MakeAllDownList(List<AssetInfo> infoList)
        {
            // Results from every info are joined without removing duplicates; AddDownload and
            // AddLoad keep each entry queued once.
            var list = new List<DownloadData>();

            foreach (AssetInfo info in infoList)
            {
                DownloadData[] lists = GetDonwloadList(info);
                if (lists != null)
                    list.AddRange(lists);
            }

            return list;
        }

        /// <summary>
        /// チュートリアルダウンロードリスト作成
        /// </summary>
        public static List<DownloadData> MakeTutorialDownList()
        {
            // Only builds the list; nothing is queued or downloaded.
            var info = new AssetInfoMaker();
            info.MakeStoryTutorial();
            return MakeAllDownList(info.AllAssetInfo);
        }
        //最初にやっておいて欲しいアセットダウンロード用、3章終了後がんばり中に流す用リスト作成
        public static List<DownloadData> Make1stDownList()
        {
            // Works like MakeEpilogueDownList, except that the parser is constructed with false.
            DLAssetInfoParser fastDL = new DLAssetInfoParser(false);
            return MakeAllDownList(fastDL.InfoList);
        }

        //終編プロローグ前、後半にプリロードしておくアセット用リスト
        public static List<DownloadData> MakeEpilogueDownList()
        {
            DLAssetInfoParser downloadParser = new DLAssetInfoParser(true);
            return MakeAllDownList(downloadParser.InfoList);
        }
    }
}
