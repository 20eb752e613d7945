/*
 * Holds the party-formation state behind the formation window: ten teams, each with one ship and
 * six slots (four main, two sub) that pair a unit card with a support card. SetData fills the
 * teams from server party records, validates and sets the sortie team, chooses the team in focus,
 * then asks the window caller to redraw. Most getters and setters act only on the focused team.
 * MemoCurrentParty snapshots that team so RevertCurrentParty can restore it and
 * IsCurrentPartyEqualsMemoedParty can detect edits, and SetAutoFormation reads the same snapshot
 * to keep chosen supports. A uid-keyed cache of server unit records rebuilds outgoing party data
 * and tracks equipped parts and pilot chips. FormatData has to run before SetData, because
 * UpdatePartyData indexes the team array without checking it for null.
 */
using UnityEngine;
using System.Collections.Generic;

//部隊編成ウィンドウのデータ管理クラス アウトゲームの表示系ではない
public partial class UserPartyWindowData
{
	//チーム数　部隊編成クラスから参照される
	private const int m_team_max = 10;

	//スロット数　部隊編成クラスから参照される
	private const int m_main_unit_max = 4;
	private const int m_sub_unit_max = 2;
	/// <summary>
	/// Six slots in total. Every unit and support array is sized by this value, and UpdatePartyData
	/// and the exchange methods drop any slot index outside 0 to 5.
	/// </summary>
	private const int m_unit_max = m_main_unit_max + m_sub_unit_max;
	
	//部隊編成データ
	private UserPartyFormation[] m_user_party_list;

	//所持カードデータ 自動編成に使う
	private List<SSvCard> m_user_card_list;

	//編成画面を開く直前のデータ 変更を破棄するのに使う
	private UserPartyFormation m_memo_current_party = new UserPartyFormation();
	
	//戦闘画面配置情報のキャッシュ
	private List<SSvUnit> m_cache_unit = new List<SSvUnit>();
	
	//出撃時に使用する部隊番号
	private int m_main_party = -1;

	//部隊編成画面が現在表示中の部隊番号
	//(現在編成を編集中の部隊ではない、ありえないはずの数値で初期化)
	private int m_current_focus_party = -1;

	//体験参戦機データ ヘルパー機順番機能と合わせて部隊番号とは別格で扱う
	private SSvUnit			m_cached_helper_unit	= null;
	/// <summary>
	/// Both SetHelper overloads clear these caches before the window draws the new helper.
	/// GetUnitCount and GetCurrentFocusPartyUnitBaseIdCount count the cached helper unit on top of
	/// the team's own slots.
	/// </summary>
	private SSvSupport[]	m_cached_helper_support	= null;



	

//--------------------------- private

	//データクラスインスタンス定義
	private UserPartyFormation MakeUserParty()
	{
		// Builds a blank team with no ship, is_data_exist false, and fresh six-length unit and
		// support arrays. Memo and Revert build on this so the snapshot and the live team never
		// share arrays, although they do share the card objects.
		UserPartyFormation n_udata = new UserPartyFormation();
		n_udata.is_data_exist = false;
		n_udata.ship = null;
		n_udata.unit = new SSvCard[m_unit_max];
		n_udata.support = new SSvCard[m_unit_max];
		for(int i=0; i<m_unit_max; i++)
		{
			n_udata.unit[i]			= null;
			n_udata.support[i]		= null;
		}

		return n_udata;
	}


//--------------------------- property

	//部隊編成最大数
	public int TeamMax
	{
		get{ return m_team_max; }
	}

	//編成カード数最大数
	public int UnitMax
	{
		get{ return m_unit_max; }
	}

	//キャッシュされたヘルプデータ
	public SSvUnit CachedHelperUnit
	{
		get{ return m_cached_helper_unit; }
	}
	public SSvSupport[] CachedHelperSupport
	{
		get{ return m_cached_helper_support; }
	}

	//出撃部隊番号
	public int MainParty
	{
		get{ return m_main_party; }
	}

	//現在編成を見ている部隊番号(=編集対象)
	public int CurrenFocusParty
	{
		get{ return m_current_focus_party; }
	}

	//出撃部隊かどうか
	public bool IsCurrenFocusPartyMainParty
	{
		get{
			// Both numbers start at -1, so the first check keeps an unset focus from counting as
			// the sortie team.
			if( m_current_focus_party > -1 && m_current_focus_party == m_main_party ) return true;
			return false;
		}
	}
	
	
	
//--------------------------- public
	
	//部隊データ初期化多段処理
	public void FormatData()
	{
		// Replaces all ten teams and resets the sortie number to -1. The focused team number is
		// left as it was.
		FormatAllDataBlocks();
	}

	//部隊データ参照更新
	public void SetData( SSvUnitParty[] party_data, int main_party_num, int display_party_num, System.Action on_finish = null )
	{
		//受け取り各部隊データ　部隊編成クラスのデータ(所持は別)と同じはず
		foreach( SSvUnitParty data in party_data ) UpdatePartyData( data );
		//出撃部隊番号
		SetMainParty( main_party_num );
		
		//初期表示部隊番号 -1なら出撃部隊を表示
		m_current_focus_party = ( display_party_num == -1 ? main_party_num : display_party_num );
		
		//表示
		DrawCurrentParty();

		// The callback runs after the redraw, so the window already shows the received teams. A
		// display_party_num of -1 focuses main_party_num as it was passed, not the validated
		// m_main_party.
		if( on_finish != null ) on_finish.Invoke();
	}
	//ヘルパー参戦データ更新
	public void SetHelper( SSvFriendList helper_data )
	{
		// Clears both helper caches even when no window instance exists and nothing gets drawn.
		CacheHelperUnit(null);
		CacheHelperSupport(null);
		if( UserPartyWindowCaller.IsInstanceExist() ) UserPartyWindowCaller.GetInstance().DrawHelperCardInfo( helper_data, null );
	}

