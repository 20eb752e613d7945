/*
 * Creates the my-page banner panel under the "MyPageBanner" UI group, fills its grid with one
 * banner per data entry and letterboxes its camera to a fixed 1.775 aspect. Clear removes the
 * whole group, whose name is the same as MyPageScrollBanner's group, so either Clear removes both
 * panels.
 */
using System.Collections.Generic;
using UnityEngine;

public class MyPageBanner : MonoBehaviour
{
    private const string path = "Assets/Design/MenuUI/MenuFlow/MyPage/Prefab/my_page_banner.prefab";  // Path to the banner prefab
    private const string group = "MyPageBanner";
    private const string layer = "mypage_banner";  // Layer for the banner
    [SerializeField]
    private UITexture bigBannerTex;  // UI texture for the big banner
    [SerializeField]
    private Camera bannerCamera;  // Camera for the banner
    [SerializeField]
    private GameObject bannerPrefab;  // Prefab for the banner
    [SerializeField]
    private NGUIGrid grid;  // NGUI grid
	
	//カメラのアスペクト調整
	private void Awake()
	{
		Rect rect = new Rect(0f, 0f, 1f, 1f);
		
		float crrentRatio = 1.775f;
		float ratio = (float) Screen.width / (float) Screen.height;
		
		// option compares the screen to 1.775: wider screens get side bars, narrower ones get top
		// and bottom bars. For example, 2436x1125 gives ratio 2.165, option 1.22, width 0.82 and x
		// 0.09, while 1024x768 gives option 0.751, height 0.751 and y 0.124.
		float option = ratio / crrentRatio;
		if(option > 1f)
		{
			float width = 1f / option;
			rect.x = (1f - width) * 0.5f;
			rect.width = width;
		}else if(option < 1f)
		{
			float height = option;
			rect.y = (1f - height) * 0.5f;
			rect.height = height;
		}
		bannerCamera.rect = rect;
	}
	
	public static void Setup(List<SSvBannerBaseData> datas)
	{
        GameObject baseObj = UIManager.InstantiatePanel(path, group);
        baseObj.SetLayerRecrusively(LayerMask.NameToLayer(layer));
        MyPageBanner banner = baseObj.GetComponent<MyPageBanner>();
        if (banner != null)
        {
            banner.LoadBanner(datas);
        }
	}
	
	
	public static void Clear()
	{
        UIManager.ClearGroup(MyPageBanner.group);
	}
	
	private void LoadBanner(List<SSvBannerBaseData> datas)
	{
		foreach (SSvBannerBaseData data in datas)
        {
            GameObject baseObj = UIManager.InstantiateObj(this.bannerPrefab, null, string.Empty, PanelType.Main);

            this.grid.AddChild(baseObj, false);
            BannerAction.Settup(baseObj, data, true, string.Empty);
        }

        // Repositioning once after all banners are added lays out the grid in one pass.
        this.grid.RePosition();
        
	}
}
