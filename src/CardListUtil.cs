/*
 * Sorts, filters and formats display values for lists of card-like items. Each public entry point
 * fills a reused CardUtilData work instance from each item through a Converter, falling back to
 * CardUtilData.SSvCardConverter. It then evaluates delegates chosen by a sort or filter enum. The
 * two GetCalcValueFuncPtr overloads build one delegate per enum value and keep it in a static
 * dictionary. GetCardComparison chains the sort delegates and falls back to DefaultSort. Sort,
 * Filter and DispSortValue clear SortAndFilterCache before and after their work, so lookups made
 * through it last only for that one call.
 */
using System;
using System.Collections.Generic;
using System.Linq;

//*****************************************************************************
// ソートフィルタの計算用クラス
//****************************************************************************/
internal class CardListUtil
{
	//--------------------------------------------------------------
	// 定義
	//--------------------------------------------------------------
	public delegate object				CalcValue( CardUtilData card, bool isDisp = false );
	/// <summary>
	/// The comparison type built by GetCardComparison. A negative result places the first card
	/// before the second, as List.Sort expects.
	/// </summary>
	public delegate int					CardComparison( CardUtilData cardX, CardUtilData cardY );
	public delegate bool					CardPredicate( CardUtilData card );
	/// <summary>
	/// Value extractor for one filter condition. The result is boxed and may be an int, an enum, a
	/// bool or a list, depending on the filter type.
	/// </summary>
	public delegate object				FilterValue( CardUtilData card );

	//--------------------------------------------------------------
	// プロパティ
	//--------------------------------------------------------------
	private static Dictionary<SortAndFilterDef.UnitSortType, CalcValue>	calcValueCache	= new Dictionary<SortAndFilterDef.UnitSortType, CalcValue>();
	/// <summary>
	/// Both dictionaries memoize one delegate per enum value for the life of the process, and a
	/// null result is stored as well. After the first lookup, an unhandled enum value keeps
	/// returning null from the cache without reaching the switch again.
	/// </summary>
	private static Dictionary<SortAndFilterDef.UnitFilterType, FilterValue>	filterValueCache	= new Dictionary<SortAndFilterDef.UnitFilterType, FilterValue>();

    //--------------------------------------------------------------
    /// <summary>
    /// ソート
    /// </summary>
    /// <param name="target"></param>
    /// <param name="sortTypeList"></param>
    /// <param name="converter"></param>
    //--------------------------------------------------------------
    public static void		Sort< TYPE >( List<TYPE> target, List<SortAndFilterDef.UnitSortType> sortTypeList, CardUtilData.Converter<TYPE> converter = null )
	{
		// The try/finally makes sure SortAndFilterCache is cleared again even if a converter or
		// sort delegate throws partway through the sort.
		try
        {
			// Clearing on entry makes sure lookups cached through SortAndFilterCache by an earlier
			// call are not reused while comparing this list.
			SortAndFilterCache.Clear();

			// A null or empty list is left untouched. Clearing still runs through the finally
			// block.
			if( target == null || target.Count < 1 )
			{
				return;
			}

			if( converter == null )
			{
				// With no converter given, items are assumed to be convertible by the default
				// SSvCard converter.
				converter	= CardUtilData.SSvCardConverter;
			}

			// Two instances are created once and refilled on every comparison, so sorting
			// allocates no CardUtilData per comparison. They are captured by the lambda and must
			// not escape it, because the next comparison overwrites them.
			CardUtilData	workInstanceA	= new CardUtilData();
			CardUtilData	workInstanceB	= new CardUtilData();

			// The comparison is built once, before sorting, so the sort delegates are resolved
			// once rather than per pair.
			var comparison = GetCardComparison( sortTypeList );
			target.Sort((a, b) =>
			{
				// Init resets each work instance before the converter fills it, so fields from the
				// previous pair do not leak into this comparison.
				workInstanceA.Init();
				workInstanceB.Init();
				// If either item cannot be converted, the pair is reported as equal, so
				// unconvertible items keep no defined order relative to the others.
				if( converter( workInstanceA, a ) == false || converter( workInstanceB, b ) == false )
				{
					return 0;
				}

				return comparison( workInstanceA, workInstanceB );
			});
		}
		finally
		{
			SortAndFilterCache.Clear();
		}
	}

