/*
 * Keeps two quest lists, a normal one and an arena one, built from the server's list responses,
 * and answers most screen queries from whichever side the current battle mode selects. The list
 * requests reuse a held response whose res is 0 and go to the server only when there is none. On
 * success, SetSeihaList or SetArenaSeihaList turns the response into ChallengeQuest entries and a
 * SeihaInfo summary. The clear-team requests then attach sorted team arrays to quests already in
 * those lists, so the list must be loaded first. Store offers are read from, and updated in, the
 * held response.
 */
using System;
using Heaven.Linq;

public partial class DominationDatamodel : ConnectBase
{
    // バトル種別
    public enum BATTLE_MODE
    {
        NORMAL = 0,
        ARENA,
    }

    // クエストクラス
    public class ChallengeQuest
    {
        // クエスト基本データ
        private SSvQuestSeihaBaseData NormalBase;
        private SSvQuestArenaSeihaBaseData ArenaBase;

        // コンストラクタ
        public ChallengeQuest( bool isArenaBattle, int questid, int status, int cost, int mapidx, int posx, int posy, SSvCampaignList campaign, int campaignAp )
        {
            this.IsArenaBattle = isArenaBattle;
            this.QuestID = questid;
            this.Status = status;
            this.Cost = cost;
            this.MapIndex = mapidx;
            this.PosX = posx;
            this.PosY = posy;
            this.CampaignInfo = campaign;
            this.CampaignAp = campaignAp;
            this.Name = string.Empty;

            // The base record is looked up by quest ID in the matching table, and its name and
            // stamina become Name and NormalAp. A campaignAp of -1 means no campaign AP was found.
            if( !this.IsArenaBattle )
            {
                this.NormalBase = DataContext.GetQuestSeihaBaseData( questid, false );
                this.Name = this.NormalBase.name;
				this.NormalAp = this.NormalBase.stamina;
            }
            else
            {
                this.ArenaBase = DataContext.GetQuestArenaSeihaBasedata(questid);
                this.Name = this.ArenaBase.name;
				this.NormalAp = this.ArenaBase.stamina;
            }

        }

        public bool IsArenaBattle { get; private set; }
        public int QuestID { get; private set; }
        public int Status { get; private set; }
        public int Cost { get; private set; }

        /// <summary>
        /// Each shared property reads the base record of the active kind and gives 0, or an empty
        /// string for PrizeName, when that record is null.
        /// </summary>
        public int PrizeType { get { return !this.IsArenaBattle ? ( this.NormalBase != null ? this.NormalBase.prize_type : 0 ) : ( this.ArenaBase != null ? this.ArenaBase.prize_type : 0 ); } }
        public int PrizeId { get { return !this.IsArenaBattle ? ( this.NormalBase != null ? this.NormalBase.prize_id : 0 ) : ( this.ArenaBase != null ? this.ArenaBase.prize_id : 0 ); } }
        public int PrizeNum { get { return !this.IsArenaBattle ? ( this.NormalBase != null ? this.NormalBase.prize_num : 0 ) : ( this.ArenaBase != null ? this.ArenaBase.prize_num : 0 ); } }
        public string PrizeName { get { return !this.IsArenaBattle ? ( this.NormalBase != null ? ItemContext.GetPrizeName( this.NormalBase.prize_type, this.NormalBase.prize_id, false ) : string.Empty ) : ( this.ArenaBase != null ? ItemContext.GetPrizeName( this.ArenaBase.prize_type, this.ArenaBase.prize_id, false ) : string.Empty ); } }
        public int Difficulity { get { return !this.IsArenaBattle ? ( this.NormalBase != null ? this.NormalBase.lv : 0 ) : ( this.ArenaBase != null ? this.ArenaBase.lv : 0 ); } }
        public int SPGuest { get { return !this.IsArenaBattle ? ( this.NormalBase != null ? this.NormalBase.sp_id : 0 ) : ( this.ArenaBase != null ? this.ArenaBase.sp_id : 0 ); } }
        public int ContinueFlag { get { return !this.IsArenaBattle ? ( this.NormalBase != null ? this.NormalBase.con : 0 ) : ( this.ArenaBase != null ? this.ArenaBase.con : 0 ); } }
        public int RedCore { get { return !this.IsArenaBattle ? ( this.NormalBase != null ? this.NormalBase.red_core : 0 ) : ( this.ArenaBase != null ? this.ArenaBase.red_core : 0 ); } }
        public int BlueCore { get { return !this.IsArenaBattle ? ( this.NormalBase != null ? this.NormalBase.blue_core : 0 ) : ( this.ArenaBase != null ? this.ArenaBase.blue_core : 0 ); } }
        public int YellowCore { get { return !this.IsArenaBattle ? ( this.NormalBase != null ? this.NormalBase.yellow_core : 0 ) : ( this.ArenaBase != null ? this.ArenaBase.yellow_core : 0 ); } }
        public int RainbowCore { get { return !this.IsArenaBattle ? ( this.NormalBase != null ? this.NormalBase.rainbow_core : 0 ) : ( this.ArenaBase != null ? this.ArenaBase.rainbow_core : 0 ); } }

