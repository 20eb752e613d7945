/*
 * Shows one formation slot made of a unit icon and a support icon. The slot can be filled from one
 * of three data sources: a friend entry, a unit with an optional support, or a party plus a slot
 * number. Every SetIconData overload first calls ResetIcon, which hides both icons and both detail
 * buttons and clears their handlers. It then activates and initialises only the icons its data
 * supplies, and wires each detail button to that icon's TouchIconShowDetail_cb. A slot with no
 * data therefore ends up blank, and no handler survives from an earlier fill.
 */
using UnityEngine;
using System;


/// <summary>
/// 戦隊表 選択アイコン制御
/// キャラとサポートを制御する
/// </summary>
public class BattleFormationIconMixedUnit : MonoBehaviour
{
	/// <summary>
	/// ユニットアイコン
	/// </summary>
	public IconBaseV2 m_iconUnit;
	/// <summary>
	/// ユニットサポートアイコン
	/// </summary>
	public IconBaseMixedUnit m_supportUnit;

	/// <summary>
	/// ユニット詳細ボタン
	/// </summary>
	public UIEventListener m_btnUnitDetail;
	/// <summary>
	/// サポート詳細ボタン
	/// </summary>
	public UIEventListener m_btnUnitSupport;

	protected virtual void Awake()
	{

	}

    protected virtual void Start()
    {
        Init();
    }

	protected virtual void Update()
	{

	}

	protected virtual void OnDestroy()
	{

	}

	public void Init()
	{
		NullCheck();
	}

	/// <summary>
	/// アクションアイコンのロード完了時に呼ばれるコールバックを設定
	/// 一部のアクションアイコンのロードタイミングは独自なので必要になる
	/// </summary>
	public void SetActionIconLoadFinish( Action on_2d_load_finish )
    {
		// Each icon is checked on its own, so the callback still reaches the support icon when no
		// unit icon is assigned; the same delegate is handed to both.
		if( m_iconUnit != null )
		{
			m_iconUnit.SetActionIconLoadFinish( on_2d_load_finish );
		}
		if( m_supportUnit != null )
		{
			m_supportUnit.SetActionIconLoadFinish( on_2d_load_finish );
		}
    }

	/// <summary>
	/// 友達データから制御するパターン
	/// </summary>
	/// <param name="friend_team"></param>
	public void SetIconData( SSvFriendList friend_team )
	{
		ResetIcon();

		//ユニット
		if( 0 < friend_team.l_bid )
		{
			// A base id of zero or below means the friend has no unit here, so the icon stays
			// hidden from ResetIcon.
			m_iconUnit.gameObject.SetActive( true );
			// The final argument is true only when pc_personalize_id equals l_bid; -1L and the
			// false flags are fixed values for friend entries.
			m_iconUnit.Init( friend_team.l_bid,
				friend_team.user_id,
				friend_team.l_uid,
				( byte )friend_team.lb,
				friend_team.fcb,
				false,
				friend_team.p_chip_bid,
                -1L,
                false,
                friend_team.skl_omega,
                friend_team.skl_xomega,
                friend_team.pc_personalize_id == friend_team.l_bid
                );

			SetUnitDetailBtnDelegate( this.m_iconUnit.TouchIconShowDetail_cb );
		}
		//サポート
		if( 0 < friend_team.sup_bid )
		{
			m_supportUnit.gameObject.SetActive( true );
			// Support icons from a friend entry get the friend's user id and sup_uid; the
			// remaining arguments are fixed zeros, false and null.
			m_supportUnit.Init( friend_team.sup_bid, friend_team.user_id, friend_team.sup_uid, 0, 0, false, null, false, false );

			SetSupportDetailBtnDelegate( this.m_supportUnit.TouchIconShowDetail_cb );
		}
	}
	/// <summary>
	/// 別ユニットサポートから制御するパターン
	/// </summary>
	/// <param name="unit_data"></param>
	/// <param name="support_data"></param>
	public void SetIconData( SSvUnit unit_data, SSvSupport support_data=null, bool is_sp_guest=false )
	{
		ResetIcon();

		//ユニット
		if( unit_data != null )
		{
			m_iconUnit.gameObject.SetActive( true );
            // is_sp_guest defaults to false, so callers that omit it clear any guest UI left on
            // this reused icon by an earlier fill.
            m_iconUnit.SetEnableSPGuestUI(is_sp_guest);
			m_iconUnit.Init( unit_data, -1, false );

			SetUnitDetailBtnDelegate( this.m_iconUnit.TouchIconShowDetail_cb );
		}
		//サポート
		if( support_data != null )
		{
			m_supportUnit.gameObject.SetActive( true );
			// Only support_data.bid is used; the user and unit ids are passed as zero, unlike the
			// friend and party overloads.
			m_supportUnit.Init( support_data.bid, 0, 0, 0, 0, false, null, false, false );

			SetSupportDetailBtnDelegate( this.m_supportUnit.TouchIconShowDetail_cb );
		}
	}