    //--------------------------------------------------------------
    /// <summary>
    /// フィルタ
    /// フィルタの仕様上、ソート後に使用すること
    /// </summary>
    /// <param name="showTarget"></param>
    /// <param name="target"></param>
    /// <param name="filterGroupList"></param>
    /// <param name="converter"></param>
    /// <returns></returns>
    //--------------------------------------------------------------
    public static List<TYPE> Filter< TYPE >( DispInfo.ShowTarget showTarget, List<TYPE> target, List<FilterGroup> filterGroupList, CardUtilData.Converter<TYPE> converter = null)
	{
		// As in Sort, the finally block keeps SortAndFilterCache scoped to this single call even
		// when an exception occurs.
		try
		{
			SortAndFilterCache.Clear();

			// The ShowTarget bit flags are split into the individual flags that are set. If no
			// flag is set the list is empty, keepShowTarget stays false and every item is
			// rejected.
			var showTargetList	= SoartAndFilterBaseExtention.BitFlgEnumParse<DispInfo.ShowTarget>( (int)showTarget );
			// A null or empty input returns the same reference, possibly null. Any other input
			// returns a new list from FindAll, so callers cannot rely on getting their own list
			// back.
			if( target == null || target.Count < 1 )
			{
				return target;
			}

			if( filterGroupList == null )
			{
				// A null group list is treated as "no conditions", so items are then kept only by
				// the show-target check.
				filterGroupList	= new List<FilterGroup>();
			}

			if( converter == null )
			{
				converter	= CardUtilData.SSvCardConverter;
			}

			// A single work instance is reused for every item, and it is reset by Init before each
			// conversion.
			CardUtilData	workInstance	= new CardUtilData();

			return target.FindAll((ssvCard) =>
			{
				workInstance.Init();
				// Items the converter rejects are excluded from the result.
				if( converter( workInstance, ssvCard ) == false )
				{
					return false;
				}

				// 表示対象のいずれかに該当するか
				var keepShowTarget	= false;
				// The show targets are combined with OR: the first flag that IsShowTarget accepts
				// for the card's type ends the loop. For example, flags A|B keep a card matching
				// only B.
				foreach( var one in showTargetList )
				{
					keepShowTarget	= DispInfo.IsShowTarget( one, workInstance.type );
					if( keepShowTarget )
					{
						break;
					}
				}
				if( keepShowTarget == false )
				{
					// The item fails the show-target test, so it is dropped before any filter
					// group is checked.
					return keepShowTarget;
				}

				// フィルタ条件をすべて満たすか
				if( ( keepShowTarget	= ( filterGroupList.Count < 1 ) ) )
				{
					// The assignment sets keepShowTarget to true when there are no filter groups,
					// so the item passing the show-target test is kept at once.
					return keepShowTarget;
				}
				// Filter groups are combined with AND. The first group whose Check fails stops the
				// loop and the item is dropped. What each group does with its own conditions is up
				// to FilterGroup.Check.
				foreach( var filterGroup in filterGroupList )
				{
					keepShowTarget	= filterGroup.Check( workInstance );
					if( keepShowTarget == false )
					{
						break;
					}
				}
				
				return keepShowTarget;
			});															
		}
		finally
		{
			SortAndFilterCache.Clear();
		}
		
	}


	//--------------------------------------------------------------
	// 以下、サブウィンドゥ用ソート、フィルタ
	//--------------------------------------------------------------

	// --------------------------------------------
	// フィルタ用
	// --------------------------------------------

	//--------------------------------------------------------------
	// 検索処理： よく使う奴をプロパティ化
	//--------------------------------------------------------------
	public static int	GetRole( CardUtilData card )
	{
		// -1 is the fallback for card types other than unit or reinforce, and for cards whose base
		// data cannot be found by bid.
		var ret	= (int) -1;
		switch( card.type )
		{
		case GameDef.CARD_TYPE_UNIT:
			// Only unit and reinforce cards have a role. Each is read from its own base-data
			// table, keyed by the card's bid.
			var unitBaseData	= DataContext.GetUnitBaseData( card.bid, false );
			if( unitBaseData != null )
			{
				ret	= unitBaseData.role;
			}
			break;
		case GameDef.CARD_TYPE_REINFORCE:
			var reinforceCardBaseData	= DataContext.GetReinforceCardBaseData( card.bid, false );
			if( reinforceCardBaseData != null )
			{
				ret	= reinforceCardBaseData.role;
			}
			break;
		}
		return ret;
	}