        // アリーナ専用項目
        public int WaveCount { get { return this.IsArenaBattle ? ( this.ArenaBase != null ? this.ArenaBase.wave_max : 0 ) : 0; } }
        /// <summary>
        /// These arena-only values come back as 0, null or false for a normal quest, whatever its
        /// base data holds.
        /// </summary>
        public int BossIconID { get { return this.IsArenaBattle ? ( this.ArenaBase != null ? this.ArenaBase.leader_icon_id : 0 ) : 0; } }
        public string BossName { get { return this.IsArenaBattle ? ( this.ArenaBase != null ? this.ArenaBase.leader_name : null ) : null; } }
        public int NeedUserRank { get { return !this.IsArenaBattle ? 0 : ( this.ArenaBase != null ? this.ArenaBase.rank_border : 0 ); } }
        /// <summary>
        /// A drop setting counts as on when its value is above zero: core_drop_atk 2 gives true and
        /// 0 gives false.
        /// </summary>
        public bool CoreDropAttack { get { return !this.IsArenaBattle ? false : ( this.ArenaBase != null ? this.ArenaBase.core_drop_atk > 0 : false ); } }
        public bool CoreDropDeath { get { return !this.IsArenaBattle ? false : ( this.ArenaBase != null ? this.ArenaBase.core_drop_death > 0 : false ); } }
        public byte LeaderLimit { get { return !this.IsArenaBattle ? (byte)0 : ( this.ArenaBase != null ? this.ArenaBase.leader_limit : (byte)0 ); } }

        public SSvCampaignList CampaignInfo { get; private set; }
        public int CampaignAp { get; private set; }
		/// <summary>
		/// UseAP prefers any CampaignAp of 0 or more over NormalAp. For example, CampaignAp 5 with
		/// NormalAp 10 gives 5, CampaignAp -1 gives 10, and CampaignAp 0 gives 0.
		/// </summary>
		public int NormalAp { get; private set; }

		// 使用AP
		public int UseAP{ get { return this.CampaignAp >= 0 ? this.CampaignAp : this.NormalAp; } }

        /// <summary>
        /// MapIndex is the quest's position in the server list, not a value from the base data.
        /// </summary>
        public int MapIndex { get; private set; }
        public int MinimapType { get { return !this.IsArenaBattle ? ( this.NormalBase != null ? this.NormalBase.minimap_type : 0 ) : ( this.ArenaBase != null ? this.ArenaBase.minimap_type : 0 ); } }
        public int PosX { get; private set; }
        public int PosY { get; private set; }

        public bool IsKeyPoint { get; private set; }

