/*
 * Runs an additively loaded premium-pack screen that either shows the player's active pack or
 * hands off to the purchase screen. CreateAdditiveScene loads the scene and stores the caller's
 * end, mission and chip callbacks on the new instance. OnSingletonAwake adds the
 * PurchasePremiumPackData component and a touch-reject panel and subscribes to CP updates, which
 * OnSingletonDestroy undoes. Start requests the pack list and, from the result, shows the
 * purchased-info window, opens PurchaseCpMain or shows a not-for-sale dialog. These flows close
 * through Exit, which reports needReloadMypage to OnEndScene and removes the scene.
 */
using UnityEngine;

public class PurchasePremiumPackMain : SingletonBase<PurchasePremiumPackMain>
{
    // 閉じた時の処理
    public DelegateEndScene OnEndScene;
    /// <summary>
    /// Receives needReloadMypage when the screen closes, telling the caller whether a purchase or
    /// the not-for-sale dialog asked for a page reload.
    /// </summary>
    public delegate void DelegateEndScene(bool needReloadMypage);

    /// <summary>
    /// Called, if set, just before Exit when the info window reports the mission or SS chip action.
    /// </summary>
    private System.Action OnClickMission;
    private System.Action OnClickSSChip;

    //エラー処理コールバック
    public delegate bool ErrorMessageHandler(ServerWebResponse response);

    // 動的情報
    private PurchasePremiumPackData data;

    // Prefab
    private const string pathPurchasedWindowInfo = "Assets/Design/MenuUI/MenuFlow/Launcher/Prefab/panel_premium_info.prefab";

    // パネルグループ名
    private string m_groupName = "PurchasePremiumPack";

    private int nowCP;
    /// <summary>
    /// Starts false. A purchase callback from PurchaseCpMain or the not-for-sale dialog's close
    /// callback sets it true, and Exit reads it.
    /// </summary>
    private bool needReloadMypage;

    // 画面生成
    public static PurchasePremiumPackMain CreateAdditiveScene(PurchasePremiumPackMain.DelegateEndScene dlgtEndScene,
                                                              System.Action jumpMission,
                                                              System.Action jumpSSChip)
    {
        // 追加読み込み
        GameObject obj = SceneManager.LoadAdditiveWithAttachCurrentScene(SceneManager.SceneList.PurchasePremiumPack);

        // 参照の取得
        PurchasePremiumPackMain scene = obj.GetComponent<PurchasePremiumPackMain>();

        // 各値を渡処理
        scene.OnEndScene = dlgtEndScene;
        // Callbacks are stored on the loaded instance; OnEndScene may be null, since Exit checks
        // it.
        scene.OnClickMission = jumpMission;
        scene.OnClickSSChip = jumpSSChip;

        return scene;
    }

    private void SendMassageBack()
    {
        Exit();
    }

    // 画面生成
    protected override void OnSingletonAwake()
    {
        // The touch-reject panel goes into its own group, m_groupName + "touch", which
        // OnSingletonDestroy clears separately from the main group.
        UIManager.BeginGroup(m_groupName + "touch");
        {
            var touch = UIManager.Instantiate(PanelType.Main, ResourceLoader.Load("Assets/Resources/Prefabs/Common/panel_touch_reject.prefab")).GetComponent<UIPanel>();
        }
        UIManager.EndGroup();

        base.OnSingletonAwake();

        // The data component lives on this GameObject, so it goes away with the screen; Start
        // relies on it being created here first.
        data = gameObject.AddComponent<PurchasePremiumPackData>();
        nowCP = UserInfo.Inst.Cp;

        // Paired with the unsubscribe in OnSingletonDestroy so UserInfo does not keep calling into
        // a destroyed screen.
        UserInfo.Inst.onUpdateCP += OnUpdateCP;
    }

    protected override void OnSingletonDestroy()
    {
        UserInfo.Inst.onUpdateCP -= OnUpdateCP;

        base.OnSingletonDestroy();

        UIManager.ClearGroup(m_groupName);
        UIManager.ClearGroup(m_groupName + "touch");

        SceneManager.RemoveScene(SceneManager.SceneList.PurchasePremiumPack);
    }