	//ヘルパー参戦データ更新(SPガチャ不定期)
	public void SetHelper( SSvUnit sp_guest )
	{
		// Same order as the other overload, but the special guest unit goes in as the second
		// argument and the friend data as null.
		CacheHelperUnit(null);
		CacheHelperSupport(null);
		if( UserPartyWindowCaller.IsInstanceExist() ) UserPartyWindowCaller.GetInstance().DrawHelperCardInfo( null, sp_guest );
	}

	
	//ヘルパー機キャッシュ
	public void CacheHelperUnit( SSvUnit unit )
	{
		m_cached_helper_unit = unit;
	}
	public void CacheHelperSupport( SSvSupport[] support )
	{
		m_cached_helper_support = support;
	}
	
	
	//表示内容変更 編集部隊変更
	public void SetCurrentFocusParty( int party_to_focus )
	{
		// Out-of-range requests are ignored and the previous focus stays. The upper bound is the
		// team array's actual length.
		if( m_user_party_list != null && party_to_focus > -1 && party_to_focus < m_user_party_list.Length )
		{
			 m_current_focus_party = party_to_focus;
		}
	}


	//出撃部隊変更
	public void SetMainParty( int party_no )
	{
		// An out-of-range number, for example 10 or -5, clears the sortie team to -1 rather than
		// keeping the old value.
		if( party_no > -1 && party_no < m_team_max ) m_main_party = party_no;
		else m_main_party = -1;
	}
	
	
	
