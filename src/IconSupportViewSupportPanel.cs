using UnityEngine;

/// <summary>
/// Support card detail, right-hand panel: rarity, names, cost, support skill and detail text of a
/// support card, and its lock button for the card's owner.
/// </summary>
public class IconSupportViewSupportPanel : IconTransformBase
{
	public UITexture		m_tex_support_rarity;
	public UILabel			m_txt_support_name;
	public UILabel			m_txt_support_nick_name;
	public UILabel			m_txt_support_detail;
	public UILabel			m_txt_support_cost;
	public UILabel			m_txt_support_skill_name;
	public UILabel			m_txt_support_skill_detail;
	public UILabel			m_txt_chara_from_title;
	public CardLockController m_btn_lock;

	protected Procedure m_Proc = new Procedure();

	protected virtual void Awake() { }
	protected virtual void Start() { }
	protected virtual void Update()
	{
		m_Proc.Execute();
	}
	protected virtual void OnDestroy()
	{
		m_Proc = null;
	}

	//////////////////////////////////////////
	/// 基本情報
	//////////////////////////////////////////
	public void UpdatePanelnfo(SSvSupport support_data, bool is_card_owner, bool disable_right_panel = false)
	{
		// "-" first, so invalid data or missing base data shows placeholders rather than the
		// previous card.
		InitDefaultParam();

		if (support_data == null)
		{
			return;
		}
		if (support_data.bid <= 0)
		{
			return;
		}

		SSvSupportBaseData baseData = DataContext.GetSupportBaseData(support_data.bid, false);
		if (baseData != null)
		{
			TextureLoader.SetID(m_tex_support_rarity, TextureUtil.Path.RARE_ICON, baseData.rarity, null, false);

			m_txt_support_name.text = baseData.name;
			m_txt_support_nick_name.text = baseData.nick_name;
			m_txt_support_detail.text = baseData.detail;
			m_txt_support_cost.text = baseData.cost.ToString();

			if (baseData.skl_id > 0)
			{
				SSvSkillSupportBaseData skill = DataContext.GetSkillSupportBaseData(baseData.skl_id);
				if (skill != null)
				{
					m_txt_support_skill_name.text = skill.name;
					m_txt_support_skill_detail.text = skill.detail;
				}
			}

			if (baseData.title != 0)
			{
				SSvMessageTitleBaseData title = DataContext.GetTitleBaseData(baseData.title);
				if (title != null)
				{
					m_txt_chara_from_title.text = title.title;
				}
			}

			// Only the owner's lock button is set up; for others it keeps its state.
			if (is_card_owner)
			{
				m_btn_lock.Init(CardLockController.LOCK_TYPE.CARD, support_data.uid, support_data.is_lock, null);
			}
		}

		if (disable_right_panel)
		{
			gameObject.SetActive(false);
		}
	}

	//////////////////////////////////////////
	/// 細かいところ
	//////////////////////////////////////////
	void InitDefaultParam()
	{
		m_txt_support_name.text = "-";
		m_txt_support_nick_name.text = "-";
		m_txt_support_detail.text = "-";
		m_txt_support_cost.text = "-";
		m_txt_support_skill_name.text = "-";
		m_txt_support_skill_detail.text = "-";
		m_txt_chara_from_title.text = string.Empty;
	}
}
