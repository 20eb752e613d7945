/*
 * Shows the terms-of-use panel on first launch only and runs the caller's next step afterwards.
 * Open reads a saved flag: 0 builds the panel and hands the next action to Init, and any other
 * value runs the action at once. The start button saves 1, clears the panel group and then calls
 * the next action. Backing out clears the panel and opens a quit dialog whose callback reopens it.
 */
using System;
using UnityEngine;

/// <summary>
/// 初回起動時に表示する利用規約画面
/// </summary>
public class TermsForUseFirst : SingletonBase<TermsForUseFirst>
{
  // 画面系ここから
  [SerializeField] private UIEventListener useStartBtn;     // はじめる
  [SerializeField] private UIEventListener termsForUseBtn;  // 利用規約
  [SerializeField] private UnityEngine.Animation openAnim;   // インAnim
  // 画面系ここまで

  const String Group = "terms_for_use_first";  // グループ名
  const String PrefabPath = "Assets/Design/MenuUI/MenuFlow/Shop/CoinCharge/Prefab/panel_point_utility_confirm.prefab";  // オブジェクトのパス
  const String IS_FIRST_CHECK_KEY = "terms_is_first";

  public System.Action startAction;  // はじめる時のアクション
  public System.Action nextAction;   // 次のアクション

  public TermsForUseFirst() {
  }

  /// <summary>
  /// 初期化
  /// </summary>
  protected override void OnSingletonAwake()
  {
    // ダイアログの制御を無効にする
    CommonDialog.SwitchExec(false, false);
    // Exitの制御を入れる
    StaticManager.Push(this.gameObject);

    // はじめるボタン
    useStartBtn.onClick = (go) => {
      if (startAction != null)
        startAction();
    };

    // 利用規約ボタン
    termsForUseBtn.onClick = (go) => {
      // WebViewを表示
      WebViewWin.Open(Localization.Get("TERMS_OF_USE_FIRST_TITLE"), NetworkContext.policyWebURL, () => {
        // The first callback turns off events on this panel and the second turns them back on.
        SystemFunction.DisableEvents(this.gameObject, true);
      }, () => {
        SystemFunction.EnableEvents(this.gameObject);
      });
    };
  }

  /// <summary>
  /// 終了
  /// </summary>
  protected override void OnSingletonDestroy()
  {
    // ダイアログの制御を有効にする
    CommonDialog.SwitchExec(true, false);
    // Exitの制御を外す
    StaticManager.Pop(this.gameObject);

    // nextAction is kept here, because the quit dialog's callback reads it after the group has
    // been cleared.
    startAction = null;
  }

  /// <summary>
  /// 利用規約画面を開く
  /// </summary>
  public static void Open(System.Action nextAction)
  {
    // 初回起動時のみ表示する
    int jump = SystemFunction.LoadInt(IS_FIRST_CHECK_KEY, 0);
    if (jump == 0) {
      TermsForUseFirst tc = UIManager.InstantiatePanel(PrefabPath, Group).GetComponent<TermsForUseFirst>();
      tc.Init(nextAction);
    }
    else {
      // 利用規約表示後に行う処理
      if (nextAction != null)
        nextAction();
    }
  }

  /// <summary>
  /// 初期化
  /// </summary>
  void Init(System.Action nextAction)
  {
    // はじめるボタンで次ステップに進む時
    this.startAction = () =>
    {
      // 初回起動フラグを設定する
      SystemFunction.SaveInt(IS_FIRST_CHECK_KEY, 1);
      UIManager.ClearGroup(Group);
    };
    // 次の処理
    this.nextAction = nextAction;;
    // += adds nextAction after the flag save and group clear, so those two run first; a null
    // nextAction leaves startAction unchanged.
    this.startAction += nextAction;
  }

  /// <summary>
  /// 戻るボタンを押した時
  /// </summary>
  void SendMessageBack()
  {
    // Back is ignored while the opening animation is still playing.
    if (openAnim.isPlaying) {
      return;
    }

    UIManager.ClearGroup(Group);
    // 終了時確認画面の表示
    StaticManager.OpenQuitDialog(() => {
      // 選択できるまでリトライ
      TermsForUseFirst.Open(nextAction);
    });
  }
}