        public string Name { get; private set; }
        public string Explain { get; private set; }

        public int SeihaSquare { get { return !this.IsArenaBattle ? ( this.NormalBase != null ? this.NormalBase.square : 0 ) : ( this.ArenaBase != null ? this.ArenaBase.square : 0 ); } }
        public int SeihaMap { get { return !this.IsArenaBattle ? ( this.NormalBase != null ? this.NormalBase.map : 0 ) : ( this.ArenaBase != null ? this.ArenaBase.map : 0 ); } }
        /// <summary>
        /// Set only by the clear-team requests, already ordered by time from largest to smallest;
        /// null until then.
        /// </summary>
        public SSvSeihaClearTeam[] ClearTeamsNormalSeiha { get; set; }
        public SSvArenaSeihaClearTeam[] ClearTeamsArenaSeiha { get; set; }
    }

    // 戦刻情報
    public class SeihaInfo
    {
        /// <summary>
        /// Campaign takes the name of the first c_list entry with qtype 13 and stays null when none
        /// matches or the list is empty.
        /// </summary>
        public SeihaInfo( GameQuestSeihaListResponse resp )
        {
            this.GachaNum = resp.gacha_num;
            this.Campaign = null;
            if( resp.c_list != null && resp.c_list.Length > 0 )
            {
                for( int i = 0; i < resp.c_list.Length; i++ )
                {
                    if( resp.c_list[i].qtype == 13 )
                    {
                        this.Campaign = resp.c_list[i].name;
                        break;
                    }
                }
            }

            // Term is filled only when the start is before the end. The [start] and [end]
            // placeholders of the localized template are replaced by the two server times
            // formatted as date-times; equal or reversed times give an empty string.
            this.Term = resp.seiha_st < resp.seiha_en ? Localization.Get( "DOMINATION_TOP_TERM_DATE" ).Replace( "[start]", TimeUtil.Date2String( TimeUtil.ServerTime2DateTime( resp.seiha_st, true ), TimeUtil.DATE_TYPE.DATETIME ) ).Replace( "[end]", TimeUtil.Date2String( TimeUtil.ServerTime2DateTime( resp.seiha_en, true ), TimeUtil.DATE_TYPE.DATETIME ) ) : string.Empty;
            this.IsShowLineup = resp.view_flg > 0;
        }

        /// <summary>
        /// Same rules as the normal constructor, but matches qtype 17 and reads term_st and
        /// term_en.
        /// </summary>
        public SeihaInfo( GameQuestArenaSeihaListResponse resp )
        {
            this.GachaNum = resp.gacha_num;
            this.Campaign = null;
            if( resp.c_list != null && resp.c_list.Length > 0 )
            {
                for( int i = 0; i < resp.c_list.Length; i++ )
                {
                    if( resp.c_list[i].qtype == 17 )
                    {
                        this.Campaign = resp.c_list[i].name;
                        break;
                    }
                }
            }

            this.Term = resp.term_st < resp.term_en ? Localization.Get( "DOMINATION_TOP_TERM_DATE" ).Replace( "[start]", TimeUtil.Date2String( TimeUtil.ServerTime2DateTime( resp.term_st, true ), TimeUtil.DATE_TYPE.DATETIME ) ).Replace( "[end]", TimeUtil.Date2String( TimeUtil.ServerTime2DateTime( resp.term_en, true ), TimeUtil.DATE_TYPE.DATETIME ) ) : string.Empty;
            this.IsShowLineup = resp.view_flg > 0;
        }

        public string Campaign { get; private set; }
        public string Term { get; private set; }
        public bool IsShowLineup { get; private set; }
        public int GachaNum { get; private set; }
    }

    // バトルモード
    private BATTLE_MODE battleMode;

    // 戦刻情報
    private GameQuestSeihaListResponse respSeiha;
    /// <summary>
    /// The held responses serve both as the cache checked by the list requests and as the source of
    /// the store offers.
    /// </summary>
    private GameQuestArenaSeihaListResponse respArenaSeiha;

