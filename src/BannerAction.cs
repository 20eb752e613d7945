/*
 * Turns server banner records into clickable UI and runs the action each banner names. Settup
 * loads the banner texture onto a GameObject and installs a click handler. The handler plays the
 * OK sound, remembers the banner's image filename, dispatches ActionSetup with the banner's action
 * type and parameter, and can queue the banner ID for a log request. ActionSetup maps each action
 * type to a scene change, a browser, a web view or a campaign window. Queued IDs share one static
 * connector and are sent one at a time, each response starting the next request.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Heaven;

public class BannerAction {
  /// <summary>
  /// True only while a launcher manager instance exists and is open; in that case each
  /// scene-changing case asks the launcher whether leaving is allowed.
  /// </summary>
  private static bool IsLauncher {
    get {
      if (Launcher.Manager.IsInstance && Launcher.Manager.IsOpen) {
        return true;
      }
      return false;
    }
  }

  /// <summary>
  /// Aborts any in-flight log request and drops the shared connector, so the next EnqueueBannerId
  /// builds a new one; because the field is static, this affects every banner.
  /// </summary>
  private void	OnDestory() {
    if(connector_ != null) {
      connector_.Abort();
      connector_ = null;
    }
  }

  /// <summary>
  /// One connector shared by all banners and created lazily by EnqueueBannerId; its IsConnecting
  /// flag is what limits log requests to one at a time.
  /// </summary>
  private static ConnectBase connector_;

  /// <summary>
  /// Banner IDs waiting to be logged, sent in first-in first-out order; created lazily on the first
  /// enqueue.
  /// </summary>
  private static Queue<int> queueBannerId_;

  /// <summary>
  /// This holds the filename of the banner most recently set up or tapped, and case 26 uses it,
  /// so a campaign opened from a tapped banner gets that banner's image.
  /// </summary>
  private static string bannerFileName = string.Empty;
  #region public - 外部以上メソッド
  /// <summary>
  /// imagePostfix is passed to TextureUtil.GetFilename to choose the image file; isRequestBannerLog
  /// decides whether a tap is also logged to the server.
  /// </summary>
  public static void	Settup(GameObject obj, SSvBannerBaseData data, bool isRequestBannerLog = false, string imagePostfix = "") {
    UITexture image = obj.AddComponentOnce<UITexture>();
    string fileName = TextureUtil.GetFilename(TextureUtil.Path.BANNER, data.image, imagePostfix);
    // Recording the name at setup lets case 26 find an image even for a banner that has not been
    // tapped yet.
    bannerFileName = fileName;
    TextureLoader.Set(image, TextureUtil.Path.BANNER, bannerFileName);
    UIEventListener listener = obj.AddComponentOnce<UIEventListener>();
    // Assigning with = replaces any handler left by an earlier Settup on the same object, so
    // reusing an object for another banner doesn't stack actions.
    listener.onClick = (GameObject go) => {
      SeManager.PlaySE( SECommonDef.BUTTON_OK ); 
      int type = data.action_type;
      // fileName is captured per banner; resetting the shared field on tap undoes any later Settup
      // that overwrote it, so case 26 gets this banner's image.
      bannerFileName = fileName;
      ActionSetup(type, data.action_param);
      if( isRequestBannerLog ) {
        EnqueueBannerId(data.id);
      }
    };
  }

  /// <summary>
  /// Runs a banner's action without playing a sound, logging the ID or updating the stored
  /// filename; a null banner does nothing.
  /// </summary>
  public static void DoBannreAction(SSvBannerBaseData bannerBase) {
    if(bannerBase != null) {
      ActionSetup (bannerBase.action_type, bannerBase.action_param);
    }
  }

  /// <summary>
  /// Types with no case fall through with no effect, and type 21 does nothing on purpose.
  /// checkSceneMove starts true, so outside the launcher a scene case always moves; inside it,
  /// CheckMoveScene's answer decides. Every case that acts logs first, and scene cases log only
  /// when the move goes ahead.
  /// </summary>
  private static void ActionSetup(int actionType, string param) {
    bool checkSceneMove = true;
    switch(actionType) {
      case 1:
        if(IsLauncher) {
          checkSceneMove = Launcher.Manager.CheckMoveScene(string.Empty);
        }
        if(checkSceneMove) {
          ToolLog.SetLogAction((int)Heaven.Type.Log.Action.MenuBannerQuest);
          SceneManager.SceneList scene = SceneManager.SceneList.MissionSelection;
          // The quest tab receives param unparsed as the quest_id string; cases 2, 4 and 27 follow
          // the same pattern with a different tab and log action.
          KeyValuePair<string, System.Object>[] arg = new KeyValuePair<string, System.Object>[]{
            new KeyValuePair<string, System.Object>("tab_type", MissionSelectionView.TabType.STORY),
            new KeyValuePair<string, System.Object>("quest_id", param)
          };
          SceneManager.ReturnToScene (scene, SceneManager.Type.Object,true,0.3f,true,true,false,true, arg);
        }
        break;
      case 2:
        if(IsLauncher) {
          checkSceneMove = Launcher.Manager.CheckMoveScene(string.Empty);
        }
        if(checkSceneMove) {
          ToolLog.SetLogAction((int)Heaven.Type.Log.Action.MenuBannerChallenge);
          SceneManager.SceneList scene = SceneManager.SceneList.MissionSelection;
          KeyValuePair<string, System.Object>[] arg = new KeyValuePair<string, System.Object>[]{
            new KeyValuePair<string, System.Object>("tab_type", MissionSelectionView.TabType.CHALLENGE),
            new KeyValuePair<string, System.Object>("quest_id", param)
          };
          SceneManager.ReturnToScene (scene, SceneManager.Type.Object,true,0.3f,true,true,false,true, arg);
        }
        break;
      case 3:
        if(IsLauncher) {
          checkSceneMove = Launcher.Manager.CheckMoveScene(string.Empty);
        }
        if(checkSceneMove) {
          ToolLog.SetLogAction((int)Heaven.Type.Log.Action.MenuBannerExperience);
          SceneManager.ReturnToScene(SceneManager.SceneList.UnitQuest, SceneManager.Type.Object, true, 0.3f, true, true, false, true);
        }
        break;
      case 4:
        if(IsLauncher) {
          checkSceneMove = Launcher.Manager.CheckMoveScene(string.Empty);
        }
        if(checkSceneMove) {
          ToolLog.SetLogAction((int)Heaven.Type.Log.Action.MenuBannerEvent);
          SceneManager.SceneList scene = SceneManager.SceneList.MissionSelection;
          KeyValuePair<string, System.Object>[] arg = new KeyValuePair<string, System.Object>[]{
            new KeyValuePair<string, System.Object>("tab_type", MissionSelectionView.TabType.EVENT),
            new KeyValuePair<string, System.Object>("quest_id", param)
          };
          SceneManager.ReturnToScene (scene, SceneManager.Type.Object,true,0.3f,true,true,false,true, arg);
        }
        break;
      case 27:
        if(IsLauncher) {
          checkSceneMove = Launcher.Manager.CheckMoveScene(string.Empty);
        }
        if(checkSceneMove) {
          ToolLog.SetLogAction((int)Heaven.Type.Log.Action.MenuBannerYoubi);
          SceneManager.SceneList scene = SceneManager.SceneList.MissionSelection;
          KeyValuePair<string, System.Object>[] arg = new KeyValuePair<string, System.Object>[]{
            new KeyValuePair<string, System.Object>("tab_type", MissionSelectionView.TabType.YOUBI),
            new KeyValuePair<string, System.Object>("quest_id", param)
          };
          SceneManager.ReturnToScene (scene, SceneManager.Type.Object,true,0.3f,true,true,false,true, arg);
        }
        break;
      case 5:
        if(IsLauncher) {
          checkSceneMove = Launcher.Manager.CheckMoveScene(string.Empty);
        }
        if(checkSceneMove) {
          ToolLog.SetLogAction((int)Heaven.Type.Log.Action.MenuBannerUnitLevelup);
          SceneManager.ReturnToScene(SceneManager.SceneList.UnitMenu, SceneManager.Type.Object, true, 0.3f, true, true, false, true);
        }
        break;
      case 6:
        if(IsLauncher) {
          checkSceneMove = Launcher.Manager.CheckMoveScene(string.Empty);
        }
        if(checkSceneMove) {
          ToolLog.SetLogAction((int)Heaven.Type.Log.Action.MenuBannerUnitReinforce);
          SceneManager.ReturnToScene(SceneManager.SceneList.Synthesization, SceneManager.Type.Object, true, 0.3f, true, true, false, true);
        }
        break;
      case 7:
        if(IsLauncher) {
          checkSceneMove = Launcher.Manager.CheckMoveScene(string.Empty);
        }
        if(checkSceneMove) {
          ToolLog.SetLogAction((int)Heaven.Type.Log.Action.MenuBannerUnitTenkou);
          SceneManager.ReturnToScene(SceneManager.SceneList.UnitReinforcement, SceneManager.Type.Object, true, 0.3f, true, true, false, true);
        }
        break;
      case 11:
        if(IsLauncher) {
          checkSceneMove = Launcher.Manager.CheckMoveScene(string.Empty);
        }
        if(checkSceneMove) {
          ToolLog.SetLogAction((int)Heaven.Type.Log.Action.MenuBannerGasyaLimit);
          SceneManager.SceneList scene = SceneManager.SceneList.GashaMenu;
          // Gasha cases convert param with GetIntValue, so an empty or non-numeric param selects
          // default group 0; cases 9, 10 and 12 differ only in tab and log action.
          KeyValuePair<string, System.Object>[] arg = new KeyValuePair<string, System.Object>[]{
            new KeyValuePair<string, System.Object>("gasha_tab", GashaMenuPanel.INIT_COMMAND.LIMIT),
            new KeyValuePair<string, System.Object>("gasha_default_group", GetIntValue(param))
          };
          SceneManager.ReturnToScene (scene, SceneManager.Type.Object,true,0.3f,true,true,false,true, arg);
        }
        break;
      case 9:
        if(IsLauncher) {
          checkSceneMove = Launcher.Manager.CheckMoveScene(string.Empty);
        }
        if(checkSceneMove) {
          ToolLog.SetLogAction((int)Heaven.Type.Log.Action.MenuBannerGasyaSakaba);
          SceneManager.SceneList scene = SceneManager.SceneList.GashaMenu;
          KeyValuePair<string, System.Object>[] arg = new KeyValuePair<string, System.Object>[]{
            new KeyValuePair<string, System.Object>("gasha_tab", GashaMenuPanel.INIT_COMMAND.SAKABA),
            new KeyValuePair<string, System.Object>("gasha_default_group", GetIntValue(param))
          };
          SceneManager.ReturnToScene (scene, SceneManager.Type.Object,true,0.3f,true,true,false,true, arg);
        }
        break;
      case 10:
        if(IsLauncher) {
          checkSceneMove = Launcher.Manager.CheckMoveScene(string.Empty);
        }
        if(checkSceneMove) {
          ToolLog.SetLogAction((int)Heaven.Type.Log.Action.MenuBannerGasyaFriend);
          SceneManager.SceneList scene = SceneManager.SceneList.GashaMenu;
          KeyValuePair<string, System.Object>[] arg = new KeyValuePair<string, System.Object>[]{
            new KeyValuePair<string, System.Object>("gasha_tab", GashaMenuPanel.INIT_COMMAND.FRIEND),
            new KeyValuePair<string, System.Object>("gasha_default_group", GetIntValue(param))
          };
          SceneManager.ReturnToScene (scene, SceneManager.Type.Object,true,0.3f,true,true,false,true, arg);
        }
        break;
      case 12:
        if(IsLauncher) {
          checkSceneMove = Launcher.Manager.CheckMoveScene(string.Empty);
        }
        if(checkSceneMove) {
          ToolLog.SetLogAction((int)Heaven.Type.Log.Action.MenuBannerGasyaEvent);
          SceneManager.SceneList scene = SceneManager.SceneList.GashaMenu;
          KeyValuePair<string, System.Object>[] arg = new KeyValuePair<string, System.Object>[]{
            new KeyValuePair<string, System.Object>("gasha_tab", GashaMenuPanel.INIT_COMMAND.EVENT),
            new KeyValuePair<string, System.Object>("gasha_default_group", GetIntValue(param))
          };
          SceneManager.ReturnToScene (scene, SceneManager.Type.Object,true,0.3f,true,true,false,true, arg);
        }
        break;
      // Types 22 to 25 behave identically: they use the same log action and the ChipTrader scene,
      // and they ignore param.
      case 22:
        if(IsLauncher) {
          checkSceneMove = Launcher.Manager.CheckMoveScene(string.Empty);
        }
        if(checkSceneMove) {
          ToolLog.SetLogAction((int)Heaven.Type.Log.Action.MenuBannerCardTrader);
          SceneManager.ReturnToScene(SceneManager.SceneList.ChipTrader, SceneManager.Type.Object, true, 0.3f, true, true, false, true);
        }
        break;
      case 23:
        if(IsLauncher) {
          checkSceneMove = Launcher.Manager.CheckMoveScene(string.Empty);
        }
        if(checkSceneMove) {
          ToolLog.SetLogAction((int)Heaven.Type.Log.Action.MenuBannerCardTrader);
          SceneManager.ReturnToScene(SceneManager.SceneList.ChipTrader, SceneManager.Type.Object, true, 0.3f, true, true, false, true);
        }
        break;
      case 24:
        if(IsLauncher) {
          checkSceneMove = Launcher.Manager.CheckMoveScene(string.Empty);
        }
        if(checkSceneMove) {
          ToolLog.SetLogAction((int)Heaven.Type.Log.Action.MenuBannerCardTrader);
          SceneManager.ReturnToScene(SceneManager.SceneList.ChipTrader, SceneManager.Type.Object, true, 0.3f, true, true, false, true);
        }
        break;
      case 25:
        if(IsLauncher) {
          checkSceneMove = Launcher.Manager.CheckMoveScene(string.Empty);
        }
        if(checkSceneMove) {
          ToolLog.SetLogAction((int)Heaven.Type.Log.Action.MenuBannerCardTrader);
          SceneManager.ReturnToScene(SceneManager.SceneList.ChipTrader, SceneManager.Type.Object, true, 0.3f, true, true, false, true);
        }
        break;
      case 13:
        if(IsLauncher) {
          checkSceneMove = Launcher.Manager.CheckMoveScene(string.Empty);
        }
        if(checkSceneMove) {
          ToolLog.SetLogAction((int)Heaven.Type.Log.Action.MenuBannerGoods);
          SceneManager.ReturnToScene(SceneManager.SceneList.Goods, SceneManager.Type.Object, true, 0.3f, true, true, false, true);
        }
        break;
      case 14:
        // Opens param as given in the external browser, without the launcher check or any scene
        // change.
        ToolLog.SetLogAction((int)Heaven.Type.Log.Action.MenuBannerBrowser);
        Application.OpenURL(param);
        break;
      case 15:
        if(IsLauncher) {
          checkSceneMove = Launcher.Manager.CheckMoveScene(string.Empty);
        }
        if(checkSceneMove) {
          ToolLog.SetLogAction((int)Heaven.Type.Log.Action.MenuBannerEnemyAppear);
          // The event detail cases ignore param and choose the event by type alone: 15 opens TOUHA
          // and 17 opens RAID.
          SceneManager.SceneList scene = SceneManager.SceneList.EventDetail;
          KeyValuePair<string, System.Object>[] arg = new KeyValuePair<string, System.Object>[]{
            new KeyValuePair<string, System.Object>("event_type", EventDetailMain.TYPE.TOUHA)
          };
          SceneManager.ReturnToScene (scene, SceneManager.Type.Object,true,0.3f,true,true,false,true, arg);
        }
        break;
        case 17:
        if(IsLauncher) {
          checkSceneMove = Launcher.Manager.CheckMoveScene(string.Empty);
        }
        if(checkSceneMove) {
          ToolLog.SetLogAction((int)Heaven.Type.Log.Action.MenuBannerBossLabel);
          SceneManager.SceneList scene = SceneManager.SceneList.EventDetail;
          KeyValuePair<string, System.Object>[] arg = new KeyValuePair<string, System.Object>[]{
            new KeyValuePair<string, System.Object>("event_type", EventDetailMain.TYPE.RAID)
          };
          SceneManager.ReturnToScene (scene, SceneManager.Type.Object,true,0.3f,true,true,false,true, arg);
        }
        break;
      case 19:
        ToolLog.SetLogAction((int)Heaven.Type.Log.Action.MenuBannerWebView);
        // param holds a localization key and an address separated by a comma; for example
        // "TITLE_KEY,page" opens a web view titled Localization.Get("TITLE_KEY") that shows
        // "page". Only the first two parts are used.
        string[] strs = param.Split(',');
        WebViewWin.Open(Localization.Get(strs[0]), strs[1]);
        break;
      case 21:
        break;
      case 26:
        ToolLog.SetLogAction((int)Heaven.Type.Log.Action.MenuBannerTwitter);
        TwitterCampaignInfo.Open(bannerFileName, param, null);
        break;
    }
  }

  /// <summary>
  /// Returns 0 for an empty or non-numeric string and the parsed value otherwise: "12" gives 12 and
  /// "abc" gives 0. val must not be null, because its Length is read first.
  /// </summary>
  private static int GetIntValue(string val) {
    int ret = 0;
    if(val.Length > 0 && !int.TryParse(val, out ret)) {
      ret = 0;
    }
    return ret;
  }

  /// <summary>
  /// バナーIDを適時登録する 
  /// </summary>
  static public void EnqueueBannerId(int bannerId) {
    // The connector and the queue are both created on first use, so logging needs no separate
    // setup call.
    if(connector_ == null) connector_ = new ConnectBase();
    if(queueBannerId_ == null) queueBannerId_ = new Queue<int>();
    // If a request is already running, the ID waits here until the running request's callback
    // picks it up.
    queueBannerId_.Enqueue(bannerId);
    // すでに接続中ならリクエストはしない
    if(!connector_.IsConnecting) {
      requestBannerLog();
    }
  }
  
  /// <summary>
  /// 保持しているIDをもとにログリクエストする
  /// </summary>
  private static void requestBannerLog() {
    // Returns early while a request is in flight, so the shared connector carries one request at a
    // time.
    if(connector_.IsConnecting) return;
    if(queueBannerId_.Count > 0) {
      // Each request takes one ID off the queue; for example, with IDs 5 and 8 queued, 5 is sent,
      // its callback sends 8, and the next callback finds the queue empty and stops.
      connector_.Request(GameBannerLogRequest.Create(queueBannerId_.Dequeue()), 
      (bool success, ServerWebResponse response) => {
        // The callback ignores success and recurses to drain the queue, which works only if
        // IsConnecting is already false when it runs; otherwise the remaining IDs wait for the
        // next enqueue.
        requestBannerLog();
      }, false,
      (response) => {
        //errorだったら接続してないので終わる
        return false;
      },
      (response) => {
        //エラーメッセージだったらすでに登録済みということなので無視して次へ
        return false;
      });
    }
  }
  #endregion
}
