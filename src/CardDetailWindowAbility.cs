using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Unit card: window listing the unit's arena abilities, either the V abilities (skl_u1-4) or the
/// EX abilities of its arena parameters (ex_ability_1-4). Each row shows the ability's icon, name
/// and detail; a locked one is greyed. Built like CardDetailWindowShipAction.
/// </summary>
public class CardDetailWindowAbility
		: SingletonBase<CardDetailWindowAbility>
{
	private const string Group = "ability_window";

	public enum ABILITY_DETAIL_WINDOW_MODE
	{
		V_ABILITY,
		EX_ABILITY,
	}

	[SerializeField] WindowBase				winBase;
	[SerializeField] UILabel				title;
	[SerializeField] List<UITexture>		rowIcons;
	[SerializeField] List<UILabel>			rowNames;
	[SerializeField] List<UILabel>			rowDetails;
	[SerializeField] List<UILabel>			rowUnlocks;
	[SerializeField] UIEventListener		questButton;

	private static void OnClickClose( WindowBase win )
	{
		if( CardDetailWindowAbility.Instance != null ){
			CardDetailWindowAbility.Instance.Close();
		}
	}

	private void Close()
	{
		UIManager.ClearGroup( Group );
	}

	/// <summary>
	/// Opens the window for the unit. The quest button, shown to the card's owner when action_quest
	/// is given, hands it a way to close this window. show_unlock_lv shows each locked ability's
	/// limit break count needed.
	/// </summary>
	public static CardDetailWindowAbility CreateWindow( SSvUnit unit, int lv, Action<Action> action_quest, ABILITY_DETAIL_WINDOW_MODE mode, string title_text, bool is_user_card, bool show_unlock_lv )
	{
		UIManager.BeginGroup( Group );
		CardDetailWindowAbility window =
				UIManager.InstantiatePanel(
					"Assets/Design/MenuUI/Card/Prefab/UnitCardDetail/panel_window_card_detail_ability.prefab",
					string.Empty
				).GetComponent<CardDetailWindowAbility>();
		UIManager.EndGroup();

		window.winBase.ClosedDelegate = CardDetailWindowAbility.OnClickClose;
		window.Open( unit, action_quest, mode, title_text, is_user_card, show_unlock_lv );
		return window;
	}

	private void Open( SSvUnit unit, Action<Action> action_quest, ABILITY_DETAIL_WINDOW_MODE mode, string title_text, bool is_user_card, bool show_unlock_lv )
	{
		this.title.text = title_text;

		int[] ids = new int[4];
		bool[] unlocked = new bool[4];
		int[] unlock_limit = new int[4];
		SSvUnitBaseData data = DataContext.GetUnitBaseData( unit.bid );
		if( mode == ABILITY_DETAIL_WINDOW_MODE.V_ABILITY ){
			if( data != null ){
				ids = new int[]{ data.skl_u1, data.skl_u2, data.skl_u3, data.skl_u4 };
				unlocked = new bool[]{
					data.skl_u1f + unit.u1_flg > 0, data.skl_u2f + unit.u2_flg > 0,
					data.skl_u3f + unit.u3_flg > 0, data.skl_u4f + unit.u4_flg > 0 };
			}
		} else {
			var param = DataContext.GetArenaUnitParam( unit.bid );
			if( param != null ){
				ids = new int[]{ param.ex_ability_1, param.ex_ability_2, param.ex_ability_3, param.ex_ability_4 };
				unlock_limit = new int[]{ param.ex_limit_1, param.ex_limit_2, param.ex_limit_3, param.ex_limit_4 };
				for( int i = 0; i < 4; i++ ){
					unlocked[i] = unit.limit >= unlock_limit[i];
				}
			}
		}

		for( int i = 0; i < this.rowNames.Count; i++ ){
			SSvSkillUnitBaseData skill = i < ids.Length && ids[i] > 0 ? DataContext.GetSkillUnitArenaBaseData( ids[i] ) : null;
			this.rowNames[i].transform.parent.gameObject.SetActive( skill != null );
			if( skill == null ){
				continue;
			}
			this.rowNames[i].text = skill.name;
			Color color = unlocked[i] ? Color.white : new Color( 0.5f, 0.5f, 0.5f, 1.0f );
			this.rowNames[i].color = color;
			if( i < this.rowDetails.Count ){
				this.rowDetails[i].text = skill.detail;
			}
			if( i < this.rowIcons.Count ){
				TextureLoader.SetBasename( this.rowIcons[i], TextureUtil.Path.ABILITY_ICON, skill.icon );
				this.rowIcons[i].color = color;
			}
			if( i < this.rowUnlocks.Count ){
				this.rowUnlocks[i].gameObject.SetActive( show_unlock_lv && !unlocked[i] && unlock_limit[i] > 0 );
				this.rowUnlocks[i].text = unlock_limit[i].ToString();
			}
		}

		this.questButton.gameObject.SetActive( is_user_card && action_quest != null );
		this.questButton.onClick = delegate( GameObject go ){
			if( action_quest != null ){
				action_quest( () => this.winBase.Close( SECommonDef.NONE, true ) );
			}
		};

		this.winBase.Open( SECommonDef.NONE, true );
	}
}
