/*
 * Shows one tradeable item and its material cost. Awake creates the item view prefab under the
 * container root and keeps its VPartsItemView. Start then wires the trade button and puts that
 * view into its normal state with its own button off. Draw fills the four required-material labels
 * and marks in red each one the user cannot cover. It sets the shortage icon from that check and
 * passes the data on to the item view. A click on the trade button calls the requester that Draw
 * stored.
 */
using UnityEngine;
using Heaven;

//! V武装トレードアイテム(シーン間でのデータ渡し兼ねる)
public class TraderVPartsItem : MonoBehaviour
{
    /// <summary>
    /// Set in Awake from the instantiated prefab. Start and Draw use it without a null check in
    /// Draw, so Draw must not be called before this object's Awake has run.
    /// </summary>
    private VPartsItemView vpartsContainer = null;

    [SerializeField]
    private GameObject objVpartsResource;

	[SerializeField]
	private Transform rootVpartsContainer;
	
    //! ヴィパーツトレードボタン
    public UIEventListener btnTrade = null;

    //! 必要素材1
	public UILabel m_txt_RequireMat1;
    //! 必要素材2
	public UILabel m_txt_RequireMat2;
    //! 必要素材3
	public UILabel m_txt_RequireMat3;
    //! 必要素材4
	public UILabel m_txt_RequireMat4;
    //! 新規取得表示
    public GameObject m_icon_new;
    //! 素材不足表示
    public GameObject m_icon_shortage;

	/// <summary>
	/// Replaced by Draw only when the item's master id is positive. For a non-positive id, the
	/// requester from an earlier Draw stays and a click still calls it.
	/// </summary>
	private System.Action m_requester;

	// Use this for initialization
	protected void Start () 
	{
        // The clicked object is ignored; every click goes through OnBtnClick, which skips the call
        // while no requester has been stored.
        btnTrade.onClick = (GameObject go) =>{ OnBtnClick(); };

        if (vpartsContainer != null)
        {
            vpartsContainer.SetBtnEnable(false);
            vpartsContainer.State = VPartsItemView.STATE.NORMAL;
        }
	}

    /// <summary>
    /// Unity runs Awake before Start, so vpartsContainer already exists when Start disables its
    /// button and sets its state.
    /// </summary>
    private void Awake()
    {
        //Vparts.
        GameObject attach_object = GameObject.Instantiate(objVpartsResource) as GameObject;
        // Assigning the parent keeps the world transform, so the local position, rotation and
        // scale are reset to place the view exactly at the container root.
        attach_object.transform.parent = rootVpartsContainer;
        attach_object.transform.localPosition = Vector3.zero;
        attach_object.transform.localRotation = Quaternion.identity;
        attach_object.transform.localScale = Vector3.one;


        //V武装スクリプトにコンポーネント参照
        vpartsContainer = attach_object.GetComponent<VPartsItemView>();
    }

	// Update is called once per frame
	void Update () 
	{

	}

    //! 強制的に破棄イベントができた時などに発行
    void OnDestroy()
    {

    }

	/// <summary>
	/// 描画
	/// </summary>
	/// <param name="item_data">V武装に必要な情報</param>
	/// <param name="requester">要求</param>
	public void Draw(TraderVPartsItemData item_data, System.Action requester)
    {
        //マスターデータ情報の記録
        if (item_data.vpartsInfo.id > 0)
        {
            m_requester = requester;
        }

        m_icon_new.SetActive(item_data.isDispNew);

        // 素材系のラベル色チェック
        bool shortage = false;

        m_txt_RequireMat1.text = item_data.vpartsInfo.ma.ToString();
        // The comparison is strict, so holding exactly the required amount is not a shortage. For
        // example, with ma = 5 and MaterialAlpha = 3 the label becomes "[FF0000]5[-]", which is
        // NGUI colour markup for red text, and shortage becomes true.
        if (item_data.vpartsInfo.ma > UserInfo.Inst.MaterialAlpha)
        {
            shortage = true;
            m_txt_RequireMat1.text = "[FF0000]" + m_txt_RequireMat1.text + "[-]";
        }

		m_txt_RequireMat2.text = item_data.vpartsInfo.mb.ToString();
		if (item_data.vpartsInfo.mb > UserInfo.Inst.MaterialBeta)
		{	
			shortage = true;
			m_txt_RequireMat2.text = "[FF0000]" + m_txt_RequireMat2.text + "[-]";			
		}

		m_txt_RequireMat3.text = item_data.vpartsInfo.mc.ToString();
		if (item_data.vpartsInfo.mc > UserInfo.Inst.MaterialGamma)
		{	
			shortage = true;
			m_txt_RequireMat3.text = "[FF0000]" + m_txt_RequireMat3.text + "[-]";
		}

		m_txt_RequireMat4.text = item_data.vpartsInfo.md.ToString();
		if (item_data.vpartsInfo.md > UserInfo.Inst.MaterialDelta)
		{	
			shortage = true;
			m_txt_RequireMat4.text = "[FF0000]" + m_txt_RequireMat4.text + "[-]";
		}

        // The icon shows if any one of the four materials is short, because each check can only
        // set the flag to true, never back to false.
        m_icon_shortage.SetActive(shortage);

        //V武装表示
        vpartsContainer.Draw(item_data);	
	}

	private void OnBtnClick()
	{
		if (m_requester != null)
		{
			m_requester();
		}
	}

    private void SetBtnEnable(bool is_enable)
    {
        // Two steps change the button's state. Turning off the collider stops touches from
        // reaching the button, and the UIButton state changes its look; either component may be
        // missing, and then that step is skipped.
        BoxCollider collider = btnTrade.GetComponent<BoxCollider>();
        if (collider != null)
        {
            collider.enabled = is_enable;
        }

        UIButton button = btnTrade.GetComponent<UIButton>();
        if (button != null)
        {
            button.state = (is_enable == true ) ? UIButtonColor.State.Normal : UIButtonColor.State.Disabled;
        }
    }
}