    //--------------------------------------------------------------
    /// <summary>
    /// 複数ソート条件を使うソート方法
    /// </summary>
    /// <param name="sortTypeList"></param>
    /// <returns></returns>
    //--------------------------------------------------------------
    private static CardComparison	GetCardComparison( List<SortAndFilterDef.UnitSortType> sortTypeList )
	{
		// The list of value delegates is built once. The returned lambda captures it, and every
		// comparison during the sort walks it.
		var calcList	= new List<CalcValue>();
		if( sortTypeList == null )
		{
			// With a null list the plain DefaultSort is returned and receives the cards in (A, B)
			// order. Any non-null list, even an empty one, goes through the lambda below, which
			// swaps the arguments.
			return DefaultSort;
		}

		for( var i = 0; i < sortTypeList.Count; i ++ )
		{
			var sortEnum	= sortTypeList[ i ];
			// Negative enum values are skipped as non-sort entries, and sort types with no
			// delegate are skipped too, so only usable keys take part.
			if( (int)sortEnum < 0 )
			{
				continue;
			}

			var calcFunc	= GetCalcValueFuncPtr( sortEnum );
			if( calcFunc != null )
			{
				calcList. Add( calcFunc );
			}
		}

		// The parameters are deliberately named in reverse. Sort calls comparison(A, B), so cardY
		// is A and cardX is B. Each key therefore compares B's value against A's, and the fallback
		// becomes DefaultSort(B, A).
		return ( cardY, cardX ) =>
		{
			var ret	= 0;
			foreach( var one in calcList )
			{
				// Each delegate is called with isDisp left at its default of false, so it returns
				// the numeric sort value, already negated for the _LOW variants.
				var workX	= one( cardX );
				var workY	= one( cardY );
				// A key for which either card yields null is skipped, and the next key decides
				// instead.
				if( workX == null || workY == null )
				{
					continue;
				}

				// Keys act in list order as primary, secondary and so on. The first key that gives
				// a nonzero result decides the order.
				if( ( ret	= CardUtilData. CompObjValue( workX, workY ) ) != 0 )
				{
					break;
				}
			}
			if( ret == 0 )
			{
				// When all keys tie, the swapped fallback applies. For example, with A.bid=5 and
				// B.bid=9, DefaultSort(B, A) returns -1 and A is placed before B.
				ret	= DefaultSort( cardX, cardY );
			}

			return ret; };
	}

