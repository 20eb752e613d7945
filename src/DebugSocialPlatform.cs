/*
 * Debug panel for the social platform layer. DebugInfo draws, as immediate-mode GUI, a left column
 * of live status read from SocialPlatformManager and a right column of buttons for authentication,
 * achievement reporting, the achievement screen and sign-out. The achievement toggles come from
 * DataContext.social_achievement, cached in listAchievement with a parallel isCompAchivements
 * array of checked flags, and the checked ids are sent through
 * SocialAchievement.ReportAchievement. OnSingletonAwake clears both arrays, so the list is read
 * again the next time the panel is drawn.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

//---------------------------------------------
//
// ソーシャルプラットフォームデバッグクラス
//
//---------------------------------------------
public class DebugSocialPlatform : SingletonBase<DebugSocialPlatform>
{
    /// <summary>
    /// Rebuilt from scratch on every DebugInfo pass, so the label shows the current state rather
    /// than lines piled up from earlier frames.
    /// </summary>
    private StringBuilder   debugInfoSB = new StringBuilder();

    /// <summary>
    /// Index-aligned with listAchievement, so entry i is the checked state of listAchievement[i];
    /// null means the master list has not been read yet.
    /// </summary>
    bool[]  isCompAchivements = null;
    SSvSocialAchievementBaseData[]  listAchievement = null;

    // ======================================================
    // SingletonBase継承メンバ
    // ======================================================
    protected override void OnSingletonAwake()
    {
        isCompAchivements = null;
        listAchievement = null;
    }


    protected override void OnSingletonDestroy()
    {
    }


    // ======================================================
    // イベント関数
    // ======================================================

    /// <summary>
    /// [用途]Unityからの開始イベント関数
    /// </summary>
	void Start () {
	}

    void DebugInfo()
    {
        // Button height scales with the screen: a 1080-pixel-high screen gives 108-pixel buttons,
        // and the report button is twice that.
        var btnHeight = (float)Screen.height / 10f;
        var space = 10.0f;

        GUILayout.BeginHorizontal();
        //各種情報
        GUILayout.BeginVertical();
        {
            // SetInfoSB appends to whichever builder this field holds, so it must be replaced
            // before the first SetInfoSB call of the pass.
            debugInfoSB = new StringBuilder();
            SetInfoSB("===== Platfom =====");
            SetInfoSB("Platform : " + Application.platform);
            SetInfoSB("===== SocialPlatform State=====");
            SetInfoSB("IsAvailable : " + SingletonBase<SocialPlatformManager>.Instance.IsAvailable);
            SetInfoSB("IsAuthenticated : " + SingletonBase<SocialPlatformManager>.Instance.IsAuthenticated);
            SetInfoSB("IsAchievementBusy : " + SingletonBase<SocialPlatformManager>.Instance.IsAchievementBusy);
            SetInfoSB("===== Achivement List =====");

            if (SingletonBase<SocialPlatformManager>.Instance.Achievements != null)
            {
                var cnt = 0;
                foreach (var achivement in SingletonBase<SocialPlatformManager>.Instance.Achievements)
                {
                    // The counter is zero-padded to two digits, so the first entry begins with
                    // "00: ".
                    SetInfoSB(string.Format("{0:00}: [ID:{1}][complete:{2}]", cnt, achivement.id, achivement.completed));
                    cnt++;
                }
            }

            GUILayout.Label(debugInfoSB.ToString());

        }
        GUILayout.EndVertical();
        //ボタン
        GUILayout.BeginVertical();
        {
            //認証ボタン
            GUILayout.Label("===== Authenticate =====");
            if (GUILayout.Button("Authenticate", GUILayout.Height(btnHeight)))
            {
                // The success result is ignored here, because SocialPlatformManager.Auth already
                // reloads achievements when authentication succeeds.
                SingletonBase<SocialPlatformManager>.Instance.Auth((success) =>
                    {

                    });
            }

            GUILayout.Label("===== Debug Achivement =====");
            GUILayout.BeginHorizontal();
            {
                GUILayout.BeginVertical();
                {
                        GUILayout.Space(space);
                        // On the first pass the list is only fetched and the flag array allocated,
                        // and the toggles appear from the next pass on. If the master list is null
                        // or empty, the array stays null and the fetch is retried on every pass.
                        if (isCompAchivements == null)
                        {
                            listAchievement = DataContext.social_achievement;
                            if (listAchievement != null && listAchievement.Length > 0)
                            {
                                isCompAchivements = new bool[listAchievement.Length];
                            }
                        }
                        else
                        {
                            for (var i = 0; i < isCompAchivements.Length; i++)
                            {
                                // Toggle returns the new state, which is written back so that a
                                // check survives to the next frame.
                                isCompAchivements[i] = GUILayout.Toggle(isCompAchivements[i], string.Format("ID:[{0},{1}]", listAchievement[i].id, listAchievement[i].achievement_p));
                                GUILayout.Space(space / 2);
                            }
                        }
                }
                GUILayout.EndVertical();

                if (GUILayout.Button("Report Achievement", GUILayout.Height(btnHeight*2)))
                {
                    // Gathers the ids of checked rows only; with nothing checked, an empty array
                    // is sent.
                    var compList = new List<int>();
                    for (var i = 0; i < isCompAchivements.Length; i++)
                    {
                        if(isCompAchivements[i])
                        {
                            compList.Add(listAchievement[i].id);
                        }
                    }

                    SocialAchievement.ReportAchievement(compList.ToArray(), null);
                }
            }
            GUILayout.EndHorizontal();


            GUILayout.Space(space);

            if (GUILayout.Button("ShowAchievementUI", GUILayout.Height(btnHeight)))
            {
                SingletonBase<SocialPlatformManager>.Instance.ShowAchievementUI();
            }

            GUILayout.Space(space);
            //認証破棄ボタン
            GUILayout.Label("===== Sign Out =====");
            if (GUILayout.Button("Sign Out", GUILayout.Height(btnHeight)))
            {
                SingletonBase<SocialPlatformManager>.Instance.SignOut();
            }
        }
        GUILayout.EndVertical();
        GUILayout.EndHorizontal();
    }

    /// <summary>
    /// Appends one line to whichever builder debugInfoSB currently holds.
    /// </summary>
    void SetInfoSB(string message)
    {
        debugInfoSB.AppendLine(message);
    }
}
