/*
 * Drives the multi-lobby scene as a singleton. On awake it marks the multi sound-effect bundles
 * for loading and starts BuildScene, which waits until SceneManager exists and isCompleteConnect
 * is set. It then builds the lobby panel, its four sub-views, the data model and the controller.
 * isCompleteConnect is only set in SendCompleteConnect, after the top response is read and the
 * user's card list is known to exist, so the panel is not built before that. On destroy the
 * coroutine is stopped and the BGM, sound bundles and UI group set up here are released.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MultiLobbyMain : SingletonBase<MultiLobbyMain>
{
    // Start a list of constants
    public const string Group = "multi_lobby";  // UI group of the multi-lobby
    public const string PrefabPath = "Assets/Design/MenuUI/MenuFlow/Multi/MultiMatching/Prefab/panel_multi_match.prefab";  // Path to the multi-lobby prefab
    public const string RoomIDKey = "MultiRoomIdKey";  // Key for the room ID scene parameter
    // End a list of constants

    private MultiLobbyConnector connector;
    private MultiLobbyController controller;
    private MultiLobbyDatamodel datamodel;

    /// <summary>
    /// API通信完了フラグ
    /// </summary>
    private bool isCompleteConnect = false;
    private Coroutine tutorialCorutine = null;

	/// <summary>
	/// awake
	/// </summary>
	protected override void OnSingletonAwake()
    {
        this.connector = new MultiLobbyConnector();
        // マルチルーム作成トップ用アセットバンドルフラグ追加
        AssetBundleLoad.Instance.AddLoad(AssetPathUtil.SE.MultiSEFiles);
        // Started by name so that the string form of StopCoroutine in OnSingletonDestroy can stop
        // it, because Unity's name-based stop only affects coroutines started by name.
        StartCoroutine("BuildScene");
    }

    
    /// <summary>
    /// OnDestroy
    /// </summary>
    protected override void OnSingletonDestroy()
    {
        StopCoroutine("BuildScene");
        // The BGM is ended only when it is still the track BuildScene started, so a track changed
        // in the meantime keeps playing.
        if (BgmManager.CurrentBGM == BGMType.BGM_V01)
        {
            BgmManager.EndCurrentBGM();
        }
        //マルチ用効果音のアセットバンドルを破棄する
        SeManager.MultiFinalize();
        //負荷削減のためマルチ効果音のアセットバンドルフラグ削除
        AssetBundleData.AddUnload(AssetPathUtil.SE.MultiSEFiles);
        UIManager.ClearGroup(MultiLobbyMain.Group);
    }

    private void SendCompleteFadein()
    {

    }
    /// <summary>
    /// Reads the multi top response, and a non-zero seniki sends the player back to the Multi scene
    /// with room ID 0 instead of building the lobby. Otherwise the card list is fetched if missing,
    /// and a failed fetch also returns to the Multi scene. A null response leaves isCompleteConnect
    /// false, so BuildScene keeps waiting.
    /// </summary>
    private void SendCompleteConnect()
    {
        GameMultiTopResponse response = ConnectManager.Response<GameMultiTopResponse>();
        if (response != null)
        {
            if (response.seniki != 0)
            {
                //マルチ画面へ戻る
                SceneManager.ReturnToScene(SceneManager.SceneList.Multi, SceneManager.Type.Object, true, 0.3f, true, true, false, true,
                                            new KeyValuePair<string, object>(MultiLobbyMain.RoomIDKey, 0));
            }
            else
            {
                //カードリストが未取得なら更新する
                if (UserInfo.Inst.CardList == null)
                {
                    UserInfo.Inst.UpdateCardList(result =>
                    {
                        isCompleteConnect = result;
                        if (!result)
                        {
                            SceneManager.ReturnToScene(SceneManager.SceneList.Multi, SceneManager.Type.Object, true, 0.3f, true, true, false, true,
                                                        new KeyValuePair<string, object>(MultiLobbyMain.RoomIDKey, 0));
                        }
                    });
                }
                else
                {
                    isCompleteConnect = true;
                }
            }

        }
    }
    private void SendCompleteAssetBundle()
    {

    }
    private void SendCompleteFadeout()
    {
    }
    private void SendMessageBack()
    {
        this.BackAction();
    }

    private void BackAction()
    {
        SeManager.PlaySE(SECommonDef.BUTTON_OK);
        SceneManager.BackScene();
    }

    /// <summary>
    /// シーン生成処理
    /// </summary>
    private IEnumerator BuildScene()
    {
        //シーン遷移関連の処理が終わるまで待つ
        while (SceneManager.Instance == null)
        {
            yield return null;
        }

        //APIの準備待ち
        while (!this.isCompleteConnect)
        {
            yield return null;
        }

        //Prefabからマルチルームのパネルを作成
        MultiLobbyView view = UIManager.InstantiatePanel(MultiLobbyMain.PrefabPath, MultiLobbyMain.Group).GetComponent<MultiLobbyView>();
        view.gameObject.SetActive(true);

        // 各分類用の表示クラスを初期化する
        MultiLobbyTopView top_view = MultiLobbyTopView.Initialize(view);
        MultiLobbyRoomView room_view = MultiLobbyRoomView.Initialize(view);
        MultiLobbyShipView ship_view = MultiLobbyShipView.Initialize(view);
        MultiLobbyEntryView entry_view = MultiLobbyEntryView.Initialize(view);

        // 初期値の表示を設定する
        top_view.gameObject.SetActive(true);
        room_view.gameObject.SetActive(false);
        ship_view.gameObject.SetActive(false);
        entry_view.gameObject.SetActive(false);

        // トップ情報のレスポンスを取得する
        GameMultiTopResponse response = ConnectManager.Response<GameMultiTopResponse>();

        // マルチロビー用効果音のアセットバンドルを読み込む
        SeManager.MultiInitialize();

        // データモデルを初期化する
        this.datamodel = new MultiLobbyDatamodel();
        // BelongGuild is true for any non-zero guild value.
        this.datamodel.BelongGuild = response.guild != 0;
        
        // コントローラーを初期化する
        this.controller = this.gameObject.AddComponent<MultiLobbyController>();
        controller.Setup(view, top_view, room_view, ship_view, entry_view, this.connector, this.datamodel);
        // MyPage is switched off here and turned back on only in the completion callback of the
        // second tutorial step nested below.
        this.controller.MyPageActive(false);
        BgmManager.StartByType(BGMType.BGM_V01);

        // チュートリアルの開始処理を行う
        Tutorial.TutorialOpenMain.StartOperator(Tutorial.TutorialOpenMain.OpenType.MultiRobby, () =>
                                                {
                                                    // The nested coroutine is kept in tutorialCorutine,
                                                    // and because it runs on this component it ends when
                                                    // this object is destroyed.
                                                    tutorialCorutine = StartCoroutine(Tutorial.TutorialOpenMain.StartOperatorNext(Tutorial.TutorialOpenMain.OpenType.MultiRobbySeniki, () =>
                                                                                      {
                                                                                          // マイページを動作させる状態に戻す
                                                                                          this.controller.MyPageActive(true);
                                                                                      }, true, null));
                                                }, true);
    }
}