    //--------------------------------------------------------------
    /// <summary>
    /// フィルタ条件ごとの値取得
    /// </summary>
    /// <param name="filterType"></param>
    /// <returns></returns>
    //--------------------------------------------------------------
    public static FilterValue GetCalcValueFuncPtr(SortAndFilterDef.UnitFilterType filterType)
    {
        // The delegate for each filter type is built once and then served from filterValueCache.
        if (filterValueCache.ContainsKey(filterType))
        {
            return filterValueCache[filterType];
        }

        FilterValue target = null;
        switch (filterType)
        {
            // START yields the constant 0 for every card, so every card produces the same value
            // under this type.
            case SortAndFilterDef.UnitFilterType.START: target = delegate { return (int)0; }; break;
            case SortAndFilterDef.UnitFilterType.TYPE: target = (card) => card.type; break;
            case SortAndFilterDef.UnitFilterType.ROLE: target = (card) => GetRole(card); break;
            case SortAndFilterDef.UnitFilterType.UNIQID: target = (card) => card.uniq_id; break;
            // EVOLVE yields a bool from EvolveUtility, keyed by the card's bid.
            case SortAndFilterDef.UnitFilterType.EVOLVE: target = (card) => EvolveUtility.IsEvovleUnit(card.bid); break;
            case SortAndFilterDef.UnitFilterType.LOCK: target = (card) => (int)card.is_lock; break;
            // PILOT_SKIL yields the card's skill id list itself rather than a scalar, so the
            // FilterGroup comparing it has to handle a collection.
            case SortAndFilterDef.UnitFilterType.PILOT_SKIL: target = (card) => card.skillIdList; break;
            case SortAndFilterDef.UnitFilterType.PILOT_CHIP_STATUS: target = (card) => GetPilotChipStatus(card); break;
            case SortAndFilterDef.UnitFilterType.SPECIFIC: target = (card) => card.uniq_id; break;
            // MATERIA maps unit cards to BASE and reinforce cards to the reinforce base data's
            // type. Any other case becomes NONE.
            case SortAndFilterDef.UnitFilterType.MATERIA:
                target = (card) =>
                {
                    switch (card.type)
                    {
                        case GameDef.CARD_TYPE_UNIT/*BASE*/: return SortAndFilterDef.MATERIATYPE.BASE;
                        case GameDef.CARD_TYPE_REINFORCE/*Trans*/:
                            var transBaseData = DataContext.GetReinforceCardBaseData(card.bid, false);
                            // The reinforce base data's type is cast to MATERIATYPE only when
                            // Enum.IsDefined confirms the numeric value is a member. Missing base
                            // data or an undefined value both give NONE.
                            return transBaseData != null ?
                                Enum.IsDefined(typeof(SortAndFilterDef.MATERIATYPE), (int)transBaseData.type) ? (SortAndFilterDef.MATERIATYPE)transBaseData.type : SortAndFilterDef.MATERIATYPE.NONE
                                : SortAndFilterDef.MATERIATYPE.NONE;
                    }
                    return SortAndFilterDef.MATERIATYPE.NONE;
                };
                break;
            case SortAndFilterDef.UnitFilterType.NORMAL_UNIT_ABILITY:
                // These three ability filters read through SortAndFilterCache, whose contents the
                // public entry points clear on entry and exit.
                target = (card) => SortAndFilterCache.GetSkillTypeList(card);
                break;
            case SortAndFilterDef.UnitFilterType.VS_UNIT_ABILITY:
                target = (card) => SortAndFilterCache.GetVsSkillTypeList(card);
                break;
            case SortAndFilterDef.UnitFilterType.VS_UNIT_SKILL_FINISHER:
                target = (card) => SortAndFilterCache.GetVsFinisherSkillTypeList(card);
                break;
        }
        // Indexer assignment is used here, so storing the key again cannot throw. The other
        // overload uses Add.
        filterValueCache[filterType] = target;
        return target;
    }

    //--------------------------------------------------------------
    /// <summary>
    /// パイロットチップの計算
    /// </summary>
    /// <param name="card"></param>
    /// <returns></returns>
    //--------------------------------------------------------------
    private static SortAndFilterDef.PILOT_CHIP_STATUS	GetPilotChipStatus( CardUtilData card )
	{
		// チップ情報を取得
		if( !card. isMyData )
		{
			// For cards that are not the user's own data, the chip state comes from the card's
			// f-prefixed fields. A chip id below 1 means no chip is set.
			if( card. fPchipId < 1 )
			{
				return SortAndFilterDef.PILOT_CHIP_STATUS. NONE;
			}
			// A chip whose personalize id equals the card's bid counts as designated to this card.
			// Any other set chip is a plain SET.
			if( card. fPersonalizeId == card. bid )
			{
				return SortAndFilterDef.PILOT_CHIP_STATUS. SET_DESIGNATED;
			}
			else
			{
				return SortAndFilterDef.PILOT_CHIP_STATUS. SET;
			}
		}
			
		// For the user's own cards the chip is looked up through UserInfo, and the same
		// designation rule is applied to the chip's personalize_id.
		var pcip = UserInfo.Inst.GetPilotChipBySSvCard( card );
		if( pcip == null )
		{
			return SortAndFilterDef.PILOT_CHIP_STATUS. NONE;
		}
		if( pcip. personalize_id == card. bid )
		{
			return SortAndFilterDef.PILOT_CHIP_STATUS. SET_DESIGNATED;
		}
		else
		{
			return SortAndFilterDef.PILOT_CHIP_STATUS. SET;
		}
	}


	//--------------------------------------------------------------------------------------------------------------------------
	// ソート用のデリケート/temp値生成
	//--------------------------------------------------------------------------------------------------------------------------

