/*
 * Runs the quest-clear screen as a step machine. Start installs Init into m_proc, and Update
 * executes whichever step is current each frame. Each step swaps m_proc.Func to the next one, in
 * the order Init, WaitAssetLoad, WaitFadeIn, WaitTouchCard, WaitTouchNextScene, WaitFadeOut. The
 * button handlers only write m_btn_state, and only while their matching step is current, so taps
 * in any other step are ignored. The UI objects created under the group are cleared when the
 * singleton is destroyed.
 */
using UnityEngine;

public class QuestClearMain : SingletonBase<QuestClearMain>
{
    private enum BTN_STATE
    {
        CARD_OBTAIN = 0,
        QUEST_CLEAR,
        NEXT,
        MAX
    }

    private const string m_groupName = "quest_clear";
    private const string m_path = "Assets/Design/MenuUI/MenuFlow/Map/QuestClear/Prefab/";
    private const string m_prefabFile = "panel_quest_clear.prefab";
    private const string m_prefabRootName = "panel_quest_clear/";
    private const string m_BtnRootNext = "anc_center/btn_next_scene";
    private const string m_prefabAdditiveFile = "Assets/Design/MenuUI/MenuFlow/Gasha/CardObtain/Prefab/panel_card_obtain.prefab";
    private const string m_prefabAdditiveName = "panel_card_obtain";

    /// <summary>
    /// Holds the current step; Update runs it once per frame.
    /// </summary>
    private Procedure m_proc = new Procedure();
    /// <summary>
    /// Starts true, so WaitFadeIn passes on its first frame unless something sets this to false
    /// first.
    /// </summary>
    private bool m_responseFlag = true;
    /// <summary>
    /// Defaults to CARD_OBTAIN; the button handlers move it to QUEST_CLEAR and then NEXT.
    /// </summary>
    private BTN_STATE m_btn_state;

    //*************************************************************
    private void Start()
    {
        m_proc.Func = Init;
    }

    private void Update()
    {
        m_proc.Execute();
    }

    private void OnGUI()
    {

    }

    //*************************************************************
    protected override void OnSingletonAwake()
    {

    }

    protected override void OnSingletonDestroy()
    {
        // Removes the panels that WaitAssetLoad instantiated inside this group.
        UIManager.ClearGroup(m_groupName);
    }

    //*************************************************************
    // ネットワークフェード用
    private void SendCompleteFadein()
    {

    }

    // ネットワーク接続用
    private void SendCompleteConnect()
    {
        m_responseFlag = true;
    }

    private void SendCompleteAssetBundle()
    {
    }

    // ネットワークフェード用
    private void SendCompleteFadeout()
    {
    }

    private void SendMessageBack()
    {
        // Only one callback is non-null, and it quits the application; the rest leave the dialog
        // with no action.
        ConfirmDialog.Open(Localization.Get("TITLE_LABEL_CONFIRM_QUIT"), "overlay", (System.Action)null, (System.Action)null, (System.Action)null,
                                delegate
                                {
                                    Application.Quit();
                                }, (System.Action)null, string.Empty, string.Empty, DialogBase.Option.None);
    }

    private void Unload()
    {

    }

    //*************************************************************
    void SetBtnState(bool state)
    {
        // Finds the next button by joining the panel root name with the button path.
        UIManager.GetUIObject(m_prefabRootName + m_BtnRootNext).SetActive(state);
    }

    //*************************************************************
    void Init()
    {
        m_proc.Func = WaitAssetLoad;
    }

    void WaitAssetLoad()
    {
        // Polled every frame until the asset bundles finish loading; nothing is built before that.
        if (!AssetBundleManager.IsDone)
        {
            return;
        }

        UIManager.BeginGroup(m_groupName);
        {
            UIManager.Instantiate(PanelType.Main, ResourceLoader.Load(m_path + m_prefabFile));
            UIManager.Instantiate(PanelType.Dialog, ResourceLoader.Load(m_prefabAdditiveFile));
            // The card-obtain dialog's button only counts during WaitTouchCard; removing the
            // dialog leaves the quest-clear panel showing.
            UIManager.GetUIObject(m_prefabAdditiveName + "/anc_center/btn_next_scene").GetComponent<UIEventListener>().onClick += (GameObject go2) =>
            {
                if (m_proc.Func == WaitTouchCard)
                {
                    m_btn_state = BTN_STATE.QUEST_CLEAR;

                    UIManager.RemoveUIObject(m_prefabAdditiveName);
                }
            };
            // Counts only during WaitTouchNextScene, so it cannot skip the card step.
            UIManager.GetUIObject(m_prefabRootName + m_BtnRootNext).GetComponent<UIEventListener>().onClick += (GameObject go) =>
            {
                if (m_proc.Func == WaitTouchNextScene)
                {
                    m_btn_state = BTN_STATE.NEXT;
                }
            };
        }  
        UIManager.EndGroup();

        // Hides the next button until WaitFadeIn lets it show.
        SetBtnState(false);
        m_proc.Func = WaitFadeIn;
    }

    void WaitFadeIn()
    {
        if (m_responseFlag == false)
        {
            return;
        }
        SetBtnState(true);
        m_proc.Func = WaitTouchCard;
    }

    void WaitTouchCard()
    {
        // Waits for the card dialog's button handler to set QUEST_CLEAR.
        if (m_btn_state == BTN_STATE.QUEST_CLEAR)
        {
            m_proc.Func = WaitTouchNextScene;
        }
    }

    void WaitTouchNextScene()
    {
        if (m_btn_state == BTN_STATE.NEXT)
        {
            m_proc.Func = WaitFadeOut;
        }
    }

    void WaitFadeOut()
    {
        // In the step order shown, the state is always NEXT when this step runs.
        switch (m_btn_state)
        {
            case BTN_STATE.NEXT:
                {
                    SceneManager.ReturnToScene(SceneManager.SceneList.MissionSelection, SceneManager.Type.Object, true, 0.3f, true, true, false, true);
                }
                break;
        }

        // Clearing the step means this scene change is requested only once.
        m_proc.Func = null;
    }

    void Process()
    {

    }

    void Error()
    {

    }
}