	/// <summary>
	/// ユニットパーティデータと番号から制御するパターン
	/// </summary>
	/// <param name="unit_party"></param>
	/// <param name="unit_no"></param>
	public void SetIconData( SSvUnitParty unit_party, int unit_no )
	{
		ResetIcon();

		// unit_no 0 to 5 maps to unit position unit_no+1 and support position unit_no+7, so slot 2
		// looks for unit posi 3 and support posi 9; any other number leaves both at -1 and nothing
		// is shown.
		int unit_posi = -1;
		int sup_posi = -1;
		switch( unit_no )
		{
		case 0:	unit_posi = 1;	sup_posi = 7;	break;
		case 1:	unit_posi = 2;	sup_posi = 8;	break;
		case 2:	unit_posi = 3;	sup_posi = 9;	break;
		case 3:	unit_posi = 4;	sup_posi = 10;	break;
		case 4:	unit_posi = 5;	sup_posi = 11;	break;
		case 5:	unit_posi = 6;	sup_posi = 12;	break;
		default:	break;
		}

		if( unit_party != null )
		{
			//ユニット
			if( unit_posi > -1 )
			{
				if( unit_party.unit != null )
				{
					// Every entry at the wanted position is initialised in turn, so if several
					// share a position the last one wins.
					for( int i = 0; i < unit_party.unit.Length; i++ )
					{
						if( unit_party.unit[i].posi == unit_posi )
						{
							m_iconUnit.gameObject.SetActive( true );
							m_iconUnit.Init( unit_party.unit[i], -1, false );

							SetUnitDetailBtnDelegate( this.m_iconUnit.TouchIconShowDetail_cb );
						}
					}
				}
			}
			//サポート
			if( unit_party.sup != null )
			{
				for( int i = 0; i < unit_party.sup.Length; i++ )
				{
					if( sup_posi > -1 )
					{
						if( unit_party.sup[i].posi == sup_posi )
						{
							m_supportUnit.gameObject.SetActive( true );
							// The user id argument is -1 here, whereas the friend overload passes
							// the friend's user id.
							m_supportUnit.Init( unit_party.sup[i].bid, -1, unit_party.sup[i].uid, 0, 0, false, null, false, false );

							SetSupportDetailBtnDelegate( this.m_supportUnit.TouchIconShowDetail_cb );
						}
					}
				}
			}
		}
	}

	private void NullCheck()
	{
		if( m_iconUnit == null )
		{
		}
		if( m_supportUnit == null )
		{
		}
	}

	/// <summary>
	/// Both icon references are dereferenced directly, so every SetIconData overload requires both
	/// to be assigned.
	/// </summary>
	private void ResetIcon()
	{
		m_iconUnit.gameObject.SetActive( false );
		m_supportUnit.gameObject.SetActive( false );

		SetUnitDetailBtnDelegate( null );
		SetSupportDetailBtnDelegate( null );
	}

	private void SetUnitDetailBtnDelegate( UIEventListener.VoidDelegate on_click )
	{
		if( m_btnUnitDetail != null )
		{
			// The button is visible exactly when it has a handler, so passing null both hides it
			// and clears its click target.
			m_btnUnitDetail.gameObject.SetActive( ( on_click != null ) );

			m_btnUnitDetail.onClick = on_click;
		}
	}
	/// <summary>
	/// Applies the same visible-only-with-handler rule to the support detail button.
	/// </summary>
	private void SetSupportDetailBtnDelegate( UIEventListener.VoidDelegate on_click )
	{
		if( m_btnUnitSupport != null )
		{
			m_btnUnitSupport.gameObject.SetActive( ( on_click != null ) );

			m_btnUnitSupport.onClick = on_click;
		}
	}
}