    /// <summary>
    /// The MapIndex of each entry equals its index in these arrays.
    /// </summary>
    private ChallengeQuest[] questNormalList;
    private ChallengeQuest[] questArenaList;

    /// <summary>
    /// Null until the matching list response is applied; the mode-based properties then fall back
    /// to empty, false or 0.
    /// </summary>
    private SeihaInfo seihaInfoNormal;
    private SeihaInfo seihaInfoArena;

    // コンストラクタ
    public DominationDatamodel( BATTLE_MODE mode )
    {
        this.SetBattleMode( mode );
    }

    /// <summary>
    /// battleMode keeps its default NORMAL here and in the arena constructor, so the mode-based
    /// members read the normal side until SetBattleMode is called.
    /// </summary>
    public DominationDatamodel( GameQuestSeihaListResponse resp )
    {
        this.SetSeihaList( resp );
    }

    public DominationDatamodel( GameQuestArenaSeihaListResponse resp )
    {
        this.SetArenaSeihaList( resp );
    }


    //--------------------------------
    // 通常
    //--------------------------------
    // クエストリスト取得
    public ChallengeQuest[] NormalQuestList
    {
        get
        {
            return this.questNormalList;
        }
    }

    // アリーナクエストリスト
    public ChallengeQuest[] ArenaQuestList
    {
        get
        {
            return this.questArenaList;
        }
    }

    /// <summary>
    /// Any mode other than NORMAL selects the arena list.
    /// </summary>
    public ChallengeQuest[] SeihaQuestList
    {
        get
        {
            return this.battleMode == BATTLE_MODE.NORMAL ? this.questNormalList : this.questArenaList;
        }
    }

    public string Campaign
    {
        get
        {
            SeihaInfo seiha = this.battleMode == BATTLE_MODE.NORMAL ? this.seihaInfoNormal : this.seihaInfoArena;
            return seiha != null ? seiha.Campaign : string.Empty;
        }
    }

    public string Term
    {
        get
        {
            SeihaInfo seiha = this.battleMode == BATTLE_MODE.NORMAL ? this.seihaInfoNormal : this.seihaInfoArena;
            return seiha != null ? seiha.Term : string.Empty;
        }
    }

    public bool IsShowLineup
    {
        get
        {
            SeihaInfo seiha = this.battleMode == BATTLE_MODE.NORMAL ? this.seihaInfoNormal : this.seihaInfoArena;
            return seiha != null ? seiha.IsShowLineup : false;
        }
    }

    public int GachaNum
    {
        get
        {
            SeihaInfo seiha = this.battleMode == BATTLE_MODE.NORMAL ? this.seihaInfoNormal : this.seihaInfoArena;
            return seiha != null ? seiha.GachaNum : 0;
        }
    }


    /// <summary>
    /// Returns the current mode's offers, passed through IsValidOffer unless checkValid is false,
    /// as an array that may be empty. Returns null when the response has no offers.
    /// </summary>
    public SSvCpProductDataOffer[] GetSpecialStoreOffer( bool checkValid = true )
    {
        if( this.battleMode == BATTLE_MODE.NORMAL )
        {
            if( this.respSeiha.offer != null && this.respSeiha.offer.Length > 0 )
            {
                return System.Array.FindAll( this.respSeiha.offer, ( a ) => 
                {
                    return checkValid ? this.IsValidOffer( a ) : true;
                } );    
            }    
        }
        else
        {
            if( this.respArenaSeiha.offer != null && this.respArenaSeiha.offer.Length > 0 )
            {
                return System.Array.FindAll( this.respArenaSeiha.offer, ( a ) =>
                {
                    return checkValid ? this.IsValidOffer( a ) : true;
                } );
            }
        }

        return null;
    }