	//編成自動編成コール　側から呼ぶ　編成変更してたら呼んでよさそう
	public void SetAutoFormation( System.Action on_finish = null )
	{
		// Runs immediately when the card list is already loaded, or after UserInfo refreshes it.
		// It places units greedily within the cost budget, fills supports, then picks a ship with
		// the budget that is left.
		System.Action ExecAutoFormation = () =>
		{
			if( m_user_card_list != null )
			{
				//ソートクロージャ群
				System.Comparison<SSvCard> sortCardByCost = ( x, y ) =>
				{
					// Sorts in ascending cost so index 0 is the cheapest pilot card, whose cost
					// gets reserved before units are chosen.
					return x.GetCost() - y.GetCost();
				};

				System.Comparison<SSvCard> sortCardByTotal = ( x, y ) =>
				{
					//総合値→レア度→レベル→HP→ATK→DEF→AGI→ID
					int rtns = 0;
					// Sorts in descending order, since higher values on y give a positive result.
					// Each tie-breaker adds a fixed signed weight. With equal totals, rarity's 64
					// outweighs the other keys combined (32+16+8+4+2+1=63), so y wins on rarity
					// even if it loses on every later key (64-63=1).
					rtns += ( y.total - x.total ) * 100;
					rtns +=	( y.GetRaritySort() - x.GetRaritySort() ) > 0 ? 64: ( y.GetRaritySort() - x.GetRaritySort() ) < 0 ? -64 : 0;
					rtns += ( y.lv - x.lv )									> 0 ? 32: ( y.lv - x.lv )			  < 0 ? -32 : 0;
					rtns += ( y.hp - x.hp )									> 0 ? 16: ( y.hp - x.hp )			  < 0 ? -16 : 0;
					rtns += ( y.atk - x.atk )								> 0 ? 8 : ( y.atk - x.atk )			  < 0 ? -8 : 0;
					rtns += ( y.def - x.def )								> 0 ? 4 : ( y.def - x.def )			  < 0 ? -4 : 0;
					rtns += ( y.agi - x.agi )								> 0 ? 2 : ( y.agi - x.agi )			  < 0 ? -2 : 0;
					rtns += ( y.uniq_id - x.uniq_id )						> 0 ? 1 : ( y.uniq_id - x.uniq_id )	  < 0 ? -1 : 0;
					
					return rtns;
				};


				//艦 機体 オペレーターの候補リスト
				List<SSvCard> pilot_list = new List<SSvCard>();
				List<SSvCard> unit_list = new List<SSvCard>();
				List<SSvCard> support_list = new List<SSvCard>();

				// The pilot budget check uses the full MaxCost. The cheapest pilot's cost is held
				// back while units are picked, then returned before the ship is chosen.
				int cost_remain = UserInfo.Inst.MaxCost;
				int cost_used_cap = 0;

				
	//対象リストの作成と分散
				foreach( SSvCard item in m_user_card_list )
				{
					// Null cards and cards with bid 0 are skipped. Pilot and unit cards costing
					// more than the whole budget never become candidates, while support cards have
					// no cost filter.
					if( item != null && item.bid > 0 )
					{
						switch( item.type )
						{//種別毎に分離
						case (char)CARD_TYPE.TYPE_ONLY_PILOT:
							if( item.GetCost() <= cost_remain ) pilot_list.Add( item );
							break;
						case (char)CARD_TYPE.OTHER:
							if( item.GetCost() <= cost_remain ) unit_list.Add( item );
							break;
						case (char)CARD_TYPE.SUPPORT:
							support_list.Add( item );
							break;
						}
					}
				}
	
	//対象リストのソート
				//艦ソート
				if( pilot_list.Count > 1 ) pilot_list.Sort( sortCardByCost );

				//艦獲得
				if( pilot_list.Count > 0 )
				{
					// Reserving the cheapest pilot's cost keeps enough budget for at least that
					// ship after the units are placed.
					cost_used_cap = pilot_list[0].GetCost();
					cost_remain -= cost_used_cap;
				}
				
				//編成対象ソート
				if( unit_list.Count > 1 ) unit_list.Sort( sortCardByTotal );
				
				//コスト超過の候補を除外 登録毎に実行
				System.Action portionDelete = () =>
				{//ループで消す
					// Walks backwards so RemoveAt does not shift indexes that have not been
					// checked yet.
					for( int i=unit_list.Count-1; i>=0; i-- )
					{
						if( unit_list[i].GetCost() > cost_remain  ) unit_list.RemoveAt(i);
					}
				};


	//編成ループ
				//優先度順に登録し 同系統機を候補から除外
				int entry_count = 0;
				// Each pass drops candidates that no longer fit and places the best remaining one
				// in the next slot, so units fill slot 0 upward. The loop breaks at the first pass
				// with no candidate left.
				for( int i=0; i<UnitMax; i++ )
				{
					portionDelete();
					if( unit_list.Count > 0 )
					{//登録
						// The redraw is suppressed here and done once by DrawCurrentParty at the
						// end.
						SetCurrentFocusPartyUnit( unit_list[0], entry_count, false );
						cost_remain -= unit_list[0].GetCost();
						entry_count ++;

						//同系統判定用
						SSvUnitBaseData base_unit = DataContext.GetUnitBaseData( unit_list[0].bid, true );
						SSvUnitBaseData check_unit = null;
						bool is_unuse = false;
						
						// The base data was fetched before this removal, so it still describes the
						// card just placed.
						unit_list.RemoveAt(0);
						
						//同系統機削除処理
						if( base_unit != null && unit_list.Count > 0 )
						{//初期化
							// Gathers the placed unit's non-empty pattern codes. A later candidate
							// is dropped if its m_code matches a non-empty m_code of the placed
							// unit, or if any of its five pattern codes is in this list. For
							// example, a candidate whose p_code4 equals the placed unit's p_code2
							// is removed.
							List<string> patern_list = new List<string>();
							if( base_unit.p_code1 != string.Empty ) patern_list.Add( base_unit.p_code1 );
							if( base_unit.p_code2 != string.Empty ) patern_list.Add( base_unit.p_code2 );
							if( base_unit.p_code3 != string.Empty ) patern_list.Add( base_unit.p_code3 );
							if( base_unit.p_code4 != string.Empty ) patern_list.Add( base_unit.p_code4 );
							if( base_unit.p_code5 != string.Empty ) patern_list.Add( base_unit.p_code5 );
							
							for( int j=unit_list.Count-1; j>=0; j-- )
							{//検査逆順
								// Candidates with no base data are never dropped by this check.
								check_unit = DataContext.GetUnitBaseData( unit_list[j].bid, true );
								is_unuse = false;
								
								//検査
								if( check_unit != null )
								{
									if( base_unit.m_code != string.Empty && base_unit.m_code == check_unit.m_code ) is_unuse = true;
									if( patern_list.Count > 0 )
									{
										if( patern_list.Contains(check_unit.p_code1) ||
											patern_list.Contains(check_unit.p_code2) ||
											patern_list.Contains(check_unit.p_code3) ||
											patern_list.Contains(check_unit.p_code4) ||
											patern_list.Contains(check_unit.p_code5) ) is_unuse = true;
									}
								}
								if( is_unuse ) unit_list.RemoveAt(j);
							}
						}
					}
					else break;
				}
				// Empties the slots after the last placed unit, so cards from the earlier
				// formation do not stay in them.
				for( int i=entry_count; i<UnitMax; i++ ) SetCurrentFocusPartyUnit( null, i, false );//下詰め空機体



				//オペレーターソート
				if( support_list.Count > 1 ) support_list.Sort( ( x, y ) =>
				{
					// Higher rarity first, then higher uniq_id. The rarity weight of 10 per step
					// always outweighs the ±1 tie-breaker.
					int extra = ( y.GetRarity() - x.GetRarity() ) * 10;
					extra += ( y.uniq_id - x.uniq_id ) > 0 ? 1 : ( ( y.uniq_id - x.uniq_id ) < 0 ? -1 : 0 );
					return extra;
				} );

				//機体が編成された場合のみ
				if( entry_count > 0 )
				{
					//オペレーター検査系
					List<bool> is_support_used = new List<bool>();
					// A parallel flag list, indexed the same as support_list, that marks supports
					// already assigned.
					foreach( SSvCard item in support_list ) is_support_used.Add(false);
					
					//オペレーター使用済み登録
					System.Action<long> typeCheck = ( uniq_id ) =>
					{
						// Flags only the first unused support with the given uniq_id. A remembered
						// support that is not in support_list flags nothing.
						if( support_list != null && is_support_used != null && support_list.Count == is_support_used.Count )
						{
							for( int j=0; j<support_list.Count; j++ )
							{
								if( support_list[j] != null && !is_support_used[j] && support_list[j].uniq_id == uniq_id )
								{
									is_support_used[j] = true;
									break;
								}
							}
						}
					};
					
					//記憶済みオペレーターを維持
					SSvCard tmp_support = null;
					for( int i=0; i<UnitMax; i++ )
					{
						tmp_support = null;
						// Filled slots keep the support from the snapshot taken by
						// MemoCurrentParty, and those supports are flagged so they are not handed
						// out twice. Slots past entry_count lose their support.
						if( i < entry_count )
						{
							if( m_memo_current_party.support[i] != null && m_memo_current_party.support[i].uniq_id > -1 )
							{
								tmp_support = m_memo_current_party.support[i];
								//使用済みにする
								typeCheck( m_memo_current_party.support[i].uniq_id );
							}
							SetCurrentFocusPartySupport( tmp_support, i, false );
						}
						else SetCurrentFocusPartySupport( null, i, false );
					}
					
					//オペレーター補足編成
					for( int i=0; i<UnitMax; i++ )
					{
						// Refills only the slots whose snapshot support was null, giving each the
						// first unflagged support in sorted order. A slot whose snapshot support
						// had uniq_id -1 or lower got null in the pass above and is not refilled
						// here.
						if( i < entry_count && m_memo_current_party.support[i] == null )
						{
							tmp_support = null;
							int tmp_check = -1;
							
							//未使用者 1st
							for( int j=0; j<is_support_used.Count; j++ )
							{
								if( is_support_used[j] == false ) {tmp_check = j; break;}
							}
							
							// When every support is flagged, tmp_support stays null and the slot
							// is left empty.
							if( tmp_check > -1 && tmp_check < support_list.Count && support_list[tmp_check] != null && support_list[tmp_check].uniq_id > -1 )
							{
								tmp_support = support_list[tmp_check];
								typeCheck( support_list[tmp_check].uniq_id );
							}
							SetCurrentFocusPartySupport( tmp_support, i, false );
						}
					}
				}

				//艦編成
				cost_remain += cost_used_cap;
				
				//残りによる候補識別
				for( int i=pilot_list.Count-1; i>=0; i-- )
				{
					// The reserved pilot cost has just been added back. For example: MaxCost 100,
					// cheapest pilot 10, so 90 is left for units. If units use 75, 15 remains,
					// plus 10 gives 25, so pilots costing over 25 are removed.
					if( pilot_list[i].GetCost() > cost_remain  ) pilot_list.RemoveAt(i);
				}
				if( pilot_list.Count > 1 ) pilot_list.Sort( ( x, y ) =>
				{
					// Picks the ship by rarity first, then hp, rec and uniq_id. The rarity weight
					// of 10 outweighs the others combined (4+2+1=7).
					int rtns = ( y.GetRarity() - x.GetRarity() ) * 10;
					rtns += ( y.hp - x.hp > 0 ) ? 4 : ( ( y.hp - x.hp < 0 ) ? -4 : 0 );
					rtns += ( y.rec - x.rec > 0 ) ? 2 : ( ( y.rec - x.rec < 0 ) ? -2 : 0 );
					rtns += ( y.uniq_id - x.uniq_id > 0 ) ? 1 : ( ( y.uniq_id - x.uniq_id < 0 ) ? -1 : 0 );
					return rtns;
				} );

				
				//編成艦結果
				if( pilot_list.Count > 0 ) SetCurrentFocusPartyShip( pilot_list[0], false );
				else SetCurrentFocusPartyShip( null, false );
				
				// Redraws once, with the cost-over dialog allowed, because isOmitCostOverDialog
				// defaults to false.
				DrawCurrentParty();
			}

			// The callback runs whenever ExecAutoFormation runs, including when the card list is
			// null and no formation is built.
			if( on_finish != null ) on_finish.Invoke();
		};

		//所持データ更新　所持自動編成の検査用
		if( m_user_card_list != null ) ExecAutoFormation();
		else UserInfo.Inst.UpdateCardList( ( success ) =>
		{
			// On a failed refresh, neither the formation nor on_finish runs.
			if( success )
			{
				// The loaded list is kept, and later calls use it without refreshing.
				m_user_card_list = UserInfo.Inst.CardList;
				ExecAutoFormation();
			}
		} );
	}

	
	//部隊編成記憶 変更破棄用
	public void MemoCurrentParty()
	{
		if( m_user_party_list != null && m_current_focus_party > -1 && m_current_focus_party < m_user_party_list.Length )
		{
			// The snapshot gets fresh arrays but refers to the same card objects as the live team.
			m_memo_current_party = MakeUserParty();
			
			m_memo_current_party.is_data_exist = m_user_party_list[m_current_focus_party].is_data_exist;
			m_memo_current_party.ship = m_user_party_list[m_current_focus_party].ship;
			
			for( int i=0; i<UnitMax; i++ )
			{
				m_memo_current_party.unit[i]			= m_user_party_list[m_current_focus_party].unit[i];
				m_memo_current_party.support[i]		= m_user_party_list[m_current_focus_party].support[i];
			}
		}
	}
	
