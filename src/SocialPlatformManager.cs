/*
 * Wraps Unity's Social API, with Google Play Games as its backend, to authenticate, cache
 * achievements, report them and show the achievement screen. On awake the Play Games platform is
 * activated and an authentication attempt is made. Any successful authentication, there or through
 * Auth, triggers LoadAchievements, which keeps IsAchievementBusy set until the loaded list
 * replaces Achievements. ReportAchievements and FindAchievementByID use that cached list to skip
 * achievements that are already complete.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;

//---------------------------------------------
//
// 汎用ソーシャルプラットフォーム管理クラス
//
//---------------------------------------------
public class SocialPlatformManager : SingletonBase<SocialPlatformManager>
{

    // ======================================================
    // プロパティ
    // ======================================================

    /// <summary>
    /// 使用可能か：端末やプラットフォームからみて
    /// </summary>
    public bool IsAvailable
    {
        get
        {
            // Only Android reports available; iPhone and every other platform return false.
            if (Application.platform == RuntimePlatform.IPhonePlayer)
                return false;
            if (Application.platform == RuntimePlatform.Android)
                return true;
            return false;
        }
    }

    /// <summary>
    /// 認証済か
    /// </summary>
    public bool IsAuthenticated
    {
        get
        {
            return Social.localUser.authenticated;
        }
    }

    /// <summary>
    /// 実績のリスト
    /// </summary>
    public List<IAchievement>   Achievements { get; set; }

    /// <summary>
    /// 実績にまつわる処理中
    /// </summary>
    public bool                 IsAchievementBusy { get; set; }

    // ======================================================
    // MonoBehaviorイベント関数
    // ======================================================
    protected override void OnSingletonAwake()
    {
        base.OnSingletonAwake();

        //プラットフォームによっては初期化が必要
        PlayGamesPlatform.Activate();

        //認証
        PlayGamesPlatform.Instance.Authenticate((success) =>
        {
            if (success)
            {
                LoadAchievements();
            }
            else
            {
            }
        }, true);

    }

    protected override void OnSingletonDestroy()
    {
    }

    // ======================================================
    // public メンバ
    // ======================================================

    /// <summary>
    /// 認証
    /// </summary>
    public void Auth(Action<bool> callback = null)
    {
        // Unlike the awake path, this goes through Social.localUser; the optional callback runs
        // once achievement loading has been started, not finished.
        Social.localUser.Authenticate((success) =>
            {
                if (success)
                {
                    LoadAchievements();
                }
                else
                {
                }

                if (callback != null)
                {
                    callback(success);
                }
            }
        );
    }

    /// <summary>
    /// 実績を解除する
    /// </summary>
    public bool ReportAchievements(string[] achivementIDArray)
    {
        // Returns false without reporting anything when the platform is unavailable, the user is
        // unauthenticated, or achievements are still loading.
        if (IsAvailable && IsAuthenticated)
        {
            //ビジー中
            if (IsAchievementBusy)
            {
                return false;
            }

            var completeAchievement = false;
            //IDの配列から実績を解除してく
            foreach (var achivementID in achivementIDArray)
            {
                //すでに達成済みならスルー
                var achievement = FindAchievementByID(achivementID);
                // Completion is judged from the cached list, so an id absent from the cache, or
                // any id before the first load, is still reported.
                if (achievement != null && achievement.completed)
                {
                    continue;
                }
                // Progress 100.0 reports full completion, and each report's result is ignored.
                Social.ReportProgress(achivementID, 100.0, (success) =>
                {
                });
                completeAchievement = true;
            }

            // The cache is reloaded after at least one report, and true is returned even when
            // every id was skipped.
            if (completeAchievement)
            {
                //リロードする
                LoadAchievements();
            }


            return true;
        }

        return false;
    }

    /// <summary>
    /// 実績画面を開く
    /// </summary>
    public void ShowAchievementUI()
    {
        if (IsAvailable && IsAuthenticated)
        {
            Social.ShowAchievementsUI();
        }
    }

    /// <summary>
    /// 完了している実績のID配列を返します
    /// </summary>
    /// <returns></returns>
    public string[] GetCompleteAchievements()
    {
        if (Achievements == null)
        {
            // Returns an empty array, not null, both when nothing is cached and when nothing is
            // complete.
            return new string[0];
        }
        
        var compAchievements = Achievements.FindAll(i => i.completed);

        if(compAchievements == null || compAchievements.Count == 0)
        {
            return new string[0];
        }

        return compAchievements.ConvertAll<string>(ach=> {return ach.id; }).ToArray();
    }

    public void ResetAchievements()
    {
    }

    /// <summary>
    /// 認証破棄
    /// </summary>
    public void SignOut()
    {
        // Signs out through Play Games directly, and the cached Achievements list is left as it
        // was.
        PlayGamesPlatform.Instance.SignOut();
    }

    // ======================================================
    // private メンバ
    // ======================================================
    /// <summary>
    /// 実績の読み込み
    /// </summary>
    private void LoadAchievements()
    {
        // The busy flag makes ReportAchievements refuse until the callback swaps in the new list.
        IsAchievementBusy = true;

        Social.LoadAchievements((IAchievement[] achievements) =>
            {
                Achievements = new List<IAchievement>(achievements);
                IsAchievementBusy = false;
            }
        );

    }

    private IAchievement FindAchievementByID(string id)
    {
        // Stays null when the cache is not loaded or holds no achievement with this id.
        IAchievement achievement = null;
        if (Achievements != null)
        {
            achievement = Achievements.Find(i => i.id == id);
        }

        return achievement;
    }
}