    /// <summary>
    /// Counts one purchase against the offer of the current mode with this ID. Remain 3 becomes 2,
    /// and remain 1 becomes -1, so IsValidOffer rejects it from then on. Remain 0 or a negative
    /// value is left as is, and an unknown ID does nothing.
    /// </summary>
    public void PurchasedSpecialStoreOffer( long offerID )
    {
        if( this.battleMode == BATTLE_MODE.NORMAL )
        {
            int idx = System.Array.FindIndex<SSvCpProductDataOffer>( this.respSeiha.offer, ( a ) => { return a.offer_id == offerID; } );
            if( idx >= 0 )
            {
                SSvCpProductDataOffer offer = this.respSeiha.offer[ idx ];
                if( offer.remain == 1 )
                {
                    offer.remain = -1;
                }
                else if( offer.remain >= 2 )
                {
                    offer.remain--;
                }
            }
        }
        else
        {
            int idx = System.Array.FindIndex<SSvCpProductDataOffer>( this.respArenaSeiha.offer, ( a ) => { return a.offer_id == offerID; } );
            if( idx >= 0 )
            {
                SSvCpProductDataOffer offer = this.respArenaSeiha.offer[ idx ];
                if( offer.remain == 1 )
                {
                    offer.remain = -1;
                }
                else if( offer.remain >= 2 )
                {
                    offer.remain--;
                }
            }
        }
    }


    /// <summary>
    /// Only switches which held side the mode-based members read; nothing is requested or rebuilt.
    /// </summary>
    public void SetBattleMode( BATTLE_MODE mode )
    {
        this.battleMode = mode;
    }


    //--------------------------------
    // リクエスト
    //--------------------------------
    // 戦刻クエストリストリクエスト
    public void Request_SeihaList( Action<bool, GameQuestSeihaListResponse, bool> dlgt )
    {
        // A held response with res 0 is reused and passed to the callback with false as the third
        // argument, meaning no server call was made. Any other held response is dropped and
        // fetched again.
        if( this.respSeiha != null && this.respSeiha.res == 0 )
        {
            if( dlgt != null )
            {
                dlgt( true, this.respSeiha, false );
            }
            return;
        }
        
        // Cleared before sending, so no old response is held while the request is in flight.
        this.respSeiha = null;

        GameQuestSeihaListRequest request = GameQuestSeihaListRequest.Create();

        this.Request( request, ( bool success, ServerWebResponse resp ) =>
        {
            // The cast result is stored whether or not the call succeeded; it is null when resp is
            // not this response type.
            this.respSeiha = resp as GameQuestSeihaListResponse;

            // Only a successful response builds the quest list and updates the user status. The
            // callback runs in both cases with true as its first and third arguments.
            if( success )
            {
                this.SetSeihaList( this.respSeiha );
                LocalPushManager.UpdateUserStatus( this.respSeiha.user );
            }

            if( dlgt != null )
            {
                dlgt( true, this.respSeiha, true );
            }
        }, true );
    }

    // アリーナ戦刻クエストリストリクエスト
    public void Request_ArenaSeihaList( Action<bool, GameQuestArenaSeihaListResponse, bool> dlgt )
    {
        // Same caching and callback rules as Request_SeihaList, applied to the arena response and
        // SetArenaSeihaList.
        if( this.respArenaSeiha != null && this.respArenaSeiha.res == 0 )
        {
            if( dlgt != null )
            {
                dlgt( true, this.respArenaSeiha, false );
            }
            return;
        }

        this.respArenaSeiha = null;

        GameQuestArenaSeihaListRequest request = GameQuestArenaSeihaListRequest.Create();

        this.Request( request, ( bool success, ServerWebResponse resp ) =>
        {
            this.respArenaSeiha = resp as GameQuestArenaSeihaListResponse;

            if( success )
            {
                this.SetArenaSeihaList( this.respArenaSeiha );
                LocalPushManager.UpdateUserStatus( this.respArenaSeiha.user );
            }

            if( dlgt != null )
            {
                dlgt( true, this.respArenaSeiha, true );
            }
        }, true );
    }

