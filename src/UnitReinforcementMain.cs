/*
 * Scene controller for unit reinforcement. On awake it starts BuildScene. BuildScene waits for
 * SceneManager, opens the view with its buttons disabled and opens the reinforce tutorial. It then
 * polls until SendCompleteConnect sets m_responseFlag, reads the unit-top response and applies any
 * campaign of type 9. After refreshing the consume list it shows the money, enables the buttons
 * and enters card selection. Back requests go through the view. Destroying the controller clears
 * the panel group, the card-list scene and the Launcher.
 */
using Heaven;
using System;
using System.Collections;
using System.Collections.Generic;
using Tutorial;
using UnityEngine;

public class UnitReinforcementMain : SingletonBase<UnitReinforcementMain>
{
    private const string m_groupName = "unit_reinforcement";
    private const string m_path = "Assets/Design/MenuUI/MenuFlow/Unit/UnitReinforcement/EnforceMain/Prefab/panel_unit_reinforcement.prefab";
    /// <summary>
    /// Set only by SendCompleteConnect; BuildScene polls it each frame before reading the response.
    /// </summary>
    private bool m_responseFlag;
    private UnitReinforcementView m_view;

    protected override void OnSingletonAwake()
    {
      this.StartCoroutine("BuildScene");
    }

    protected override void OnSingletonDestroy()
    {
      UIManager.ClearGroup("unit_reinforcement");
      if (SceneManager.IsExistScene(SceneManager.SceneList.UnitCardList))
        SceneManager.RemoveScene(SceneManager.SceneList.UnitCardList);
      Launcher.Manager.Clear();
    }

    private void SendMessageBack()
    {
      ToolLog.SetLogAction(LogActionDef.COMMON_BACK_ESCAPE);
      this.BackAction();
    }

    private void BackAction()
    {
      // When a view exists it handles Back unless it has blocked the back key; without one the
      // scene closes directly.
      if (this.m_view != null)
      {
        if (this.m_view.IsDisableBackKey)
          return;
        this.m_view.backAction();
      }
      else
      {
        SeManager.PlaySE(SECommonDef.WINDOW_CLOSE);
        SceneManager.BackScene();
      }
    }

    private void SendCompleteFadein()
    {
    }

    private void SendCompleteConnect()
    {
      this.m_responseFlag = true;
    }

    private void SendCompleteAssetBundle()
    {
    }

    private void SendCompleteFadeout()
    {
    }

    private IEnumerator BuildScene()
    {
      while (SingletonBase<SceneManager>.Instance == null)
        yield return null;
      ToolLog.SetLogAction(LogActionDef.SCENE_REINFORCE);
      this.m_view = UIManager.InstantiatePanel("Assets/Design/MenuUI/MenuFlow/Unit/UnitReinforcement/EnforceMain/Prefab/panel_unit_reinforcement.prefab", "unit_reinforcement").GetComponent<UnitReinforcementView>();
      this.SetBtnState(false);
      TutorialSealedManager.OpenEnforce();
      // Reading the response before this flag is set would run ahead of the connection.
      while (!this.m_responseFlag)
        yield return null;
      GameUnitTopResponse response = ConnectManager.Response<GameUnitTopResponse>();
      // With no response, the buttons stay disabled and card selection is not entered, though the
      // Launcher below is still set up.
      if (response != null)
      {
        SSvCampaignList ssvCampaignList = response.c_list != null ? Array.Find<SSvCampaignList>(response.c_list, t => t.ctype == 9) : null;
        if (ssvCampaignList != null)
          this.m_view.SetCampaignInfo(ssvCampaignList);
        // Buttons are enabled only in this callback, which ignores its success argument.
        UserInfo.Inst.UpdateConsumeList(success =>
        {
          this.m_view.m_info_holder.SetCurrentMoney(UserInfo.Inst.MaterialRemodel);
          this.SetBtnState(true);
          this.m_view.GotoCardSelectMode();
        });
      }
      Launcher.Manager.Setup(null);
      Launcher.Manager.SetDepth(23);
    }

    private void SetBtnState(bool state)
    {
      // A no-op until BuildScene has created the view.
      if (this.m_view == null)
        return;
      this.m_view.SetEnforceBtnState(state);
      this.m_view.SetBonusBtnState(state);
    }
}