	//部隊編成変更破棄
	public void RevertCurrentParty()
	{
		if( m_user_party_list != null && m_current_focus_party > -1 && m_current_focus_party < m_user_party_list.Length )
		{
			//記憶データ復帰
			m_user_party_list[m_current_focus_party] = MakeUserParty();
			
			// The live team is rebuilt with new arrays and then filled from the snapshot, so later
			// edits to the team do not change the snapshot.
			m_user_party_list[m_current_focus_party].is_data_exist = m_memo_current_party.is_data_exist;
			m_user_party_list[m_current_focus_party].ship = m_memo_current_party.ship;
			
			for( int i=0; i<UnitMax; i++ )
			{
				m_user_party_list[m_current_focus_party].unit[i]			= m_memo_current_party.unit[i];
				m_user_party_list[m_current_focus_party].support[i]		= m_memo_current_party.support[i];
			}

			// Redraws with the cost-over dialog suppressed.
			DrawCurrentParty(true);
		}
	}
	
	//部隊編成差分確認
	public bool IsCurrentPartyEqualsMemoedParty()
	{
		// Returns true when no valid team is focused. Cards are compared by uniq_id through
		// IsSameCard, and is_data_exist is not compared.
		bool rtns = true;
		
		//記憶データとの比較
		if( m_user_party_list != null && m_current_focus_party > -1 && m_current_focus_party < m_user_party_list.Length )
		{
			if( !IsSameCard(	m_user_party_list[m_current_focus_party].ship,
								m_memo_current_party.ship
			) ) return false;
			
			for( int i=0; i<UnitMax; i++ )
			{
				if( !IsSameCard(m_user_party_list[m_current_focus_party].unit[i],
								m_memo_current_party.unit[i]
				) ) return false;
				
				if( !IsSameCard(m_user_party_list[m_current_focus_party].support[i],
								m_memo_current_party.support[i]
				) ) return false;
			}
		}
		
		return rtns;
	}
	