    // 戦刻モードクエストクリアチーム情報のリクエスト
    public void Request_DominationClearTeamInfo( int questID, Action<bool> dlgtEndRequest )
    {
        // The team list is stored on the quest with this ID in the normal list, so that list must
        // already hold the quest.
        GameQuestSeihaClearTeamRequest request = GameQuestSeihaClearTeamRequest.Create( questID );

        this.Request( request, ( bool success, ServerWebResponse resp ) =>
        {
            if( success )
            {
                GameQuestSeihaClearTeamResponse teamresp = resp as GameQuestSeihaClearTeamResponse;

                ChallengeQuest quest = Array.Find<ChallengeQuest>( this.questNormalList, ( a ) => { return a.QuestID == questID; } );
                // The comparer returns 1 when a is smaller, so teams end up ordered by time from
                // largest to smallest: times 5, 9, 7 become 9, 7, 5.
                Array.Sort<SSvSeihaClearTeam>( teamresp.team, ( a, b ) => {
                    if( a.time < b.time )
                    {
                        return 1;
                    }
                    if( a.time > b.time )
                    {
                        return -1;
                    }
                    return 0;

                } );
                quest.ClearTeamsNormalSeiha = teamresp.team;
            }

            // The callback runs whether or not the request succeeded and is called without a null
            // check.
            dlgtEndRequest( success );
        }, true );
    }

    // アリーナ戦刻モードクエストクリアチーム情報のリクエスト
    public void Request_ArenaSeihaClearTeamInfo( int questID, Action<bool> dlgtEndRequest )
    {
        // Mirrors Request_DominationClearTeamInfo for the arena list, reading team_list instead of
        // team.
        GameQuestArenaSeihaClearTeamRequest request = GameQuestArenaSeihaClearTeamRequest.Create( questID );

        this.Request( request, ( bool success, ServerWebResponse resp ) =>
        {
            if( success )
            {
                GameQuestArenaSeihaClearTeamResponse teamresp = resp as GameQuestArenaSeihaClearTeamResponse;

                ChallengeQuest quest = Array.Find<ChallengeQuest>( this.questArenaList, ( a ) => { return a.QuestID == questID; } );
                Array.Sort<SSvArenaSeihaClearTeam>( teamresp.team_list, ( a, b ) => {
                    if( a.time < b.time )
                    {
                        return 1;
                    }
                    if( a.time > b.time )
                    {
                        return -1;
                    }
                    return 0;

                } );
                quest.ClearTeamsArenaSeiha = teamresp.team_list;
            }

            dlgtEndRequest( success );
        }, true );
    }