	//--------------------------------------------------------------
	// 汎用の表示用
	//--------------------------------------------------------------
	public static string		DispSortValue< TYPE >( TYPE target, SortAndFilterDef.UnitSortType sortType, CardUtilData.Converter<TYPE> converter = null )
	{
		// The cache is cleared on both sides of this one-card evaluation, like Sort and Filter, so
		// a VS lookup reflects current data.
		try
		{
			SortAndFilterCache.Clear();

			if( target == null )
			{
				// "-" is the placeholder for every failure path: a null item, a failed conversion,
				// or a sort type with no delegate.
				return "-";
			}

			if( converter == null )
			{
				converter	= CardUtilData.SSvCardConverter;
			}

			var workInstance	= new CardUtilData();
			workInstance.Init();
			if( converter( workInstance, target ) == false )
			{
				return "-";
			}	

			var calc	= GetCalcValueFuncPtr( sortType );
			if( calc == null )
			{
				return "-";
			}

			// Calling with isDisp true makes the delegate return its display string instead of the
			// signed number. For example, LV_HIGH on a level-12 card gives "Lv.12".
			return calc( workInstance, true ).ToString();
		}
		finally
		{
			SortAndFilterCache.Clear();
		}
	}

    //--------------------------------------------------------------
    /// <summary>
    /// 汎用のソート/ソート条件を表示する値
    /// </summary>
    /// <param name="sortType"></param>
    /// <returns></returns>
    //--------------------------------------------------------------
    public static CalcValue GetCalcValueFuncPtr(SortAndFilterDef.UnitSortType sortType)
    {
        // The delegate for each sort type is built once. Because low is captured per call, HIGH
        // and LOW sharing a case still get separate delegates with different signs.
        if (calcValueCache.ContainsKey(sortType))
        {
            return calcValueCache[sortType];
        }

        CalcValue target = null;
        // low is read from the sort type when the delegate is built. Within each non-display
        // branch it decides whether the value is multiplied by -1. The !isDisp term is always true
        // there.
        var low = sortType.IsLow();
        Func<string, string, string> dispCommon = (string value, string prefix) =>
        {
            // A value of exactly "0" shows as "-", and anything else gets the prefix. For example,
            // ("12", "Lv.") gives "Lv.12", and ("0", "Lv.") gives "-".
            return value == "0" ? "-" : prefix + value;
        };

        switch (sortType)
        {
            case SortAndFilterDef.UnitSortType.NONE:   // なし
                // NONE sorts every card equal at 0, which leaves the decision to later keys or the
                // fallback. Its display shows the level.
                target = (card, isDisp) =>
                {
                    if (isDisp)
                    {
                        return dispCommon(card.lv.ToString(), "Lv.");
                    }
                    else
                    {
                        return (int)0;
                    }
                };
                break;
            case SortAndFilterDef.UnitSortType.GET_HIGH:    // 入手時間/Server
            case SortAndFilterDef.UnitSortType.GET_LOW:
                target = (card, isDisp) =>
                 {
                     if (isDisp)
                     {
                         return dispCommon(card.lv.ToString(), "Lv.");
                     }
                     else
                     {
                         // The acquisition order is taken from uniq_id. For GET_LOW, uniq_id 300
                         // becomes -300, which reverses the key's direction.
                         return card.uniq_id*(!isDisp && low ? -1 : 1);
                     }
                 };
                break;
            case SortAndFilterDef.UnitSortType.RARITY_HIGH:      // レアリティ
            case SortAndFilterDef.UnitSortType.RARITY_LOW:
                target = (card, isDisp) =>
                {
                    if (isDisp)
                    {
                        return dispCommon(card.lv.ToString(), "Lv.");
                    }
                    else
                    {
                        return card.GetRaritySort()*(!isDisp && low ? -1 : 1);
                    }
                };
                break;
            case SortAndFilterDef.UnitSortType.COST_HIGH:        // コスト
            case SortAndFilterDef.UnitSortType.COST_LOW:
                target = (card, isDisp) =>
                {
                    if (isDisp)
                    {
                        // The cost types cast the card to SSvCard to call GetCost, for display and
                        // for sorting alike.
                        return dispCommon(((SSvCard)card).GetCost().ToString(), "");
                    }
                    else
                    {
                        return ((SSvCard)card).GetCost()*(!isDisp && low ? -1 : 1);
                    }
                };
                break;
            case SortAndFilterDef.UnitSortType.LV_HIGH:          // レベル
            case SortAndFilterDef.UnitSortType.LV_LOW:
                target = (card, isDisp) =>
                {
                    if (isDisp)
                    {
                        return dispCommon(card.lv.ToString(), "Lv.");
                    }
                    else
                    {
                        return card.lv*(!isDisp && low ? -1 : 1);
                    }
                };
                break;
            case SortAndFilterDef.UnitSortType.TOTAL_HIGH:       // 総合値
            case SortAndFilterDef.UnitSortType.TOTAL_LOW:
                target = (card, isDisp) =>
                {
                    if (isDisp)
                    {
                        return dispCommon(card.total.ToString(), "");
                    }
                    else
                    {
                        return card.total*(!isDisp && low ? -1 : 1);
                    }
                };
                break;
            case SortAndFilterDef.UnitSortType.HP_HIGH:          // HP
            case SortAndFilterDef.UnitSortType.HP_LOW:
                target = (card, isDisp) =>
                {
                    if (isDisp)
                    {
                        return dispCommon(card.hp.ToString(), "");
                    }
                    else
                    {
                        return card.hp*(!isDisp && low ? -1 : 1);
                    }
                };
                break;
            case SortAndFilterDef.UnitSortType.ATTAK_HIGH:       // ATK
            case SortAndFilterDef.UnitSortType.ATTAK_LOW:
                target = (card, isDisp) =>
                {
                    if (isDisp)
                    {
                        return dispCommon(card.atk.ToString(), "");
                    }
                    else
                    {
                        return card.atk*(!isDisp && low ? -1 : 1);
                    }
                };
                break;
            case SortAndFilterDef.UnitSortType.DEF_HIGH:         // DEF
            case SortAndFilterDef.UnitSortType.DEF_LOW:
                target = (card, isDisp) =>
                {
                    if (isDisp)
                    {
                        return dispCommon(card.def.ToString(), "");
                    }
                    else
                    {
                        return card.def*(!isDisp && low ? -1 : 1);
                    }
                };
                break;
            case SortAndFilterDef.UnitSortType.AGI_HIGH:         // AGI
            case SortAndFilterDef.UnitSortType.AGI_LOW:
                target = (card, isDisp) =>
                {
                    if (isDisp)
                    {
                        return dispCommon(card.agi.ToString(), "");
                    }
                    else
                    {
                        return card.agi*(!isDisp && low ? -1 : 1);
                    }
                };
                break;
            case SortAndFilterDef.UnitSortType.RANK_HIGH:        // ランク
            case SortAndFilterDef.UnitSortType.RANK_LOW:
                target = (card, isDisp) =>
                {
                    if (isDisp)
                    {
                        return dispCommon(card.rank.ToString(), "");
                    }
                    else
                    {
                        return card.rank*(!isDisp && low ? -1 : 1);
                    }
                };
                break;
            case SortAndFilterDef.UnitSortType.LOGIN_HIGH:       // ログイン順
            case SortAndFilterDef.UnitSortType.LOGIN_LOW:
                target = (card, isDisp) =>
                {
                    if (isDisp)
                    {
                        return "-";
                    }
                    else
                    {
                        // The sign rule is inverted here: the value is negated when the type is
                        // not low. LOGIN_HIGH therefore yields the negated elapsed-time sort
                        // value, and LOGIN_LOW yields it unchanged.
                        return FriendContext.ElapsedTimeInfo.GetSortValue(card.lastTime)*(!isDisp && !low ? -1 : 1);
                    }
                };
                break;
            case SortAndFilterDef.UnitSortType.USER_ID:
                target = (card, isDisp) =>
                {
                    if (isDisp)
                    {
                        return "-";
                    }
                    else
                    {
                        // USER_ID has a single enum value, so whether it is negated depends only
                        // on what IsLow reports for it.
                        return card.user_id*(!isDisp && low ? -1 : 1);
                    }
                };
                break;
            case SortAndFilterDef.UnitSortType.SORT_WEIGHT_HIGH:
            case SortAndFilterDef.UnitSortType.SORT_WEIGHT_LOW:
                target = (card, isDisp) =>
                {
                    if (isDisp)
                    {
                        return "-";
                    }
                    else
                    {
                        return card.sortWeight*(!isDisp && low ? -1 : 1);
                    }
                };
                break;
            // VS
            case SortAndFilterDef.UnitSortType.VS_COST_HIGH:     // コスト
            case SortAndFilterDef.UnitSortType.VS_COST_LOW:
                target = (card, isDisp) =>
                {
                    // The arena cost is computed before the isDisp branch, so the display and the
                    // sort value come from the same number.
                    var work = card.GetCostArena();
                    if (isDisp)
                    {
                        return dispCommon(work.ToString(), "");
                    }
                    else
                    {
                        return work*(!isDisp && low ? -1 : 1);
                    }
                };
                break;
            case SortAndFilterDef.UnitSortType.VS_TOTAL_HIGH:    // 総合
            case SortAndFilterDef.UnitSortType.VS_TOTAL_LOW:
                target = (card, isDisp) =>
                {
                    int work = 0;
                    // The user's own cards take VS parameters from UnitCardListDataModel. Other
                    // users' cards are computed through SortAndFilterCache from their friend-side
                    // user id, chip, pilot rank, personalize id and pilot skills.
                    if (card.isMyData)
                    {
                        var weightParam = UnitCardListDataModel.Instance.getCalcVsBasicParam(card);
                        // The VS total is HP plus ATK only. For example, Hp 1200 and Atk 300 sort
                        // as 1500, or as -1500 for VS_TOTAL_LOW.
                        work = weightParam.Hp + weightParam.Atk;
                    }
                    else
                    {
                        var weightParam = SortAndFilterCache.getCalcHelperVsBasicParam(card, card.user_id, card.fPchipId, card.pRank, card.fPersonalizeId, card.fPilotSKillList);
                        work = weightParam.Hp + weightParam.Atk;
                    }
                    if (isDisp)
                    {
                        return dispCommon(work.ToString(), "");
                    }
                    else
                    {
                        return work*(low ? -1 : 1);
                    }
                };
                break;
            case SortAndFilterDef.UnitSortType.VS_HP_HIGH:                                       // HP
            case SortAndFilterDef.UnitSortType.VS_HP_LOW:
                target = (card, isDisp) =>
                {
                    int work = 0;
                    if (card.isMyData)
                    {
                        // The VS HP, ATK, DEF and AGI cases repeat the own-data versus other-user
                        // split of VS_TOTAL, each picking one field of the computed parameters.
                        work = UnitCardListDataModel.Instance.getCalcVsBasicParam(card).Hp;
                    }
                    else
                    {
                        work = SortAndFilterCache.getCalcHelperVsBasicParam(card, card.user_id, card.fPchipId, card.pRank, card.fPersonalizeId, card.fPilotSKillList).Hp;
                    }
                    if (isDisp)
                    {
                        return dispCommon(work.ToString(), "");
                    }
                    else
                    {
                        return work*(!isDisp && low ? -1 : 1);
                    }
                };
                break;
            case SortAndFilterDef.UnitSortType.VS_ATTAK_HIGH:                                    // ATK
            case SortAndFilterDef.UnitSortType.VS_ATTAK_LOW:
                target = (card, isDisp) =>
                {
                    int work = 0;
                    if (card.isMyData)
                    {
                        work = UnitCardListDataModel.Instance.getCalcVsBasicParam(card).Atk;
                    }
                    else
                    {
                        work = SortAndFilterCache.getCalcHelperVsBasicParam(card, card.user_id, card.fPchipId, card.pRank, card.fPersonalizeId, card.fPilotSKillList).Atk;
                    }
                    if (isDisp)
                    {
                        return dispCommon(work.ToString(), "");
                    }
                    else
                    {
                        return work*(!isDisp && low ? -1 : 1);
                    }
                };
                break;
            case SortAndFilterDef.UnitSortType.VS_DEF_HIGH:                                      // DEF
            case SortAndFilterDef.UnitSortType.VS_DEF_LOW:
                target = (card, isDisp) =>
                {
                    int work = 0;
                    if (card.isMyData)
                    {
                        work = UnitCardListDataModel.Instance.getCalcVsBasicParam(card).Def;
                    }
                    else
                    {
                        work = SortAndFilterCache.getCalcHelperVsBasicParam(card, card.user_id, card.fPchipId, card.pRank, card.fPersonalizeId, card.fPilotSKillList).Def;
                    }
                    if (isDisp)
                    {
                        return dispCommon(work.ToString(), "");
                    }
                    else
                    {
                        return work*(!isDisp && low ? -1 : 1);
                    }
                };
                break;
            case SortAndFilterDef.UnitSortType.VS_AGI_HIGH:                                      // AGI
            case SortAndFilterDef.UnitSortType.VS_AGI_LOW:
                target = (card, isDisp) =>
                {
                    int work = 0;
                    if (card.isMyData)
                    {
                        work = UnitCardListDataModel.Instance.getCalcVsBasicParam(card).Agi;
                    }
                    else
                    {
                        work = SortAndFilterCache.getCalcHelperVsBasicParam(card, card.user_id, card.fPchipId, card.pRank, card.fPersonalizeId, card.fPilotSKillList).Agi;
                    }
                    if (isDisp)
                    {
                        return dispCommon(work.ToString(), "");
                    }
                    else
                    {
                        return work*(!isDisp && low ? -1 : 1);
                    }
                };
                break;
            case SortAndFilterDef.UnitSortType.RESILIENCE_HIGH:                                  // 回復
            case SortAndFilterDef.UnitSortType.RESILIENCE_LOW:
            case SortAndFilterDef.UnitSortType.VS_RESILIENCE_HIGH:
            case SortAndFilterDef.UnitSortType.VS_RESILIENCE_LOW:
                // The normal and VS resilience types share one delegate body over card.rec. Only
                // the captured low flag differs between them.
                target = (card, isDisp) =>
                {
                    if (isDisp)
                    {
                        return dispCommon(card.rec.ToString(), "");
                    }
                    else
                    {
                        return card.rec*(!isDisp && low ? -1 : 1);
                    }
                };
                break;
            case SortAndFilterDef.UnitSortType.PRANK_HIGH:                              // パイロットランク
            case SortAndFilterDef.UnitSortType.PRANK_LOW:
                target = (card, isDisp) =>
                {
                    if (isDisp)
                    {
                        return dispCommon(card.pRank.ToString(), "");
                    }
                    else
                    {
                        return card.pRank*(!isDisp && low ? -1 : 1);
                    }
                };
                break;
            case SortAndFilterDef.UnitSortType.FRIEND_TYPE:
                target = (card, isDisp) =>
                {
                    if (isDisp)
                    {
                        return dispCommon(card.pRank.ToString(), "");
                    }
                    else
                    {
                        // The friend-type sort value is friendWeight. It is never negated, and its
                        // display branch shows pRank.
                        return card.friendWeight;
                    }
                };
                break;
            case SortAndFilterDef.UnitSortType.SPECIFIC_ABILITY:
                target = (card, isDisp) =>
                {
                    if (isDisp)
                    {
                        return dispCommon(card.pRank.ToString(), "");
                    }
                    else
                    {
                        // The value is 1 when the unit's base data reports
                        // StructDefExtentions.SpecificType as a specific ability, and 0 otherwise,
                        // including when no base data is found.
                        SSvUnitBaseData bd = DataContext.GetUnitBaseData(card.bid, false);
                        if (bd != null && bd.IsSpecificAbility(StructDefExtentions.SpecificType))
                            return (int)1;
                        else
                            return (int)0;
                    }
                };
                break;
        }
        // Add would throw on an existing key, but the ContainsKey check above means this point is
        // reached only for keys not yet stored.
        calcValueCache.Add(sortType, target);
        return target;
    }

    //--------------------------------------------------------------
    #region プライベート関数



    //--------------------------------------------------------------
    // デフォルトのソート（ベースID、レベル、ユニークIDの降順）
    //--------------------------------------------------------------
    private static int DefaultSort(CardUtilData cardX, CardUtilData cardY)
    {
        // Cards are compared by bid, then lv, then uniq_id, and the larger value comes first in
        // argument order. For example, bids equal, lv 5 versus lv 3 gives -1. All three equal
        // gives 0.
        return cardX.bid != cardY.bid ? cardX.bid > cardY.bid ? -1 : 1 :
            cardX.lv != cardY.lv ? cardX.lv > cardY.lv ? -1 : 1 :
            cardX.uniq_id != cardY.uniq_id ? cardX.uniq_id > cardY.uniq_id ? -1 : 1 : 0;
    }
    #endregion	// プライベート関数
}