	//部隊編成詳細 コマンド選択制限判定用
	public int GetUnitCount( bool include_helper = true )
	{
		int rtns = 0;
		
		if( m_user_party_list != null && m_current_focus_party > -1 && m_current_focus_party < m_user_party_list.Length )
		{
			for( int i=0; i<UnitMax; i++ )
			{
				if( m_user_party_list[m_current_focus_party].unit[i] != null &&
					m_user_party_list[m_current_focus_party].unit[i].bid > 0
				) rtns ++;
			}
		}

		// The helper counts only when the team has at least one unit of its own with bid above 0.
		if( rtns > 0 && include_helper && CachedHelperUnit != null && CachedHelperUnit.bid > 0 ) rtns ++;

		return rtns;
	}

	//カード同一判定
	private bool IsSameCard( SSvCard card_a, SSvCard card_b )
	{
		// Two nulls count as the same card, a null against a card does not, and two cards match on
		// uniq_id alone.
		if( card_a != null )
		{
			if( card_b != null ) return ( card_a.uniq_id == card_b.uniq_id );
			else return false;
		}
		else
		{
			if( card_b != null ) return false;
			else return true;
		}
	}
	
	
	//部隊データ初期化
	private void FormatPartyDataBlocks( int party_no )
	{//指定番号
		// Party numbers outside the array are ignored.
		if( m_user_party_list != null && party_no > -1 && party_no < m_user_party_list.Length )
			m_user_party_list[party_no] = MakeUserParty();
	}
	
	//部隊データ初期化多段処理
	private void FormatAllDataBlocks()
	{
		m_user_party_list = new UserPartyFormation[m_team_max];
		for( int i=0; i<m_team_max; i++ ) m_user_party_list[i] = MakeUserParty();
		m_main_party = -1;
	}

	//部隊編成データ更新
	private void UpdatePartyData( SSvUnitParty res_party )
	{
		//念のためNULLCHK
		if( res_party != null && res_party.id > -1 && res_party.id < m_team_max )
		{
			// A team that already holds data is wiped first, so slots missing from the new record
			// become empty.
			if( m_user_party_list[res_party.id].is_data_exist ) FormatPartyDataBlocks( res_party.id );
			
			//オブジェクトの情報所持有無でデータ登録要素含を判定
			bool is_obj_contain = false;
			
			//部隊構成艦
			if( res_party.cap != null && res_party.cap.uid > 0 )
			{
				// The ship is set only when the captain record has a uid above 0.
				m_user_party_list[res_party.id].ship = DataContext.ForceConvertToCard( res_party.cap );
				is_obj_contain = true;
			}

			//編成カード存在チェック 戦闘画面配置情報のためのキャッシュ
			if( res_party.unit != null ) foreach( var item in res_party.unit )
			{
				if( item.uid > 0 )
				{
					// The record's position value is mapped to a slot group, and groups outside 0
					// to 5 are dropped. Every accepted unit record also goes into the uid cache,
					// whichever team it belongs to.
					int tmp_num = BtlFmtnIconSlotExtensions.GetUnitGroup( (BTL_FMTN_ICON_SLOT)item.posi );
					if( tmp_num > -1 && tmp_num < m_unit_max ) 
					{
						m_user_party_list[res_party.id].unit[ tmp_num ] = DataContext.ForceConvertToCard( item );
						// A received unit replaces the cached entry with the same uid, or is
						// appended when none exists.
						SetCurrentFocusPartyCachedUnit( item );
						is_obj_contain = true;
					}
				}
			}

			// Any accepted ship, unit or support sets is_data_exist to true. A record with none of
			// them leaves it false.
			if( res_party.sup != null ) foreach( var item in res_party.sup )
			{//オペレーター存在チェック
				if( item.uid > 0 )
				{
					int tmp_num = BtlFmtnIconSlotExtensions.GetUnitGroup( (BTL_FMTN_ICON_SLOT)item.posi );
					if( tmp_num > -1 && tmp_num < m_unit_max ) 
					{
						m_user_party_list[res_party.id].support[ tmp_num ] = DataContext.ForceConvertToCard( item );
						is_obj_contain = true;
					}
				}
			}
			
			//データ編成状態指定
			m_user_party_list[res_party.id].is_data_exist = is_obj_contain;
		}
	}