    private void Start()
    {
        data.RequestPremiumPackList((bool success, ServerWebResponse resp) => {
            if (success)
            {
                // A pack whose end time is still ahead counts as owned, so the info window is
                // shown instead of the store.
                if (TimeManager.CurrentTime < data.PremiumPackEnd)
                {
                    ShowPurchasedInfoWin();
                }
                else
                {
                    // With no billing entries nothing is for sale, so the dialog is shown; its
                    // second callback sets the reload flag before exiting.
                    if (data.BillingList != null && 0 < data.BillingList.Length)
                    {
                        Init();
                    }
                    else
                    {
                        CommonDialog.ShowOKDialog(
                            Localization.Get("PREMIUM_PACK_NOT_SALE_TITLE"),
                            Localization.Get("PREMIUM_PACK_NOT_SALE_MESSAGE"),
                            Localization.Get("PREMIUM_PACK_NOT_SALE_BUTTON"),
                            () => {
                                CommonDialog.ClosePeekDialog();
                            },
                            () => {
                                needReloadMypage = true;
                                Exit();
                            });
                    }
                }
            }
            else
            {
                // A failed request closes the screen with needReloadMypage unchanged.
                Exit();
            }
        }, ErrorHandlerResponse);
    }

    private void Init()
    {
        // Hands the billing and bonus lists to PurchaseCpMain. Its first callback closes this
        // screen, and its second, given an offer_id, marks the page for reload.
        PurchaseCpMain.CreateAdditiveScenePremiumPack(data.BillingList, data.PremiumBonusList, (cp) => {
            Exit();
        },
        (offer_id) =>
        {
            needReloadMypage = true;
        });
    }

    // 画面を閉じる
    private void Exit()
    {


        // 画面が閉じられた時の処理実行
        if (OnEndScene != null)
            OnEndScene(needReloadMypage);

        // OnSingletonDestroy also calls RemoveScene for this scene.
        SceneManager.RemoveScene(SceneManager.SceneList.PurchasePremiumPack);
    }

    private void ShowPurchasedInfoWin()
    {
        GameObject panel = UIManager.InstantiatePanel(pathPurchasedWindowInfo, m_groupName);

        // If the panel cannot be created, the method returns without showing anything.
        if (panel != null)
        {
            PurchasedPremiumPackInfoWindow infoWin = panel.GetComponent<PurchasedPremiumPackInfoWindow>();
            infoWin.SetInfo(data.PremiumPackName, data.PremiumPackEnd, data.BoostMindExp, data.BoostSkillLvup, 
                            data.GotMissionReward, data.BonusCount, UserInfo.Inst.SSChip);
            infoWin.OnClosed = () => {
                Exit();
            };
            infoWin.OnAction = (act) => {
                // The pack-info action opens a web view and leaves this window open; the mission
                // and SS chip actions run their callback and then Exit.
                if (act == PurchasedPremiumPackInfoWindow.Action.CLICK_PACK_INFO)
                {
                    // 特典内容ページを表示
                    WebViewWin.Open(Localization.Get("PREMIUM_PACK_PURCHASE_DETAIL_TITLE"),
                                     NetworkContext.premiumPackWebURL,
                                     null,
                                     () => {
                                     });
                }
                
                if (act == PurchasedPremiumPackInfoWindow.Action.CLICK_MISSION)
                {
                    if (OnClickMission != null)
                    {
                        OnClickMission();
                    }
                    Exit();
                }
                else  if (act == PurchasedPremiumPackInfoWindow.Action.CLICK_SSCHIP)
                {
                    if (OnClickSSChip != null)
                    {
                        OnClickSSChip();
                    }
                    Exit();
                }
            };
        }
    }

    // CP変化
    private void OnUpdateCP()
    {
    }

    // エラー処理判定
    private bool ErrorHandlerResponse(ServerWebResponse resp)
    {
        bool isHandled = false;

        return isHandled;
    }
}
