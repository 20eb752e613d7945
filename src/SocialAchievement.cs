/*
 * Reports platform achievements. Callers pass one or more achievement definition IDs, and a
 * coroutine on the singleton maps them to platform IDs from DataContext.social_achievement. It
 * hands these to SocialPlatformManager with retries, then runs the optional end callback. The
 * callback runs whether or not the platform is available.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 実績の解除。
/// ActionScene中に必要なコードは、コールバックで終了シーンを差し込む必要がある。
/// 上記の状態のため、ActionScene中にCoroutineを呼ばないこと
/// </summary>
public class SocialAchievement : SingletonBase<SocialAchievement>
{
    public delegate void DelegateEndScene();
    public DelegateEndScene OnEndScene;

    public static void ReportAchievement(int socialAchievementDef, Action endFunc = null)
    {
        ReportAchievement(new int[] { socialAchievementDef }, endFunc);
    }

    public static void ReportAchievement(int[] listSocialAchievementDefs, Action endFunc = null)
    {
        Instance.StartCoroutine(Instance.CoroutineReportAchievement(listSocialAchievementDefs, endFunc));
    }

    protected override void OnSingletonAwake()
    {
        base.OnSingletonAwake();
    }

    protected override void OnSingletonDestroy()
    {
        base.OnSingletonDestroy();
    }

    private IEnumerator CoroutineReportAchievement(int[] achievementDefs, Action endFunc)
    {
        if (SingletonBase<SocialPlatformManager>.Instance.IsAvailable)
        {
            // IDs with no matching entry are dropped silently, so the list can be shorter than the
            // input, or empty; an empty list is still reported.
            List<string> achievementList = new List<string>(10);
            for (int i = 0; i < achievementDefs.Length; ++i)
            {
                // 紐付くplatform用のIDを引いておく
                SSvSocialAchievementBaseData d = Array.Find(DataContext.social_achievement, a => a.id == achievementDefs[i]);
                if (d != null)
                {
                    achievementList.Add(d.achievement_p);
                }
            }

            int tryCount = 0;
            // At most three report attempts are made. tryCount reaches 3 after the third failure
            // and the loop breaks, with a one-second wait between attempts.
            while (!SingletonBase<SocialPlatformManager>.Instance.ReportAchievements(achievementList.ToArray()))
            {
                ++tryCount;
                if (tryCount >= 3)
                {
                    break;
                }
                yield return new WaitForSeconds(1.0f);
            }
        }

        if (endFunc != null)
        {
            endFunc();
        }
        yield return null;
    }
}