	//戦闘画面配置情報用　パーツ装着状態の破棄
	public void UpdatePartsEquipInfo( SSvUnit targetUnit )
	{
		// The parts equipped on targetUnit are cleared from every other cached unit, so each of
		// those part uids stays on targetUnit alone in the cache. If targetUnit has no parts,
		// nothing changes, not even pilot chips.
		if( m_cache_unit != null && targetUnit != null )
		{
			//切り替え対象のパーツUID
			List<long> partsUid = new List<long>();
			if( targetUnit.p1_uid > 0 ) partsUid.Add( targetUnit.p1_uid );
			if( targetUnit.p2_uid > 0 ) partsUid.Add( targetUnit.p2_uid );
			if( targetUnit.p3_uid > 0 ) partsUid.Add( targetUnit.p3_uid );

			if( partsUid.Count > 0 )
			{
				for( int i=0; i<m_cache_unit.Count; i++ )
				{
					// Another unit holding the same pilot chip uid as targetUnit also loses its
					// chip.
					if( m_cache_unit[i] != null && m_cache_unit[i].uid != targetUnit.uid )
					{//対象外
						//パーツ装着情報を空に
						for( int j=0; j<partsUid.Count; j++ )
						{
							if( m_cache_unit[i].p1_uid == partsUid[j] ) { m_cache_unit[i].p1_uid = 0; m_cache_unit[i].p1_bid = 0; }
							if( m_cache_unit[i].p2_uid == partsUid[j] ) { m_cache_unit[i].p2_uid = 0; m_cache_unit[i].p2_bid = 0; }
							if( m_cache_unit[i].p3_uid == partsUid[j] ) { m_cache_unit[i].p3_uid = 0; m_cache_unit[i].p3_bid = 0; }
						}
						//パイロットチップ装着情報を空に
						if( m_cache_unit[i].p_chip_uid == targetUnit.p_chip_uid ) { m_cache_unit[i].p_chip_uid = 0; m_cache_unit[i].p_chip_bid = 0; }
					}
				}
			}
		}
	}

	//戦闘画面配置情報用　装着状態の破棄指示が無いパイロットチップ装着のためのキャッシュ更新
	public void PilotChipCustom( SSvUnit targetUnit )
	{
		// Copies the chip fields onto the cached entry with the same uid. Other units holding that
		// chip are left as they are.
		if( m_cache_unit != null && targetUnit != null )
		{
			for( int i=0; i<m_cache_unit.Count; i++ )
			{
				if( m_cache_unit[i] != null && m_cache_unit[i].uid == targetUnit.uid )
				{
					m_cache_unit[i].p_chip_uid = targetUnit.p_chip_uid;
					m_cache_unit[i].p_chip_bid = targetUnit.p_chip_bid;
					m_cache_unit[i].chip = targetUnit.chip;
				}
			}
		}
	}
	
	//戦闘画面配置情報用　パイロットチップ強制取り外し
	public SSvUnit ForceRubPilotChip( long uid_unit_been_robbed )
	{
		// Finds the cached unit and restores btl_mind to the base skill that matches the chip
		// skill it used. For example, btl_mind equal to m_skill_id2 gives kind 1 and then skl_m2,
		// while a value that matches nothing keeps kind 0 and gets skl_m1. The chip uid and bid
		// are then cleared. Returns the changed entry, or null when the uid is 0 or below or not
		// cached.
		if( uid_unit_been_robbed > 0 )
		{
			for( int i=0; i<m_cache_unit.Count; i++ )
			{
				if( m_cache_unit[i] != null && m_cache_unit[i].uid == uid_unit_been_robbed )
				{
					if(	m_cache_unit[i].p_chip_bid > 0 && m_cache_unit[i].bid > 0 )
					{//パイロットチップ使用中
						//基本情報
						SSvUnitBaseData work_base = DataContext.GetUnitBaseData( m_cache_unit[i].bid, false );
						SSvPilotChipBaseData work_chip = DataContext.GetPilotChipBaseData( m_cache_unit[i].p_chip_bid, true );

						//マインド判定
						int work_mindSkillKind = 0;
						if( work_chip != null )
						{
							if( m_cache_unit[i].btl_mind == work_chip.m_skill_id1 ) work_mindSkillKind = 0;
							else if( m_cache_unit[i].btl_mind == work_chip.m_skill_id2 ) work_mindSkillKind = 1;
							else if( m_cache_unit[i].btl_mind == work_chip.m_skill_id3 ) work_mindSkillKind = 2;
						}

						//基本情報参照
						if( work_base != null )
						{
							switch( work_mindSkillKind )
							{
								case 0:
									m_cache_unit[i].btl_mind = work_base.skl_m1;
									break;
								case 1:
									m_cache_unit[i].btl_mind = work_base.skl_m2;
									break;
								case 2:
									m_cache_unit[i].btl_mind = work_base.skl_m3;
									break;
							}
						}
					}

					//パイロットチップ剥がし
					m_cache_unit[i].p_chip_uid = 0;
					m_cache_unit[i].p_chip_bid = 0;


					return m_cache_unit[i];
				}
			}
		}

		return null;
	}





	//所持数検査系列

	//現在編集中部隊が存在しているか
	public bool IsCurrentPartyExist()
	{
		// Returns false when no team is focused or the team list has not been built.
		if( m_current_focus_party > -1 && m_user_party_list != null && m_user_party_list[m_current_focus_party].is_data_exist ) return true;
		else return false;
	}

	//現在編集中部隊の艦SSvCard
	public SSvCard GetCurrentFocusPartyShip()
	{
		if( m_current_focus_party > -1 && m_user_party_list != null )
		{
			return m_user_party_list[m_current_focus_party].ship;
		}
		else return null;
	}