    //--------------------------------
    // 結果処理
    //--------------------------------
    private void SetSeihaList( GameQuestSeihaListResponse resp )
    {
        // Stores the response first, then builds the summary and one ChallengeQuest per list
        // entry, in server order.
        this.respSeiha = resp;
        this.seihaInfoNormal = new SeihaInfo( resp );

        this.questNormalList = new ChallengeQuest[ resp.list.Length ];
        for( int i = 0; i < this.questNormalList.Length; i++ )
        {
            SSvQuestSeihaList quest = resp.list[ i ];
            // The base record gives the grid position and the story ID used to pick the campaign.
            // The campaign is the first c_list entry with qtype 13 whose sid is 0 or equals that
            // story ID, or null when none matches.
            SSvQuestSeihaBaseData basedata = DataContext.GetQuestSeihaBaseData( quest.qid, false );

            // キャンペーン情報取得
            SSvCampaignList campaign = resp.c_list == null ? null : System.Array.Find<SSvCampaignList>( resp.c_list, ( SSvCampaignList CampaignListItem ) => { return ( CampaignListItem.qtype == 13 && ( CampaignListItem.sid == 0 || CampaignListItem.sid == basedata.story_id ) ); } );
            // -1 marks that there is no campaign AP, so UseAP falls back to stamina. An ap_list
            // entry with this qid and ap 3 makes UseAP 3.
            int campaignAp = -1;
            int campaignAp_idx = HeavenLinqForArray.FirstIndex<SSvCampaignApList>( resp.ap_list, ( a ) => { return a.qid == quest.qid; } );
            if( campaignAp_idx >= 0 )
            {
                campaignAp = resp.ap_list[ campaignAp_idx ].ap;
            }            

            // Normal quests have no cost here, so 0 is passed, and MapIndex is i.
            this.questNormalList[ i ] = new ChallengeQuest( false, quest.qid, quest.status, 0, i, basedata.x_grid, basedata.y_grid, campaign, campaignAp );
        }

        // Offer times above zero are shifted by the current time when the response is applied. For
        // example, time 3600 at CurrentTime 1000 becomes 4600, and IsValidOffer accepts the offer
        // until CurrentTime passes 4600. The shift changes the response itself, so it must run
        // only once per response.
        if( resp.offer != null )
        {
            long currenttime = TimeManager.CurrentTime;
            for( int i = 0; i < resp.offer.Length; i++ )
            {
                if( resp.offer[ i ].time > 0 )
                {
                    resp.offer[ i ].time += currenttime;
                }
            }
        }
    }

    private void SetArenaSeihaList( GameQuestArenaSeihaListResponse resp )
    {
        this.respArenaSeiha = resp;
        this.seihaInfoArena = new SeihaInfo( resp );

        this.questArenaList = new ChallengeQuest[ resp.list.Length ];
        for( int i = 0; i < this.questArenaList.Length; i++ )
        {
            SSvQuestArenaSeihaList quest = resp.list[ i ];
            SSvQuestArenaSeihaBaseData basedata = DataContext.GetQuestArenaSeihaBasedata( quest.qid );

            // キャンペーン情報取得
            SSvCampaignList campaign = resp.c_list == null ? null : System.Array.Find<SSvCampaignList>( resp.c_list, ( SSvCampaignList CampaignListItem ) => { return ( CampaignListItem.qtype == 17 && ( CampaignListItem.sid == 0 || CampaignListItem.sid == basedata.story_id ) ); } );
            // Campaign and AP follow the normal rules, except that campaigns match qtype 17.
            int campaignAp = -1;

            int campaignAp_idx = HeavenLinqForArray.FirstIndex<SSvCampaignApList>( resp.ap_list, ( a ) => { return a.qid == quest.qid; } );
            if( campaignAp_idx >= 0 )
            {
                campaignAp = resp.ap_list[ campaignAp_idx ].ap;
            }

            // Unlike normal quests, the cost comes from the list entry.
            this.questArenaList[ i ] = new ChallengeQuest( true, quest.qid, quest.status, quest.cost, i, basedata.x_grid, basedata.y_grid, campaign, campaignAp );
        }

        // Same one-time shift of offer times as in SetSeihaList.
        if( resp.offer != null )
        {
            long currenttime = TimeManager.CurrentTime;
            for( int i = 0; i < resp.offer.Length; i++ )
            {
                if( resp.offer[ i ].time > 0 )
                {
                    resp.offer[ i ].time += currenttime;
                }
            }
        }
    }

    /// <summary>
    /// An offer is valid while its time is not before the current time and remain is not negative,
    /// so the -1 set by PurchasedSpecialStoreOffer excludes it. A time of 0 or below is not shifted
    /// and fails once the clock is past it.
    /// </summary>
    private bool IsValidOffer( SSvCpProductDataOffer offer )
    {
        if( offer.time < TimeManager.CurrentTime )
        {
            return false;
        }

        if( offer.remain < 0 )
        {
            return false;
        }

        return true;
    }
}
