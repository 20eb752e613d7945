/// <summary>
/// Scales and dims a carousel banner by its horizontal distance from its parent's centre, moves it
/// to a target transform, and can attach a card icon over it. Update reapplies the scale every
/// frame, so the banner keeps resizing while it moves. It then runs m_proc, whose step TransformTo
/// sets to poll the ObjectTransformer until it stops and then fire the stored callback once.
/// </summary>
public class GashaMenuBannerItem : UnityEngine.MonoBehaviour
{

	[UnityEngine.SerializeField] public ObjectTransformer m_trans_ctrl;
	[UnityEngine.SerializeField] public UITexture m_banner_tex;
	[UnityEngine.SerializeField] public UnityEngine.Transform m_icon_parent;
	[UnityEngine.SerializeField] private UnityEngine.GameObject m_obj_icon_prefab;

	System.Action m_on_transform_finish;

	Procedure m_proc = new Procedure();

	const int m_TGT_DISTANCE = 530;
	const float m_FULL_SCALE = 0.97f;
	const float m_TGT_SCALE = 0.55f;
	/// <summary>
	/// Added to the scale to get the grey tint. At full scale the colour is 0.97 + 0.03 = 1
	/// (white), and at target scale it is 0.55 + 0.03 = 0.58, which matches the fixed colours of
	/// the two edge branches.
	/// </summary>
	const float m_COLOR_PLUS = 1f - m_FULL_SCALE;

	private void Update()
	{
		OnUpdateScaleTransform();

		if(m_proc != null) m_proc.Execute();
	}

	private void OnDestroy()
	{
		m_banner_tex = null;
		m_proc = null;
	}

	//---------------------------------------------------
	// アイコン取り付け
	//---------------------------------------------------
	public void AttachCardIcon(int card_bid)
	{
		// Ids of zero or below attach nothing.
		if(card_bid > 0){
			UnityEngine.GameObject wk_icon_obj = SystemFunction.InstantiateRefTransform(m_obj_icon_prefab, m_icon_parent, null);
			if(wk_icon_obj != null){
				var wk_icon_class = wk_icon_obj.GetComponent<IconBaseMixedUnit>();
				if(wk_icon_class != null){
					wk_icon_obj.transform.localScale = new UnityEngine.Vector3(1.5f, 1.5f, 1.0f);
					wk_icon_class.Init(card_bid, -1, 0, 0, 0, false, null, true);
					// Setting the icon 5 above the banner texture's depth draws it on top of the
					// banner.
					wk_icon_class.SetIconDepth(m_banner_tex.depth + 5);
				}else{
					// An instance without IconBaseMixedUnit is destroyed at once rather than left
					// as an empty child.
					UnityEngine.Object.DestroyImmediate(wk_icon_obj);
				}
			}
		}
	}

	public void TransformTo(UnityEngine.Transform tgt_pos, System.Action on_finish)
	{
		if(tgt_pos != null){
			// The scale is applied before the move starts, so the banner matches its current
			// position on this frame. A null target does nothing, and on_finish is then never
			// called.
			OnUpdateScaleTransform();
			m_trans_ctrl.m_trans_target = tgt_pos;
			m_trans_ctrl.InitState();
			m_trans_ctrl.TransformToTarget_cb(true);

			m_on_transform_finish = on_finish;
			// From here each Update runs OnUpdateWaitTransformEnd until the transformer reports
			// that it has stopped.
			m_proc.Func = OnUpdateWaitTransformEnd;
		}
	}

	public void UpdateScale()
	{
		OnUpdateScaleTransform();
	}

	public bool IsMoving()
	{
		return m_trans_ctrl.IsTransforming();
	}

	void OnUpdateScaleTransform()
	{
		if(this.transform != null){
			float wk_distance = UnityEngine.Mathf.Abs(this.transform.localPosition.x);
			if(wk_distance < 1f){
				//マックススケール
				this.transform.localScale = new UnityEngine.Vector3(m_FULL_SCALE, m_FULL_SCALE, 1.0f);
				m_banner_tex.color = new UnityEngine.Color(1f, 1f, 1f);
			}else if(wk_distance >= m_TGT_DISTANCE){
				//ミニマムスケール
				this.transform.localScale = new UnityEngine.Vector3(m_TGT_SCALE, m_TGT_SCALE, 1.0f);
				m_banner_tex.color = new UnityEngine.Color(0.58f, 0.58f, 0.58f);
			}else{
				//マックス～ミニマムの間
				float wk_scale = ((m_FULL_SCALE - m_TGT_SCALE) * (m_TGT_DISTANCE - wk_distance) / m_TGT_DISTANCE) + m_TGT_SCALE;
				this.transform.localScale = new UnityEngine.Vector3(wk_scale, wk_scale, 1.0f);
				m_banner_tex.color = new UnityEngine.Color(wk_scale + m_COLOR_PLUS, wk_scale + m_COLOR_PLUS, wk_scale + m_COLOR_PLUS);
			}
		}
	}

	void OnUpdateWaitTransformEnd()
	{
		if(m_trans_ctrl.IsTransforming() == false){
			// The callback is cleared before it runs so it fires only once per TransformTo.
			System.Action wk_on_finish = m_on_transform_finish;
			m_on_transform_finish = null;
			if(m_proc != null){
				m_proc.Func = null;
			}
			// Func is already cleared, so a callback that calls TransformTo again keeps its new
			// polling step.
			if(wk_on_finish != null){
				wk_on_finish();
			}
		}
	}

}