	//特定対象検索時のスロット編成通し番号出力
	public int GetCurrentFocusPartyUnitSlotByUid( long uniq_id )
	{
		// Returns the first slot whose card has this uniq_id, or -1 when none matches or uniq_id
		// is below 0.
		if( m_current_focus_party > -1 && m_user_party_list != null && uniq_id > -1 )
		{
			for( int i=0; i<m_user_party_list[m_current_focus_party].unit.Length; i++ )
				if( m_user_party_list[m_current_focus_party].unit[i] != null && m_user_party_list[m_current_focus_party].unit[i].uniq_id == uniq_id ) return i;
		}
		return -1;
	}
	public int GetCurrentFocusPartySupportSlotByUid( long uniq_id )
	{
		if( m_current_focus_party > -1 && m_user_party_list != null && uniq_id > -1 )
		{
			for( int i=0; i<m_user_party_list[m_current_focus_party].support.Length; i++ )
				if( m_user_party_list[m_current_focus_party].support[i] != null && m_user_party_list[m_current_focus_party].support[i].uniq_id == uniq_id ) return i;
		}
		return -1;
	}
	//現在編集中部隊の機体編成スロット
	public SSvCard GetCurrentFocusPartyUnit( int unit_no )
	{
		if( m_current_focus_party > -1 && m_user_party_list != null )
		{
			// Returns the live slot element without checking unit_no.
			return m_user_party_list[m_current_focus_party].unit[unit_no];
		}
		else return null;
	}
	//現在編集中部隊のオペレーター編成スロット
	public SSvCard GetCurrentFocusPartySupport( int unit_no )
	{
		if( m_current_focus_party > -1 && m_user_party_list != null )
		{
			return m_user_party_list[m_current_focus_party].support[unit_no];
		}
		else return null;
	}
	//現在編集中部隊の機体編成リスト
	public SSvCard[] GetCurrentFocusPartyUnits()
	{
		if( m_current_focus_party > -1 && m_user_party_list != null )
		{
			// Returns the team's own array, so changes the caller makes edit the team directly and
			// skip any redraw.
			return m_user_party_list[m_current_focus_party].unit;
		}
		else return null;
	}
	//現在編集中部隊のオペレーター編成リスト
	public SSvCard[] GetCurrentFocusPartySupports()
	{
		if( m_current_focus_party > -1 && m_user_party_list != null )
		{
			return m_user_party_list[m_current_focus_party].support;
		}
		else return null;
	}


	//編成データ設定
	public void SetCurrentFocusPartyShip( SSvCard card, bool is_update_draw = true )
	{
		// Does nothing when no team is focused. Pass false to batch several changes and redraw
		// once, as SetAutoFormation does. The redraw here suppresses the cost-over dialog.
		if( m_current_focus_party > -1 && m_user_party_list != null )
		{
			m_user_party_list[m_current_focus_party].ship = card;
			if( is_update_draw )  DrawCurrentParty(true);
		}
	}
	//編成データ設定
	public void SetCurrentFocusPartyUnit( SSvCard card, int unit_no, bool is_update_draw = true )
	{
		if( m_current_focus_party > -1 && m_user_party_list != null )
		{
			m_user_party_list[m_current_focus_party].unit[ unit_no ] = card;
			if( is_update_draw ) DrawCurrentParty(true);
		}
	}
	//編成データ設定
	public void SetCurrentFocusPartySupport( SSvCard card, int unit_no, bool is_update_draw = true )
	{
		if( m_current_focus_party > -1 && m_user_party_list != null )
		{
			m_user_party_list[m_current_focus_party].support[ unit_no ] = card;
			if( is_update_draw ) DrawCurrentParty(true);
		}
	}
	//手動入れ替え
	public void ExchangeCurrentFocusPartyUnit( int slot1, int slot2 )
	{
		if(		m_current_focus_party > -1 && m_user_party_list != null
			&&	slot1 > -1 && slot1 < m_unit_max && slot2 > -1 && slot2 < m_unit_max
			&& slot1 != slot2 )
		{
			// Swaps through a temporary and redraws only the two affected columns, not the whole
			// party.
			SSvCard slot2card = m_user_party_list[m_current_focus_party].unit[ slot1 ];
			m_user_party_list[m_current_focus_party].unit[ slot1 ] = m_user_party_list[m_current_focus_party].unit[ slot2 ];
			m_user_party_list[m_current_focus_party].unit[ slot2 ] = slot2card;

			DrawColumnUnitInfo( slot1 );
			DrawColumnUnitInfo( slot2 );
		}
	}
	//手動入れ替え
	public void ExchangeCurrentFocusPartySupport( int slot1, int slot2 )
	{
		if(		m_current_focus_party > -1 && m_user_party_list != null
			&&	slot1 > -1 && slot1 < m_unit_max && slot2 > -1 && slot2 < m_unit_max
			&& slot1 != slot2 )
		{
			SSvCard slot2card = m_user_party_list[m_current_focus_party].support[ slot1 ];
			m_user_party_list[m_current_focus_party].support[ slot1 ] = m_user_party_list[m_current_focus_party].support[ slot2 ];
			m_user_party_list[m_current_focus_party].support[ slot2 ] = slot2card;

			DrawColumnSupportInfo( slot1 );
			DrawColumnSupportInfo( slot2 );
		}
	}
	
