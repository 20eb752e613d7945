using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Unit card: window listing the unit's finishers or minds (special effects) to choose from.
/// Each row shows a skill's name and level; tapping a row closes the window and reports the
/// chosen skill's ID and level. Built like CardDetailWindowShipAction.
/// </summary>
public class CardDetailWindowPanelSkill
		: SingletonBase<CardDetailWindowPanelSkill>
{
	private const string Group = "panelskill_window";

	[SerializeField] WindowBase				winBase;
	[SerializeField] List<UIEventListener>	rowButtons;
	[SerializeField] List<UILabel>			rowNames;
	[SerializeField] List<UILabel>			rowLvs;

	private static void OnClickClose( WindowBase win )
	{
		if( CardDetailWindowPanelSkill.Instance != null ){
			CardDetailWindowPanelSkill.Instance.Close();
		}
	}

	private void Close()
	{
		UIManager.ClearGroup( Group );
	}

	public static CardDetailWindowPanelSkill CreateWindow()
	{
		UIManager.BeginGroup( Group );
		CardDetailWindowPanelSkill window =
				UIManager.InstantiatePanel(
					"Assets/Design/MenuUI/Card/Prefab/UnitCardDetail/panel_window_card_detail_skill.prefab",
					string.Empty
				).GetComponent<CardDetailWindowPanelSkill>();
		UIManager.EndGroup();

		window.winBase.ClosedDelegate = CardDetailWindowPanelSkill.OnClickClose;
		return window;
	}

	/// <summary>
	/// The unit's finishers (skl_f1-3). Only the card's owner (is_user_card) may choose one.
	/// </summary>
	public void OpenFinisher( bool is_user_card, SSvUnit unit, bool isMix, Action<int, int> on_select )
	{
		SSvUnitBaseData data = unit != null ? DataContext.GetUnitBaseData( unit.bid ) : null;
		var ids = new List<int>();
		if( data != null ){
			ids.AddRange( new int[]{ data.skl_f1, data.skl_f2, data.skl_f3 } );
		}
		this.OpenWindow( is_user_card, ids,
			id => { var skill = DataContext.GetSkillFinisherBaseData( id ); return skill != null ? skill.name : string.Empty; },
			id => unit.GetFinishLv( data, id, isMix ),
			on_select );
	}

	/// <summary>
	/// The unit's minds (skl_m1-3) and, with isMix, the fitted pilot chip's (m_skill_id1-3).
	/// </summary>
	public void OpenMind( bool is_user_card, SSvUnit unit, bool isMix, Action<int, int> on_select )
	{
		SSvUnitBaseData data = unit != null ? DataContext.GetUnitBaseData( unit.bid ) : null;
		var ids = new List<int>();
		if( data != null ){
			ids.AddRange( new int[]{ data.skl_m1, data.skl_m2, data.skl_m3 } );
			SSvPilotChipBaseData chip = isMix ? DataContext.GetPilotChipBaseData( unit.p_chip_bid ) : null;
			if( chip != null ){
				ids.AddRange( new int[]{ chip.m_skill_id1, chip.m_skill_id2, chip.m_skill_id3 } );
			}
		}
		this.OpenWindow( is_user_card, ids,
			id => { var skill = DataContext.GetSkillMindBaseData( id ); return skill != null ? skill.name : string.Empty; },
			id => unit.GetMindLv( data, id, isMix ),
			on_select );
	}

	/// <summary>
	/// One row for each ID above 0, as many as there are rows; with none the window closes at once.
	/// </summary>
	private void OpenWindow( bool is_user_card, List<int> ids, Func<int, string> get_name, Func<int, int> get_lv, Action<int, int> on_select )
	{
		int row = 0;
		foreach( int id in ids ){
			if( id <= 0 || row >= this.rowButtons.Count ){
				continue;
			}
			int skill_id = id;
			int skill_lv = get_lv( id );
			this.rowButtons[row].gameObject.SetActive( true );
			if( row < this.rowNames.Count ){
				this.rowNames[row].text = get_name( id );
			}
			if( row < this.rowLvs.Count ){
				this.rowLvs[row].text = skill_lv.ToString();
			}
			this.rowButtons[row].onClick = delegate( GameObject go ){
				if( !is_user_card ){
					return;
				}
				if( on_select != null ){
					on_select( skill_id, skill_lv );
				}
				this.winBase.Close( SECommonDef.BUTTON_OK, true );
			};
			row++;
		}
		for( int i = row; i < this.rowButtons.Count; i++ ){
			this.rowButtons[i].gameObject.SetActive( false );
		}

		if( row < 1 ){
			this.winBase.Close( SECommonDef.NONE, true );
			return;
		}
		this.winBase.Open( SECommonDef.NONE, true );
	}
}
