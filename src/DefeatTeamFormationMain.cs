/*
 * Builds the team formation screen for the defeat event. A coroutine requests party and bonus
 * data, waits for the scene manager, creates the view, waits until the card, ability and bonus
 * data have all arrived, then fills up to twenty unit slots and wires the buttons. Slots are
 * filled through LoadUnitList, which the view calls back from LoadStart, and through ExecLoadItem,
 * which takes either the stored list or a recommended one. The nested AbilityIconManager counts
 * enabled unit skills per ability icon while slots are filled, and SetNum later turns those counts
 * into bonus levels, so the counting must run first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DefeatTeamFormationMain : SingletonBase<DefeatTeamFormationMain> {
  /// <summary>
  /// ExecLoadItem visits exactly this many slots, so view.icons needs at least twenty entries.
  /// </summary>
  private const int TeamUnitMax = 20;

  /// <summary>
  /// The formation now on screen; each ExecLoadItem replaces it, and both the unit-select and
  /// battle buttons hand it on.
  /// </summary>
  public List<SSvCard> CardList { get; private set; }
  private bool isLoadedUnitInfo = false;
  private DefeatTeamFormationView view;
  /// <summary>
  /// BuildScene replaces this once ability data has arrived, so the bonus table it reads is the
  /// loaded one.
  /// </summary>
  private AbilityIconManager ability_manager = new AbilityIconManager();

  protected override void OnSingletonAwake() {
    BgmManager.StartByType(BGMType.BGM_G01);
    StartCoroutine("BuildScene");
  }

  protected override void OnSingletonDestroy() {
    StopCoroutine("BuildScene");
    ModalDialog.ClearAllDialog();
  }

  private void SendCompleteFadein() {
  }

  private void SendCompleteConnect() {
  }

  private void SendCompleteAssetBundle() {
  }

  private void SendCompleteFadeout() {
  }

  private void SendMessageBack() {
    // A locked view, locked when battle starts, ignores back input here as well as in BackAction.
    if ((view != null) && view.BackLock) {
      return;
    }
    Heaven.ToolLog.SetLogAction((int)GoogleAnalyticsDef.ScreenView.AppSearch);
    BackAction();
  }

  private void BackAction() {
    if (view != null) {
      if (view.BackLock) {
        return;
      }
      Destroy(view.gameObject);
    }
    SeManager.PlaySE(SECommonDef.BUTTON_OK);
    SceneManager.BackScene();
  }

  private IEnumerator BuildScene() {
    Heaven.ToolLog.SetLogAction((int)GoogleAnalyticsDef.ScreenView.DefeatTeamFormation);

    DefeatEventData ev_data = DefeatEventData.Instance;

    ev_data.RequestPartySelect(() => { isLoadedUnitInfo = true; });
    ev_data.RequestBonusInfo();

    // Setting NO_MEMO makes LoadUnitList refresh the memorized unit list before the first fill.
    if (ev_data.ClearUnitCache) {
      UnitCardListDataModel.Instance.MemoState = UnitCardListDataModel.MEMO_STATE.NO_MEMO;
    }

    while (SceneManager.Instance == null) {
      yield return null;
    }

    SSvGekitaiEventDetailBase b = ev_data.Detail.detail_base;
    view = DefeatTeamFormationView.CreateInstance(
        Localization.Get("DEFEAT_UNIT_SELECT_TITLE"),
        string.Format(Localization.Get("DEFEAT_UNIT_SELECT_INFO")
        , b.unit_min, b.unit_max, b.unit_lv_lower, b.unit_lv_upper)
        , HelpDef.Type.DEFEAT_TEAM_FORMATION);
    // The button stays off until ExecLoadItem finds a non-empty formation with no icon still
    // supplying.
    view.EnableDecisionBtn = false;
    // The view pops this action on the first back press, so that press runs this screen's own
    // BackAction.
    view.PushBackStack(() => { BackAction(); });
    // LoadStart below invokes this callback, so the first fill happens only after the data wait.
    view.ChangeUnitListAction = LoadUnitList;

    // Each condition guards data that ExecLoadItem reads: GetIconList needs GekitaiCardList and
    // SetEffectiveData needs the Ability table. The loop exits only when all four hold.
    while (!isLoadedUnitInfo || ev_data.GekitaiCardList.Count == 0 || ev_data.Ability.Count == 0 || ev_data.BonusInfo == null) {
      yield return null;
    }

    Tutorial.TutorialSealedManager.OpenDefeatEvent(Tutorial.TutorialOpenMain.OpenType.DefeatTeamFormation);

    ability_manager = new AbilityIconManager();

    view.LoadStart();

    view.switchBtn.onClick = (i) => {
      foreach (DefeatIconBase a in view.icons) {
        a.Change();
      }
    };

    view.recomendBtn.onClick = (i) => {
      Heaven.ToolLog.SetLogAction((int)GoogleAnalyticsDef.ScreenView.DefeatTeamFormationAutoFormation);
      // The recommended list arrives through ExecLoadRecommendedItem, which keeps the current
      // formation when the list is empty.
      ev_data.GetRecommendedCardList(ExecLoadRecommendedItem);
    };

    view.abilityBtn.onClick = (i) => {
      Heaven.ToolLog.SetLogAction((int)GoogleAnalyticsDef.ScreenView.DefeatTeamFormationAbilityDialog);
      var dialog = DefeatAbilityDialog.Open(ability_manager.Effective);
    };

    view.selectBtn.onClick = (i) => {
      Heaven.ToolLog.SetLogAction((int)GoogleAnalyticsDef.ScreenView.DefeatTeamFormationUnitSelect);
      SeManager.PlaySE(SECommonDef.BUTTON_OK);
      // The list is stored on the event data and also passed as the "selected" scene argument,
      // which the unit-select screen reads to number those cards from 1.
      ev_data.SetCardList(CardList);
      SceneManager.ReturnToScene(SceneManager.SceneList.DefeatUnitSelect, SceneManager.Type.Object, false,
          0.3f, true, true, false, true, new[] { new KeyValuePair<string, object>("selected", CardList) });
    };

    view.decisionBtn.onClick = (i) => {
      // The view is locked before the request, so back presses cannot leave the scene while the
      // battle start is pending.
      view.BackLock = true;
      Heaven.ToolLog.SetLogAction((int)GoogleAnalyticsDef.ScreenView.DefeatTeamFormationDecision);
      ev_data.GoBattle(CardList, () => {
        SceneManager.ReturnToScene(SceneManager.SceneList.DefeatBattle, SceneManager.Type.Object, false, 1f);
      });
    };
  }

  /// <summary>
  /// Does nothing unless the memo state is NO_MEMO or MEMORIZED; for NO_MEMO the fill waits until
  /// the memorized list update finishes.
  /// </summary>
  public void LoadUnitList() {
    if (UnitCardListDataModel.Instance.MemoState == UnitCardListDataModel.MEMO_STATE.NO_MEMO) {
      UnitCardListDataModel.UpdateMemorizedUnitList(
          () => {
            // The event data's list is read at call time, so a list set by the unit-select screen
            // is the one shown.
            ExecLoadItem(DefeatEventData.Instance.CardList);
          },
          null
      );
    } else if (UnitCardListDataModel.Instance.MemoState == UnitCardListDataModel.MEMO_STATE.MEMORIZED) {
      ExecLoadItem(DefeatEventData.Instance.CardList);
    }
  }

  /// <summary>
  /// The ability counts are reset first because GetIconList adds to them for each enabled skill,
  /// and SetNum reads the totals. Slots at or past the list length are switched off, so a
  /// three-card list leaves slots 3 to 19 off.
  /// </summary>
  private void ExecLoadItem(List<SSvCard> list) {
    ability_manager.Clear();
    CardList = list;
    bool waiting = false;
    for (int i = 0; i < TeamUnitMax; ++i) {
      DefeatIconBase icon = view.icons[i];
      if (i >= CardList.Count) {
        icon.Off();
        continue;
      }
      SSvCard card = CardList[i];
      // OR-ing keeps waiting true if any single icon reports it is still waiting.
      waiting |= icon.Set(card, ability_manager.GetIconList(card), ability_manager.IsBonus(card));
    }

    ability_manager.SetNum(view.ability_icon, view.ability_num);

    // Two ready cards give true. An empty list, or any waiting icon, gives false; in the waiting
    // case WaitSupply enables the button later.
    view.EnableDecisionBtn = (CardList.Count > 0 && !waiting);

    if (waiting) {
      StartCoroutine(WaitSupply());
    }
  }

  private void ExecLoadRecommendedItem(List<SSvCard> list) {
    // An empty recommendation shows an error dialog and returns before ExecLoadItem, so the slots
    // and counts on screen are unchanged.
    if (list.Count == 0) {
      string title = Localization.Get("DEFEAT_RECOMMEND_ERROR_TITLE");
      string message = Localization.Get("DEFEAT_RECOMMEND_ERROR_MESSAGE");
      string button = Localization.Get("DEFEAT_RECOMMEND_ERROR_BUTTON");
      CommonDialog.ShowOK(title, message, ButtonColor.Green, button);
      return;
    }

    ExecLoadItem(list);
  }

  /// <summary>
  /// Checks once per frame whether any filled slot is still Supplying. Once none is, it enables the
  /// decision button if the formation is non-empty, then ends.
  /// </summary>
  private IEnumerator WaitSupply() {
    while (true) {
      yield return 0;

      bool waiting = false;
      for (int i = 0; i < CardList.Count; ++i) {
        DefeatIconBase icon = view.icons[i];
        if (icon.Supplying) {
          waiting = true;
          break;
        }
      }
      if (!waiting) {
        if (CardList.Count > 0) {
          view.EnableDecisionBtn = true;
        }
        yield break;
      }
    }
  }

  private void OnDestroy() {
    if (view != null) {
      Destroy(view.gameObject);
    }
  }

  // バリュー上昇スキルボーナス管理
  public class AbilityIconManager {
    /// <summary>
    /// Keyed like icon_list; each value holds bonus tiers that SetEffectiveData walks in order.
    /// </summary>
    private Dictionary<string, SSvGekitaiSkillBonusDetail[]> bonus;

    public AbilityIconManager() {
      Init();
    }

    /// <summary>
    /// Rows built by SetNum in icon_list order, one for each key found in bonus; the ability dialog
    /// receives this list.
    /// </summary>
    public List<string[]> Effective {
      get { return effective; }
    }

    // 全アイコン名(順番はスキル一覧画面に揃えている)
    readonly string[] icon_list = {
                                        "attack", "killer", "accuracy", "deffence", "antibad", "speed",
                                        "stage", "core", "skill", "critical", "badstat", "shield", "dodge", "heal", "drop",
                                        "exp", "gold"
                                    };

    // 現在の有効数
    private Dictionary<string, int> dic = new Dictionary<string, int>();

    // 現在の有効データ
    private List<string[]> effective = new List<string[]>();

    private void Init() {
      dic.Clear();
      foreach (string key in icon_list) {
        dic.Add(key, 0);
      }
      effective.Clear();

      if (DefeatEventData.Instance != null) {
        bonus = DefeatEventData.Instance.Ability;
      }
    }

    // クリアと初期化をセット
    public void Clear() {
      Init();
    }

    // 有効アイコンを返す
    public List<Tuple<string, bool>> GetIconList(SSvCard card) {
      List<Tuple<string, bool>> list = new List<Tuple<string, bool>>();

      Dictionary<long, SSvGekitaiCard> card_list = DefeatEventData.Instance.GekitaiCardList;
      if (!card_list.ContainsKey(card.uniq_id)) {
        return list;
      }
      SSvGekitaiCard gekitai_card = card_list[card.uniq_id];
      SSvUnitBaseData unit_data = DataContext.GetUnitBaseData(card.bid);

      int[] sids = {
                                        unit_data.skl_u1, unit_data.skl_u2, unit_data.skl_u3, unit_data.skl_u4
                                    };
      byte[] flgs = {gekitai_card.u1_flg, gekitai_card.u2_flg, gekitai_card.u3_flg, gekitai_card.u4_flg};
      int j = 0;
      foreach (int sid in sids) {
        if (sid <= 0) {
          break;
        }
        bool enable = flgs[j] > 0;
        ++j;
        SSvSkillUnitBaseData data = DataContext.GetSkillUnitBaseData(sid);

        string icon = data.icon;
        // The first icon_list key found anywhere in the skill's icon string wins, so list order
        // settles ties; a skill that matches no key adds nothing.
        foreach (string key in icon_list) {
          if (icon.IndexOf(key) >= 0) {
            list.Add(new Tuple<string, bool>(key, enable));
            // Only enabled skills raise the count that SetNum turns into a level.
            if (enable && dic.ContainsKey(key)) {
              ++dic[key];
            }
            break;
          }
        }
      }
      return list;
    }

    // ボーナスかを返す
    public bool IsBonus(SSvCard card) {
      if (DefeatEventData.Instance.IsBonus(card.bid)) {
        return true;
      }

      return false;
    }

    // 数値を反映
    public void SetNum(UITexture[] tex, UILabel[] num) {
      GameObject[] object_list = new GameObject[tex.Length];
      for (int i = 0; i < tex.Length; ++i) {
        GameObject go = tex[i].gameObject.transform.Find("null_light").gameObject;
        go.SetActive(false);
        object_list[i] = go;
      }

      for (int i = 0; i < icon_list.Length; ++i) {
        string key = icon_list[i];
        int now = dic[key];

        int before = effective.Count;
        bool found = SetEffectiveData(key, now);

        TextureLoader.SetBasename(tex[i], TextureUtil.Path.ABILITY_ICON, key + "_base");
        // Gray marks a key that reached no bonus tier or has no bonus entry.
        tex[i].color = found ? Color.white : Color.gray;
        // Reads the row SetEffectiveData added for this key; a key missing from bonus adds none and
        // leaves the label empty.
        num[i].text = (effective.Count > before) ? effective[effective.Count - 1][5] : null;
        object_list[i].SetActive(found);
      }
    }

    /// <summary>
    /// Expects tiers in ascending border order. With borders 3, 5, 10 and num 6, two tiers pass and
    /// the level reads "Lv.2"; num 10 gives "Lv.MAX"; num 0 gives a null level and returns false.
    /// The name and detail come from the last tier passed, or from the first tier if none passed.
    /// </summary>
    private bool SetEffectiveData(string key, int num) {
      if (!bonus.ContainsKey(key)) {
        return false;
      }
      SSvGekitaiSkillBonusDetail[] arr = bonus[key];
      SSvGekitaiSkillBonusDetail tmp = null;
      int count = 0;
      foreach (SSvGekitaiSkillBonusDetail a in arr) {
        if (tmp == null) {
          tmp = a;
        }
        if (a.border <= num) {
          tmp = a;
          ++count;
        } else if (a.border > num) {
          break;
        }
      }

      string lv = null;
      if (count > 0) {
        lv = (count == arr.Length) ? "Lv.MAX" : string.Format("Lv.{0}", count);
      }

      int max = arr[arr.Length - 1].border;
      SSvSkillGekitaiBonusBaseData data = System.Array.Find(DataContext.skill_gekitai, g => g.id == tmp.skill_id);

      effective.Add(
          new string[] {
                                    key, string.Format("Ｘ{0}", num), string.Format("／{0}", max), data.name, data.detail,
                                    lv
                                });

      return count > 0;
    }
  }
}
