/*
 * Runs the defeat-event unit picker on a shared belongings list. BuildScene creates the list for
 * multi-selection capped at the event's unit maximum. LoadUnitList, called back by the list, loads
 * units in the saved sort order and marks which cards start selected and which cannot be picked.
 * The reset and decision buttons are enabled only while at least one card is selected. Confirming
 * stores the chosen cards on the event data, returns to the team formation scene, and then slides
 * the list out and removes it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DefeatUnitSelectMain : SingletonBase<DefeatUnitSelectMain> {
  // 前回の並び順をローカルに保存しておくキー
  private const string DEFEAT_UNIT_SORT_KEY = "defeat_unit_sort_key";

  private BelongingsListManager belongingsListManager;

  protected override void OnSingletonAwake() {
    StartCoroutine("BuildScene");
  }

  protected override void OnSingletonDestroy() {
    StopCoroutine("BuildScene");
    // The list is a UI object, so it is removed explicitly when the singleton goes away.
    if (belongingsListManager != null) {
      UIManager.RemoveUIObject(belongingsListManager.gameObject);
    }
  }

  // -------------------------------------------------
  // 戻るボタン
  private void SendMessageBack() {
    if ((belongingsListManager != null) && belongingsListManager.BackLock) {
      return;
    }
    Heaven.ToolLog.SetLogAction((int)GoogleAnalyticsDef.ScreenView.AppSearch);
    BackAction();
  }

  // -------------------------------------------------
  // 戻る処理
  private void BackAction() {
    if (belongingsListManager != null) {
      if (belongingsListManager.BackLock) {
        return;
      }
      UIManager.RemoveUIObject(belongingsListManager.gameObject);
    }
    SeManager.PlaySE(SECommonDef.BUTTON_OK);
    SceneManager.BackScene();
  }

  // -------------------------------------------------
  // 画面生成
  private IEnumerator BuildScene() {
    Heaven.ToolLog.SetLogAction((int)GoogleAnalyticsDef.ScreenView.DefeatUnitSelect);

    while (SceneManager.Instance == null) {
      yield return null;
    }

    SSvGekitaiEventDetailBase b = DefeatEventData.Instance.Detail.detail_base;
    // The multi-select option caps picks at unit_max, and its decision state needs at least one
    // card selected.
    belongingsListManager = BelongingsListManager.CreateInstance(
        Localization.Get("DEFEAT_UNIT_SELECT_TITLE"),
        string.Format(Localization.Get("DEFEAT_UNIT_SELECT_INFO")
        , b.unit_min, b.unit_max, b.unit_lv_lower, b.unit_lv_upper)
        , false, HelpDef.Type.DEFEAT_UNIT_SELECT_LIST, new BelongingsList.DisplayUnitListType[] {
                                                            new BelongingsList.DisplayUnitListType(
                                                                BelongingsList.BelongingsTabType.UNIT,
                                                                BelongingsList.SelectOption.MultiOption(
                                                                    b.unit_max,
                                                                    BelongingsList.DecisionNameType.DECISION,
                                                                    BelongingsList.DecisionStateType.MORE_THAN_ONE_ON
                                                                ))});

    belongingsListManager.PushBackStack(() => { BackAction(); });

    belongingsListManager.ChangeUnitListAction = LoadUnitList;

    // Runs on each selection change with the current picks.
    belongingsListManager.UnitListController.SelectedAction = (cardList) => {
      belongingsListManager.EnableResetBtn = belongingsListManager.EnableDecisionBtn = (cardList.Count > 0);
      belongingsListManager.SelectNum = cardList.Count;
    };

    belongingsListManager.UnitListController.SelectedFinished = (cardList) => {
      Heaven.ToolLog.SetLogAction((int)GoogleAnalyticsDef.ScreenView.DefeatUnitSelectSendMessageDecision);
      List<SSvCard> list = new List<SSvCard>();
      // Each entry pairs a card with an int; only the card is kept, in the given order, for the
      // formation screen.
      foreach (Tuple<SSvCard, int> t in cardList) {
        list.Add(t.Item1);
      }
      DefeatEventData.Instance.SetCardList(list);

      // The scene change is requested before the slide-out, and the list object is removed only
      // when the slide-out finishes.
      SceneManager.ReturnToScene(SceneManager.SceneList.DefeatTeamFormation, SceneManager.Type.Object, false);

      belongingsListManager.MoveOut(() => {
        UIManager.RemoveUIObject(belongingsListManager.gameObject);
      });
    };

    // LoadStart triggers ChangeUnitListAction, which is where the units are loaded.
    belongingsListManager.LoadStart(BelongingsList.BelongingsTabType.NONE);
  }

  private void LoadUnitList() {
    // カードの並び替え開始
    belongingsListManager.UnitSortChangedAction = (changeSort) => {
      belongingsListManager.SaveUnitSortInfo(DEFEAT_UNIT_SORT_KEY, changeSort);
    };

    // GET_HIGH is the default order passed in case no saved sort order is found.
    belongingsListManager.UnitListController.LoadItemStart(
        belongingsListManager.LoadUnitSortInfo(DEFEAT_UNIT_SORT_KEY, new[] {SortAndFilterDef.UnitSortType.GET_HIGH}),
        DispInfo.ShowTarget.UNIT, DispInfo.ShowTarget.UNIT, () => {
          belongingsListManager.PossessionNum = UserInfo.Inst.CardNum;
          belongingsListManager.PossessionMax = UserInfo.Inst.CardMax;

          // The selection maximum is fixed at 20 here, matching the formation screen's twenty
          // slots, while BuildScene's multi-select option uses unit_max.
          belongingsListManager.SelectMax = 20;

          List<Tuple<IconBaseManager.IconType, bool, int, SSvCard>> states =
                      new List<Tuple<IconBaseManager.IconType, bool, int, SSvCard>>();

          // Cards handed over by the formation screen get selection numbers 1, 2, 3 and so on, in
          // list order.
          List<SSvCard> inheritance_card_lit = SceneManager.CurrentScene.args["selected"] as List<SSvCard>;
          int i = 1;
          if (inheritance_card_lit != null && inheritance_card_lit.Count > 0) {
            foreach (SSvCard card in inheritance_card_lit) {
              states.Add(new Tuple<IconBaseManager.IconType, bool, int, SSvCard>(IconBaseManager.IconType.SelectedNum,
                  false, i, card));
              ++i;
            }
          }

          // 選択不可の場所
          {
            DefeatEventData data = DefeatEventData.Instance;
            var b = data.Detail.detail_base;
            // A bound of zero or less means no limit: the lower bound becomes -1 and the upper
            // bound int.MaxValue. With bounds 10 and 50, cards at level 9 or 51 are unselectable,
            // as is any card whose IsCrossOmegaBase is true.
            int level_min = (b.unit_lv_lower <= 0) ? -1 : b.unit_lv_lower;
            int level_max = (b.unit_lv_upper <= 0) ? int.MaxValue : b.unit_lv_upper;

            foreach (KeyValuePair<long, SSvGekitaiCard> pair in data.GekitaiCardList) {
              int lv = pair.Value.lv;
              if (lv < level_min || level_max < lv || pair.Value.IsCrossOmegaBase()) {
                SSvCard card = UnitCardListDataModel.Instance.GetCardByUniqId(pair.Value.uniq_id);
                states.Add(new Tuple<IconBaseManager.IconType, bool, int, SSvCard>(IconBaseManager.IconType.Unselectable,
                    true, -1, card));
              }
            }
          }
          belongingsListManager.UnitListController.IconState(states);
        }, () => {
          // This second callback refreshes the selected count and the button states from the
          // controller.
          int num = belongingsListManager.UnitListController.GetSelectCardNum;

          belongingsListManager.SelectNum = num;
          belongingsListManager.EnableResetBtn = belongingsListManager.EnableDecisionBtn = (num > 0);
        });
  }
}
