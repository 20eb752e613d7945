/*
 * Entry point of the collection scene. Awake starts BuildScene, which waits for SceneManager,
 * creates the panel, and then waits until SendCompleteConnect sets the connect flag. It then reads
 * the album response and builds the datamodel and controller from it. On destroy the coroutine is
 * stopped, the UI group is cleared and the launcher is reset.
 */
using UnityEngine;
using System.Collections;

public class CollectionMain : SingletonBase<CollectionMain> {
    public const string Group = "card_collection";
    public const string PrefabPath = "Assets/Design/MenuUI/MenuFlow/Unit/Collection/Prefab/panel_collection.prefab";

    bool isCompleteConnect = false;

    private CollectionController controller = null;
    private CollectionDatamodel datamodel = null;

    protected override void OnSingletonAwake() {
        this.isCompleteConnect = false;
        // Starting the coroutine by name lets OnSingletonDestroy stop it by the same string.
        base.StartCoroutine("BuildScene");
    }

    protected override void OnSingletonDestroy()
    {
        StopCoroutine("BuildScene");
        UIManager.ClearGroup(Group);
        Launcher.Manager.Clear();
    }

    private void SendCompleteFadein() {}
    /// <summary>
    /// Of the SendComplete handlers, only this one has an effect: it releases the wait in
    /// BuildScene.
    /// </summary>
    private void SendCompleteConnect() {
        this.isCompleteConnect = true;
    }
    private void SendCompleteAssetBundle() {}
    private void SendCompleteFadeout() {}

    private void SendMessageBack()
    {
        Heaven.ToolLog.SetLogAction((int)Heaven.ToolLog.ACTION_ID.CARD_COLLECTION_BACK_BUTTON);
        BackAction();
    }

    private void BackAction()
    {
        SeManager.PlaySE(SECommonDef.BUTTON_OK);
        SceneManager.BackScene();
    }

    private IEnumerator BuildScene() {
        while (SingletonBase<SceneManager>.Instance == null) yield return null;

        Heaven.ToolLog.SetLogAction((int)Heaven.ToolLog.ACTION_ID.CARD_COLLECTION_BUILD);

        var view = UIManager.InstantiatePanel(CollectionMain.PrefabPath, CollectionMain.Group).GetComponent<CollectionView>();
        // Set right after instantiation, before the view's Start passes it to the menu bar as the
        // back action.
        view.closeAction = this.BackAction;

        while(this.isCompleteConnect == false) yield return null;

        var res = ConnectManager.Response<GameUserCardAlbumResponse>();

        // With no response, no datamodel or controller is built, but the launcher is still set up
        // below.
        if (res != null) {
            this.datamodel = new CollectionDatamodel(res);

            this.controller = this.gameObject.AddComponent<CollectionController>();
            this.controller.Setup(this.datamodel, view);
        }

        Launcher.Manager.Setup(null);
        Launcher.Manager.SetOpenBtnColliderSize(new Vector3(120.0f, 190.0f), Vector3.zero);
    }
}