	//現在編集中部隊データ出力 部隊にしか使わない
	public SSvUnitParty GetCurrentFocusPartyDetail()
	{
		// Builds the focused team as a server party record. When the team holds no data, cap, unit
		// and sup stay null rather than empty arrays.
		SSvUnitParty party = new SSvUnitParty();
		party.id = m_current_focus_party;
		party.cap = null;
		party.unit = null;
		party.sup = null;

		if( m_current_focus_party > -1 && m_user_party_list != null && m_user_party_list[m_current_focus_party].is_data_exist )
		{
			if( m_user_party_list[m_current_focus_party].ship != null )
			{
				party.cap = DataContext.ForceConvertToCaptain( m_user_party_list[m_current_focus_party].ship );
			}

			List<SSvUnit> tmp_unit = new List<SSvUnit>();
			List<SSvSupport> tmp_support = new List<SSvSupport>();

			SSvUnit unit;

			for( int i=0; i<m_unit_max; i++ )
			{
				if( m_user_party_list[m_current_focus_party].unit[i] != null && m_user_party_list[m_current_focus_party].unit[i].uniq_id > 0 )
				{
					// Unit entries come from the uid cache, not from the card. A unit that is
					// missing from the cache is left out, and posi is written onto the cached
					// object itself.
					unit = GetCurrentFocusPartyCachedUnit( m_user_party_list[m_current_focus_party].unit[i] );
					if( unit != null )
					{
						unit.posi = (byte)BtlFmtnIconSlotExtensions.GetGroupUnit( i );
						tmp_unit.Add( unit );
					}
				}
				if( m_user_party_list[m_current_focus_party].support[i] != null && m_user_party_list[m_current_focus_party].support[i].uniq_id > 0 )
				{
					// Support records are converted straight from the card, with the slot's group
					// position.
					tmp_support.Add( DataContext.ForceConvertToSupport( m_user_party_list[m_current_focus_party].support[i], (byte)BtlFmtnIconSlotExtensions.GetGroupSupport( i ) ) );
				}
			}
		
			party.unit = tmp_unit.ToArray();
			
			party.sup = tmp_support.ToArray();
		}
		
		return party;
	}

	//特定オブジェクト情報出力
	public SSvUnit GetCurrentFocusPartyCachedUnit( SSvCard unit_card )
	{
		if( m_cache_unit != null && unit_card != null )
		{
			// Linear search that matches the cached uid against the card's uniq_id.
			for( int i=0; i<m_cache_unit.Count; i++ ) if( m_cache_unit[i] != null && m_cache_unit[i].uid == unit_card.uniq_id )
			{
				return m_cache_unit[i];
			}
		}
		return null;
	}
	public SSvUnit[] GetCachedCurrentFocusParty()
	{
		// Copies every cached unit. This includes units of all teams received through
		// UpdatePartyData, not only the focused team.
		return m_cache_unit.ToArray();
	}
	public void SetCurrentFocusPartyCachedUnit( SSvUnit unit )
	{
		if( m_cache_unit != null && unit != null && unit.uid > 0 )
		{
			// An entry with the same uid is replaced in place. Otherwise the unit is appended, so
			// the cache holds at most one entry per uid.
			for( int i=0; i<m_cache_unit.Count; i++ )
				if( m_cache_unit[i].uid == unit.uid ) { m_cache_unit[i] = unit; return; }//すでに存在データ差し替え
			
			m_cache_unit.Add( unit );
		}
	}
	
	//入力された機体のbidが編成中配置艦にあるかどうか検査して個数を返す
	public int GetCurrentFocusPartyUnitBaseIdCount( int bid )
	{
		int count = 0;
		
		if( m_current_focus_party > -1 && m_user_party_list != null )
		{
			// Counts slots in the focused team with this bid, plus one if the cached helper unit
			// has the same bid.
			foreach( var item in m_user_party_list[m_current_focus_party].unit ) if( item != null && item.bid == bid ) count ++;
		}
		
		if( m_cached_helper_unit != null && m_cached_helper_unit.bid == bid ) count ++;
		
		return count;
	}

	//現在編集中部隊編成コスト集計
	public int GetCurrentFocusPartyCost()
	{
		int rtns = 0;
		
		// Adds the ship and unit costs; supports are not counted. Returns 0 when the focused team
		// holds no data.
		if( m_current_focus_party > -1 && m_user_party_list != null && m_user_party_list[m_current_focus_party].is_data_exist )
		{
			if( m_user_party_list[m_current_focus_party].ship != null ) rtns += m_user_party_list[m_current_focus_party].ship.GetCost();
			
			if( m_user_party_list[m_current_focus_party].unit != null ) foreach( var item in m_user_party_list[m_current_focus_party].unit )
			{//空のスロットの配慮
				if( item != null ) rtns += item.GetCost();
			}
		}

		return rtns;
	}
	//現在編集中部隊編成コスト差引指示
	public int GetUseableCost( SSvCard card_to_remove )
	{
		// For example, with MaxCost 100 and a party cost of 80, removing a card that costs 15
		// leaves 35 for its replacement.
		int rtns = UserInfo.Inst.MaxCost - GetCurrentFocusPartyCost();
		
		if( card_to_remove != null ) rtns += card_to_remove.GetCost();
		
		return rtns;
	}






	
		
		
		//表示連動
		private void DrawCurrentParty( bool isOmitCostOverDialog = false )
		{
			// Forwards to the window caller's instance. The flag decides whether the cost-over
			// dialog may be skipped.
			UserPartyWindowCaller.GetInstance().DrawCurrentPartyInfo( isOmitCostOverDialog );
		}
		//表示連動
		private void DrawColumnUnitInfo( int column_idx )
		{
			UserPartyWindowCaller.GetInstance().DrawColumnUnitInfo( column_idx );
		}
		//表示連動
		private void DrawColumnSupportInfo( int column_idx )
		{
			UserPartyWindowCaller.GetInstance().DrawColumnSupportInfo( column_idx );
		}
}
