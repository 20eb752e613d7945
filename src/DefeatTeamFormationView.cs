/*
 * Holds the defeat-event formation panel as one shared instance built from a prefab. It fills the
 * panel with localized labels and event figures, and the caller drives it through public button
 * listeners, slot icons and callbacks. A back press first checks BackLock, then runs the most
 * recently pushed action, and with an empty stack removes the panel. LoadStart runs the caller's
 * unit-list callback before sliding the window in.
 */
using UnityEngine;

public class DefeatTeamFormationView : ObjectGroupTransformerBaseView {
  public static readonly string LIST_KEY = "defeat_team_formation_key";

  private const string Group = "team_formation";
  private const string BelongListPrefabPath =
      "Assets/Design/MenuUI/MenuFlow/RepulsionEvent/Prefab/panel_re_window_team_formation.prefab";

  /// <summary>
  /// Set on the first CreateInstance; later calls reuse the same panel and only run Init again.
  /// </summary>
  private static DefeatTeamFormationView inst;
  public static DefeatTeamFormationView Instance { get { return inst; } }

  //戻るのロック用
  public bool BackLock { get; set; }

  [SerializeField] private UILabel title;
  [SerializeField] private UILabel recommend;
  [SerializeField] private UILabel change;
  [SerializeField] private UILabel tap;
  [SerializeField] private UILabel ability;

  [SerializeField] private UITexture enemy_tex;
  [SerializeField] private UILabel enemy_name;
  [SerializeField] private UILabel player_txt;
  [SerializeField] private UILabel player_num;
  [SerializeField] private UILabel gauge_txt;
  [SerializeField] private UIProgressBar gauge;

  [SerializeField] private GameObject entry;

  [SerializeField] private UILabel bonus;
  [SerializeField] private UILabel reward;

  [SerializeField] private Transform topMenuTrans;
  [SerializeField] private Transform bottomMenuTrans;

  // 戻るスタック
  private System.Collections.Generic.Stack<System.Action> backStack = new System.Collections.Generic.Stack<System.Action>();

  public System.Action DestoryAction;

  public System.Action MyPageAction = null;
  public bool isMyPageActionOverWrite = false;

  public System.Action ChangeUnitListAction;

  public UIEventListener selectBtn;
  public UIEventListener decisionBtn;
  public UIEventListener bonusBtn;
  public UIEventListener rewardBtn;
  public UIEventListener switchBtn;
  public UIEventListener recomendBtn;
  public UIEventListener abilityBtn;

  public DefeatIconBase[] icons;
  public UITexture[] ability_icon;
  public UILabel[] ability_num;

  /// <summary>
  /// Write-only; it switches the button's widget on or off, not its listener.
  /// </summary>
  public bool EnableDecisionBtn {
    set {
      decisionBtn.gameObject.GetComponent<NGUIWidgetSwitch>().SetActive(value);
    }
  }

  public int GetSelectCardNum { set; get; }

  private void Awake() {
    StaticManager.Push(gameObject);
  }

  protected override void _Destroy() {
    // The caller's destroy callback runs before the panel object is removed.
    if (DestoryAction != null) {
      DestoryAction();
    }
    UIManager.RemoveUIObject(gameObject);
  }

  public static DefeatTeamFormationView CreateInstance(string title, string subTitle, HelpDef.Type helpType) {
    if (Instance == null) {
      var inst = UIManager.InstantiatePanel(BelongListPrefabPath, Group).GetComponent<DefeatTeamFormationView>();
      DefeatTeamFormationView.inst = inst;
    }

    Instance.Init(title, subTitle, helpType);
    return Instance;
  }

  // ロードはじめ
  public void LoadStart() {
    // The callback starts filling the slots before MoveIn begins the slide-in.
    if (ChangeUnitListAction != null) {
      ChangeUnitListAction();
    }

    MoveIn();
  }

  // バックスタックに入れる
  public void PushBackStack(System.Action action) {
    backStack.Push(action);
  }

  // 扉オープン
  public void MoveIn(System.Action onFinishedAction = null) {
    MoveWindowIn(false, onFinishedAction);
  }

