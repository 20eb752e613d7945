/*
 * Manages the my-page background panel as a singleton. CreateMyPageBG instantiates the prefab only
 * while no instance exists and puts it on the BackGround layer. Awake adds that layer to the panel
 * camera's culling mask so the camera draws it, and LoadTex sets the ship background texture by
 * ship ID.
 */
using UnityEngine;

public class MyPageBgController : SingletonBase<MyPageBgController>
{
    public const string Group = "my_page_bg";
    public const string Layer = "BackGround";
    public const string MyPageBgPrefabPath = "Assets/Design/MenuUI/MenuFlow/MyPage/Prefab/panel_my_page_bg.prefab";

    [SerializeField]
    UITexture bgTex;

    [SerializeField]
    Camera bgCamera;
    protected override void OnSingletonAwake()
    {
        bgCamera.cullingMask |= (1 << LayerMask.NameToLayer(MyPageBgController.Layer));
    }

    protected override void OnSingletonDestroy()
    {
        base.OnSingletonDestroy();
    }

    public static void CreateMyPageBG()
    {
        
        if (MyPageBgController.Instance == null)
        {
            GameObject g = UIManager.InstantiatePanel(MyPageBgController.MyPageBgPrefabPath, MyPageBgController.Group);
            NGUITools.SetLayer(g, LayerMask.NameToLayer(MyPageBgController.Layer));
        }
    }



    public void DestoryMyPageBG()
    {
        // Clearing the UI group removes the panel created by CreateMyPageBG.
        UIManager.ClearGroup(MyPageBgController.Group);
    }

    public void LoadTex(int shipID)
    {
        if (MyPageBgController.Instance == null)
        {
            MyPageBgController.CreateMyPageBG();
        }
        TextureLoader.SetID(this.bgTex, TextureUtil.Path.SHIP_BACK, shipID);
    }
}
