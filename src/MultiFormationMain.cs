/*
 * Builds the multiplayer team formation screen once a party list response and a refreshed card
 * list are both ready. The BuildScene coroutine, started on awake, waits for the SceneManager and
 * for the connection flag, then creates the view panel and a controller component and fades the
 * screen in. SendCompleteConnect sets that flag, and only when the card list update succeeds.
 * After the fade, two tutorial steps run in sequence, and the back key is ignored until the second
 * one completes. OnSingletonDestroy stops the build coroutine, any running tutorial coroutine and
 * the panels of the UI group.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//チーム表示画面
public class MultiFormationMain : SingletonBase<MultiFormationMain>
{
	/// <summary>
	/// UI group that owns the instantiated panel; OnSingletonDestroy clears the whole group through
	/// it.
	/// </summary>
	public const string Group = "multi_formation";
	public const string PrefabPath = "Assets/Design/MenuUI/MenuFlow/Multi/MultiFormation/Prefab/panel_multi_formation.prefab";

	// ランチャーから呼ばれた
	public bool IsFromLauncher { get; private set; } = false;

	/// <summary>
	/// Polled by BuildScene and set only from the UpdateCardList success callback.
	/// </summary>
	private bool isCompleteConnect = false;
	private MultiFormationController controller;
	/// <summary>
	/// Captured in SendCompleteConnect before the card list refresh, then handed to the controller
	/// in BuildScene.
	/// </summary>
	private GameMultiBattlePartyListResponse response;
    /// <summary>
    /// Becomes true only when the second tutorial step finishes, and gates the back key in
    /// SendMessageBack.
    /// </summary>
    private bool initialize;
    /// <summary>
    /// Kept so OnSingletonDestroy can stop a tutorial step still running when the screen is
    /// destroyed.
    /// </summary>
    private Coroutine tutorialCoroutine = null;

    private MultiFormationView view;

    //初回起動時処理
    protected override void OnSingletonAwake()
	{
        this.tutorialCoroutine = null;
        // Started by name so the matching StopCoroutine("BuildScene") in OnSingletonDestroy can
        // stop it.
        StartCoroutine("BuildScene");
	}

	//破棄時処理
	protected override void OnSingletonDestroy()
	{
		StopCoroutine("BuildScene");
        UIManager.ClearGroup(Group);
        if (this.tutorialCoroutine != null)
        {
            StopCoroutine(tutorialCoroutine);
            this.tutorialCoroutine = null;
        }
    }

    public void OpenCardDetailExitDialog(Action nextAction)
	{
        // Before BuildScene has created the controller, there is no dialog to show, so nextAction
        // runs at once.
        if (this.controller != null) this.controller.OpenCardDetailExitDialog(nextAction);
        else if (nextAction != null) nextAction();
	}

    public bool IsChangedFormation()
    {
        // Reports false while the view does not exist yet.
        return this.view != null && this.view.IsChangedFormation();
    }

    public void RedrawCurrentTeam()
    {
        if (this.view != null) this.view.RedrawCurrentTeam();
    }

	//Fadein完了時に呼び出されるメッセージ
	private void SendCompleteFadein()
	{

	}

	//通信完了時に呼び出されるメッセージ
	private void SendCompleteConnect()
	{
		this.response = ConnectManager.Response<GameMultiBattlePartyListResponse>();

        // If the update reports failure, isCompleteConnect stays false and BuildScene keeps
        // waiting at its connection loop.
        UserInfo.Inst.UpdateCardList((bool success) =>
        {
            if (success)
            {
                this.isCompleteConnect = true;
            }
        });
	}

	//アセットバンドルダウンロード完了時に呼び出されるメッセージ
	private void SendCompleteAssetBundle()
	{

	}

	//Fadeout完了時に呼び出されるメッセージ
	private void SendCompleteFadeout()
	{

	}

	//戻るキー押下時に呼び出されるメッセージ
	private void SendMessageBack()
	{
        // Back presses during the build or the tutorial are dropped, because initialize is still
        // false then.
        if (!this.initialize) return;
        this.BackAction();
    }

    private void BackAction()
    {
        SeManager.PlaySE(SECommonDef.BUTTON_OK);
        SceneManager.BackScene();
    }

    //画面を構築する
    private IEnumerator BuildScene()
	{
        //SceneManagerが準備完了するまで待つ
        while (SceneManager.Instance == null)
			yield return null;

		//Fadeをブラックで表示
		Fade.SetColor(Color.black);

        //通信完了まで待つ
        while (isCompleteConnect == false)
            yield return null;

        //引数取得
        MultiBattleInfo.MultiBattleData multiBattleData = null;
        // Args may be null, and an entry of another type becomes null through the as cast; the
        // controller then receives a null battle data.
        if (SceneManager.CurrentScene.args != null)
        {
            object data = null;
            if (SceneManager.CurrentScene.args.TryGetValue("MultiBattleData", out data))
                multiBattleData = data as MultiBattleInfo.MultiBattleData;
        }

        //プレハブからロード
        this.view = UIManager.InstantiatePanel(PrefabPath, Group).GetComponent<MultiFormationView>();
		// The controller is attached to this singleton's GameObject and needs the view, the battle
		// data and the stored response before it can work.
		this.controller = gameObject.AddComponent<MultiFormationController>();
        this.controller.SetUp(this.view, multiBattleData, this.response);

        // The battle data entry is removed once the controller holds it, so this args dictionary
        // no longer carries it.
        if (SceneManager.CurrentScene.args != null)
            SceneManager.CurrentScene.args.Remove("MultiBattleData");

		//Fadeを消す
		Fade.Start(Color.clear);

        //Fade待ち
        yield return new WaitForSeconds(1.0f);

        //from_launcher
        object fromLauncherData = null;
        // The stored value must be a boxed bool, or the cast throws.
        if (SceneManager.CurrentScene.args != null && SceneManager.CurrentScene.args.TryGetValue("from_launcher", out fromLauncherData))
            this.IsFromLauncher = (bool)fromLauncherData;

        //チュートリアルを起動する(最初の１度のみ)
        Tutorial.TutorialOpenMain.StartOperator(Tutorial.TutorialOpenMain.OpenType.MultiUnit, () =>
        {
            // The second tutorial step starts only from the first step's completion callback, and
            // its coroutine is kept for stopping on destroy.
            this.tutorialCoroutine = StartCoroutine(Tutorial.TutorialOpenMain.StartOperatorNext(Tutorial.TutorialOpenMain.OpenType.ArenaCaptainSkill, null, true, () =>
            {
                // Setting the flag here unlocks the back key and clears the stored coroutine
                // handle.
                this.initialize = true;
                this.tutorialCoroutine = null;
            }));
        }, true);
    }
}