  // 扉クローズ
  public void MoveOut(System.Action onFinishedAction = null) {
    MoveWindowOut(false, onFinishedAction);
  }

  // 初期化
  private void Init(string Title, string subTitle, HelpDef.Type helpType) {
    // メニューバー
    MenuBarManager.CreateMenuBar(topMenuTrans, bottomMenuTrans, Title, subTitle,
        () => SendMessageBack(), () => ChangeMyPage(), helpType);

    recommend.text = Localization.Get("DEFEAT_TEAM_RECOMMEND");
    change.text = Localization.Get("DEFEAT_TEAM_SWITCH");
    tap.text = Localization.Get("DEFEAT_TEAM_TAP");
    ability.text = Localization.Get("DEFEAT_TEAM_ABILITY");

    player_txt.text = Localization.Get("DEFEAT_DETAIL_PLAYER");
    gauge_txt.text = Localization.Get("DEFEAT_DETAIL_REMAIN");

    SSvGekitaiEventDetailBase detail_base = DefeatEventData.Instance.Detail.detail_base;
    SSvGekitaiEventDetailUser detail_user = DefeatEventData.Instance.Detail.detail_user;

    TextureLoader.SetBasename(enemy_tex, TextureUtil.Path.GEKITAI_ENEMY_ICON, detail_base.image);
    enemy_name.text = detail_base.seiryoku_name;
    // Shows the entry count with group separators per the current culture, for example 12345 as
    // "12,345", followed by the localized suffix.
    player_num.text = string.Format("{0:#,0}", detail_user.entry_num) + Localization.Get("DEFEAT_DETAIL_PLAYER_FORMAT");
    // The gauge shows the remaining fraction; for example, 250 of 1000 gives 0.25.
    gauge.value = (float)detail_user.gauge_now / (float)detail_base.gauge_max;

    // Icons start black with empty counts until the main screen's SetNum recolors them.
    foreach (UITexture tex in ability_icon) {
      tex.color = Color.black;
    }
    foreach (UILabel num in ability_num) {
      num.text = string.Empty;
    }
  }

  // 戻るボタン
  private void SendMessageBack() {
    if (BackLock) {
      // ロック状態
      return;
    }
    // Actions pop last-in first-out and each runs once. With only the main screen's action pushed,
    // the first press runs it and a later press removes the panel.
    if (backStack.Count > 0) {
      // バックスタックから戻る
      backStack.Pop()();
    } else {
      // 全戻る
      UIManager.RemoveUIObject(gameObject);
    }
  }

  // マイページに戻る
  private void ChangeMyPage() {
    if (MyPageAction != null) {
      MyPageAction();
    }

    // Setting isMyPageActionOverWrite makes MyPageAction replace the move to My Page instead of
    // running before it.
    if (isMyPageActionOverWrite == false) {
      SceneManager.ReturnToScene(SceneManager.SceneList.MyPage, SceneManager.Type.Object);
    }
  }

  /// <summary>
  /// Sets the clip height to panelFullSize and shifts everything by the difference. For a current
  /// height of 400 the difference is 100: the clip centre moves up 50, the grid up 100, and any
  /// scroll bar grows by 100 and moves up 50.
  /// </summary>
  private void ReSizePanel(NGUIScrollPanel panel) {
    Vector4 metrix = panel.ScrollPanel.finalClipRegion;
    metrix.w = panelFullSize;

    // 変更した分をリストスクリーンエリアのトップを維持するようにずらす
    float value = panelFullSize - panel.ScrollPanel.finalClipRegion.w;
    metrix.y += (value / 2);

    // 変更した分をリストトップを維持するようにずらす（結果として下に変更分表示）
    panel.Grid.transform.localPosition += Vector3.up * value;

    panel.ScrollPanel.baseClipRegion = metrix;

    if (panel.ScrollBar != null) {
      // スクロールバーの位置調整
      panel.ScrollBar.foregroundWidget.height += (int)value;
      panel.ScrollBar.backgroundWidget.height += (int)value;
      panel.ScrollBar.transform.localPosition += Vector3.up * value / 2;
    }
  }

  private const float panelFullSize = 500f;
}
